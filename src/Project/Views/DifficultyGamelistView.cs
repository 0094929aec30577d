/*
 * A card in a scrolling difficulty list that shows the difficulty after the current one, its star
 * total and whether it is locked. Start picks the mode, title and avatar, draws the view and hooks
 * the scroll centering callback. A click raises OnClick; when the card is open and centered, it
 * also switches to the card's difficulty and navigates on. HitLocker unlocks the card, and
 * UpdateView and UpdateViewOnStart redraw the star count and locked state from player progress.
 */
using System;
using Project.Avatars.Masha;
using Project.Events;
using UnityEngine;

namespace Project.Views
{
	public class DifficultyGamelistView : MonoBehaviour, IEventListener<GameEvent>, IUnlockable
	{
		public event Action<DifficultyGamelistView> OnClick;
		public event Action<DifficultyGamelistView> OnSelect;

		[HideInInspector]
		public bool isOpened;
		[HideInInspector]
		public bool _isSelected;

		private DifficultyMode mode;

		[SerializeField]
		private GameObject titleHolder;

		[SerializeField]
		private StarsView starsHolder;

		[SerializeField]
		private UILabel scoreLabel;

		[SerializeField]
		private GameObject requiredStarsHolder;

		[SerializeField]
		private GameObject closedView;

	    [SerializeField] private MashaAvatarController avatarController;

		[SerializeField]
		private GameObject easyTitleText;

		[SerializeField]
		private GameObject mediumTitleText;
		
		[SerializeField]
		private GameObject hardTitleText;

	    [SerializeField] 
		private GameObject scoreView;

		[SerializeField]
		private NavigationInfo nextNavigation;

		private UICenterOnChild centerOnChild;
	    private int _lockedCount;

		void IEventListener<GameEvent>.HandleEvent(GameEvent e)
		{
		}

		private void Start()
		{
			Collider collider = GetComponentInChildren<Collider>();

			if (collider != null)
			{
				UIHelper.AttachOnClick(collider.gameObject, HandleOnClick);
			}

			mode = DifficultyMode.Easy;

			// The loop stops one short of the last entry so that i + 1 stays in range. If the
			// current difficulty is last or not found, mode stays Easy. Example: with Easy, Normal
			// and Hard and current Normal, the card shows Hard.
			for (int i = 0; i < App.GetDifficultiesTypes().Length - 1; i++)
			{
			    if (App.GetDifficultiesTypes()[i] == App.CurrentDifficulty)
			    {
			        mode = App.GetDifficultiesTypes()[i + 1];
			        break;
			    }
			}

			easyTitleText.SetActive(false);
			mediumTitleText.SetActive(false);
			hardTitleText.SetActive(false);

		    // Any mode other than Hard or Easy shows the medium title.
		    if (mode.Equals(DifficultyMode.Hard))
		    {
		        hardTitleText.SetActive(true);
		    }
		    else if (mode.Equals(DifficultyMode.Easy))
		    {
                easyTitleText.SetActive(true);
			}
            else
		    {
		        mediumTitleText.SetActive(true);
		    }
            
			GetComponentInChildren<Project.Avatars.AvatarLoader>().SetAvatarMode(mode);

			UpdateView();

			// This throws if no UIScrollView parent exists. The card's selected state is set only
			// by this centering callback.
			centerOnChild = GetComponentInParent<UIScrollView>().centerOnChild;
			centerOnChild.onFinished += OnFinishCentered;
		}

	    void Update()
	    {
	        // The score view hides while the card sits within 0.25 world units of x = 0.
	        if (transform.position.x > -0.25 && transform.position.x < 0.25)
            {
	            scoreView.SetActive(false);
	        }else
                scoreView.SetActive(true);
	    }

