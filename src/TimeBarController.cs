/*
 * Shows scenario time progress as a clamped fill bar and the candy reward as the multiplier times
 * the minimum candy count. It also declares a serializable border and multiplier pair, plus a
 * comparer that orders such pairs by border.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class TimeBarConfiguration
{
    [Range(0.0f, 1.0f)]
    public float timeBorder;

    [Range(0, 30)]
    public int multiplier;
}

/// <summary>
/// Orders configurations by ascending timeBorder; equal borders compare as 0, so a sort leaves
/// their relative order undefined.
/// </summary>
class TimeBarConfigComparer : IComparer<TimeBarConfiguration>
{
    public int Compare(TimeBarConfiguration x, TimeBarConfiguration y)
    {
        if (x.timeBorder < y.timeBorder)
        {
            return -1;
        }
        else if (x.timeBorder == y.timeBorder)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
}

public class TimeBarController : MonoBehaviour
{
    public Image progressBarImage;
    public Text candyLabel;

    void Update()
    {
        SetProgressBar(ScenarioController.Instance().timeProgress);
        // Recomputed each frame, so multiplier 3 with candyMinCount 5 shows "15" and follows any
        // change at once.
        candyLabel.text = (ScenarioController.Instance().GetCandyMultiplier() * ScenarioController.Instance().candyMinCount).ToString();
    }

    public void SetProgressBar(float value)
    {
        progressBarImage.fillAmount = Mathf.Max(Mathf.Min(value, 1.0f), 0.0f);
    }
}
