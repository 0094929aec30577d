/*
 * Shows one animal picture as a pair of sprites, a sharp one in image and a blurred one in
 * imageBlur, and moves it in and out with the Animator triggers show and hide. The animal is
 * picked at random from the mm_photoAnimal objects found in the scene, or a caller names it
 * through the static ShowPicture. ShowPicture and HidePicture do nothing while no instance exists.
 * Unless gameplay is paused, Update asks for a new picture whenever the animator rests in a state
 * tagged ready, and plays a sound when a picture stays up for more than 3 seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace CYTEBEX.ValnoRio
{
    public class h_photoHuntMasha : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so the static calls below are ignored once this
        /// object is gone.
        /// </summary>
        public static h_photoHuntMasha inst;

        [Header("Спрайты")]
        public Sprite bear;
        public Sprite bearBlur;
        public Sprite clock;
        public Sprite clockBlur;
        public Sprite wolf;
        public Sprite wolfBlur;
        public Sprite hare;
        public Sprite hareBlur;
        public Sprite penguin;
        public Sprite penguinBlur;
        public Sprite goat;
        public Sprite goatBlur;
        public Sprite tiger;
        public Sprite tigerBlur;
        public Sprite pig;
        public Sprite pigBlur;
        public Sprite squirrel;
        public Sprite squirrelBlur;

        [Header("Рендеринг")]
        public SpriteRenderer image;
        public SpriteRenderer imageBlur;

        [Header("Типы")]
        public mm_photoAnimal.eAnimal animalType;

        private Animator _anim;
        /// <summary>
        /// Seconds since the last picture was set; SetNewPicture resets it to 0.
        /// </summary>
        private float _failTimer;

        void Awake()
        {
            inst = this;
        }

        // Use this for initialization
        void Start()
        {
            // Update reads _anim without a check, so this object needs an Animator.
            _anim = GetComponent<Animator>();
        }

        void OnDestroy()
        {
            _anim = null;
            inst = null;
        }

        // Update is called once per frame
        void Update()
        {
            if (!Project.Gameplay.Paused)
            {
                // Waiting for the transition to end keeps a new picture from being chosen while
                // the animator is still blending into the ready state.
                if ((_anim.GetCurrentAnimatorStateInfo(0).IsTag("ready")) && (!_anim.IsInTransition(0)))
                {
                    SetNewPicture();
                }

                _failTimer += Time.deltaTime;
                if (_failTimer > 3.0f)
                {
					SoundManager.Instance.PlaySound("didntPicInTime");
					// Set below zero so the sound repeats only after 13 more seconds (from -10 up
					// past 3), unless a new picture resets the timer first.
					_failTimer = -10;
                }
            }
        }

		public static void HidePicture()
		{
			if (inst != null)
			{
				inst.SetAnimTrigger ("hide");
			}
		}

		public static void ShowPicture(mm_photoAnimal.eAnimal animalType = mm_photoAnimal.eAnimal.none)
		{
			if (inst != null)
			{
				inst.SetNewPicture(animalType);
			}
		}

        void SetNewPicture(mm_photoAnimal.eAnimal newAnimalType = mm_photoAnimal.eAnimal.none)
        {
            List<mm_photoAnimal> animals = UnityEngine.Object.FindObjectsOfType<mm_photoAnimal>().ToList();

            // Walks backwards so RemoveAt does not shift items not yet visited; types whose
            // numeric value is above 7 are dropped from the pool.
            for (int i = animals.Count - 1; i > -1; i--)
            {
                if ((int)animals[i].animalType > 7)
                {
                    animals.RemoveAt(i);
                }
            }

            // With no eligible animals the method returns early, even when a type was passed, and
            // leaves the picture, the timer and the animator unchanged.
            if (animals.Count <= 0)
                return;

            var rnd = UnityEngine.Random.Range(0, animals.Count);

            // Only a randomly chosen animal is activated; a passed type (the squirrel) has its own.
            if (newAnimalType == mm_photoAnimal.eAnimal.none)
            {
                animalType = animals[rnd].animalType;
                animals[rnd].activeTimer = 3f;
            }
            else
            {
                animalType = newAnimalType;
            }

            _failTimer = 0;

            animals.Clear();

            // A type with no case here keeps the previous sprites but is still shown.
            switch (animalType)
            {
                case mm_photoAnimal.eAnimal.bear:
				image.sprite = bear;
				imageBlur.sprite = bearBlur;
                    break;
                case mm_photoAnimal.eAnimal.clockBear:
				image.sprite = clock;
				imageBlur.sprite = clockBlur;
                    break;
                case mm_photoAnimal.eAnimal.wolf:
				image.sprite = wolf;
				imageBlur.sprite = wolfBlur;
                    break;
                case mm_photoAnimal.eAnimal.pig:
				image.sprite = pig;
				imageBlur.sprite = pigBlur;
                    break;
                case mm_photoAnimal.eAnimal.tiger:
				image.sprite = tiger;
				imageBlur.sprite = tigerBlur;
                    break;
                case mm_photoAnimal.eAnimal.penguin:
				image.sprite = penguin;
				imageBlur.sprite = penguinBlur;
                    break;
                case mm_photoAnimal.eAnimal.goat:
				image.sprite = goat;
				imageBlur.sprite = goatBlur;
                    break;
                case mm_photoAnimal.eAnimal.hare:
				image.sprite = hare;
				imageBlur.sprite = hareBlur;
                    break;
                case mm_photoAnimal.eAnimal.squirrel:
				image.sprite = squirrel;
				imageBlur.sprite = squirrelBlur;
                    break;
            }

            SetAnimTrigger("show");
        }

        /// <summary>
        /// _anim is null before Start and after OnDestroy, so the trigger is skipped at those
        /// times.
        /// </summary>
        void SetAnimTrigger(string nameTrigger)
        {
            if (_anim != null)
                _anim.SetTrigger(nameTrigger);
        }
    }
}
