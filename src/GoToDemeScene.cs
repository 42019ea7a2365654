using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads DemoScene as soon as this object first starts.
/// </summary>
public class GoToDemeScene : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Loads by name, so DemoScene must be listed in the build settings.
        SceneManager.LoadScene("DemoScene");
    }

}
