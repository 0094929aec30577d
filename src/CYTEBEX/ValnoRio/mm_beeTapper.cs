/*
 * Controls one tappable bee. It follows its SplineWalker until progress passes 0.99, then lands on
 * the barrel, sits 2 to 3 seconds and slides downward; below y -600 it is killed as flown. Taps
 * lower health, and any tap on a landed bee kills it outright. When health reaches 0, Update
 * applies the bee's effect only if it had not landed, plays death effects, decrements the rules'
 * alive count and destroys the bee. Each frame the eyes shift horizontally toward a fixed target
 * point.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_beeTapper : mm_basicTapObject
    {

        /// <summary>
        /// Taps needed to kill; any value at or below 0 sends the bee through the death branch on
        /// its next Update.
        /// </summary>
        public int health = 1;
        public GameObject additionalAsset;
        public AudioClip birthSound;
        public AudioClip deathSound;
        public GameObject[] tapPoof;
        public GameObject[] deathPoof;

        public GameObject eye1;
        public GameObject eye2;
        Vector3 eye1pos;
        Vector3 eye2pos;
        public float eye1dist;
        public float eye2dist;

        float sitTimer = 0;
        SplineWalker walker;

        /// <summary>
        /// Point the eyes track, passed through each eye parent's TransformPoint.
        /// </summary>
        Vector3 target = new Vector3(0, -300, 0);

        Animator anim;

        /// <summary>
        /// Set when a landed bee slides below y -600; it suppresses the death sound.
        /// </summary>
        private bool beeFlown;

        /// <summary>
        /// Chooses what a kill awards. reward is the score amount for score and gold bees and the
        /// time amount for time bees; tnt bees ignore it.
        /// </summary>
        public beeEffects beeEffect;
        public enum beeEffects
        {
            score,
            time,
            gold,
            tnt
        }
        public int reward;

        public bool CountAsFunnySound = true;
        public bool beeLanded;
        /// <summary>
        /// Last x position, compared each frame to face the sprite along its motion.
        /// </summary>
        float oldPos;
        Vector3 initialScale;
        Transform sprite;

        /// <summary>
        /// When set, a kill plays the funny animation directly instead of feeding mm_Bee_counter,
        /// and a bee that slides off plays the sad animation.
        /// </summary>
        public bool AlwaysFunny = false;

        public Transform Transf;
        mm_BeesGameRules _rules;

        void Start()
        {
            // The cast throws if the rules singleton is not an mm_BeesGameRules.
            _rules = (mm_BeesGameRules)mm_basicGameRules.inst;

            Transf = this.gameObject.transform;

            if (eye1)
                eye1pos = eye1.transform.localPosition;

            if (eye2)
                eye2pos = eye2.transform.localPosition;

            walker = GetComponent<SplineWalker>();
            // Requires a child named sprite that carries an Animator; facing flips and the tap
            // trigger act on it.
            sprite = transform.FindChild("sprite");
            anim = sprite.GetComponent<Animator>();
            initialScale = sprite.transform.localScale;

            if (birthSound)
            {
                _rules.audio.PlayOneShot(birthSound);
            }

            if (additionalAsset)
            {
                // The extra asset is spawned unparented and, if it has an mm_follower, is set to
                // follow this bee.
                GameObject tmp = (GameObject)Instantiate(additionalAsset);
                mm_follower tmpFollower = tmp.GetComponent<mm_follower>();
                if (tmpFollower)
                { tmpFollower.target = transform; }
            }

            if (beeEffect == beeEffects.time)
            {
                SoundManager.Instance.PlaySound("clock_appeared", false, false, false, 1f);
            }
        }

        void Update()
        {
            walker.enabled = !Project.Gameplay.Paused && !beeLanded;

            if (!Project.Gameplay.Paused)
                anim.speed = (beeLanded && sitTimer > 0) ? 0 : 1;
            else
                anim.speed = 0;

            if (eye1 && eye2)
            {
                // Only the x part of each direction is kept, scaled to the eye distance and
                // mirrored by the sprite's x scale, so the gaze stays correct when the sprite is
                // flipped.
                Vector3 dirFrom1 = (eye1.transform.parent.TransformPoint(target) - eye1pos).normalized * eye1dist;
                dirFrom1.z = dirFrom1.y = 0;
                dirFrom1.x *= -sprite.localScale.x;
                eye1.transform.localPosition = eye1pos + dirFrom1;

                Vector3 dirFrom2 = (eye2.transform.parent.TransformPoint(target) - eye2pos).normalized * eye2dist;
                dirFrom2.z = dirFrom2.y = 0;
                dirFrom2.x *= -sprite.localScale.x;
                eye2.transform.localPosition = eye2pos + dirFrom2;
            }

            if (health <= 0)
            {
                // Every effect checks beeLanded, so a bee killed after landing is only removed,
                // with no score, time or blast.
                switch (beeEffect)
                {
                    case beeEffects.score:
                        if (!beeLanded)
                        {
                            _rules.applyScoreChange(reward, this.transform.position);
                        }
                        break;
                    case beeEffects.time:
                        if (!beeLanded)
                        {
                            SoundManager.Instance.PlaySound("clockCandy_taken", false, false, false, 1f);
                            MashaNewAnimator.Instance.PlayFunnyAnim();
                            _rules.applyTimeChange(reward, this.transform.position);
                            var go = HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK, transform.parent,
                                transform.position, 150);
                            go.Destroy(1.5f);
                        }
                        break;
                    case beeEffects.gold:
                        if (!beeLanded)
                        {
                            SoundManager.Instance.PlaySound("tookGoldenBee", false, false, false, 1f);
                            MashaNewAnimator.Instance.PlayFunnyAnim();
                            _rules.applyScoreChange(reward, this.transform.position);
                            var go = HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, transform.parent,
                                transform.position, 150);
                            go.Destroy(1.5f);
                        }
                        break;
                    case beeEffects.tnt:
                        if (!beeLanded)
                        {
                            SoundManager.Instance.PlaySound("dynamite", false, false, false, 1f);
                            MashaNewAnimator.Instance.PlayFunnyAnim();
                            // Every bee within 400 units, this one included, gets health 0 and
                            // dies when its own Update runs, applying its own effect; another tnt
                            // bee caught this way blasts in turn.
                            var ttmp = FindObjectsOfType<mm_beeTapper>();
                            foreach (mm_beeTapper t in ttmp)
                            {
                                var distance = Vector3.Distance(Transf.position, t.Transf.position);
                                if (distance < 400)
                                {
                                    t.health = 0;
                                }
                            }
                            _rules.BoomBeeKilled();
                        }
                        break;

                    default:
                        break;
                }

                // Runs for bees that slid off as well as tapped ones; with both flags false,
                // neither the animation nor the counter is touched.
                if (AlwaysFunny)
                {
                    MashaNewAnimator.Instance.PlayFunnyAnim();
                }
                else if (CountAsFunnySound)
                {
                    mm_Bee_counter.Instance.HitOneMoreBee();
                }

                if (deathPoof != null && deathPoof.Length > 0)
                {
                    GameObject poofPrefab = deathPoof[UnityEngine.Random.Range(0, deathPoof.Length)];
                    GameObject poof = (GameObject)Instantiate(poofPrefab, transform.position, Quaternion.identity);
                }
                if (deathSound && !beeFlown)
                {
                    _rules.audio.PlayOneShot(deathSound);
                }

                _rules.aliveBees--;
                Destroy(gameObject);
                // Destroy takes effect at the end of the frame, so disabling stops any further
                // Update on this object before then.
                enabled = false;
            }
            else if (walker.progress > 0.99f)
            {
                // On the first frame past 0.99 progress, the bee registers with the barrel and
                // draws a sit time of 2 to 3 seconds (Random.Range(20, 30) / 10).
                if (!beeLanded)
                {
                    mm_barrel.inst.addBee();
                    sitTimer = Random.Range(20f, 30f) / 10;
                }
                beeLanded = true;
            }
            if (beeLanded)
            {
                if (sitTimer > 0)
                {
                    sitTimer -= Project.Gameplay.Context.Time.DeltaTime;
                    // isDrunk limits the landing sound to once per bee.
                    if (!isDrunk)
                    {
                        SoundManager.Instance.PlaySound("beeLandedOnHoney", false, false, false, 1f);
                        isDrunk = true;
                    }
                }
                else
                {
                    // After sitting, the bee slides down 200 units per second and triggers the sad
                    // animation every frame.
                    transform.Translate(0, -200 * Project.Gameplay.Context.Time.DeltaTime, 0);
                    MashaNewAnimator.Instance.PlaySadAnim();
                }

                // Below y -600 the bee counts as flown. Health 0 routes it through the death
                // branch on the next frame, with no reward and no death sound.
                if (transform.position.y < -600)
                {
                    if (AlwaysFunny)
                    {
                        MashaNewAnimator.Instance.PlaySadAnim();
                    }
                    health = 0;
                    beeFlown = true;
                }
            }
            if (!Project.Gameplay.Paused && !beeLanded)
            {
                // Moving left keeps the original scale, and moving right mirrors x.
                if (oldPos > transform.position.x)
                    sprite.localScale = initialScale;
                else
                    sprite.localScale = new Vector3(-initialScale.x, initialScale.y, initialScale.z);

                oldPos = transform.position.x;
            }
        }

        private bool isDrunk;

        public override void tapAction()
        {
            // A landed bee dies on any tap and returns before the base tap handling, animation and
            // idle reset.
            if (beeLanded)
            {
                health = 0;
            }
            if (health <= 0 || Project.Gameplay.Paused)
                return;

            base.tapAction();
            anim.SetTrigger("tap");
            IdleCounter.Instance.OnTap();

            // A bee with health 1 dies on this tap and its kill is handled in the next Update; a
            // bee with more health plays the damage sound and a random tap poof instead.
            health--;


            if (health > 0)
            {
                SoundManager.Instance.PlaySound("damageTap", false, false, false, 1f);
                if (tapPoof != null && tapPoof.Length > 0)
                {
                    GameObject poofPrefab = tapPoof[UnityEngine.Random.Range(0, tapPoof.Length)];
                    GameObject poof = (GameObject)Instantiate(poofPrefab, transform.position, Quaternion.identity);
                }
            }
        }

        /// <summary>
        /// Plays the kill sound on every destruction, including bees that slid off. A destroyed tnt
        /// bee sets the rules' boomBeesSpawn to 0 outright.
        /// </summary>
        private void OnDestroy()
        {
            SoundManager.Instance.PlaySound("killingTap", false, false, false, 1f);
            if (beeEffect == beeEffects.tnt)
            {
                _rules.boomBeesSpawn = 0;
            }
        }
    }
}
