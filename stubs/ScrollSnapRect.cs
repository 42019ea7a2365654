// Stand-in for the ScrollSnapRect UI asset, the shop's paged scroll view. SetPage goes to a page and
// raises onPageChange, which the scene wires to whatever shows that page.
using System;
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour
{
    public bool _lerp;
    public int currentPage;
    public Action<int> onPageChange;

    public void SetPage(int aPageIndex)
    {
        currentPage = aPageIndex;
        onPageChange?.Invoke(aPageIndex);
    }
}
