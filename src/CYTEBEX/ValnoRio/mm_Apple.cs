/*
 * A scrolling collectable in the airplane game that the penguin picks up. On Start it bumps the
 * shared counters in mm_AppleCounters and may turn a good apple into a time, gold or boost apple,
 * or a random good or bomb apple. It then sets its reward, sprite, scroll speed and glow through
 * SetupApple. Touching the penguin applies score, time, boost or a bomb sweep and marks the apple
 * touched, and it is destroyed one second later. Until then Update scrolls it left, bobs special
 * apples, fades touched ones and removes any that leave the screen.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
public class mm_Apple : MonoBehaviour {
    public Sprite good;
    public Sprite bomb;
    public Sprite gold;
    public Sprite time;
    public Sprite boost;

    /// <summary>
    /// Inspector value that Start may replace before SetupApple reads it; DoTriggerStuff branches
    /// on it.
    /// </summary>
    public TApple appleType;
    public int reward = 0;
    public float scrollSpeed = 1;

    public AudioSource Audio;

    public enum TApple {good, bomb, gold, time, boost};

    /// <summary>
    /// Set after a pickup so that a second trigger before the delayed Destroy is ignored and Update
    /// starts the fade.
    /// </summary>
    private bool touched = false;

    private Vector3 initialScale;

    private mm_AirplaneGameRules _rules;

    void Start () {
        _rules = (mm_AirplaneGameRules)mm_basicGameRules.inst;
        spr = GetComponent<SpriteRenderer>();
        initialScale = transform.localScale;

        // The shared count grows on every spawn, so the random bomb or good roll below only
        // becomes possible after 25 spawns since the last roll.
        mm_AppleCounters.apple++;
        if(appleType==TApple.good) {
            // The checks are ordered clock, then gold, then boost, so one apple takes at most one
            // upgrade, and a winning timer restarts at zero with a new delay drawn from the game
            // settings.
            if(mm_AppleCounters.appleClockTimer>=mm_AppleCounters.appleClockCurrent) {
                mm_AppleCounters.appleClockTimer = 0;
                mm_AppleCounters.appleClockCurrent = Random.Range(_rules.gameSettings.timeDelayFrom, _rules.gameSettings.timeDelayTo);
                appleType = TApple.time;

                SoundManager.Instance.PlaySound("clock_appear");
            } else if (mm_AppleCounters.appleGoldTimer >= mm_AppleCounters.appleGoldCurrent) {
                mm_AppleCounters.appleGoldTimer=0;
                mm_AppleCounters.appleGoldCurrent = Random.Range(_rules.gameSettings.candyDelayFrom, _rules.gameSettings.candyDelayTo);
                appleType = TApple.gold;
            } else if (mm_AppleCounters.appleBoostTimer >= mm_AppleCounters.appleBoostCurrent) {
                mm_AppleCounters.appleBoostTimer = 0;
                mm_AppleCounters.appleBoostCurrent = Random.Range(_rules.gameSettings.boostDelayFrom, _rules.gameSettings.boostDelayTo);
                appleType = TApple.boost;

                SoundManager.Instance.PlaySound("speedAppleAppear");
            } else if (mm_AppleCounters.apple>=25 && Random.Range (0, 5) == 1) {
                mm_AppleCounters.apple = 0;
                // The integer Random.Range excludes its upper bound, so this gives 0 or 1, which
                // is good or bomb.
                appleType = (TApple)Random.Range(0, 2);
            }
        }
        
        SetupApple (appleType);
    }

    private SpriteRenderer spr;

    /// <summary>
    /// Bomb leaves reward as it was, because a bomb's effect does not use it. Time, gold and boost
    /// request a glow effect on this transform on the ActiveObjects sorting layer, and the lower
    /// scrollSpeed makes these apples drift slower than the background.
    /// </summary>
    public void SetupApple(TApple fType) {
        switch (fType) {
        case TApple.good:
            reward = 1;
            spr.sprite = good;
            scrollSpeed = 1;
            break;
        case TApple.bomb:
            spr.sprite = bomb;
            scrollSpeed = 1;
            break;
        case TApple.time:
            reward = 5;
            spr.sprite = this.time;
            scrollSpeed = 0.7f;
            EffectController time = HelperEffects.GetEffect (HelperEffects.EffectType.CLOCK_GLOW, transform, new Vector3 (0, 0, -10), 130);
            time.SetSortingLayer("ActiveObjects");
            break;
        case TApple.gold:
            reward = 50;
            spr.sprite = this.gold;
            scrollSpeed = 0.8f;
                EffectController gold = HelperEffects.GetEffect (HelperEffects.EffectType.GOLDEN_GLOW, transform, new Vector3 (0, -20, -10), 140);
            gold.SetSortingLayer("ActiveObjects");
            break;
        case TApple.boost:
            reward = 5;
            spr.sprite = this.boost;
            scrollSpeed = 0.8f;
                EffectController boost = HelperEffects.GetEffect (HelperEffects.EffectType.GOLDEN_GLOW, transform, new Vector3 (0, -20, -10), 140);
            boost.SetSortingLayer("ActiveObjects");
            break;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        DoTriggerStuff(col);
    }

    /// <summary>
    /// Only colliders carrying mm_Penguin count. Passing explode as true is how a bomb sweep
    /// collects its neighbours with the same penguin collider.
    /// </summary>
    public void DoTriggerStuff(Collider2D col, bool explode = false)
    {
        mm_Penguin p = col.GetComponent<mm_Penguin>();
        if (p == null)
            return;
        if (touched)
            return;
        switch (appleType)
        {
            case TApple.good:
                _rules.applyScoreChange(reward, transform.position + Vector3.up * 50);

                
                break;
            case TApple.bomb:

                    SoundManager.Instance.PlaySound("dynamite");

                    MashaNewAnimator.Instance.PlayFunnyAnim();

                    // A bomb reached by a sweep stops here without being marked or destroyed. That
                    // includes this bomb itself, since its own distance is zero, so the sweep
                    // never recurses.
                    if (explode)
                        return;
                    // Throttle is forced to maximum, which makes the penguin climb.
                    p.ForceThrottle();
                    GameObject[] collectables = GameObject.FindGameObjectsWithTag("collectable");
                    foreach (GameObject go in collectables)
                    {
                        mm_Apple apple = go.GetComponent<mm_Apple>();
                        // The radius is a third of the screen width, for example 640 units when
                        // screenWidth is 1920.
                        if (apple && Vector3.Distance(transform.position, apple.transform.position) < _rules.screenWidth / 3)
                            apple.DoTriggerStuff(col, true);
                    }
                    GameObject[] obstacles = GameObject.FindGameObjectsWithTag("obstacle");
                    for (int i = 0; i < obstacles.Length; ++i)
                        Destroy(obstacles[i]);
                
                break;
            case TApple.time:

                    SoundManager.Instance.PlaySound("clockCandy_taken");

                MashaNewAnimator.Instance.PlayFunnyAnim();

                AirPlaneSounds.Instance.PlayTimeSound();
                _rules.applyTimeChange(reward, transform.position + Vector3.up * 50);
                    EffectController collect_time = HelperEffects.GetEffect (HelperEffects.EffectType.TAP_CLOCK, transform, new Vector3(0, 0, 1), 150);
                collect_time.Destroy(1.5f);
                break;
            case TApple.gold:

                    SoundManager.Instance.PlaySound("goldAppleTaken");

                MashaNewAnimator.Instance.PlayFunnyAnim();

                AirPlaneSounds.Instance.PlayGoldenSound();

                _rules.applyScoreChange(reward, transform.position + Vector3.up * 50);

                    EffectController collect_golden = HelperEffects.GetEffect (HelperEffects.EffectType.TAP_GOLDEN, transform, new Vector3(0, 0, 1), 150);
                
                    collect_golden.Destroy(1.5f);
                
                break;
            case TApple.boost:

                    SoundManager.Instance.PlaySound("clockCandy_taken");

                MashaNewAnimator.Instance.PlayFunnyAnim();

                    _rules.ApplyBoost();

                    EffectController collect_boost = HelperEffects.GetEffect (HelperEffects.EffectType.TAP_GOLDEN, transform, new Vector3(0, 0, 1), 150);
                collect_boost.Destroy(1.5f);
                break;
        }
        // Marked and destroyed one second later, which is the window Update uses to fade and grow
        // the sprite.
        touched = true;
        Destroy(gameObject, 1);
    }

    Vector3 aPos;
    // Update is called once per frame
    void Update ()
    {
        if (!Project.Gameplay.Paused)
        {
            aPos = transform.position;
            // CurrentSpeed is measured in screen widths per second. For example, 0.5 × 1920 × 0.8
            // moves a gold apple 768 units left each second.
            aPos += new Vector3(-_rules.CurrentSpeed * _rules.screenWidth * Time.deltaTime * scrollSpeed, 0, 0);
            if (appleType == TApple.gold || appleType == TApple.time || appleType == TApple.boost)
                aPos.y = Mathf.Sin(Project.Gameplay.Context.Time.Value) * 200;
            transform.position = aPos;

            if (touched)
            {
                // Alpha eases toward zero while scaler grows by elapsed seconds, so the sprite is
                // about double size after one second of unpaused play.
                spr.color = Color.Lerp(spr.color, new Color(1, 1, 1, 0), Time.deltaTime * 10f);
                scaler += Time.deltaTime;
                transform.localScale = initialScale * scaler;
            }

            if (transform.position.x < -800)
            {
                // Only a special apple that leaves the screen uncollected triggers the sad
                // animation.
                if (appleType != TApple.good && appleType != TApple.bomb)
                    MashaNewAnimator.Instance.PlaySadAnim();
                Destroy(gameObject);
            }
            // Looping audio resumes once the game is unpaused and is paused in the else branch.
            if (Audio != null && Audio.enabled && !Audio.isPlaying && Audio.clip != null)
                Audio.Play();
        }
        else
        {
            if (Audio != null && Audio.enabled && Audio.isPlaying)
                Audio.Pause();
        }
    }

    private float scaler = 1;

    /// <summary>
    /// Runs on any destruction, including after a pickup, so a time apple always plays its
    /// disappear sound.
    /// </summary>
    public void OnDestroy()
    {
            if(appleType==TApple.time)
                SoundManager.Instance.PlaySound("clock_disappear");
    }
}
}
