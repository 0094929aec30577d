/*
 * MashaAvatarController maps game events to mood packs. A taken bonus outside gameplay gives
 * "funny", a cancelled purchase "sad", a completed purchase "funny", and the start of processing
 * "waiting". For clicks and start-up it picks "funny" or "sad" depending on whether the player
 * owns the item needed to play. MashaVoice collects voice clips from twelve Resources folders into
 * three groups: funny, sad and idle. Load must run before any Get*Sound call, because the group
 * fields stay null until then.
 */
using System.Collections.Generic;
using UnityEngine;

using Project.Avatars;
using Project.Bonuses.Events;
using Project.Events;
using Project.Services;

namespace Project.Avatars.Masha
{
	//================================================================
	public class MashaAvatarController : AvatarControllerBase,
		IEventListener<BonusEvent>,
		IEventListener<ShopEvent>,
		IEventListener<ProcessingEvent>
	{
		//------------------------------------
		void IEventListener<BonusEvent>.HandleEvent(BonusEvent e)
		{
			// Bonus reactions are suppressed while a game is in progress; shop and processing
			// events have no such check.
			if ( Gameplay.IsPlaying )
				return;
			//------------------------------------

			if ( e.Special == BonusEvent.TAKEN )
			{
				AnimateAvatar("funny");
			}
		}
		//------------------------------------
		void IEventListener<ShopEvent>.HandleEvent(ShopEvent e)
		{
			//------------------------------------
			if ( e.Special == ShopEvent.PURCHASE_CANCELED )
			{
				// Both checks are evaluated, but one event carries a single Special, so at most
				// one mood is requested.
				AnimateAvatar("sad");
			}
			
			if (  e.Special == ShopEvent.PURCHASE_COMPLETE )
			{
				AnimateAvatar("funny");
			}
		}

		//------------------------------------
		void IEventListener<ProcessingEvent>.HandleEvent(ProcessingEvent e)
		{
			//------------------------------------
			
			if ( e.Special == ProcessingEvent.PROCESSING_BEGIN  )
			{
				// Like every request here, this is dropped if the model is already animating.
				AnimateAvatar("waiting");
			}
		}
		//==========================================
		void OnEnable()
		{
			// Registration follows OnEnable/OnDisable, so a disabled controller receives none of
			// these events.
			Notification<BonusEvent>.AddListener(this);
			Notification<ShopEvent>.AddListener(this);
			Notification<ProcessingEvent>.AddListener(this);
		}

		void OnDisable()
		{
			Notification<BonusEvent>.RemoveListener(this);
			Notification<ShopEvent>.RemoveListener(this);
			Notification<ProcessingEvent>.RemoveListener(this);
		}
		//==========================================
		protected override string GetAvatarMood()
		{
			// This mood is what AnimateAvatar() without arguments uses, so it applies to clicks
			// and animateOnStart.
			if ( StoreService.HasItem( AppSettings.current.goodRequiredForPlayGame.itemId ) )
			{
				return "funny";
			}
			
			return "sad";
		}
	}
	//================================================================
	public sealed class MashaVoice
	{
		//-----------------------------------
		public ISoundProvider mashaFunnySounds1;
		public ISoundProvider mashaFunnySounds2;
		public ISoundProvider mashaFunnySounds3;
		public ISoundProvider mashaFunnySounds4;

		public ISoundProvider mashaSadSounds1;
		public ISoundProvider mashaSadSounds2;
		public ISoundProvider mashaSadSounds3;
		public ISoundProvider mashaSadSounds4;

		public ISoundProvider mashaIdleSounds1;
		public ISoundProvider mashaIdleSounds2;
		public ISoundProvider mashaIdleSounds3;
		public ISoundProvider mashaIdleSounds4;
		//-----------------------------------
		private ISoundProvider _idle;
		private ISoundProvider _funny;
		private ISoundProvider _sad;
		//-----------------------------------
		private string _customPath;
		//-----------------------------------
		public MashaVoice(string customPath = null)
		{
			// The suffix is appended to each folder name in loadCustom; null or empty loads only
			// the base folders.
			_customPath = customPath;
		}
		//-----------------------------------
		public void Load()
		{
			// Each field receives a SoundPack built by loadCustom, even if the folder held no
			// clips.
			mashaFunnySounds1 = loadCustom("Funny1");
			mashaFunnySounds2 = loadCustom("Funny2");
			mashaFunnySounds3 = loadCustom("Funny3");
			mashaFunnySounds4 = loadCustom("Funny4");

			mashaSadSounds1 = loadCustom("Sad1");
			mashaSadSounds2 = loadCustom("Sad2");
			mashaSadSounds3 = loadCustom("Sad3");
			mashaSadSounds4 = loadCustom("Sad4");

			mashaIdleSounds1 = loadCustom("Idle1");
			mashaIdleSounds2 = loadCustom("Idle2");
			mashaIdleSounds3 = loadCustom("Idle3");
			mashaIdleSounds4 = loadCustom("Idle4");
			
			//-------------------------------
			SoundProviderPack pack;
			
			// Each mood group is a SoundProviderPack over its four SoundPacks; these three fields
			// are what the Get*Sound methods read.
			pack = new SoundProviderPack();
			pack.Add(mashaFunnySounds1);
			pack.Add(mashaFunnySounds2);
			pack.Add(mashaFunnySounds3);
			pack.Add(mashaFunnySounds4);
			
			_funny = pack;
			//-------------------------------
			pack = new SoundProviderPack();
			pack.Add(mashaSadSounds1);
			pack.Add(mashaSadSounds2);
			pack.Add(mashaSadSounds3);
			pack.Add(mashaSadSounds4);
			
			_sad = pack;
			//-------------------------------
			pack = new SoundProviderPack();
			pack.Add(mashaIdleSounds1);
			pack.Add(mashaIdleSounds2);
			pack.Add(mashaIdleSounds3);
			pack.Add(mashaIdleSounds4);
			
			_idle = pack;
			//-------------------------------
		}

		private SoundPack loadCustom(string packName)
		{
			SoundPack pack = new SoundPack();

			// Example with customPath "_x": "Funny1" loads clips from "Voices/Masha/Funny1" and
			// then from "Voices/Masha/Funny1_x" into the same pack. A missing folder gives
			// Resources.LoadAll an empty array.
			pack.AddRange( Resources.LoadAll<AudioClip>("Voices/Masha/" + packName) );

			if ( ! string.IsNullOrEmpty(_customPath) )
			{
				pack.AddRange( Resources.LoadAll<AudioClip>("Voices/Masha/" + packName + _customPath) );
			}
			
			return pack;
		}
		//-----------------------------------
		public AudioClip GetIdleSound()
		{
			// Throws NullReferenceException if Load has not been called, since _idle is only
			// assigned there.
			return _idle.GetSound();
		}
		//-----------------------------------
		public AudioClip GetFunnySound()
		{
			return _funny.GetSound();
		}
		//-----------------------------------
		public AudioClip GetSadSound()
		{
			return _sad.GetSound();
		}
	}
}
