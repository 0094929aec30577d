/*
 * Runs a four-lane rhythm round. It loads note timings, moves through a tutorial, a three-second
 * countdown and play, spawns notes ahead of their times, and scores taps. GameStart resets the
 * counters and fills parallel lane and time lists, either from timing.txt or from the built-in
 * string for the current difficulty; Game then picks the TUTORIAL or READINESS state. GameUpdate
 * drives that state machine each frame: the countdown's timeout event starts the round timer and
 * the music, and the round timer's timeout finishes the round. Taps go through four button
 * listeners into SuccessfullyClick or Unsuccessful, which share the combo, gold and alarm counters
 * with the spawner; in record mode no notes spawn and logged taps are written to timing.txt after
 * the round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Project;
using Project.Events;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CYTEBEX;
using CYTEBEX.ValnoRio.Music;
using Project.Examples;

namespace Games.ZenvotoMusic
{
    public class GameManager : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
    {
        /// <summary>
        /// Built-in timing charts, parsed by FileHandler.CoppyDataFromStringToList only when
        /// timing.txt cannot be loaded; Hard and Easy each use their own string, and any other
        /// difficulty uses timingDataNormal.
        /// </summary>
        [Multiline]
        public string timingDataEasy;

        [Multiline]
        public string timingDataNormal;

        [Multiline]
        public string timingDataHard;

        public delegate void TimerAction();

        /// <summary>
        /// Raised by ScreenTimer when the pre-round countdown hits zero or has no visible text to
        /// run on; Start subscribes ScreenTimer_TimeOutListener to it.
        /// </summary>
        public event TimerAction ScreenTimer_OnTimeOut;
        /// <summary>
        /// Raised by Timer on each GAME frame where the context timer reads exactly 0; Start
        /// subscribes Timer_OutTimeListner, which stops the timer and finishes the round.
        /// </summary>
        public event TimerAction Timer_OnTimeOut;

        /// <summary>
        /// Lead time per zero-based lane, in seconds: GameUpdate subtracts it from a note's chart
        /// time to get the moment that note is spawned. It is indexed like spawns, targets, note
        /// and goldNote.
        /// </summary>
        public float[] timePath;
        /// <summary>
        /// Regular note prefabs per zero-based lane; GameStart also uses note[0] as the initial
        /// instObject.
        /// </summary>
        public GameObject[] note;
        /// <summary>
        /// Gold note prefabs per zero-based lane, spawned in place of the next regular note after
        /// every fifth successful hit.
        /// </summary>
        public GameObject[] goldNote;
        /// <summary>
        /// Single alarm prefab that replaces the next spawn after every twentieth spawn, whatever
        /// lane the chart entry names.
        /// </summary>
        public GameObject alarm;
        public Transform parrent;
        public GameObject roads;
        public GameObject tutorial;
        private bool tutorialShow;
        public SkeletonAnimation skeletonAnimation;
        public Text timerText;
        public Text screenTimerText;
        public Text scoreText;
        public Text comboText;
        public GameObject pausePanel;
        /// <summary>
        /// Base points for a regular hit; a gold hit gives three times this value.
        /// </summary>
        public int scoreValue = 1;


        /// <summary>
        /// Parallel to linesList: entry i is the chart time of note i, compared against time2.
        /// </summary>
        private List<float> timingList = new List<float>();
        /// <summary>
        /// One-based lane (1 to 4) of each chart entry; GameUpdate subtracts 1 to index the
        /// per-lane arrays.
        /// </summary>
        private List<int> linesList = new List<int>();


        public Transform[] spawns;
        public Transform[] targets;
        /// <summary>
        /// One collider per lane, indexed 0 to 3 like btn; each button listener asks GetInZone to
        /// decide between a hit and a miss.
        /// </summary>
        public CollidersController[] colliders;
        public Button[] btn;
        public Button pauseBtn;
        public Button tutorialBtn;
        public GameObject canvasInterface;
        public Game game;

        private GameObject instObject;
        private StateGame stateGame;
        private Animator roadsAnimator;
        private Animator comboTextAnimator;
        /// <summary>
        /// Spawn counter; InstObject sets alarmActivae when it reaches 20 and restarts it from 0.
        /// </summary>
        private int al_noteCount;
        /// <summary>
        /// Hits since the last gold note was queued; reaching 5 sets goldNoteActive and restarts
        /// the count.
        /// </summary>
        private int g_noteSuccess;
        /// <summary>
        /// Consecutive hits; cleared by any miss or passed note, and after awarding a combo at 10.
        /// </summary>
        private int comboCounter;
        /// <summary>
        /// Total hits in the current round, reported by GetSuccessfully.
        /// </summary>
        private int successfully;
        private Animator animator01;
        private Animator animator02;
        private Animator animator03;
        private Animator animator04;

        private bool recordTiming;
        /// <summary>
        /// Seconds left in the pre-round countdown; restored to 3 whenever the countdown ends or is
        /// interrupted.
        /// </summary>
        private float screenTimer = 3;
        private float startTimeTutotial;
        /// <summary>
        /// Guard so only one tutorial-hiding coroutine runs; ShowTutorials clears it.
        /// </summary>
        private bool hideTutorial;
        /// <summary>
        /// Seconds added to the round limit for each alarm hit.
        /// </summary>
        private int additionalTime = 5;
        private MusicGameParameters _gameSettings;


        private void Awake()
        {
            // Published in ObjectRefernces so other components reach this manager without a scene
            // lookup.
            ObjectRefernces.gameManager = this;
        }

        private void Start()
        {
            // Subscribe for timers events
            ScreenTimer_OnTimeOut += ScreenTimer_TimeOutListener;
            Timer_OnTimeOut += Timer_OutTimeListner;

            // If record timing value not set.
            if (!PlayerPrefs.HasKey("recordTiming"))
                PlayerPrefs.SetInt("recordTiming", 0);

            // Pause panel deactivate.
            if (null != pausePanel)
                pausePanel.SetActive(false);

            // Get animator road if not null.
            if (null != roads)
                roadsAnimator = roads.GetComponent<Animator>();

            // Get animator comboText.
            comboTextAnimator = comboText.GetComponent<Animator>();

            // Animators buttons.
            animator01 = btn[0].GetComponent<Animator>();
            animator02 = btn[1].GetComponent<Animator>();
            animator03 = btn[2].GetComponent<Animator>();
            animator04 = btn[3].GetComponent<Animator>();

            // With no context yet, a TestContext is installed so Gameplay.Context is non-null for
            // the GetSpecificParams call below and for every later access in this class.
            if (Gameplay.Context == null)
            {
                Gameplay.Init(new TestContext());
            }

            // Read once; its speedMultiplier is applied to every note GameUpdate spawns.
            _gameSettings = Gameplay.Context.Game.GetSpecificParams<MusicGameParameters>();
            Gameplay.Run();
        }

        /// <summary>
        /// Index of the next chart entry to spawn; GameUpdate wraps it to 0 after the last entry.
        /// </summary>
        private int inst;

        /// <summary>
        /// RESUME goes through Game instead of straight back to play: once the tutorial has been
        /// shown this enters READINESS, so play continues only after a fresh three-second
        /// countdown, whose timeout listener unpauses the music.
        /// </summary>
        public void HandleEvent(GameEvent e)
        {
            if (e.Special == GameEvent.PAUSED)
            {
                Pause();
            }
            else if (e.Special == GameEvent.RESUME)
            {
                Game();
            }
        }

        private void OnEnable()
        {
            Gameplay.AddElement(this);
            // Both registrations are undone in OnDisable, so a disabled manager receives no
            // gameplay or pause events.
            Notification<GameEvent>.AddListener(this);

            // Add listener	to not success clicking
            CollidersController.OnNotePassed += Unsuccessful;
        }

        private void OnDisable()
        {
            Gameplay.RemoveElement(this);
            Notification<GameEvent>.RemoveListener(this);

            // Remove listener	to not success clicking
            CollidersController.OnNotePassed -= Unsuccessful;
        }

        private bool GetRecordTiming()
        {
            return recordTiming;
        }

        private float instTime;
        /// <summary>
        /// Round clock in seconds; it advances only while Timer runs in the GAME state, is snapped
        /// back at each spawn and returns to 0 when the chart loops.
        /// </summary>
        private float time2;

        /// <summary>
        /// Get current time recording notes.
        /// </summary>
        /// <returns></returns>
        public float GetTime2()
        {
            return time2;
        }

        private void SetStateGame(StateGame state)
        {
            stateGame = state;
        }

        public StateGame GetStateGame()
        {
            return stateGame;
        }

        // Work countdown to match.
        private void Timer(Text textTime)
        {
            // Advanced before the timeout check and the text check, so the spawn clock keeps
            // running even when timerText is hidden.
            time2 += 1 * Time.deltaTime;

            // Checked before the null-text test, so the round still ends when timerText is missing
            // or inactive.
            if (Gameplay.Context.Time.TimerValue.Equals(0))
            {
                if (Timer_OnTimeOut != null)
                    Timer_OnTimeOut();
            }

            if (textTime == null || !textTime.IsActive())
                return;

            textTime.text = string.Format("{0:F2}", Gameplay.Context.Time.TimerValue);

            // The rounded seconds choose the color: 1, 3 and 5 turn red, 0, 2 and 4 white, so the
            // text alternates every second in the last five; from 5.5 s up the color is left as it
            // was.
            var ctime = Mathf.RoundToInt(Gameplay.Context.Time.TimerValue);

            // Set color timer text.
            switch (ctime)
            {
                case 0:
                    textTime.color = Color.white;
                    break;
                case 1:
                    textTime.color = Color.red;
                    break;
                case 2:
                    textTime.color = Color.white;
                    break;
                case 3:
                    textTime.color = Color.red;
                    break;
                case 4:
                    textTime.color = Color.white;
                    break;
                case 5:
                    textTime.color = Color.red;
                    break;
            }
        }

        // Work countdown before to start game. 
        private void ScreenTimer(Text textTime)
        {
            // Check if screen timer text not null
            if (textTime == null || canvasInterface == null || !(canvasInterface.activeSelf))
            {
                // Send time out event.
                if (ScreenTimer_OnTimeOut != null)
                    ScreenTimer_OnTimeOut();
                // Without a visible text or an active canvas the countdown is skipped, and the
                // round starts on this same frame through the timeout event.
                return;
            }

            // Activate screen timer tex if deactive.
            if (!textTime.IsActive())
                textTime.gameObject.SetActive(true);

            // Set default screen timer value.
            if (screenTimer <= 0)
                screenTimer = 0;

            // If screen timer event end.
            if (screenTimer == 0 && ScreenTimer_OnTimeOut != null)
                ScreenTimer_OnTimeOut();

            // Countdown screen timer
            screenTimer -= 1 * Time.deltaTime;

            // Update screen timer text.
            int text = Mathf.RoundToInt(screenTimer);
            // Rounding shows 3 down to 0 (2.4 s left shows 2). The event fires on the frame after
            // screenTimer first drops below zero, when the clamp above sets it to exactly 0.
            textTime.text = text.ToString();
        }

        /// <summary>
        /// Hides the countdown text and rewinds it to 3 s, so the next READINESS phase runs a full
        /// countdown; both Game and Pause call this.
        /// </summary>
        private void ScreenTimer_Interrupt()
        {
            if (screenTimerText == null)
                return;

            screenTimerText.gameObject.SetActive(false);
            screenTimer = 3;
        }

        // Successfully click on note.
        private void SuccessfullyClick(CollidersController col, int numberLine = 0)
        {
            // A hit raises the plus track to full volume and Unsuccessful mutes it, so that track
            // is heard only while taps keep landing.
            ObjectRefernces.soundsController.SetVolume(ObjectRefernces.soundsController.GetPlusAudioSource(), 1f);
            // When intercept alarm.
            if (col.GetObjType() == ObjType.ALARM)
            {
                HelperEffects
                    .GetEffect(HelperEffects.EffectType.TAP_CLOCK, col.transform.parent,
                        col.transform.localPosition, 70).SetOrderInLayer(2)
                    .Destroy(1.5f);
                ObjectRefernces.bonusSoundsSource.BonusPlaySound("AlarmNote");
                // Alarm hits extend the round limit by additionalTime seconds and flash the timer
                // text green.
                AddTime(additionalTime);
            }
            // When intercept gold note.
            else if (col.GetObjType() == ObjType.GOLD_NOTE)
            {
                HelperEffects
                    .GetEffect(HelperEffects.EffectType.TAP_GOLDEN, col.transform.parent,
                        col.transform.localPosition, 50).SetOrderInLayer(2)
                    .Destroy(1.5f);
                ObjectRefernces.bonusSoundsSource.BonusPlaySound("GoldNote");
                AddScore(scoreValue * 3);

                // numberLine is the one-based lane (1 to 4) passed by the button listener, giving
                // triggers GoldLine01 to GoldLine04; Combo clears the same four triggers.
                roadsAnimator.SetTrigger("GoldLine0" + numberLine);
            }
            // When intercept note.
            else
            {
                // Plus score.
                AddScore(scoreValue);
                SoundManager.Instance.PlaySound("hitseasonSuccess");
            }

            // col is the lane's collider; the note object it reports is destroyed after 0.1 s.
            Destroy(col.GetObject(), 0.1f);

            g_noteSuccess++;
            comboCounter++;
            successfully++;

            // Every fifth hit queues a gold note; GameUpdate applies it to the next spawn that is
            // not an alarm.
            if (g_noteSuccess == 5)
            {
                goldNoteActive = true;
                g_noteSuccess = 0;
            }

            // Ten hits in a row award a combo and restart the streak, so 25 unbroken hits give two
            // combos.
            if ((comboCounter == 10))
            {
                comboCounter = 0;
                Combo(comboText);
            }
        }

        // Process Combo.
        private void Combo(Text comboText)
        {
            if (!comboText.gameObject.activeSelf)
                comboText.gameObject.SetActive(true);

            // Adds a flat 25 points through AddScore, on top of the points for the tenth hit
            // itself.
            comboTextAnimator.SetTrigger("Combo");
            roadsAnimator.SetTrigger("Combo");
            AddScore(25);
            // Clears pending GoldLine01 to GoldLine04 triggers so gold-line animations queued
            // before the combo do not play after it.
            for (int i = 1; i < 5; i++)
            {
                roadsAnimator.ResetTrigger("GoldLine0" + i);
            }
        }

        // Process not success click.
        private void Unsuccessful()
        {
            // Shared by off-zone taps and by CollidersController.OnNotePassed; it mutes the plus
            // track and breaks the streak, but leaves g_noteSuccess and successfully unchanged.
            ObjectRefernces.soundsController.SetVolume(ObjectRefernces.soundsController.GetPlusAudioSource(), 0);
            comboCounter = 0;
            Debug.Log("UNSUCCESSFULLY");
        }

        // Get count combo.
        public int GetComboCount()
        {
            return comboCounter;
        }

        // Get count successfully clicks.
        public int GetSuccessfully()
        {
            return successfully;
        }

        // Plus score.
        private void AddScore(int value)
        {
            // The score lives in Gameplay.Context; scoreText only mirrors it.
            Gameplay.Context.AddScore(value);

            //Update score text
            if (scoreText != null)
                scoreText.text = string.Format("{0}", Gameplay.Context.Score);
        }

        // Add time to timer.
        private void AddTime(float t)
        {
            Gameplay.Context.Time.AddLimit(t);

            StartCoroutine(AnimationColorText(timerText, Color.green, 0.2f, new Vector3(1.5f, 1.5f, 1.5f)));
        }

        // Return func.
        public void Return()
        {
            Gameplay.Restart();
        }

        // Pause game.
        public void Pause()
        {
            // Stops the round timer, the character's looping animation on track 0 and both music
            // tracks, then swaps the HUD for the pause panel; ScreenTimer_Interrupt cancels any
            // countdown under way so resuming starts a fresh one.
            Gameplay.Context.Time.Stop();

            skeletonAnimation.state.ClearTrack(0);
            ObjectRefernces.soundsController.SoundPause(ObjectRefernces.soundsController.GetAudioSource(), true);
            ObjectRefernces.soundsController.SoundPause(ObjectRefernces.soundsController.GetPlusAudioSource(), true);
            SetStateGame(StateGame.PAUSE);
            HideInterface();
            if (pausePanel != null)
                if (!pausePanel.activeSelf)
                    pausePanel.SetActive(true);

            ScreenTimer_Interrupt();
        }

        public void GamePause()
        {
            Gameplay.Pause();
        }

        public void Resume()
        {
            Gameplay.Resume();
        }

        // Hide interface
        private void HideInterface()
        {
            if (pauseBtn != null)
                if (pauseBtn.IsActive())
                    pauseBtn.gameObject.SetActive(false);

            if (tutorialBtn != null)
                if (tutorialBtn.IsActive())
                    tutorialBtn.gameObject.SetActive(false);

            if (scoreText != null)
                if (scoreText.gameObject.activeSelf)
                    scoreText.gameObject.SetActive(false);

            if (timerText != null)
                if (timerText.gameObject.activeSelf)
                    timerText.gameObject.SetActive(false);
        }

        // Show interface
        private void ShowInterface()
        {
            if (pauseBtn != null)
                if (!pauseBtn.IsActive())
                    pauseBtn.gameObject.SetActive(true);

            if (tutorialBtn != null)
                if (!tutorialBtn.IsActive())
                    tutorialBtn.gameObject.SetActive(true);

            if (scoreText != null)
                if (!scoreText.gameObject.activeSelf)
                    scoreText.gameObject.SetActive(true);

            if (timerText != null)
                if (!timerText.gameObject.activeSelf)
                    timerText.gameObject.SetActive(true);
        }

        // Hide tutorial
        public void HideTutotial()
        {
            // GameUpdate calls this every frame in TUTORIAL when there is no tutorial panel; the
            // flag keeps those repeated calls from starting more than one coroutine.
            if (hideTutorial)
                return;
            else
                hideTutorial = true;

            StartCoroutine(HideTutsEnumerator());
        }

        private void HideTut()
        {
            // Marking the tutorial as shown makes Game move on to READINESS instead of showing the
            // tutorial again.
            tutorialShow = true;
            Game();
        }

        private IEnumerator HideTutsEnumerator()
        {
            // Keeps the tutorial up for at least 1.5 s after ShowTutorials: shown at 10.0 s and
            // dismissed at 10.4 s, it waits another 1.1 s; dismissed after 11.5 s, it hides at
            // once.
            if (startTimeTutotial + 1.5f < Time.time)
            {
                HideTut();
            }
            else
            {
                float t = Time.time;

                yield return new WaitForSeconds(startTimeTutotial + 1.5f - t);

                HideTut();
            }
        }

        //--===================================--\\

        //--this is core of game--\\
        public void Game()
        {
            // Show interface.
            ShowInterface();

            // Deactivate game pause panel.
            if (pausePanel != null)
                if (pausePanel.activeSelf)
                    pausePanel.SetActive(false);

            // Deactivate tutorial panel.
            if (tutorial != null)
                if (tutorial.activeSelf)
                    tutorial.SetActive(false);

            // If tutorial yet not showed.
            if (!tutorialShow)
                ShowTutorials();
                // If tutorial was showed. 
            else
                SetStateGame(StateGame.READINESS);

            // Runs on every call to Game, so each entry into READINESS (first start, resume, end
            // of tutorial) starts from a full 3 s countdown.
            ScreenTimer_Interrupt();
        }

        // Show tutorial.
        public void ShowTutorials()
        {
            hideTutorial = false;

            // Recorded for HideTutsEnumerator's 1.5 s minimum display time.
            startTimeTutotial = Time.time;
            // Hide interface.
            HideInterface();
            // Set state to tutorial.
            SetStateGame(StateGame.TUTORIAL);
        }

        /// <summary>
        /// Set by SuccessfullyClick after five hits and consumed by the next non-alarm spawn; an
        /// alarm takes priority, and the flag then waits for the following spawn.
        /// </summary>
        private bool goldNoteActive;
        private bool alarmActivae;

        /// <summary>
        /// Instantite notes.
        /// </summary>
        /// <param name="instObj"></param>
        /// <returns></returns>
        public GameObject InstObject(GameObject instObj)
        {
            // Every spawn counts, alarms and gold notes included: the 20th sets alarmActivae, so
            // alarms replace spawns 21, 41, 61 and so on.
            al_noteCount++;

            if (al_noteCount == 20)
            {
                alarmActivae = true;
                al_noteCount = 0;
            }

            var inst = (GameObject) Instantiate(instObj);
            // Spawned notes live under parrent at double scale; their positions are set later by
            // GameUpdate in parrent's local space.
            inst.transform.parent = parrent.transform;
            inst.transform.localScale = new Vector3(2, 2, 2);
            return inst;
        }

        // Animation text.
        private IEnumerator AnimationColorText(Text text, Color c, float duration, Vector3 scaleTo)
        {
            // The text steps toward scaleTo at 5 units per second, holds for duration, then
            // returns; from scale 1 to 1.5 on all axes the distance is about 0.87, roughly 0.17 s
            // each way. The color is restored only at the end.
            if (text == null)
                yield break;
            Color originColor = text.color;
            var originScale = text.transform.localScale;
            Transform textTransform = text.transform;

            text.color = c;

            // MoveTowards lands exactly on the target, so these exact vector comparisons end the
            // loops.
            while (textTransform.localScale != scaleTo)
            {
                textTransform.localScale =
                    Vector3.MoveTowards(textTransform.localScale, scaleTo, 5f * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSeconds(duration);

            while (textTransform.localScale != originScale)
            {
                textTransform.localScale =
                    Vector3.MoveTowards(textTransform.localScale, originScale, 5f * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }

            text.color = originColor;
        }
        //--===================================--\\

        //--===================================--\\

        //-- To write timing on play record mode
        private List<int> writeLines = new List<int>();

        /// <summary>
        /// Parallel to writeLines: one-based lane and time2 of each off-zone tap, saved to
        /// timing.txt by Update once the round finishes in record mode.
        /// </summary>
        private List<float> writeTime = new List<float>();

        private void WriteTiming(int line, float time)
        {
            writeLines.Add(line);
            writeTime.Add(time);
        }


        //-- Play record handler.
        public void PlayRecording()
        {
            // Clears the persisted record flag before restarting, because GameStart reads record
            // mode from PlayerPrefs and not from recordTiming.
            time2 = 0;
            PlayerPrefs.SetInt("recordTiming", 0);
            recordTiming = false;
            Gameplay.Restart();
        }

        //-- Recording handler.
        public void StartRecording()
        {
            // The flag is persisted first so the restarted round's GameStart enters record mode.
            PlayerPrefs.SetInt("recordTiming", 1);
            Return();
        }
        //--===================================--\\

        //-- Processing buttons clicks.
        public void ClickOnButton00Listener()
        {
            // All four lane listeners share this pattern: a hit passes its one-based lane to
            // SuccessfullyClick; a miss plays the fail sound, breaks the streak and logs the lane
            // with the current time2.
            if (colliders[0].GetInZone())
            {
                SuccessfullyClick(colliders[0], 1);
                animator01.SetTrigger("right");
            }
            else
            {
                SoundManager.Instance.PlaySound("hitseasonFail");
                Unsuccessful();
                animator01.SetTrigger("wrong");
                WriteTiming(1, time2);
            }
        }

        public void ClickOnButton01Listener()
        {
            if (colliders[1].GetInZone())
            {
                SuccessfullyClick(colliders[1], 2);
                animator02.SetTrigger("right");
            }
            else
            {
                SoundManager.Instance.PlaySound("hitseasonFail");
                Unsuccessful();
                animator02.SetTrigger("wrong");
                WriteTiming(2, time2);
            }
        }

        public void ClickOnButton02Listener()
        {
            if (colliders[2].GetInZone())
            {
                SuccessfullyClick(colliders[2], 3);
                animator03.SetTrigger("right");
            }
            else
            {
                SoundManager.Instance.PlaySound("hitseasonFail");
                Unsuccessful();
                animator03.SetTrigger("wrong");
                WriteTiming(3, time2);
            }
        }

        public void ClickOnButton03Listener()
        {
            if (colliders[3].GetInZone())
            {
                SuccessfullyClick(colliders[3], 4);
                animator04.SetTrigger("right");
            }
            else
            {
                SoundManager.Instance.PlaySound("hitseasonFail");
                Unsuccessful();
                animator04.SetTrigger("wrong");
                WriteTiming(4, time2);
            }
        }

        //--===================================--\\

        //--Action timers--\\
        //-- Screen timer.
        private void ScreenTimer_TimeOutListener()
        {
            // Hide screen timer text.
            if (screenTimerText != null)
                screenTimerText.gameObject.SetActive(false);

            // Set default screen timer value.
            screenTimer = 3;

            // Set status game.
            SetStateGame(StateGame.GAME);

            // Start game segment timer.
            Gameplay.Context.Time.Start();

            // GameStart clears the clip, so the first countdown of a round starts both tracks for
            // App.CurrentDifficulty from the beginning; countdowns after a pause find the clip set
            // and take the unpause path instead.
            if (ObjectRefernces.soundsController.GetAudioSource().clip == null)
            {
                ObjectRefernces.soundsController.SoundPlay(ObjectRefernces.soundsController.GetAudioSource(),
                    "BackgroundMusicMinus" + App.CurrentDifficulty);
                ObjectRefernces.soundsController.SoundPlay(ObjectRefernces.soundsController.GetPlusAudioSource(),
                    "BackgroundMusicPlus" + App.CurrentDifficulty);
            }

            // After a fresh start the source is already playing and this is skipped; otherwise
            // both sources are unpaused together.
            if (!ObjectRefernces.soundsController.GetAudioSource().isPlaying)
            {
                ObjectRefernces.soundsController.SoundPause(ObjectRefernces.soundsController.GetAudioSource(), false);
                ObjectRefernces.soundsController.SoundPause(ObjectRefernces.soundsController.GetPlusAudioSource(), false);
            }
            

            // The character animation loops on track 0, which Pause clears.
            skeletonAnimation.state.SetAnimation(0, "animation", true);
        }

        // Timeout event game segment.
        private void Timer_OutTimeListner()
        {
            // Stop game segment timer.
            Gameplay.Context.Time.Stop();

            // The timer is always stopped and the round finishes, whether or not the timer text
            // is shown.
            Gameplay.Finish();
        }

        //--===================================--\\


        // Game start from GameContextManager.
        public void GameStart(IGameplayContext context)
        {
            // Set null audioclip
            ObjectRefernces.soundsController.GetAudioSource().clip = null;

            // Destroy all notes.
            var allNotes = GameObject.FindGameObjectsWithTag("QUANEVEX_Note").ToList();
            // Notes left over from the previous round are found by tag and destroyed before the
            // counters restart.
            if (allNotes.Count > 0)
            {
                foreach (var note in allNotes)
                {
                    if (note != null)
                        Destroy(note.gameObject);
                }
                allNotes.RemoveRange(0, allNotes.Count);
            }

            // Set count instantite objects and define object.
            instObject = note[0];
            inst = 0;
            time2 = 0;
            g_noteSuccess = 0;
            comboCounter = 0;
            successfully = 0;
            al_noteCount = 0;

            if (scoreText != null)
                scoreText.text = "0";

            // Fresh lists, so chart entries from the previous round never mix with the new ones.
            linesList = new List<int>();
            timingList = new List<float>();
            // Impers or record mode.
            if (PlayerPrefs.GetInt("recordTiming") == 0)
            {
                recordTiming = false;

                // When timing.txt loads, it is used for every difficulty; only when
                // CoppyDataToList returns false does the built-in string for App.CurrentDifficulty
                // fill the lists.
                bool check = FileHandler.CoppyDataToList("timing.txt", linesList, timingList);
                if (!check)
                {
                    string dataTiming;

                    switch (App.CurrentDifficulty)
                    {
                        case DifficultyMode.Hard:
                            dataTiming = timingDataHard;
                            break;

                        case DifficultyMode.Easy:
                            dataTiming = timingDataEasy;
                            break;

                        default:
                            dataTiming = timingDataNormal;
                            break;
                    }

                    FileHandler.CoppyDataFromStringToList(dataTiming, linesList, timingList);
                }
            }
            else
            {
                // In record mode the timing lists stay empty and GameUpdate spawns no notes.
                recordTiming = true;
            }

            // Cleared so every GameStart shows the tutorial before the first countdown.
            tutorialShow = false;

            Game();
        }

        // Update game segment from GameContextManager.
        public void GameUpdate(IGameplayContext context)
        {
            switch (GetStateGame())
            {
                case StateGame.TUTORIAL:
                {
                    // With no tutorial panel the tutorial is skipped after the 1.5 s minimum;
                    // otherwise the panel stays up until HideTutotial is called.
                    if (tutorial == null)
                        HideTutotial();
                    else if (!tutorial.activeSelf)
                        tutorial.SetActive(true);
                    break;
                }
                case StateGame.READINESS:
                {
                    ScreenTimer(screenTimerText);
                    break;
                }
                case StateGame.GAME:
                {
                    // Show game timer.
                    Timer(timerText);

                    // Record mode keeps the round timer running but returns before spawning
                    // anything.
                    if (recordTiming)
                        return;

                    // At most one note spawns per frame, once time2 reaches the entry's time minus
                    // its lane's lead: an entry at 5.0 s on lane 2 with timePath[1] = 1.2 spawns
                    // when time2 reaches 3.8.
                    if (timingList.Count > 0 && time2 >= timingList[inst] - timePath[linesList[inst] - 1])
                    {
                        // time2 is snapped to that spawn moment, dropping this frame's overshoot
                        // before the next entry is measured.
                        time2 = timingList[inst] - timePath[linesList[inst] - 1];

                        var line = (linesList[inst] - 1);

                        // Every 20th note sets alarmActivae, so the next one is the alarm.
                        if (alarmActivae)
                        {
                            alarmActivae = false;
                            instObject = alarm;
                        }
                        else if (goldNoteActive)
                        {
                            goldNoteActive = false;
                            instObject = goldNote[line];
                        }
                        else
                            instObject = note[line];

                        var inNote = InstObject(instObject);

                        if (inNote.GetComponent<NoteController>().GetObjType() == ObjType.ALARM)
                        {
                            HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, inNote.transform,
                                    new Vector3(28, 27, 0), 70)
                                .SetOrderInLayer(2);
                        }
                        else if (inNote.GetComponent<NoteController>().GetObjType() == ObjType.GOLD_NOTE)
                        {
                            HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, inNote.transform,
                                new Vector3(30, 0, 0), 70).SetOrderInLayer(2);
                        }

                        inst++;

                        // After the last entry both inst and time2 restart, so the chart repeats
                        // until the round timer runs out.
                        if (inst == timingList.Count)
                        {
                            inst = 0;
                            time2 = 0;
                        }

                        // Alarm notes on zero-based lanes 1 and 2 get a scale speed of 1.15.
                        if (line == 1 || line == 2)
                            if (inNote.GetComponent<NoteController>().GetObjType().Equals(ObjType.ALARM))
                                inNote.GetComponent<NoteController>().SetScaleSpeed(1.15f);

                        // Each note starts at its lane's spawn point and travels toward that
                        // lane's target at the speed scaled by the game parameters.
                        inNote.transform.localPosition = spawns[line].localPosition;
                        inNote.GetComponent<NoteController>().SetTarget(targets[line].localPosition);
                        inNote.GetComponent<NoteController>().SetSpeedWithMultiplier(_gameSettings.speedMultiplier);
                        instTime = Time.time;
                    }

                    break;
                }
                case StateGame.ENDGAME:
                    break;
            }
        }

        // Update this script.
        private void Update()
        {
            // Only acts once the round has finished.
            if (Gameplay.Finished == false)
                return;

            // Stopping the source makes this branch run once per finish: on later frames isPlaying
            // is false and Pause is not called again.
            if (ObjectRefernces.soundsController.GetAudioSource().isPlaying == true)
            {
                ObjectRefernces.soundsController.GetAudioSource().Stop();
                Pause();
            }
            // The write flag limits the file write to the first finished frame in record mode.
            if (PlayerPrefs.GetInt("recordTiming") == 1 && !write)
            {
                FileHandler.WriteDataToFile("timing.txt", writeLines, writeTime);
                write = true;
            }
        }

        // Game stop by GameContextManager.
        public void GameFinish(IGameplayContext context)
        {
        }


        private bool write;
    }
}
