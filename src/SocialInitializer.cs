using UnityEngine;

/// <summary>
/// Initializes SocialManager when this object starts.
/// </summary>
public class SocialInitializer : MonoBehaviour {
    // Use this for initialization
    void Start () 
    {
        SocialManager.Initialize();
	}
}
