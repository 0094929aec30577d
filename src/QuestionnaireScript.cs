/*
 * Drives a questionnaire that is shown once. Awake hides it if it was finished in an earlier
 * session (kept in PlayerPrefs) or closed during this run. Start raises the started event. The
 * close and OK buttons raise the skipped or finished event and set the matching flag.
 */
using UnityEngine;
using Project.Events;
public class QuestionnaireScript : MonoBehaviour
{
    public const string PlayerPrefsKey = "survey_csompleted";

    /// <summary>
    /// This flag is static and not saved, so a skip lasts only until the app restarts.
    /// </summary>
    public static bool SurveyClosed = false;
    public static bool SurveyShown
    {
        get { return PlayerPrefs.GetInt(PlayerPrefsKey, 0) != 0; }
        set { PlayerPrefs.SetInt(PlayerPrefsKey, value ? 1 : 0); }
    }

    //Age data
    private int _baseAge = 3;

    protected void Awake()
    {
        if (SurveyShown || SurveyClosed)
            gameObject.SetActive(false);

    }

    // Use this for initialization
    public void Start ()
    {
        Notification<QuestionnaireEvent>.Notify(new QuestionnaireEvent(QuestionnaireEvent.STARTED));        
    }

    public void OnCloseButton()
    {
        Notification<QuestionnaireEvent>.Notify(new QuestionnaireEvent(QuestionnaireEvent.SKIPPED));
        SurveyClosed = true;
    }

    public void AnswerParent(bool isParent)
    {
    }

    public void OnGenderChoose(string sex)
    {
    }

    public void OnOkButton()
    {
        Notification<QuestionnaireEvent>.Notify(new QuestionnaireEvent(QuestionnaireEvent.FINISHED));
        SurveyShown = true;
    }

  
    public void OnAgeIncrease(UILabel currentText)
    {
        // The age is kept between 1 and 19, and the label is refreshed even at a limit. For
        // example, pressing increase at 19 leaves 19.
        if (_baseAge < 19)
        {
            _baseAge++;
        }

        currentText.text = _baseAge.ToString();
    }

    public void OnAgeDecrease(UILabel currentText)
    {
        if (_baseAge > 1)
        {
            _baseAge--;

        }
        currentText.text = _baseAge.ToString();
    }

     
}