		private void HandleOnClick(GameObject obj)
		{
		    // A locked card still raises OnClick after the sound, but only an open, selected card
		    // changes the difficulty.
		    if (!isOpened)
		    {
		        SoundManager.Instance.PlaySound("closedDiffClick");
		    }

		    if (OnClick != null)
			{
				OnClick(this);
			}

			if (isOpened && _isSelected)
			{
				App.ChangeDifficulty(mode);
				App.Navigate(nextNavigation);
			}
		}

		private void OnFinishCentered()
		{   
			// The card is selected only when the scroll has centered exactly this card's object.
			_isSelected = centerOnChild.centeredObject == gameObject;
		}

		private void SetActive(bool state)
		{
			avatarController.isAnimationEnabled = state;
		}

		public DifficultyMode Mode
		{
			get { return mode; }
			set { mode = value; }
		}

		public void HitLocker()
		{
		    _lockedCount++;
            
		    if (_lockedCount >= 1)
		    {
                // Clears the just-opened flag for this mode on the first game name, then shows the
                // card as open.
                App.Player.Progress.UpdateGameJustOpenedState(App.Player.Progress.GetGameNames()[0], mode, false);
                isOpened = true;
                UpdateView();
            }
		}

		public Vector3 GetLockerPosition()
		{
			return closedView.transform.position;
		}

		private void OnEnable()
		{
			Notification<GameEvent>.AddListener(this);
		}

		private void OnDisable()
		{
			Notification<GameEvent>.RemoveListener(this);
		}

	    public void UpdateView()
	    {
            int maxStarsCount = App.GameManager.GetTotalStarsCount();
            // Unlike UpdateViewOnStart, the stars here come from the current difficulty rather
            // than this card's mode.
            int starsCountByMode = (int) App.Player.Progress.GetDifficultyLevelStarsCount(App.CurrentDifficulty);

	        UIHelper.SetText(scoreLabel, starsCountByMode + "/" + maxStarsCount);

	        if (starsHolder != null)
	        {
	            // Float division scales the stars to a five-star display: 30 of 60 gives 2.5.
	            starsHolder.SetStars((starsCountByMode/((float) maxStarsCount))*5);
	        }

	        if (App.Player.Progress.DifficultyLevelIsOpened(mode))
	        {
	            UIHelper.Activate(closedView, false);
	            isOpened = true;
	            Fading(false);
            }
            else
            {
                UIHelper.Activate(closedView, true);
	            isOpened = false;
	            // A locked card fades only when its mode was just opened.
	            if (App.Player.Progress.DifficultyLevelIsJustOpened(mode))
	            {
                    Fading(true);
                }
            }
        }

        private void Fading(bool state)
        {
            TweenColor[] anims = GetComponentsInChildren<TweenColor>();

            foreach (TweenColor anim in anims)
            {
                // Each color tween restarts from the beginning and runs only while fading is on.
                anim.ResetToBeginning();
                anim.enabled = state;
            }
        }

	    public void UpdateViewOnStart()
	    {
            int maxStarsCount = App.GameManager.GetTotalStarsCount();
            int starsCountByMode = (int)App.Player.Progress.GetDifficultyLevelStarsCount(mode);

	        UIHelper.SetText(scoreLabel, starsCountByMode + "/" + maxStarsCount);

	        if (starsHolder != null)
	        {
	            starsHolder.SetStars((starsCountByMode/((float) maxStarsCount))*5);
	        }
            
	        // Just-opened is checked first, so a just-opened mode still shows as locked here even
	        // if it also counts as opened.
	        if (App.Player.Progress.DifficultyLevelIsJustOpened(mode))
	        {
	            UIHelper.Activate(closedView, true);
	            isOpened = false;
	        }
	        else if (App.Player.Progress.DifficultyLevelIsOpened(mode))
	        {
	            UIHelper.Activate(closedView, false);
	            isOpened = true;
	        }
	        else
	        {
	            UIHelper.Activate(closedView, true);
	            isOpened = false;
	        }
	    }

	    public static GameView GetView(GameObject target)
	    {
	        if (target == null) return null;
	        return target.GetComponentInChildren<GameView>();
	    }
	}
}
