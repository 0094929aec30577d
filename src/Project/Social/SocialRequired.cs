/*
 * Keeps its GameObject active only while SocialData.IsAvailable holds, checking in Start and on
 * every change of SocialData.Current.
 */
using UnityEngine;

namespace Project.Social
{
    public class SocialRequired : MonoBehaviour
    {
        void Awake()
        {
            // Subscribing in Awake and OnDestroy rather than in OnEnable keeps the handler
            // attached while the object is inactive, so it can reactivate itself.
            SocialData.OnCurrentChanged += HandleSocialChanged;
        }

        void OnDestroy()
        {
            SocialData.OnCurrentChanged -= HandleSocialChanged;
        }

	    void Start () 
        {
            HandleSocialChanged();
	    }

        private void HandleSocialChanged()
        {
            gameObject.SetActive(SocialData.IsAvailable());
        }
    }
}
