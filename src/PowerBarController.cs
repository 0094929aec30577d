/*
 * Each frame copies the scenario's time progress into a fill image and shows the current power
 * value as label text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerBarController : MonoBehaviour
{
    public Image progressBarImage;
    public Text candyLabel;

    void Update()
    {
        SetProgressBar(ScenarioController.Instance().timeProgress);
        candyLabel.text = ScenarioController.Instance().GetPowerValue().ToString();
    }

    public void SetProgressBar(float value)
    {
        // Clamps to 0..1, so 1.4 fills fully and -0.2 shows empty.
        progressBarImage.fillAmount = Mathf.Max(Mathf.Min(value, 1.0f), 0.0f);
    }
}
