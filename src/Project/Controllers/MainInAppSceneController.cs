/*
 * Returns to the previous screen one second after a purchase completes, and listens for shop
 * events only while enabled.
 */
namespace Project.Controllers
{
    using UnityEngine;

    public class MainInAppSceneController : MonoBehaviour, Project.Events.IEventListener<Project.Events.ShopEvent>
    {
        void Project.Events.IEventListener<Project.Events.ShopEvent>.HandleEvent(Project.Events.ShopEvent e) {
            if (e.Special == Project.Events.ShopEvent.PURCHASE_COMPLETE) {
                // Invoke calls GoNext by its name, so renaming it breaks the delayed return.
                Invoke("GoNext", 1.0f);
            }
        }

        void Start () {
        }
		
        void OnEnable(){
            Project.Events.Notification<Project.Events.ShopEvent>.AddListener(this);
        }
		
        void OnDisable(){
            Project.Events.Notification<Project.Events.ShopEvent>.RemoveListener(this);
        }

        void GoNext() {
            App.NavigateBack();
        }
    }
}
