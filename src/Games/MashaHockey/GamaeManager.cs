/*
 * Runs one round of the hockey game as a state machine stepped from GameUpdate. The round goes
 * TUTORIAL, then READINESS with an on-screen countdown, then PRODUCE_PUCK for a single frame, then
 * GAME until the clock reaches zero and the state becomes ENDGAME. Start subscribes to the gate's
 * Goal, the conveyor's LostThePuck and this class's own two timer events, copies score values and
 * UI references out of ObjectRiferences.settings, and starts the Gameplay loop. The score lives in
 * Gameplay.Context; this class mirrors it into the label and keeps a snapshot, savedScore, which
 * PuckRemoved compares against to decide whether Masha looks sad. HideTurtorial must be called
 * from outside to leave the tutorial; after that the countdown, goal, lost-puck and timeout events
 * drive every later state change.
 */
#region

using System.Collections;
using Project;
using Project.Events;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Games.MashaHockey
{
    public class GamaeManager : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
    {
        /// <summary>
        /// Signature of both timeout events: ScreenTimer_OnTimeOut is raised by ScreenTimer or by
        /// its delayed fallback, and Timer_OnTimeOut is raised by Timer.
        /// </summary>
        public delegate void TimerAction();

        [Tooltip("Ворота соперника")]
        public GateController gate;

        [Tooltip("Конвейер")]
        public ConveyorController conveyor;

        [Tooltip("Соперник")]
        public PenguinController penguin;

        public Game              game;
        private Settings         settings;
        private StateGame        stateGame;
        private float            startTimeTutotial;
        private int              addScoreValue;
        private int              addStarBonusValue;
        private float            addClockBonusValue;
        private Text             timerText;
        private Text             screenTimer_Text;
        private Text             scoreText;
        private GameObject       tutorialPanel;
        private GameObject       canvasInterface;
        /// <summary>
        /// Score snapshot taken when a puck is produced. PuckRemoved treats an equal current score
        /// as nothing scored with that puck, and AddChangeSavedScore moves the snapshot up by one.
        /// </summary>
        private int              savedScore;
        private bool             tutorialShowed;
        /// <summary>
        /// Set once the 0.5-second fallback coroutine has started, so ScreenTimer starts it only
        /// once; Game() clears it for the next countdown.
        /// </summary>
        private bool             timeOut_Ienumerator;
        /// <summary>
        /// Seconds left on the readiness countdown; reset to 3 each time its label is switched on.
        /// </summary>
        private float            screenTimer = 3f;
        private SoundController  soundController;
        /// <summary>
        /// Set by either bonus and cleared through ResetTookBonus, which
        /// MashaAnimationController.PlaySad calls.
        /// </summary>
        private bool             tookBonus;
        
        public event TimerAction ScreenTimer_OnTimeOut;
        public event TimerAction Timer_OnTimeOut;

        // Имплементируем - IEvent<GameEvents> чтобы обработать Pause && Resume
        public void HandleEvent(GameEvent e)
        {
            // PAUSED needs no work here. RESUME goes through Game(), which restarts the clock and
            // puts the penguin back at its start point.
            if (e.Special == GameEvent.PAUSED) { }
            else if (e.Special == GameEvent.RESUME)
                Game();
        }

        private void Awake()
        {
            // Registered in Awake so that components reading ObjectRiferences.gamaeManager in
            // their Start, such as PenguinController and PuckController, find it.
            ObjectRiferences.gamaeManager = this;
        }
        void Start()
        {
            Debug.Log("start");
            //Init
            gate.Goal                                  += GoalListener;
            ScreenTimer_OnTimeOut                      += ScreenTimer_OnTimeOutListener;
            Timer_OnTimeOut                            += Timer_OnTimeOutListener;
            conveyor.LostThePuck                       += LostThePuckListener;
            // ObjectRiferences.settings must already be set. Every value below is read once here,
            // so later changes to the settings are not picked up.
            settings                                   =  ObjectRiferences.settings;
            addClockBonusValue                         =  settings.GetGameSettings().bonusClockValue;
            addStarBonusValue                          =  settings.GetGameSettings().bonusStarValue;
            addScoreValue                              =  settings.GetGameSettings().scoreValue;
            timerText                                  =  settings.GetUiObjects().timerText;
            screenTimer_Text                           =  settings.GetUiObjects().screenTimerText;
            scoreText                                  =  settings.GetUiObjects().scoreText;
            tutorialPanel                              =  settings.GetUiObjects().tutorialsPanel;
            canvasInterface                            =  settings.GetUiObjects().canvasInterface;
            // Falls back to a TestContext when nothing has initialised Gameplay, so the scene can
            // run on its own; Run is called either way.
            if (Gameplay.Context == null) { Gameplay.Init(new Project.Examples.TestContext()); }
            Gameplay.Run();
        }
        private IEnumerator ProcessStart()
        {
            ShowTutorial();
            while (tutorialPanel.activeSelf)
                yield return null;
        }
        private void OnEnable()
        { Gameplay.AddElement(this);
            Notification<GameEvent>.AddListener(this);
        }
        private void OnDisable()
        { Gameplay.RemoveElement(this);
            Notification<GameEvent>.RemoveListener(this);
        }
        /// <summary>
        /// setting initial score = 0
        /// </summary>
        /// <param name="context"></param>
        public void GameStart(IGameplayContext context)
        {

            if (scoreText != null)
                scoreText.text = "0";

            // Entering TUTORIAL makes GameUpdate idle until HideTurtorial is called.
            ShowTutorial();
        }
        public void GameUpdate(IGameplayContext context)
        {
            // обработка апдейта пока короткая - а расписывал для того что бы потом для каждой игровой ситуации отдельно написать логику


            switch (GetStateGame())
            {
                case StateGame.READINESS:
                    // Called every frame during READINESS. ScreenTimer raises
                    // ScreenTimer_OnTimeOut, whose listener switches the state to PRODUCE_PUCK.
                    ScreenTimer(screenTimer_Text);
                
                    break;

                // Lasts one frame: it orders a new puck, snapshots the score for PuckRemoved,
                // starts the clock if it is stopped, and switches to GAME.
                case StateGame.PRODUCE_PUCK:
                    conveyor.SetConveyorState(ConveyorState.PRODUCES);
                    savedScore = Gameplay.Context.Score;
                    if (Gameplay.Context.Time.Stopped)
                        Gameplay.Context.Time.Start();
                    SetStateGame(StateGame.GAME);
                    break;

                case StateGame.GAME:
                    // проверяем время
                    Timer(timerText);
                    break;

                case StateGame.PAUSE:
                    break;

                case StateGame.ENDGAME:
                    break;

                case StateGame.TUTORIAL:
                    break;
            }
        }

        public void GameFinish(IGameplayContext context) { }
        /// <summary>
        /// Called from HideTut and on RESUME. Clearing timeOut_Ienumerator lets the next READINESS
        /// start its fallback coroutine again. The penguin is moved to local (304, 0, -71); with
        /// the default ends of -200 and 200, that point lies between the ends, so the penguin keeps
        /// heading to its previous target.
        /// </summary>
        public void Game()
		{
            timeOut_Ienumerator = false;
            ObjectRiferences.penguinController.SetPosition(new Vector3(304f, 0f, -71f));
            Gameplay.Context.Time.Start();
        }

        public void AddChangeSavedScore()
        => savedScore++;
        public StateGame GetStateGame()
        => stateGame;
        private void SetStateGame(StateGame state)
        => stateGame = state;
        /// <summary>
        /// Отображения туториала
        /// </summary>
        public void ShowTutorial()
        {
            // tutorialShowed lets HideTurtorial act once per showing; the start time feeds the
            // 1.5-second minimum in HideTutsEnumerator.
            tutorialShowed = true;
            startTimeTutotial = Time.time;
            tutorialPanel.SetActive(true);
            SetStateGame(StateGame.TUTORIAL);
        }

        // IEnumerator для скрытия панели туториала, отображается не менее 1.5 секунды
        private IEnumerator HideTutsEnumerator()
        {
            // Example: if the tutorial is shown at t = 10 and a hide is requested at t = 10.4, the
            // coroutine waits 1.1 s and hides at 11.5. A request at t = 12 hides at once.
            if (startTimeTutotial + 1.5f < Time.time)
                HideTut();
            else
            {
                float t = Time.time; //текущее время
                yield return new WaitForSeconds((startTimeTutotial + 1.5f) - t);  // туториал отобразится как минимум 1.5 секунды
                HideTut();
            }
        }
        private void HideTut()
        {
            tutorialPanel.SetActive(false);
            // Leaving the tutorial always goes to READINESS, so the countdown runs before any puck
            // is produced.
            SetStateGame(StateGame.READINESS);
            Game();
        }
        public void HideTurtorial()
        {
            // Repeated calls before the panel hides are ignored, so only one hide coroutine runs.
            if (!tutorialShowed) return;
            tutorialShowed = false;
            StartCoroutine(HideTutsEnumerator());
        }
        private void Timer(Text textTime)
        {
            // Checked before the label, so the round ends even with no visible timer. The listener
            // switches away from GAME, so the event fires once per round.
            if (Gameplay.Context.Time.TimerValue.Equals(0f) && Timer_OnTimeOut != null)
                Timer_OnTimeOut();

            if (textTime == null || !textTime.IsActive()) return; // если нет таймера, то не обновляем его
            // Two decimals; for example, 12.3456 shows as "12.35".
            textTime.text = string.Format("{0:F2}", Gameplay.Context.Time.TimerValue);
            
            // Flashes the label over the last seconds: rounded odd values turn it red and even
            // values white. For example, 4.6 rounds to 5 (red) and 4.4 rounds to 4 (white). Above
            // about 5.5 the colour is left as it was.
            int t = Mathf.RoundToInt(Gameplay.Context.Time.TimerValue);
            switch (t)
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
        /// <summary>
        /// Fallback path of the countdown. The guard is set before waiting so that ScreenTimer,
        /// still called every frame during the delay, does not start a second copy.
        /// </summary>
        private IEnumerator ScreenTimer_OnTimeOutIenumerator(float delay)
        {
            timeOut_Ienumerator = true;
            yield return new WaitForSeconds(delay);
            if (ScreenTimer_OnTimeOut != null)
                ScreenTimer_OnTimeOut();
        }
        private void ScreenTimer(Text textTime)
        {
            // Without a countdown label or an active interface canvas, the visible countdown is
            // skipped and the round moves on after 0.5 s.
            if (textTime == null || canvasInterface == null || !canvasInterface.activeSelf)
            {
                if (!timeOut_Ienumerator)
                    StartCoroutine(ScreenTimer_OnTimeOutIenumerator(0.5f));
                return;
            }

            // An inactive label marks the first frame of this countdown, so the label is shown and
            // the count restarts from 3.
            if(!textTime.IsActive())
            {
                textTime.gameObject.SetActive(true);
                screenTimer = 3f;
            }
            // Clamping turns the first value at or below zero into exactly 0 so the equality test
            // catches it. The raised event's listener leaves READINESS, so the hide-and-raise step
            // runs once.
            if (screenTimer <= 0f) screenTimer = 0f;
            if (screenTimer == 0)
            {
                textTime.gameObject.SetActive(false);
                if (ScreenTimer_OnTimeOut != null)
                    ScreenTimer_OnTimeOut();
            }
            screenTimer -= 1f * Time.deltaTime;
            // Shows the rounded remaining seconds: "3" from 3.0 down to about 2.5, then "2", "1"
            // and "0".
            int t = Mathf.RoundToInt(screenTimer);
            textTime.text = t.ToString();
        }
        private void ScreenTimer_Interrupt() 
        {
            screenTimer_Text.gameObject.SetActive(false);
            screenTimer = 3f;
        }
        /// <summary>
        /// The score is added through the context and the label is re-read from it. PlayJoy has its
        /// own 3-second cooldown, so rapid scores do not restart the animation.
        /// </summary>
        public void AddScore(int value)
        {
            Gameplay.Context.AddScore(value);
            if (scoreText != null)
                scoreText.text = string.Format("{0}", Gameplay.Context.Score);

            ObjectRiferences.mashaAnimationController.PlayJoy();
        }
        public void StarBonus()
        {
            tookBonus = true;
            AddScore(addStarBonusValue);
        }
        public void ClockBonus()
        {
            tookBonus = true;
            // AddTime flashes the timer; PlayJoy is called here directly because this bonus adds
            // no score.
            AddTime(addClockBonusValue);
            ObjectRiferences.mashaAnimationController.PlayJoy();
        }
        public bool GetTookBonus()
        => tookBonus;
        public void ResetTookBonus()
        => tookBonus = false;
        private void AddTime(float t)
        {
            // Extends the clock and flashes the timer label green while it scales to 1.3 and back.
            Gameplay.Context.Time.AddLimit(t);
            StartCoroutine(AnimationColorText(timerText, Color.green, 0.3f, new Vector3(1.3f, 1.3f, 1.3f)));
        }
        public void Home()
        {
            Application.Quit();
        }
        /// <summary>
        /// Colour and scale are captured at the start and restored at the end. At 5 units per
        /// second, scaling from 1 to 1.3 takes about 0.06 s each way, with a 0.3 s hold between.
        /// The loops end because MoveTowards lands exactly on its target.
        /// </summary>
        private IEnumerator AnimationColorText(Text text, Color c, float duration, Vector3 scaleTo)
        { 
            if (text == null) yield break;

            Color originColor = text.color;
            Vector3 originScale = text.transform.localScale;
            Transform textTransform = text.transform;
            float speed = 5f;
            text.color = c;

            while (textTransform.localScale != scaleTo)
            {
                textTransform.localScale = Vector3.MoveTowards(textTransform.localScale, scaleTo, speed * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSeconds(duration);
            while (textTransform.localScale != originScale)
            {
                textTransform.localScale = Vector3.MoveTowards(textTransform.localScale, originScale, speed * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }
            text.color = originColor;
        }
        /// <summary>
        /// Reads ObjectRiferences.soundController on first use and caches it.
        /// </summary>
        private SoundController GetSoundController()
        {
            if (soundController == null)
                soundController = ObjectRiferences.soundController;
            return soundController;
        }
        /// <summary>
        /// Called from PuckController.OnDestroy. If the score still equals the snapshot taken at
        /// PRODUCE_PUCK (plus any AddChangeSavedScore steps), the puck earned nothing and Masha
        /// plays sad.
        /// </summary>
        public void PuckRemoved()
        {
            if (savedScore == Gameplay.Context.Score)
            {
                ObjectRiferences.mashaAnimationController.PlaySad();
            }
        }
        public void GamePause()
        {
            // Pause, resume and restart act only while the interface canvas exists and is shown.
            if (canvasInterface != null && canvasInterface.activeSelf)
                Gameplay.Pause();
        }
        public void GameResume()
        {
            if (canvasInterface != null && canvasInterface.activeSelf)
                Gameplay.Resume();
        }
        public void GameRestart()
        {
            if (canvasInterface != null && canvasInterface.activeSelf)
                Gameplay.Restart();
        }
        private void LostThePuckListener()
        {
            // A lost puck outside GAME parks the conveyor. During GAME, the next frame's
            // PRODUCE_PUCK step orders a new puck and takes a new score snapshot.
            if (!stateGame.Equals(StateGame.GAME))
                conveyor.SetConveyorState(ConveyorState.WAIT);
            else
                SetStateGame(StateGame.PRODUCE_PUCK);
        }
        private void GoalListener(PuckController.TypeObject typeObject)
        {
            // Example with scoreValue 10: a puck adds 30 and a gold puck adds 50; snowballs and
            // DEFAULT add nothing here.
            switch (typeObject)
            {
                case PuckController.TypeObject.PUCK:
                    AddScore(addScoreValue * 3);
break;

                case PuckController.TypeObject.GOLD_PUCK:
                    AddScore(addScoreValue * 5);
break;
            }
        }
        private void ScreenTimer_OnTimeOutListener()
        {
            SetStateGame(StateGame.PRODUCE_PUCK);
        }
        private void Timer_OnTimeOutListener()
        {
            // The clock always stops and the game finishes, whether or not the timer label is visible.
            Gameplay.Context.Time.Stop();
            // Outside GAME, the penguin and every puck also stop updating, since their GameUpdate
            // checks this state.
            SetStateGame(StateGame.ENDGAME);
            
             Gameplay.Finish();
            
        }

        private void ContactWithPenguinListener()
        {
            AddScore(addScoreValue);
        }
    }
}
