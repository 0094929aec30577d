/*
 * Sets an NGUI sprite's name from a localized key and can snap it to pixel size and a fixed scale.
 * The lookup runs on enable, at Start and on each localization change while enabled.
 */
using Project.Controllers;
using Project.Events;
using UnityEngine;

public class SpriteNguiLocalization : MonoBehaviour, IEventListener<LocalizationChangedEvent>
{
    [SerializeField]
    private UISprite spriteField;
    [SerializeField]
    private string spriteKey;
    [SerializeField] private bool autoSnap;
    [SerializeField] private bool changeScaleOnSnap;
    /// <summary>
    /// Uniform X and Y scale applied after a snap. Z is always set to 1.
    /// </summary>
    [SerializeField] private float targetScale=1;
    
    private void Start()
    {
        spriteField.spriteName = LocalizationController.GetText(spriteKey);
        if (autoSnap)
        {
            // MakePixelPerfect resizes the sprite to its source size, and the optional scale is
            // then applied on top.
            spriteField.MakePixelPerfect();
            if (changeScaleOnSnap)
            {
                transform.localScale = new Vector3(targetScale, targetScale, 1);
            }
        }
    }
    void OnEnable()
    {
        // On enable only the sprite name is set. Snapping happens in Start and in HandleEvent.
        spriteField.spriteName = LocalizationController.GetText(spriteKey);
        Notification<LocalizationChangedEvent>.AddListener(this);
    }

    void OnDisable()
    {
        Notification<LocalizationChangedEvent>.RemoveListener(this);
    }
    public void HandleEvent(LocalizationChangedEvent e)
    {
        spriteField.spriteName = LocalizationController.GetText(spriteKey);
        if (autoSnap)
        {
            spriteField.MakePixelPerfect();
            if (changeScaleOnSnap)
            {
                transform.localScale = new Vector3(targetScale, targetScale, 1);
            }
        }
    }
}
