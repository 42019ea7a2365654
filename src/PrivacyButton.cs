using UnityEngine;



public class PrivacyButton : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Hidden when isNOTEURegion returns true, otherwise shown; checked only once at Start.
        if (Percent.CrossPromotion.isNOTEURegion())
        {
            this.gameObject.SetActive(false);
        }
        else {
            this.gameObject.SetActive(true);
        }
    }

    public void showPrivacy()
    {
        Percent.CrossPromotion.showPrivacyWindow(false);
    }
}
