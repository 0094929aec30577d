/*
 * Event type carrying one of three fixed specials that mark the questionnaire being started,
 * skipped or finished, and is raised by QuestionnaireScript.
 */
namespace Project.Events
{
    public class QuestionnaireEvent : ExtendedEvent
    {
        public QuestionnaireEvent(EventSpecial special) : base(special) {}
            
        public static readonly EventSpecial STARTED = new EventSpecial("Questionnaire Started");
        public static readonly EventSpecial SKIPPED = new EventSpecial("Questionnaire Paused");
        public static readonly EventSpecial FINISHED = new EventSpecial("Questionnaire Finished");
    }
}
