/*
 * Cycles through the sprites loaded from the Resources path spriteName. Each frame goes to a
 * SpriteRenderer or, if there is none, to an Image on the same object. Update advances the frame
 * once the accumulated time exceeds the interval 1/fps. SetDirty recomputes that interval when fps
 * changes or the component is enabled. Play loops, and PlayOnce stops once the frame wraps back to
 * the first. Pause freezes the current frame, and Stop shows frame zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpriteSheetAnimation : UIBehaviour
{
    public string spriteName;

    [SerializeField]
    private float m_Fps;

    [SerializeField]
    private bool m_Loop;

    public bool autoPlay;

    private Sprite[] m_Sprites;
    private Image m_Image;
    private SpriteRenderer m_SpriteRenderer;
    /// <summary>
    /// The frame starts at -1, so the first advance in UpdateAnimation lands on frame 0.
    /// </summary>
    private int m_CurrentFrame = -1;
    private float m_CurrentTime;
    private float m_Interval;
    private bool m_Playing;

    public float fps
    {
        get
        {
            return m_Fps; 
        }
        set
        {
            SetProperty(ref m_Fps, value);
        }
    }

    public bool loop
    {
        get
        {
            return m_Loop;
        }
        set
        {
            SetProperty(ref m_Loop, value);
        }
    }

    protected override void Awake()
    {
        m_SpriteRenderer = GetComponent<SpriteRenderer>();

        if (!m_SpriteRenderer)
        {
            m_Image = GetComponent<Image>();
        }

        LoadSprites();

        SetDirty();
    }

    protected override void OnEnable()
    {
        SetDirty();

        if (m_Sprites != null && autoPlay)
        {
            Play();
        }
    }

    protected override void Start()
    {
        if (autoPlay)
        {
            Play();
        }
    }

    protected void Update()
    {
        UpdateAnimation();
    }

    public void Play()
    {
        // Play overrides the serialized loop setting with true, and PlayOnce sets it to false.
        m_Loop = true;
        m_Playing = true;
    }

    public void PlayOnce()
    {
        m_Loop = false;
        m_Playing = true;
    }

    public void Pause()
    {
        m_Playing = false;
    }

    public void Stop()
    {
        m_Playing = false;

        m_CurrentFrame = 0;

        UpdateCurrentFrame();
    }

    private void UpdateAnimation()
    {
        if (!m_Playing)
        {
            return;
        }

        m_CurrentTime += Time.deltaTime;

        // At fps 10 the interval is 0.1s. The timer resets to zero rather than subtracting the
        // interval, so any time past 0.1s is dropped.
        if (m_CurrentTime > m_Interval)
        {
            m_CurrentTime = 0;

            m_CurrentFrame++;

            // On wrapping, frame 0 is shown even when a non-looping play stops here.
            if (m_CurrentFrame == m_Sprites.Length)
            {
                m_CurrentFrame = 0;

                if (!m_Loop)
                {
                    m_Playing = false;
                }
            }

            UpdateCurrentFrame();
        }
    }

    private void UpdateCurrentFrame()
    {
        if (m_Sprites == null)
        {
            return;
        }

        var sprite = m_Sprites[m_CurrentFrame];

        if (m_SpriteRenderer)
        {
            m_SpriteRenderer.sprite = sprite;
        }
        else if (m_Image)
        {
            m_Image.sprite = sprite;
        }
    }

    private void LoadSprites()
    {
        m_Sprites = Resources.LoadAll<Sprite>(spriteName);
    }

    protected void SetProperty<T>(ref T currentValue, T newValue)
    {
        // An unchanged value returns without marking dirty, and two nulls count as equal.
        if (currentValue == null && newValue == null || currentValue != null && currentValue.Equals(newValue))
        {
            return;
        }
        
        currentValue = newValue;
        SetDirty();
    }

    protected void SetDirty()
    {
        // An inactive component skips the recompute, and OnEnable calls SetDirty again so the
        // interval catches up.
        if (!IsActive())
        {
            return;
        }

        m_Interval = 1 / m_Fps;
    }
}
