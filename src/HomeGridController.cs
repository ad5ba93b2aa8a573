/*
 * Sizes a GridLayoutGroup's columns to the screen. It uses one column unless the screen is wider
 * than 1.5 times its height, and two otherwise. Cell width is split from this container's width
 * and capped at maxColumnWidth. It runs in the vertical layout pass and in edit mode too.
 */
using CustomUI;
using UnityEngine;
using UnityEngine.UI;

// based off this AspectRatioManager
// https://forum.unity.com/threads/aspect-ratio-aware-grid-layout-group.146998/#post-1873475

[ExecuteInEditMode]
public class HomeGridController : CustomUIBehaviour, ILayoutController
{
    public GridLayoutGroup gridLayout;
    public float maxColumnWidth = 266f;

    public void SetLayoutHorizontal()
    {
        // nothing
    }

    public void SetLayoutVertical()
    {
        float ratio = 1f * Screen.width / Screen.height;
        gridLayout.constraintCount = (ratio > 1.5f) ? (2) : (1);

        float containerWidth = this.rectTransform.rect.width;
        float columns = gridLayout.constraintCount;
        float spacingX = columns > 1 ? gridLayout.spacing.x : 0;
        // Example: a 600-wide container, 2 columns and 20 spacing give (600 - 20) / 2 = 290,
        // capped to 266; cell height is kept.
        float availableWidth = (containerWidth - (columns - 1) * spacingX) / columns;

        // Don't exceed maxColumnWidth
        availableWidth = Mathf.Min(availableWidth, maxColumnWidth);

        // Update the cell size
        gridLayout.cellSize = new Vector2(availableWidth, gridLayout.cellSize.y);
    }

    protected override void FindObjects()
    {
        base.FindObjects();

        if (!gridLayout)
        {
            gridLayout = GetComponent<GridLayoutGroup>();
        }
    }
}
