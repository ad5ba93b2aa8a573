/*
 * Makes sprite regions of a map clickable, each with its own PlayableDirector timeline. Static
 * fields shared by all instances track the one selected button and the one playing timeline. A
 * click deselects the previous button, rewinds and stops the previous timeline, and plays this
 * one. Update recolours the sprite every frame from the selected flag, using colours from a
 * MapButtonData asset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;

[RequireComponent(typeof(PlayableDirector))]
[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(PolygonCollider2D))]
public class MapButtonController : MonoBehaviour, IPointerClickHandler
{
    public MapButtonData data;
    public bool selected;

    protected PlayableDirector playableDirector;
    protected static PlayableDirector currentPlayable;
    /// <summary>
    /// Static, so they outlive the scene; a destroyed button or director tests false in the checks
    /// below.
    /// </summary>
    protected static MapButtonController currentButton;
    private SpriteRenderer m_SpriteRenderer;

    public SpriteRenderer spriteRenderer
    {
        get
        {
            if (!m_SpriteRenderer)
            {
                m_SpriteRenderer = GetComponent<SpriteRenderer>();
            }

            return m_SpriteRenderer;
        }
    }

    void Awake()
    {
        this.playableDirector = GetComponent<PlayableDirector>();

        SetSelected(false);
    }

    void Start()
    {
        StartCoroutine(GotoFirstFrame());
    }

    private IEnumerator GotoFirstFrame()
    {
        // Waits one frame before rewinding and another before Evaluate, so the timeline's first
        // frame is shown without playing it.
        yield return null;

        this.playableDirector.time = 0;

        yield return null;

        this.playableDirector.Evaluate();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (currentButton && currentButton != this)
        {
            currentButton.SetSelected(false);
        }

        currentButton = this;

        SetSelected(true);

        Play();
    }

    public void Play()
    {
        if (currentPlayable)
        {
            // Clicking the same button again rewinds its timeline and plays it from the start.
            currentPlayable.time = 0;

            if (currentPlayable != playableDirector)
            {
                // A different previous timeline is rewound now and stopped one frame later.
                StartCoroutine(WaitAndStopPlayable(currentPlayable));
            }
        }

        currentPlayable = this.playableDirector;
        this.playableDirector.Play();
    }

    private IEnumerator WaitAndStopPlayable(PlayableDirector playable)
    {
        yield return null;

        playable.Stop();
    }

    void Update()
    {
        Color color = (selected) ? (data.selectedColor) : (data.defaultColor);

        if (spriteRenderer.color != color)
        {
            spriteRenderer.color = color;
        }
    }

    public void SetSelected(bool selected)
    {
        this.selected = selected;
    }
}
