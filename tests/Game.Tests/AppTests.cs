using System;
using System.Linq;
using Project;
using Project.Analytics;
using Project.Avatars.Masha;
using Project.Behaviours;
using Project.Buttons;
using Project.Controllers;
using Project.Dialogs;
using Project.Parental;
using Project.Services;
using Project.Views;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The program's own flow: start, difficulty, daily bonus, game list, results, navigation, settings.</summary>
	public class AppTests : TestBase
	{
		public AppTests()
		{
			DailyBonus.Current.lastTakenDate = default(DateTime);
			DailyBonus.Current.continualTakeTimes = 0;
			HappenedEvents.Global.Reset();
			GUI.Shown.Clear();
			GUI.ClickedButtons.Clear();
		}

		static GameObject Obj(string name, GameObject parent = null, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		static UILabel Label(string name, GameObject parent, string text = "")
		{
			UILabel label = Obj(name, parent).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		static void Go(string navigation)
		{
			App.Navigate(Resources.Load<NavigationInfo>("Navigation/" + navigation));
			Run(1f);
		}

		/// <summary>A message dialog: its prefab holds the controller, the title and text labels and an OK button.</summary>
		static DialogInfo MessageDialog(string path, string title, string text)
		{
			GameObject root = Obj(path, null, typeof(DialogController));
			GameObject content = Obj("Content", root);
			root.GetComponent<DialogController>().content = content;
			var view = content.AddComponent<MessageDialogView>();
			Set(view, "titleLabel", Label("Title", content).gameObject);
			Set(view, "textLabel", Label("Text", content).gameObject);
			Obj("Ok", content, typeof(DialogButton));
			Set(Obj("Cancel", content).AddComponent<DialogButton>(), "modalResult", ModalResultEnum.Cancel);
			Resources.Register(path, root);
			DialogInfo info = ScriptableObject.CreateInstance<DialogInfo>();
			info.title = title;
			info.text = text;
			info.prefab = root;
			return info;
		}

		/// <summary>The text of the dialog on screen, then its OK (or Cancel) button is tapped.</summary>
		static string AnswerDialog(string button = "Ok")
		{
			DialogController dialog = UnityEngine.Object.FindObjectOfType<DialogController>();
			Assert.NotNull(dialog);
			string text = dialog.content.GetComponent<MessageDialogView>().Text;
			UICamera.Click(dialog.content.transform.Find(button).gameObject);
			Run(0.5f);
			return text;
		}

		[Fact]
		public void Start_SplashThenLoaderThenFirstScene_ASecondStartReadsWhatTheFirstSaved()
		{
			GameObject boot = Obj("Splash");
			boot.SetActive(false);
			boot.AddComponent<LocalizationController>();
			AppLoader loader = boot.AddComponent<AppLoader>();
			loader.enabled = false;
			loader.firstNavigation = Resources.Load<NavigationInfo>("Navigation/Start");
			SplashScreenController splash = boot.AddComponent<SplashScreenController>();
			Set(splash, "videoDelay", 0.4f);
			Set(splash, "staticSplashDelay", 0.2f);
			Set(splash, "targetAppLoader", loader);
			Set(splash, "bg", Obj("Background", boot));
			boot.SetActive(true);
			Run(0.3f);
			Assert.Null(App.Controller);
			Run(1f);
			Assert.Equal("Start", Application.loadedLevelName);
			Assert.True(App.IsFirstRun);

			Project.Game game = App.GameManager.GetAllGames()[0];
			PlayRound(game, 2);
			int stars = Gameplay.Context.GetReachedStars();
			Assert.True(stars > 0);
			Gameplay.Context.FixResults();

			Assert.Empty(EngineLoop.Errors);
			EngineLoop.Reset(keepSavedData: true);
			StartApp();
			Assert.False(App.IsFirstRun);
			Assert.Equal(game.id, App.GameManager.GetAllGames()[0].id);
			Assert.Equal(stars, App.Player.Progress.GetGameLevelResult(game.id, DifficultyMode.Easy).stars);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void SceneLoader_AListLoadsItsLastSceneAsTheLevel_ThenAddsTheOthersToIt()
		{
			StartApp();
			GameObject hud = null;
			Action<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> onLoaded = (scene, mode) => { if (scene.name == "Hud") hud = Obj("HudRoot"); };
			UnityEngine.SceneManagement.SceneManager.sceneLoaded += onLoaded;
			ILoadRequest request = SceneLoader.LoadScenes(new[] { "Hud", "Main" });
			for (int i = 0; i < 100 && !request.IsDone; i++) Run(0.1f);
			UnityEngine.SceneManagement.SceneManager.sceneLoaded -= onLoaded;
			Assert.Equal("Main", Application.loadedLevelName);
			Assert.True(hud);
		}

		/// <summary>The analytics service as a scene would hold it (Flurry underneath).</summary>
		static void Analytics()
		{
			GameObject go = Obj("Analytics");
			go.SetActive(false);
			Set(go.AddComponent<NerdFlurryAnalyticsService>(), "androidApiKey", "KEY");
			UnityEngine.Object.DontDestroyOnLoad(go);
			go.SetActive(true);
			Run(0.1f);
		}

		/// <summary>A round of the game scored at the given fifths of its goal (a small goal may reach fewer stars; the results screen fixes them).</summary>
		static void PlayRound(Project.Game game, int stars)
		{
			Gameplay.Init(new GameplayContext(game, App.CurrentDifficulty));
			Gameplay.Context.AddScore(game.difficulty.GetParameters(App.CurrentDifficulty).scoreToComplete * stars / 5);
			Gameplay.Context.Update(0f);
		}

		/// <summary>Rounds with five stars in the first games of the list, results fixed.</summary>
		static void WinGames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				PlayRound(App.GameManager.GetAllGames()[i], 5);
				Gameplay.Context.FixResults();
			}
		}

		/// <summary>Five stars shown or hidden, each sending an unlock particle.</summary>
		static StarsView Stars(GameObject parent)
		{
			StarsView view = Obj("Stars", parent).AddComponent<StarsView>();
			var stars = new GameObject[5];
			for (int i = 0; i < 5; i++) stars[i] = Obj("Star" + i, view.gameObject);
			Set(view, "stars", stars);
			GameObject particle = Obj("UnlockParticle", null, typeof(ParticleSystem));
			var controller = particle.AddComponent<UnlockParticleController>();
			Set(controller, "_particleSystem", particle.GetComponent<ParticleSystem>());
			Set(controller, "_speedMin", 5f);
			Set(controller, "_speedMax", 5f);
			Resources.Register("UnlockParticle", particle);
			Set(view, "unlockParticlePrefab", controller);
			return view;
		}

		/// <summary>The start scene: the difficulty carousel (cards two units apart, with stars, lock and avatar) and the Start button.</summary>
		static DifficultyView[] StartScene(out GameObject startButton, out UICenterOnChild center)
		{
			GameObject screen = Obj("StartScene");
			screen.SetActive(false);
			var controller = screen.AddComponent<StartSceneController>();
			GameObject list = Obj("List", screen, typeof(UIPanel), typeof(UIScrollView));
			GameObject grid = Obj("Grid", list);
			grid.AddComponent<UIGrid>().cellWidth = 2f;
			center = grid.AddComponent<UICenterOnChild>();
			Set(list.AddComponent<DifficultyListView>(), "container", grid);
			var cards = new DifficultyView[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject card = Obj(App.GetDifficultiesTypes()[i].ToString(), grid, typeof(MashaAvatarController));
				cards[i] = card.AddComponent<DifficultyView>();
				Set(cards[i], "mode", App.GetDifficultiesTypes()[i]);
				Set(cards[i], "starsHolder", Stars(card));
				Set(cards[i], "closedView", Obj("Lock", card));
				Set(cards[i], "avatarController", card.GetComponent<MashaAvatarController>());
			}
			startButton = Obj("Start", screen, typeof(UISprite), typeof(BoxCollider), typeof(UIButton), typeof(FlashingController));
			var buttonController = startButton.AddComponent<StartButtonController>();
			Set(buttonController, "button", startButton.GetComponent<UIButton>());
			Set(buttonController, "locker", Obj("Locker", startButton).AddComponent<UISprite>());
			Set(controller, "listView", list.GetComponent<DifficultyListView>());
			Set(controller, "startButton", startButton);
			Set(controller, "diffViews", cards);
			Set(controller, "dailyBonusNavigation", Resources.Load<NavigationInfo>("Navigation/DailyBonus"));
			Set(controller, "nextNavigation", Resources.Load<NavigationInfo>("Navigation/Main"));
			screen.SetActive(true);
			Run(3f);
			return cards;
		}

		[Fact]
		public void ChooseDifficulty_ALockedCardKeepsStartDisabled_StartOnAnOpenCardSetsItThenGoesToTheDailyBonus()
		{
			StartApp();
			Analytics();
			WinGames(2);
			GameObject start;
			UICenterOnChild center;
			DifficultyView[] cards = StartScene(out start, out center);
			Assert.True(cards[1].isOpened);
			Assert.False(cards[2].isOpened);

			center.CenterOn(cards[2].transform);
			Run(2f);
			Assert.False(UICamera.Click(start));
			UICamera.Click(cards[2].gameObject);
			Assert.Contains(NerdFlurry.Events, e => e.Id == "Hard" && e.Parameters.ContainsKey("tap_to_lock_diff"));
			Assert.Equal("Start", Application.loadedLevelName);

			center.CenterOn(cards[1].transform);
			Run(2f);
			Assert.True(UICamera.Click(start));
			Run(1f);
			Assert.Equal(DifficultyMode.Normal, App.CurrentDifficulty);
			Assert.Equal("DailyBonus", Application.loadedLevelName);

			DailyBonus.Current.Taken();
			Go("Start");
			StartScene(out start, out center);
			Assert.True(UICamera.Click(start));
			Run(1f);
			Assert.Equal("Main", Application.loadedLevelName);
			Assert.Empty(EngineLoop.Errors);
		}

		/// <summary>The game list scene: HUD, candy particle, the list of game cards two units apart, the closed-game dialog.</summary>
		static GameObject MainScene(out GameObject hudCandy)
		{
			GameObject screen = Obj("MainScene");
			screen.SetActive(false);
			screen.AddComponent<DialogCandy>().Bonus = Resources.Load<Good>("Goods/candy");
			screen.AddComponent<PopupController>();
			GameObject hud = Obj("HUD", screen);
			hudCandy = Obj("Candies", hud, typeof(UISprite));
			hud.AddComponent<HUDFlashingContainer>().onGameClick = hudCandy.AddComponent<FlashingController>();
			hudCandy.transform.position = new Vector3(0f, 1f, 0f);

			GameObject particle = Obj("CandyParticle", null, typeof(UISprite), typeof(ParticleSystem));
			var particleController = particle.AddComponent<CandyParticleController>();
			Set(particleController, "label", Label("Label", particle));
			Set(particleController, "particleSystem", particle.GetComponent<ParticleSystem>());
			Resources.Register("CandyParticle", particle);

			GameObject card = Obj("GameCard");
			var view = card.AddComponent<GameView>();
			Set(view, "titleHolder", Label("Title", card).gameObject);
			Set(view, "closedView", Obj("Lock", card));
			Set(view, "openedView", Obj("Picture", card, typeof(UITexture)));
			Set(view, "starsHolder", Stars(card));
			Obj("Tap", card, typeof(BoxCollider));
			Resources.Register("GameCard", card);

			GameObject list = Obj("Games", screen, typeof(UIPanel), typeof(UIScrollView));
			GameObject grid = Obj("Grid", list);
			grid.AddComponent<UIGrid>().cellWidth = 2f;
			grid.AddComponent<UICenterOnChild>();
			var listView = list.AddComponent<GameListView>();
			Set(listView, "viewPrefab", card);
			Set(listView, "container", grid);

			var controller = screen.AddComponent<SelectGameController>();
			Set(controller, "candyParticlePrefab", particle);
			Set(controller, "candyParticleObject", hudCandy);
			Set(controller, "listView", listView);
			Set(controller, "closedGameDialog", MessageDialog("ClosedGameDialog", "CLOSED_GAME_TITLE", "CLOSED_GAME_TEXT"));
			Set(controller, "newGameOpenedDialog", MessageDialog("NewGameDialog", "NEW_GAME_TITLE", "NEW_GAME_TITLE"));
			screen.SetActive(true);
			Run(2f);
			return grid;
		}

		/// <summary>The player swipes the list to the game's card and taps it.</summary>
		static void TapGame(GameObject grid, Project.Game game)
		{
			GameView view = Array.Find(grid.GetComponentsInChildren<GameView>(), v => v.Game.id == game.id);
			grid.GetComponent<UICenterOnChild>().CenterOn(view.transform);
			Run(2f);
			Assert.True(UICamera.Click(view.transform.Find("Tap").gameObject));
		}

		[Fact]
		public void SelectGame_NoCandyFlashesTheHud_WithCandyTheGameRuns_ALockedGameTellsTheStarsItNeeds_ANewlyOpenedOneIsUnlocked()
		{
			StartWithGate();
			Go("Main");
			GameObject hudCandy;
			GameObject grid = MainScene(out hudCandy);
			Project.Game game = App.GameManager.GetAllGames()[1];

			IGameplayContext before = Gameplay.Context;
			TapGame(grid, game);
			Run(0.3f);
			Assert.True(hudCandy.transform.localScale.x > 1.05f);
			Assert.True(ParentalGate.Visible);
			GUI.ClickedButtons.Add("");
			Run(1f);
			Assert.Equal("Main", Application.loadedLevelName);
			Assert.Same(before, Gameplay.Context);

			StoreService.GiveItem("candy", 1);
			// A game scene to download that can't be had: the candy comes back and the list takes the next tap.
			JsonUtility.FromJsonOverwrite("{ \"useExternalScenes\": true, \"externalScenes\": [\"" + game.sceneName + "\"] }", MGProjectBuildInfo.current);
			TapGame(grid, game);
			Run(3f);
			Assert.Equal(1, StoreService.GetBalance("candy"));
			Assert.Equal("Main", Application.loadedLevelName);
			JsonUtility.FromJsonOverwrite("{ \"useExternalScenes\": false }", MGProjectBuildInfo.current);
			TapGame(grid, game);
			Run(3f);
			Assert.Equal(0, StoreService.GetBalance("candy"));
			Assert.Equal(game.sceneName, Application.loadedLevelName);
			Assert.Equal(game.id, Gameplay.Context.Game.id);
			Assert.Equal(game.id + "Easy", PlayerPrefs.GetString("last_played_game"));

			// The player switches the list to the next difficulty, not open yet.
			Go("Main");
			GameObject change = Obj("Difficulty", null, typeof(ChangeDifficultyButton));
			Label("Label", change);
			UICamera.Click(change);
			grid = MainScene(out hudCandy);
			Assert.Equal("Normal", change.GetComponentInChildren<UILabel>().text);
			TapGame(grid, game);
			Run(0.5f);
			Assert.Equal("Collect 10 stars more to open it", AnswerDialog());
			Assert.Equal("Main", Application.loadedLevelName);

			// Ten stars open Normal. Switched to by the list's button, its first game has no card before it
			// to send stars, so it unlocks in place; then the stars of that card, none reached yet on
			// Normal, fly to the next game's lock.
			App.ChangeDifficulty(DifficultyMode.Easy);
			WinGames(2);
			App.ChangeDifficulty(DifficultyMode.Normal);
			Go("Main");
			MainScene(out hudCandy);
			Assert.Equal("A new game is open!", AnswerDialog());
			Run(1f);
			Assert.False(App.Player.Progress.GameIsJustOpened(App.GameManager.GetAllGames()[0].id, DifficultyMode.Normal));
			Assert.Empty(EngineLoop.Errors);
			Go("Main");
			MainScene(out hudCandy);
			Assert.Equal("A new game is open!", AnswerDialog());
			Run(3f);
			Assert.False(App.Player.Progress.GameIsJustOpened(game.id, DifficultyMode.Normal));
			Assert.Empty(EngineLoop.Errors);
		}

		/// <summary>The results scene: the results panel with its record label and stars, the next-game and restart buttons, the new-rank and achievement dialogs.</summary>
		static GameObject ResultsScene(out GameObject nextButton, out GameObject newRecord)
		{
			GameObject screen = Obj("GameOverScene");
			screen.SetActive(false);
			var controller = screen.AddComponent<GameResultsController>();
			GameObject panel = Obj("Results", screen);
			var view = panel.AddComponent<GameResultsView>();
			Set(view, "newRecordLabel", newRecord = Obj("NewRecord", panel));
			Set(view, "starsView", Stars(panel));
			nextButton = Obj("RunNext", screen, typeof(UISprite), typeof(FlashingController));
			Set(controller, "gameoverLabel", Obj("GameOver", screen));
			Set(controller, "newAwardsContainer", Obj("Awards", screen));
			Set(controller, "resultsPanel", panel);
			Set(controller, "runLastOpenedGameButton", nextButton);
			Set(controller, "restartGameButton", Obj("Restart", screen, typeof(UISprite), typeof(FlashingController)));
			Set(controller, "newRankDialog", MessageDialog("NewRankDialog", "NEW_RANK_TITLE", "NEW_RANK_TITLE"));
			DialogInfo achievement = MessageDialog("AchievementDialog", "", "");
			GameObject content = achievement.prefab.GetComponent<DialogController>().content;
			Set(content.AddComponent<AchievementView>(), "title", Label("Name", content).gameObject);
			Set(controller, "newAchivementDialog", achievement);
			screen.SetActive(true);
			Run(0.5f);
			return panel;
		}

		[Fact]
		public void Results_OpenTheNextDifficulty_ShowTheNewRankAndTheAchievement_KeepTheBestScore_AndAreSaved()
		{
			StartApp();
			Analytics();
			Project.Game[] games = App.GameManager.GetAllGames();
			Project.Game last = games[games.Length - 1];
			WinGames(1);
			GameObject next, record;

			// The game's scene holds its achievements checker; the round scores past the game's achievement.
			App.RunGame(last, true, false);
			Run(1f);
			Set(Obj("Achievements").AddComponent<Project.Checkers.GameAchievementsChecker>(), "game", last);
			Gameplay.Run();
			Run(0.1f);
			Achievement achievement = App.AchievementManager.GetAchievementsForGame(last).Single();
			int score = achievement.scoreAmount + 1;
			Gameplay.Context.AddScore(score);
			Gameplay.Finish();
			Run(0.1f);
			Go("GameOver");
			GameObject panel = ResultsScene(out next, out record);
			Assert.False(panel.activeSelf);
			Assert.Equal("New rank!", AnswerDialog());
			Assert.Equal("Helper", App.Player.GetRankName());
			Assert.Equal(achievement.title, UnityEngine.Object.FindObjectOfType<AchievementView>().transform.Find("Name").GetComponent<UILabel>().text);
			AnswerDialog();
			Assert.Equal(achievement.id, App.Player.Progress.GetCompletedAchievements().Single());
			Assert.Contains(NerdFlurry.Events, e => e.Id == last.name && e.Parameters.TryGetValue("earn_score", out string v) && v == "Easy=" + score);
			Assert.True(panel.activeSelf && record.activeSelf && next.activeSelf);
			Assert.True(App.Player.Progress.GameIsJustOpened(games[0].id, DifficultyMode.Normal));
			Run(1.3f);
			Assert.True(next.transform.localScale.x > 1.05f);

			PlayRound(last, 2);
			Go("Main");
			Go("GameOver");
			panel = ResultsScene(out next, out record);
			Run(0.5f);
			Assert.True(panel.activeSelf);
			Assert.False(record.activeSelf);
			Assert.Empty(EngineLoop.Errors);

			EngineLoop.Reset(keepSavedData: true);
			StartApp();
			Assert.Equal(score, App.Player.Progress.GetGameLevelResult(last.id, DifficultyMode.Easy).score);
			Assert.Equal(10, App.Player.Progress.Stars);
			Assert.True(App.Player.Progress.AchievementIsCompleted(achievement.id));
			Assert.Empty(EngineLoop.Errors);
		}

		/// <summary>The program started, with the parental gate the first scene holds (it stays across scenes).</summary>
		static void StartWithGate()
		{
			StartApp();
			Obj("ParentalGate", null, typeof(MathGateGoal), typeof(ParentalGate));
			Run(0.1f);
		}

		/// <summary>The parent answers the gate's product, rightly or wrongly (a shown number next to it: the answers are nine numbers in a row around the product).</summary>
		static void AnswerGate(bool right)
		{
			Assert.True(ParentalGate.Visible);
			int asked = GUI.Shown.FindLastIndex(t => t != null && t.EndsWith("= ?"));
			string[] question = GUI.Shown[asked].Split(' ');
			int product = int.Parse(question[0]) * int.Parse(question[2]);
			int wrong = GUI.Shown.Skip(asked).Contains((product + 1).ToString()) ? product + 1 : product - 1;
			GUI.ClickedButtons.Add((right ? product : wrong).ToString());
			Run(1f);
		}

		/// <summary>The Android back key, polled by the scene's hardware buttons controller.</summary>
		static void Back()
		{
			Obj("HWButtons").AddComponent<HWButtonsController>();
			Input.PressKey(KeyCode.Escape);
			Run(1f);
		}

		[Fact]
		public void Navigation_BackFollowsTheHistoryPastAGame_AClearedOneLeadsToStart_QuitsOnStart_AParentalScreenOpensOnlyForTheRightAnswer()
		{
			StartWithGate();
			Go("Main");
			Go("Settings");
			AnswerGate(false);
			Assert.Equal("Main", Application.loadedLevelName);
			Go("Settings");
			AnswerGate(true);
			Assert.Equal("Settings", Application.loadedLevelName);

			Back();
			Assert.Equal("Main", Application.loadedLevelName);
			// A game and its results are no entries of the history.
			App.RunGame(App.GameManager.GetAllGames()[0], true, false);
			Run(1f);
			Go("GameOver");
			Go("Main");
			Back();
			Assert.Equal("Start", Application.loadedLevelName);
			// A scene that clears the history: back goes to the history's default, the start scene.
			Go("Main");
			Go("Settings");
			AnswerGate(true);
			Obj("ClearHistory", null, typeof(ClearNavHistoryBehaviour));
			Back();
			Assert.Equal("Start", Application.loadedLevelName);
			Assert.False(EngineLoop.QuitRequested);
			Back();
			Assert.True(EngineLoop.QuitRequested);
			Assert.Empty(EngineLoop.Errors);

			// The right answer is not always the smallest of the nine, so it can't be found without working out the product.
			var goal = UnityEngine.Object.FindObjectOfType<MathGateGoal>();
			bool elsewhere = false;
			for (int i = 0; i < 30 && !elsewhere; i++)
			{
				goal.Generate();
				elsewhere = !goal.CheckAnswer(goal.GetAnswers(9).Min(a => int.Parse(a)).ToString());
			}
			Assert.True(elsewhere);
		}

		static GameObject Switch<T>(string name, GameObject parent) where T : CustomButton
		{
			GameObject go = Obj(name, parent, typeof(UISprite), typeof(UIButton));
			T button = go.AddComponent<T>();
			Set(button, "_buttonSprite", go.GetComponent<UIButton>());
			Set(button, "_buttonLabel", Label("State", go));
			return go;
		}

		/// <summary>The settings scene (behind the parental gate): its sound manager, sound and music switches, the language button, a localized title.</summary>
		static UILabel SettingsScene(out GameObject sound, out GameObject music, out GameObject language)
		{
			Go("Settings");
			AnswerGate(true);
			GameObject screen = Obj("SettingsScene");
			screen.SetActive(false);
			Obj("SoundManager", screen, typeof(SoundManager));
			sound = Switch<SoundSwitchButton>("Sound", screen);
			music = Switch<MusicSwitchButton>("Music", screen);
			language = Obj("Language", screen);
			Label("Name", language);
			Set(language.AddComponent<LocalizationChangeButton>(), "_langImage", Obj("Flag", language).AddComponent<UISprite>());
			UILabel title = Label("Title", screen, "SOUND");
			Set(title.gameObject.AddComponent<TextNguiLocalization>(), "textField", title);
			Obj("Tune", screen).AddComponent<AudioSource>().loop = true;
			screen.SetActive(true);
			Run(0.2f);
			return title;
		}

		[Fact]
		public void Settings_SoundAndMusicSwitchesMuteAndStaySoAfterARestart_TheLanguageButtonChangesTheTexts()
		{
			StartWithGate();
			GameObject sound, music, language;
			UILabel title = SettingsScene(out sound, out music, out language);
			Assert.Equal("Sound", title.text);
			Assert.Equal("On", sound.transform.Find("State").GetComponent<UILabel>().text);

			UICamera.Click(sound);
			UICamera.Click(music);
			UICamera.Click(language);
			Run(0.1f);
			Assert.True(SoundManager.Instance.SoundMute && SoundManager.Instance.MusicMute);
			Assert.True(GameObject.Find("Tune").GetComponent<AudioSource>().mute);
			Assert.Equal("Звук", title.text);
			Assert.Equal("Русский", language.transform.Find("Name").GetComponent<UILabel>().text);
			Assert.Equal("flag_ru", language.transform.Find("Flag").GetComponent<UISprite>().spriteName);
			Assert.Empty(EngineLoop.Errors);

			Application.Quit();
			EngineLoop.Reset(keepSavedData: true);
			StartWithGate();
			title = SettingsScene(out sound, out music, out language);
			Assert.True(SoundManager.Instance.SoundMute && SoundManager.Instance.MusicMute);
			Assert.True(GameObject.Find("Tune").GetComponent<AudioSource>().mute);
			Assert.Equal("Выкл", sound.transform.Find("State").GetComponent<UILabel>().text);
			Assert.Equal("Звук", title.text);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void Localization_EveryKeyOfTheGamesGoodsDialogsAndAchievementsHasItsTextInBothLanguages()
		{
			StartApp();
			string[] keys = App.GameManager.GetAllGames().Select(g => g.title)
				.Concat(Resources.LoadAll<Good>("Goods").SelectMany(g => new[] { g.title, g.description }))
				.Concat(Resources.LoadAll<DialogInfo>("Dialogs").SelectMany(d => new[] { d.title, d.text }))
				.Concat(App.AchievementManager.GetAchievements().SelectMany(a => new[] { a.title, a.description })).ToArray();
			foreach (string language in new[] { "ru", "en" })
			{
				LocalizationController.ChangeLanguage(language, false);
				Assert.All(keys, key => Assert.NotNull(SmartLocalization.LanguageManager.Instance.GetTextValue(key)));
			}
		}

		[Fact]
		public void ResetProgress_OnlyAfterItsConfirmDialog_ClearsTheStarsForGood()
		{
			StartWithGate();
			Project.Game game = App.GameManager.GetAllGames()[0];
			WinGames(1);
			Go("Settings");
			AnswerGate(true);
			GameObject reset = Obj("Reset");
			Set(reset.AddComponent<ResetProgressButton>(), "dialog", MessageDialog("ResetDialog", "RESET_PROGRESS", "RESET_PROGRESS_TEXT"));

			UICamera.Click(reset);
			Run(0.5f);
			AnswerDialog("Cancel");
			Assert.Equal(5, App.Player.Progress.Stars);
			UICamera.Click(reset);
			Run(0.5f);
			Assert.Equal("All stars and opened games will be lost. Reset?", AnswerDialog());
			Assert.Equal(0, App.Player.Progress.Stars);
			Assert.True(App.Player.Progress.GameIsOpened(game.id, DifficultyMode.Easy));
			Assert.Empty(EngineLoop.Errors);

			EngineLoop.Reset(keepSavedData: true);
			StartWithGate();
			Assert.Equal(0, App.Player.Progress.Stars);
			Assert.Equal(0, App.Player.Progress.GetGameLevelResult(game.id, DifficultyMode.Easy).score);
		}

		/// <summary>The daily bonus screen (five day cards and the take button) opened on the day: the card captioned "Today" is taken.</summary>
		static int TakeTodaysBonus()
		{
			Go("DailyBonus");
			GameObject screen = Obj("DailyBonus");
			screen.SetActive(false);
			screen.AddComponent<ShopItemInfo>().CurrencyInfo = ScriptableObject.CreateInstance<ShopCurrencyInfo>();
			var controller = screen.AddComponent<DailyBonusController>();
			Set(controller, "todayCaption", "Today");
			Set(controller, "dayCaption", "Day");
			Set(controller, "nextNavigation", Resources.Load<NavigationInfo>("Navigation/Main"));
			var days = new UILabel[5];
			for (int i = 0; i < 5; i++)
			{
				GameObject card = Obj("Day" + (i + 1), screen, typeof(ShopItemView), typeof(SelectableElement), typeof(DailyBonusItemView));
				Set(card.GetComponent<ShopItemView>(), "itemBalanceLabel", Label("Balance", card).gameObject);
				Set(card.GetComponent<DailyBonusItemView>(), "dayNameLabel", days[i] = Label("DayName", card));
				Set(controller, "day" + (i + 1) + "Item", card);
			}
			GameObject take = Obj("Take", screen);
			Set(controller, "takeBonusButton", take);
			screen.SetActive(true);
			Run(0.1f);
			int today = Array.FindIndex(days, d => d.GetComponentInParent<SelectableElement>().selected);
			Assert.Equal("Today", days[today].text);
			Assert.Single(days, d => d.text == "Today");
			UICamera.Click(take);
			Run(1f);
			Assert.Equal("Main", Application.loadedLevelName);
			return today + 1;
		}

		[Fact]
		public void DailyBonus_TodaysCardGivesItsItem_TheStreakGoesOnNextDayAndStartsAgainAfterAGap()
		{
			StartApp();
			Assert.Equal(1, TakeTodaysBonus());
			Assert.Equal(1, StoreService.GetBalance("candy"));
			DailyBonus.Current.lastTakenDate = DailyBonus.Current.lastTakenDate.AddDays(-1);
			Assert.Equal(2, TakeTodaysBonus());
			Assert.Equal(2, StoreService.GetBalance("candy"));
			DailyBonus.Current.lastTakenDate = DailyBonus.Current.lastTakenDate.AddDays(-1);
			Assert.Equal(3, TakeTodaysBonus());
			Assert.Equal(1, StoreService.GetBalance("time"));
			DailyBonus.Current.lastTakenDate = DailyBonus.Current.lastTakenDate.AddDays(-2);
			Assert.Equal(1, TakeTodaysBonus());
			Assert.Equal(3, StoreService.GetBalance("candy"));
			Assert.Empty(EngineLoop.Errors);
		}
	}
}
