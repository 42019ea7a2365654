/*
 * Moves the attached Scrollbar to value 1 and resets its handle size when repositionScrollbar is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollToTop : MonoBehaviour
{
    private Scrollbar scrollbar;

    void Awake()
    {
        this.scrollbar = this.GetComponent<Scrollbar>();
    }

    public void repositionScrollbar() {
        scrollbar.value = 1;
        scrollbar.size = 0.08560523f;
    }
}
