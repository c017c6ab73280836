/*
 * Animates an NGUI slider through fixed stages. Start sets stage targets 0.2, 0.9 and 1 with
 * durations of 2, 1 and 1 seconds. Each changeStep snaps the slider to the previous target and
 * opens the next stage. Update then moves the value linearly toward that stage's target, or
 * callers push it by a fraction using changeSliderValue.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {

    private float stepStart;
    private float stepEnd;
    private int curStep;
    private bool canSlide;
    private float stepProgressLength;

    private UISlider slider;

    public float[] steps {
        set;
        get;
    }

    public float[] stepTimes {
        set;
        get;
    }

    public bool startLoading {
        set;
        get;
    }

	// Use this for initialization
	void Start () {
        slider = gameObject.GetComponent<UISlider>();
        slider.value = 0;
        steps = new float[] { 0.2f, 0.9f, 1f };
        stepTimes = new float[] { 2f, 1f, 1f };
        curStep = -1;

        stepStart = 0;
        stepEnd = 0;
        stepProgressLength = 0;
	}
	
	// Update is called once per frame
	void Update () {

        if (curStep >= 0 && slider.value <= stepEnd && canSlide)
        {
            float time = Time.deltaTime;
            float stepDurationTime = stepTimes[curStep];

            // The increment is the stage span scaled by the frame's share of the stage duration.
            // For example, in stage 1 (0.2 to 0.9 over 1 s), a 0.02 s frame adds 0.014, clamped so
            // the value stops at stepEnd.
            float additionalValue = time * (stepEnd - stepStart) / stepDurationTime;
            if (slider.value + additionalValue > stepEnd) additionalValue = stepEnd - slider.value;

            slider.value += additionalValue;
        }
	}

    public void changeStep(bool canMoveSlider = true)
    {
        if (curStep + 1 < steps.Length)
        {
            slider.value = stepEnd;
            curStep += 1;
            stepStart = stepEnd;
            stepEnd = steps[curStep];
            // The slider was just set to the old target, so this equals stepEnd minus stepStart;
            // changeSliderValue(0.5) in stage 1 adds 0.35, with no clamp.
            stepProgressLength = stepEnd - slider.value;
            canSlide = canMoveSlider;
        }
       
    }

    public void changeSliderValue(float percentage)
    {
        slider.value += percentage * stepProgressLength;
    }
}
