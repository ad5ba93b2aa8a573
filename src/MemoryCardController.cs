/*
 * A clickable memory card made of face and back images that flips by rotating them about the Y
 * axis. A click on an interactable, face-down card sets flipped and raises onFlip with the card.
 * The flipped setter lays the card out again, and UpdateLayout applies faceSprite and animates the
 * rotation. DelayedUnflip turns the card face down after a second. ResetCard cancels that and
 * makes the card face down and clickable again.
 */
using System;
using System.Collections;
using CustomUI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MemoryCardController : CustomUIBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Carries the card that flipped to listeners, which can be set in the inspector.
    /// </summary>
    [Serializable]
    public class MemoryCardFlipEvent : UnityEvent<MemoryCardController> { }

    [SerializeField] private Image m_Face;
    [SerializeField] private Image m_Back;
    [SerializeField] private Sprite m_FaceSprite;
    [SerializeField] private bool m_Interactable;
    [SerializeField] private bool m_Flipped;
    [SerializeField] private MemoryCardFlipEvent m_OnFlip = new MemoryCardFlipEvent();

    private const float flipDuration = 0.1f;

    /// <summary>
    /// Seconds a card stays face up after DelayedUnflip before turning back.
    /// </summary>
    private const float unflipDelay = 1f;
    private Coroutine delayedUnflipCoroutine;

    public MemoryCardFlipEvent onFlip { get { return this.m_OnFlip; } set { this.m_OnFlip = value; } }
    public Image face { get { return this.m_Face; } set { this.SetProperty(ref this.m_Face, value); } }
    public Image back { get { return this.m_Back; } set { this.SetProperty(ref this.m_Back, value); } }
    public Sprite faceSprite { get { return this.m_FaceSprite; } set { this.SetProperty(ref this.m_FaceSprite, value); } }
    public bool interactable { get { return this.m_Interactable; } set { this.SetProperty(ref this.m_Interactable, value); } }
    public bool flipped { get { return this.m_Flipped; } set { this.SetProperty(ref this.m_Flipped, value); } }

    protected override void Awake()
    {
        // Set on the field, not the property, and laid out instantly, so each card starts face
        // down with no animation.
        this.m_Flipped = false;

        UpdateCardState(true);
    }

    public void ResetCard()
    {
        // Stops a pending DelayedUnflip so it cannot turn the card back after the reset.
        StopAllCoroutines();

        flipped = false;
        interactable = true;
    }

    protected override void UpdateLayout()
    {
        base.UpdateLayout();

        if (this.faceSprite != null)
        {
            this.face.sprite = this.faceSprite;
        }

        UpdateCardState(false);
    }

    private void UpdateCardState(bool instant)
    {
        // An image at 90 degrees is edge-on and unseen. Face up means face 0 and back -90; face
        // down means face 90 and back 0.
        Vector3 faceRotation = new Vector3(0, this.flipped ? 0 : 90, 0);
        Vector3 backRotation = new Vector3(0, this.flipped ? -90 : 0, 0);

        if (Application.isPlaying && !instant)
        {
            this.face.gameObject.SetActive(true);
            this.back.gameObject.SetActive(true);

            // The image turning away goes first and the other starts after flipDuration, so a flip
            // takes 0.2 seconds and only one side shows at a time.
            this.face.transform.DOLocalRotate(faceRotation, flipDuration).SetDelay((this.flipped) ? (flipDuration) : (0f));
            this.back.transform.DOLocalRotate(backRotation, flipDuration).SetDelay((this.flipped) ? (0f) : (flipDuration));
        }
        else
        {
            this.face.transform.localRotation = Quaternion.Euler(faceRotation);
            this.back.transform.localRotation = Quaternion.Euler(backRotation);
        }
    }

    protected override void FindObjects()
    {
        base.FindObjects();

        this.face = transform.FindObject<Image>("Face");
        this.back = transform.FindObject<Image>("Back");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Face-up or non-interactable cards ignore clicks, so one card cannot raise onFlip twice
        // while face up.
        if (this.interactable == false || this.flipped == true)
        {
            return;
        }

        SFX.Instance.PlayOneShot(SFXData.Type.ButtonDefault);

        this.flipped = true;

        this.onFlip.Invoke(this);
    }

    public void DelayedUnflip()
    {
        // Each call starts a separate wait, and ResetCard cancels them.
        this.delayedUnflipCoroutine = StartCoroutine(DelayedUnflipCoroutine());
    }

    IEnumerator DelayedUnflipCoroutine()
    {
        yield return new WaitForSeconds(unflipDelay);

        flipped = false;
    }
}
