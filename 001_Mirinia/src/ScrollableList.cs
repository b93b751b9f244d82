/*
 * Builds a horizontal store list by instantiating a given number of item prefabs under this object
 * and keeping them in itemsList. After building the list, it works out how far the normalized
 * scroll position moves per item, so SetScrollViewAtCurrenctSelectedItem can jump to an index. A
 * coroutine started by SetScroll places a marker image beside the list container once layout has
 * run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Mirinia.Smokehead.Store.Items;

public class ScrollableList : MonoBehaviour
{
    [SerializeField]
    private ScrollableItem itemPrefab;
    [SerializeField]
    public ScrollableItem[] itemsList;

    private int previousLenght;

    [SerializeField]
    private RectTransform screenNextImg;
    [SerializeField]
    private RectTransform patent;
    [SerializeField]
    private RectTransform containerRect;

    [SerializeField]
    private ScrollRect scroll;
    private float scrollDifference;

    public void OnStart(int itemCount)
    {
        // Replaces the array each call, so items created earlier are no longer tracked by it.
        itemsList = new ScrollableItem[itemCount];
        SetItemInScrollView(itemCount);
        CalculateScrollDifference();
    }

    private void SetItemInScrollView(int itemCount)
    {
        for (int i = 0; i < itemCount; i++)
        {
            ScrollableItem item = Instantiate(itemPrefab);
            item.name = item.name + " " + i + "";
            item.transform.SetParent(this.gameObject.transform);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            itemsList[i] = item;
        }
    }

    private void CalculateScrollDifference()
    {
        // The number of items that fit is the viewport width divided by the min width of the first
        // content child. For example, 600 divided by 150 gives 4 visible; with 10 children, 6 are
        // hidden and each item moves the position by 1/6.
        float visibleItems = scroll.GetComponent<RectTransform>().sizeDelta.x / scroll.content.GetChild(0).GetComponent<LayoutElement>().minWidth;
        float hiddenItems = scroll.content.childCount - (int)visibleItems;

        // With no hidden items, the value is left unchanged, which is zero if it was never set.
        if (hiddenItems > 0)
            scrollDifference = 1 / hiddenItems;
    }

    public void DisableAllItems()
    {
        for (int i = 0; i < itemsList.Length; i++)
        {
            itemsList[i].gameObject.SetActive(false);
        }
    }

    public void SetScroll()
    {
        StartCoroutine("SetNextImg");
    }

    public void CancleScrollSet()
    {
        StopCoroutine("SetNextImg");
    }

    IEnumerator SetNextImg()
    {
        // Waits for the end of the frame so the rects read below reflect the current layout.
        yield return new WaitForEndOfFrame();

        float width = containerRect.rect.width;
        // When the container is no wider than 800, the parent's right edge is set to its left edge
        // plus that width.
        if (width <= 800)
        {
            patent.offsetMax = new Vector2(patent.offsetMin.x + width, patent.offsetMax.y);
        }

        float parentWidth = patent.rect.width;

        // The marker is placed at the parent's local x plus half the parent's width plus 10 units,
        // keeping its own y.
        screenNextImg.localPosition = new Vector3(patent.localPosition.x + (parentWidth / 2) + 10, screenNextImg.localPosition.y, 0f);
    }

    public void SetScrollViewAtCurrenctSelectedItem(int index)
    {
        // Index 0 leaves the scroll where it is; index 3 with a step of 1/6 sets the position to
        // 0.5.
        if (index > 0)
            scroll.horizontalNormalizedPosition = (index * scrollDifference);
    }
}
