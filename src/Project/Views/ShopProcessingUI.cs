/*
 * Shows a processing overlay between PROCESSING_BEGIN and PROCESSING_END events and an error panel
 * on an UnexpectedEvent ERROR.
 */
using Project.Events;

using UnityEngine;

namespace Project.Views
{
    public class ShopProcessingUI : MonoBehaviour, IEventListener<ProcessingEvent>, IEventListener<UnexpectedEvent>
    {
        [SerializeField]
        private GameObject processingUI;
        [SerializeField]
        private GameObject errorUI;

        void IEventListener<ProcessingEvent>.HandleEvent (ProcessingEvent e)
        {
            if (object.ReferenceEquals (e.Special, ProcessingEvent.PROCESSING_BEGIN)) {
                UIHelper.Activate (processingUI, true);
            }

            // The two checks are independent; an event carrying any other marker leaves the
            // overlay as it is.
            if (object.ReferenceEquals (e.Special, ProcessingEvent.PROCESSING_END)) {
                UIHelper.Activate (processingUI, false);
            }
        }

        void IEventListener<UnexpectedEvent>.HandleEvent (UnexpectedEvent e)
        {
            if (object.ReferenceEquals (e.Special, UnexpectedEvent.ERROR)) {
                // The error panel is only switched on here; nothing in this class hides it again.
                UIHelper.Activate (errorUI, true);
            }
        }

        /// <summary>
        /// Both streams are heard only while enabled, so events raised while inactive are missed
        /// and the overlay keeps its last state.
        /// </summary>
        void OnEnable ()
        {
            Notification<ProcessingEvent>.AddListener (this);
            Notification<UnexpectedEvent>.AddListener (this);
        }

        void OnDisable ()
        {
            Notification<ProcessingEvent>.RemoveListener (this);
            Notification<UnexpectedEvent>.RemoveListener (this);
        }
    }
}
