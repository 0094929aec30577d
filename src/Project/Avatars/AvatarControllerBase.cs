/*
 * Drives a character's mood animations on top of an IAvatarModel. InitController looks for the
 * model under this GameObject, and Update adds up the time the model sits still, asking for the
 * "idle" pack once idleAnimationDelay is reached. A mood name is turned into an AnimationInfoPack
 * loaded from Resources, with defaultPack as the fallback. A random animation and one of its
 * random voice clips are then passed to the model. Subclasses choose the click/start mood through
 * GetAvatarMood.
 */
using UnityEngine;

using Project.Animations;
using Project.Services;

namespace Project.Avatars
{
	public class AvatarControllerBase : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake, so when several controllers exist, the one that woke last is the one held
		/// here.
		/// </summary>
		public static AvatarControllerBase Instance;

		//===========================================
		[Header("Анимации настроений")]

		[SerializeField]
		private string avatarName = "Unknown";
		
		/// <summary>
		/// Used when the mood name is null or empty, or when no pack exists at the Resources path
		/// built in GetAnimationPack.
		/// </summary>
		[SerializeField]
		private AnimationInfoPack defaultPack;

		//==========================================
		[SerializeField]
		bool animateOnClick = true;

		[SerializeField]
		bool animateOnStart = false;

		[SerializeField]
		float idleAnimationDelay = 20.0f;

		//==========================================
		[HideInInspector]
		public bool isAnimationEnabled = true;

		/// <summary>
		/// Seconds the model has spent not animating, added up in Update; reset to zero on any
		/// frame where the model reports it is animating.
		/// </summary>
		private float _idleTime = 0.0f;

		private IAvatarModel _avatarModel;

		void Awake()
		{
			Instance = this;
		}
		//==========================================
		void Start()
		{
			InitController();
		}

		protected virtual void InitController()
		{
			// Searches this GameObject and its active children. A null result leaves Update and
			// AnimateAvatar doing nothing until OnAvatarLoaded is called.
			_avatarModel = GetComponentInChildren(typeof(IAvatarModel)) as IAvatarModel;

			if ( animateOnStart )
			{
				AnimateAvatar();
			}
		}

		protected virtual void Update()
		{
			if ( _avatarModel == null )
				return;

			//------------------------------------
			if ( !_avatarModel.IsAnimating() )
			{
				_idleTime += Time.deltaTime;

				// _idleTime is not cleared here. It falls back to zero only on a later frame where
				// IsAnimating is true, so if no animation starts, the idle request repeats every
				// frame.
				if ( _idleTime >= idleAnimationDelay )
				{
					AnimateAvatar("idle");
				}
			}
			else _idleTime = 0.0f;
			//------------------------------------
		}

		/// <summary>
		/// Reached by name, for example by the SendMessage in AvatarLoader when both components
		/// share a GameObject. InitController then repeats the child search and overwrites this
		/// value with what it finds; it also replays the start animation when animateOnStart is
		/// set.
		/// </summary>
		private void OnAvatarLoaded(IAvatarModel avatar)
		{
			_avatarModel = avatar;

			InitController();
		}

		private void AnimateAvatar(AnimationInfoPack animPack)
		{
			if ( _avatarModel == null )
				return;

			// A running animation is never interrupted; the request is dropped, not queued.
			if ( _avatarModel.IsAnimating() ) return;
			//------------------------------------

			if ( !isAnimationEnabled )
			{
				return;
			}

			if ( animPack == null )
			{
				return;
			}
			//------------------------------------
			SoundManager.Instance.PlaySound("idleAvatar");

			// The "idleAvatar" sound has already played by this point, even when the pack yields
			// no animation and the method returns below.
			AnimationInfo animInfo = animPack.GetRandomAnimation();
			AudioClip voiceClip = null;

			if ( animInfo != null )
			{
				voiceClip = animInfo.GetRandomSound();
			}
			else return;

			_avatarModel.AnimateModel(animInfo.AnimationName, voiceClip);
			//------------------------------------
		}
		
		public void AnimateAvatar()
		{
			AnimateAvatar( GetAvatarMood() );
		}

		public void AnimateAvatar(string mood)
		{
			//------------------------------------
			AnimationInfoPack animPack = GetAnimationPack(mood);

			AnimateAvatar(animPack);
		}
		//==========================================
		//==========================================
		private void OnClick()
		{
			SoundManager.Instance.PlaySound("avatarClick");

			if ( animateOnClick )
			{
				AnimateAvatar();
			}
		}
		//==========================================
		protected virtual string GetAvatarMood()
		{
			return "idle";
		}

		//==========================================
		protected AnimationInfoPack GetAnimationPack(string packName)
		{
			if ( string.IsNullOrEmpty(packName) )
				return defaultPack;


			string path = "Animations/" + avatarName + "/" + packName;

			//------------------------------------
			AnimationInfoPack result = Resources.Load<AnimationInfoPack>(path);

			//------------------------------------
			if ( result == null )
			{
				result = defaultPack;
			}

			//------------------------------------
			return result;
		}
		//==========================================
	}
}
