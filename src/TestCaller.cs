using UnityEngine;



public class TestCaller : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Runs once, when this object first starts.
        Percent.CrossPromotion.showAds(true);
    }

    /// <summary>
    /// Public and without parameters, so a UI button event can call it.
    /// </summary>
    public void showGDPRWindow()
    {
        Percent.CrossPromotion.showPrivacyWindow(false);
    }
}
