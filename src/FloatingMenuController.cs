/*
 * Opens and closes a side drawer by changing its width between zero and drawerWidth. Awake closes
 * it at once. In edit mode, UpdateLayout snaps the drawer to the serialized menuOpen value. In
 * play mode, open, close and toggle animate the width with DOTween.
 */
using CustomUI;
using DG.Tweening;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
[ExecuteInEditMode]
public class FloatingMenuController : CustomUIBehaviour
{
    [SerializeField] private bool m_MenuOpen;
    [SerializeField] private RectTransform m_Drawer;
    [SerializeField] private float m_DrawerWidth;

    public bool menuOpen { get { return m_MenuOpen; } set { SetProperty(ref m_MenuOpen, value); } }
    public RectTransform drawer { get { return m_Drawer; } set { SetProperty(ref m_Drawer, value); } }
    public float drawerWidth { get { return m_DrawerWidth; } set { SetProperty(ref m_DrawerWidth, value); } }

    protected override void Awake()
    {
        base.Awake();

        ToggleMenu(false, true);
    }

    protected override void UpdateLayout()
    {
        base.UpdateLayout();

        ToggleMenu(m_MenuOpen, false);
    }

    public void OpenMenu()
    {
        ToggleMenu(true, false);
    }

    public void CloseMenu()
    {
        ToggleMenu(false, false);
    }

    public void ToggleMenu()
    {
        ToggleMenu(!menuOpen, false);
    }

    public void ToggleMenu(bool open, bool instant)
    {
        this.m_MenuOpen = open;

        // Only the width changes: drawerWidth 300 gives a 300-wide drawer when open and 0 when
        // closed, with height kept.
        float targetWidth = this.m_MenuOpen ? this.drawerWidth : 0f;

        if (Application.isPlaying && !instant)
        {
            // A 0.3 second tween on sizeDelta; edit mode and instant calls set the width directly
            // instead.
            this.m_Drawer.DOSizeDelta(new Vector2(targetWidth, this.m_Drawer.sizeDelta.y), 0.3f);
        }
        else
        {
            this.m_Drawer.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, targetWidth);
        }
    }

    protected override void FindObjects()
    {
        base.FindObjects();

        // Replaces any assigned drawer with the child named Drawer.
        drawer = transform.FindObject<RectTransform>("Drawer");
    }
}
