/*
 * Pages through instruction steps, each a child of this RectTransform, showing one at a time with
 * next and previous buttons. Changing currentStep lays the panel out again. UpdateLayout then
 * fades in the chosen step, fades out the others and shows only the buttons that lead somewhere.
 * Awake hides every step at once, and the buttons are wired only while the component is enabled.
 */
using CustomUI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class InstructionsController : CustomUIBehaviour
{
    public Button nextButton;
    public Button prevButton;

    [SerializeField] private int m_CurrentStep;

    public int currentStep { get { return m_CurrentStep; } set { SetProperty(ref m_CurrentStep, value); } }
    public int totalSteps { get { return rectTransform.childCount; } }

    protected override void Awake()
    {
        base.Awake();

        for (int i = 0; i < totalSteps; ++i)
        {
            ToggleStep(i, false, true);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        nextButton.onClick.AddListener(NextStep);
        // Removed again in OnDisable, so re-enabling does not add the handlers twice.
        prevButton.onClick.AddListener(PrevStep);

        // Restarts at step 0 each time the panel is enabled; a change of currentStep lays the steps
        // out again through SetProperty.
        currentStep = 0;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        nextButton.onClick.RemoveListener(NextStep);
        prevButton.onClick.RemoveListener(PrevStep);
    }

    protected override void UpdateLayout()
    {
        base.UpdateLayout();

        ShowStep(currentStep);
    }

    private void ToggleStep(int i, bool active, bool instant)
    {
        Transform step = rectTransform.GetChild(i);

        // In play mode every step stays active and only its Image alpha fades, over 0.3 seconds or
        // at once when instant; edit mode toggles the GameObject instead.
        if (Application.isPlaying)
        {
            step.gameObject.SetActive(true);
            step.GetComponent<Image>().DOFade((active) ? (1f) : (0f), (instant) ? (0f) : (0.3f));
        }
        else
        {
            step.gameObject.SetActive(active);
        }
    }

    private void ShowStep(int step)
    {
        for (int i = 0; i < totalSteps; ++i)
        {
            ToggleStep(i, i == step, false);
        }

        UpdateNav();
    }

    private void UpdateNav()
    {
        // Example with 3 steps: step 0 shows only next, step 1 shows both, and step 2 shows only
        // prev.
        nextButton.gameObject.SetActive(currentStep < totalSteps - 1);
        prevButton.gameObject.SetActive(currentStep > 0);
    }

    private void PrevStep()
    {
        if (currentStep == 0) { return; }

        currentStep--;
    }

    private void NextStep()
    {
        if (currentStep == totalSteps - 1) { return; }

        currentStep++;
    }
}
