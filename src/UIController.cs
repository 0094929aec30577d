/*
 * Keeps the one scene instance behind static helpers that show a tip cloud with a scaled sprite
 * for the avatar being dragged, hold that avatar, or clear it. IsActive and IsHolded are shared
 * static flags that these helpers set. Awake stores the instance, so the static calls need this
 * object awake first. While enabled it is registered with Gameplay and as a GameEvent listener,
 * and when the game finishes it navigates to the game-over screen, with an optional delay.
 */
using UnityEngine;
using Project;
using Project.Events;

public class UIController : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
{
    [SerializeField]
    private NavigationInfo gameOverNavigation;
    [HideInInspector]
    public AvatarDragStateController currentAvatatStateController;
    public SpriteRenderer BigImageTip;
    public SpriteRenderer SmallImageTip;
    public GameObject Cloud;
    /// <summary>
    /// IsActive is true while a tip is offered and false after Hold or Clear; IsHolded is set only
    /// by Hold and cleared by both Reset and Clear.
    /// </summary>
    public static bool IsActive = false;
    public static bool IsHolded = false;
    private static UIController Instance;

    [Header("GameOver Settings")]
    [SerializeField]
    private float delayBeforeShowGameOver = 1f;
        
    void IEventListener<GameEvent>.HandleEvent(GameEvent e)
    {
    }

    void IGameplayElement.GameStart(IGameplayContext context)
    {
    }

    void IGameplayElement.GameUpdate(IGameplayContext context)
    {
    }
        
    /// <summary>
    /// A zero or negative delay navigates at once; otherwise Invoke calls ShowGameOver by its name,
    /// so renaming that method breaks only the delayed path.
    /// </summary>
    void IGameplayElement.GameFinish(IGameplayContext context)
    {
        //Используем invoke тк в некоторых сценах нам нужно сделать задержку, чтобы показать превьюшку, чтобы была видна анимация
        if (delayBeforeShowGameOver > 0)
        {
            Invoke("ShowGameOver", delayBeforeShowGameOver);
        }
        else
        {
            ShowGameOver();
        }
    }

    void Awake()
    {
        Instance = this;
    }

    public static void ResetInteractableTip()
    {
        UIController.IsHolded = false;
        // Reuses the sprite of the stored controller, so this needs an earlier InteractableTip
        // call and no Clear since.
        UIController.ShowTip(Instance.currentAvatatStateController.GetSprite());
        UIController.IsActive = true;
    }

    public static void ClearInteractableTip()
    {
        UIController.IsHolded = false;
        Debug.Log("FINISH TIP");
        Instance.currentAvatatStateController = null;
        UIController.IsActive = false;
    }

    public static void SetProgress(float current, float total)
    {

    }

    /// <summary>
    /// The source position is ignored; the cloud's current world position is returned.
    /// </summary>
    public static Vector3 GetCloudPosition(Vector3 sourcePosition)
    {
        Transform transform = Instance.Cloud.GetComponent<Transform>();
        Vector3 target = transform.position;
        
        return target;
    }

    public static UIController GetInstance()
    {
        return Instance;
    }

    public static void InteractableTip(AvatarDragStateController avatarDragStateController)
    {
        Debug.Log("START TIP");
        UIController.IsActive = true;

        Sprite sprite = avatarDragStateController.GetSprite();
        UIController.ShowTip(sprite);

        // Stored after the tip is shown, so Hold and ResetInteractableTip can reach this
        // controller later.
        Instance.currentAvatatStateController = avatarDragStateController;
    }

    public static void ShowTip(Sprite sprite)
    {
        if (Instance != null)
        {
            Instance.Cloud.SetActive(true);
            Instance.BigImageTip.sprite = sprite;
            Instance.BigImageTip.gameObject.SetActive(true);

            //Скейлим так чтобы все занимали описанный размер
            float size = 1;

            // Fits the texture within 150 by 110 pixels, capped at 1.7: a 300x100 texture gives
            // min(0.5, 1.1) = 0.5, and a 50x50 one gives min(3, 2.2) and is then capped to 1.7.
            size = Mathf.Min(150f / sprite.texture.width, 110f / sprite.texture.height);
            size = Mathf.Min(size, 1.7f);
            Instance.BigImageTip.gameObject.transform.localScale = new Vector3(size, size, 1);
        }
    }

    public static void HideTip()
    {
        if (Instance != null)
        {
            // The cloud stays visible while a dragged controller is still stored.
            if (Instance.currentAvatatStateController == null)
            {
                Instance.Cloud.SetActive(false);
            }
        }
    }
    
    public void RestartGame()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Does nothing without a current controller; otherwise activates it, clears IsActive and hides
    /// the cloud.
    /// </summary>
    public void Hold() {
        if (currentAvatatStateController != null)
        {
            Debug.Log("HOLD");
            UIController.IsHolded = true;
            currentAvatatStateController.Activate();
            UIController.IsActive = false;

            Instance.Cloud.SetActive(false);
        }
    }

    private void ShowGameOver()
    {
        App.Navigate(gameOverNavigation);
    }
    
    private void OnEnable()
    {
        Gameplay.AddElement(this);
        Notification<GameEvent>.AddListener(this);
    }

    private void OnDisable()
    {
        Gameplay.RemoveElement(this);
        Notification<GameEvent>.RemoveListener(this);
    }
}
