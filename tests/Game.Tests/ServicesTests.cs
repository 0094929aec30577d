using System;
using System.Linq;
using System.Net;
using System.Threading;
using AppodealAds.Unity.Api;
using Parse;
using Project;
using Project.Adv;
using Project.Controllers;
using Project.Dialogs;
using Project.HUD;
using Project.Parental;
using Project.Services;
using Project.Social;
using Project.Social.Actions;
using Project.Shop;
using Project.Social.Buttons;
using Project.Views;
using Soomla.Profile;
using Soomla.Store;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The services the program starts: ads, analytics, social, friends' leaderboard, cloud save, connection check.</summary>
	public class ServicesTests : TestBase
	{
		HttpListener internet;

		public ServicesTests()
		{
			Application.internetReachability = NetworkReachability.NotReachable;
			WWW.Hosts.Clear();
			Application.OpenedUrls.Clear();
			SoomlaProfile.ResetForTest();
			SocialData.Current = null;
			GUI.Shown.Clear();
			GUI.ClickedButtons.Clear();
			QuestionnaireScript.SurveyClosed = false;
			ParseServer.Clear();
			Leaderboard.Current.Clear();
		}

		public override void Dispose()
		{
			WWW.Hosts.Clear();
			Application.internetReachability = NetworkReachability.NotReachable;
			if (internet != null) internet.Close();
		}

		/// <summary>The device is online: a server on this machine answers for the sites the code probes.</summary>
		void Online()
		{
			internet = ServeProbedSites();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		/// <summary>Frames until the answer from the network (real time) has let the game go on.</summary>
		static void RunUntil(Func<bool> done)
		{
			for (int i = 0; i < 500 && !done(); i++) { EngineLoop.Step(0.02f); Thread.Sleep(2); }
			Assert.True(done());
		}

		static void Go(string navigation)
		{
			App.Navigate(Resources.Load<NavigationInfo>("Navigation/" + navigation));
			for (int i = 0; i < 200 && Application.loadedLevelName != navigation; i++) EngineLoop.Step(0.02f);
			Run(0.5f);
		}

		static DialogController[] Dialogs() { return UnityEngine.Object.FindObjectsOfType<DialogController>(); }

		static void CloseDialog(ModalResultEnum result)
		{
			Dialogs().Single().Close(result);
			Run(0.5f);
		}

		static DialogInfo DialogAsset(string title)
		{
			DialogInfo info = ScriptableObject.CreateInstance<DialogInfo>();
			info.title = title;
			info.SoundOn = true;
			info.prefab = new GameObject(title);
			Resources.Register("Dialogs/" + title, info.prefab);
			return info;
		}

		[Fact]
		public void Ads_InterstitialOnAListedScene_MutedWhileUp_BannerOnItsScenes_NoAdsPopupOnce_NothingForTheNoAdsOwner()
		{
			StartApp();
			GameObject popup = new GameObject("NoAdsPopup");
			popup.SetActive(false);
			var noAds = popup.AddComponent<NoadsFirstTimePopupController>();
			Set(noAds, "info", DialogAsset("NoAdsPopup"));
			Set(noAds, "noAdsGood", Resources.Load<Good>("Goods/no_ads"));
			popup.SetActive(true);

			Go("GameOver");
			Assert.Contains("REQUEST ADS Interstitial", Debug.Lines);
			Assert.False(Appodeal.BannerShowing);
			AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
			AdvService.ShowAdv();
			Assert.Equal(Appodeal.INTERSTITIAL, Appodeal.Showing);
			Assert.True(music.mute);
			Run(4f);
			Assert.Equal(Appodeal.NONE, Appodeal.Showing);
			Assert.False(music.mute);

			Go("Main");
			Assert.True(Appodeal.BannerShowing);
			CloseDialog(ModalResultEnum.Cancel);
			AdvService.ShowAdv();
			Run(4f);
			Go("GameOver");
			Assert.Empty(Dialogs());
			Assert.False(Appodeal.BannerShowing);

			SoomlaStore.PayNextMarketPurchase();
			GameShop.BuyItem("no_ads");
			AdvService.ShowAdv();
			Assert.Equal(Appodeal.NONE, Appodeal.Showing);
			Go("Main");
			Assert.False(Appodeal.BannerShowing);
			Assert.Equal(2, Appodeal.Shown.Count);
			Assert.Empty(EngineLoop.Errors);
		}

		/// <summary>The scene's connection check, with a bad-connection dialog for each kind of check.</summary>
		static void Popups()
		{
			new GameObject("Popups").AddComponent<PopupController>().DialogInfos = new[] { "Shop", "WatchVideo", "GameResult", "SocianNet" }.Select(n => DialogAsset("BadConnection" + n)).ToArray();
		}

		[Fact]
		public void RewardedVideo_AFinishedVideoGivesTwoCandiesAfterTheDialog_WithNoVideoLeftItLogsAndTellsSo()
		{
			StartApp();
			Online();
			Go("Main");
			Popups();
			GameObject go = new GameObject("WatchVideo");
			Set(go.AddComponent<WatchVideoButton>(), "rewardShopItem", Resources.Load<Good>("Goods/candy"));
			int candies = StoreService.GetBalance("candy");

			Assert.True(UICamera.Click(go));
			RunUntil(() => Appodeal.Showing == Appodeal.REWARDED_VIDEO);
			Appodeal.NoFill = true;
			Run(6f);
			Assert.Equal(candies, StoreService.GetBalance("candy"));
			CloseDialog(ModalResultEnum.Ok);
			Assert.Equal(candies + 2, StoreService.GetBalance("candy"));

			UICamera.Click(go);
			RunUntil(() => Dialogs().Length == 1);
			Run(0.5f);
			Assert.Contains(NerdFlurry.Events, e => e.Id == "no_ads_popup");
			Assert.Equal(Appodeal.NONE, Appodeal.Showing);
			CloseDialog(ModalResultEnum.Ok);
			Assert.Equal(candies + 2, StoreService.GetBalance("candy"));
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void AdButtons_ShowAdsShowsAnInterstitial_OfferwallHasNone_DisableAdsOpensTheAdFreeDialogThatClosesItself()
		{
			StartApp();
			Go("Main");
			GameObject showAds = new GameObject("ShowAds", typeof(ShowAdsOnClickButton));
			GameObject offerwall = new GameObject("Offerwall", typeof(OfferwallButton));
			UICamera.Click(offerwall);
			Assert.Equal(Appodeal.NONE, Appodeal.Showing);
			UICamera.Click(showAds);
			Assert.Equal(Appodeal.INTERSTITIAL, Appodeal.Showing);
			Run(4f);

			DialogInfo adFree = DialogAsset("AdFree");
			GameObject header = new GameObject("Header", typeof(UILabel));
			header.transform.SetParent(adFree.prefab.transform);
			Set(adFree.prefab.AddComponent<BuyAdsfreeView>(), "HeaderLabel", header.GetComponent<UILabel>());
			var disable = new GameObject("DisableAds").AddComponent<DisableAddsButton>();
			disable.info = adFree;
			disable.DoOnClick();
			Run(0.5f);
			BuyAdsfreeView view = Dialogs().Single().GetComponent<BuyAdsfreeView>();
			Assert.Equal("Switch off advertising", view.HeaderLabel.text);
			view.Destroy();
			Run(0.1f);
			Assert.Empty(Dialogs());
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void SocialLink_OfflineTheBadConnectionDialogShows_WithTheProbedSitesOnThisMachineTheLinkOpensAndIsLogged()
		{
			StartApp();
			Go("Main");
			Popups();
			GameObject go = new GameObject("Link");
			var link = go.AddComponent<global::SocialButton>();
			Set(link, "linkKey", "http://social.example/group");
			Set(link, "name", "group");
			Set(link, "reportAnalytics", true);
			Run(0.1f);

			UICamera.Click(go);
			RunUntil(() => Dialogs().Length == 1);
			Assert.Equal("BadConnectionSocianNet(Clone)", Dialogs()[0].name);
			Run(0.5f);
			CloseDialog(ModalResultEnum.Ok);
			Assert.Empty(Application.OpenedUrls);

			Online();
			UICamera.Click(go);
			RunUntil(() => Application.OpenedUrls.Count == 1);
			Assert.Equal("http://social.example/group", Application.OpenedUrls[0]);
			Assert.Contains(NerdFlurry.Events, e => e.Id == App.CurrentDifficulty.ToString() && e.Parameters["tap_social"] == "group");
			Assert.Empty(Dialogs());
			Assert.Empty(EngineLoop.Errors);
		}

		/// <summary>The parent answers the gate's question rightly.</summary>
		static void AnswerGate()
		{
			Assert.True(ParentalGate.Visible);
			string[] question = GUI.Shown.FindLast(t => t != null && t.EndsWith("= ?")).Split(' ');
			GUI.ClickedButtons.Add((int.Parse(question[0]) * int.Parse(question[2])).ToString());
			Run(0.5f);
		}

		[Fact]
		public void SocialAction_BehindTheGate_SignedOutTheLoginFailsAndEndsIt_SignedInTheStoryIsPublishedFromItsTemplate()
		{
			StartApp();
			new GameObject("Gate", typeof(MathGateGoal)).AddComponent<ParentalGate>();
			GameObject share = new GameObject("ShareAchievement", typeof(PublishNewAchievement));
			GameObject button = new GameObject("Facebook", typeof(FacebookButton));
			button.transform.SetParent(share.transform);
			GameObject connecting = new GameObject("Connecting"), connected = new GameObject("Connected"), disconnected = new GameObject("Disconnected");
			SocialElement element = share.AddComponent<SocialElement>();
			Set(element, "providerType", SocialProviderType.Facebook);
			Set(element, "connectingUI", connecting);
			Set(element, "connectedUI", connected);
			Set(element, "disconnectedUI", disconnected);
			GameObject friends = new GameObject("Friends", typeof(SocialRequired));
			Run(0.1f);
			Assert.False(friends.activeSelf || connected.activeSelf);

			UICamera.Click(button);
			Run(0.1f);
			AnswerGate();
			Assert.False(connecting.activeSelf);
			Assert.True(disconnected.activeSelf);
			Assert.Null(SocialData.Current);

			SoomlaProfile.SignInForTest(Me(), Pal());
			Assert.Equal("me", SocialData.Current.Profile.ProfileId);
			Assert.Equal("pal", SocialData.Current.Contacts.Single().ProfileId);
			Assert.True(friends.activeSelf && connected.activeSelf && !disconnected.activeSelf);
			Assert.Empty(SoomlaProfile.PublishedStories);
			UICamera.Click(button);
			Run(0.1f);
			AnswerGate();
			var story = SoomlaProfile.PublishedStories.Single();
			Assert.Equal(Provider.FACEBOOK, story.Provider);
			Assert.Equal("A new achievement!", story.Name);
			Assert.StartsWith("https://", story.Link);
			Assert.Empty(EngineLoop.Errors);
		}

		static UILabel Label(string name, GameObject parent)
		{
			GameObject go = new GameObject(name, typeof(UILabel));
			go.transform.SetParent(parent.transform);
			return go.GetComponent<UILabel>();
		}

		/// <summary>A medal view whose rank label shows the place.</summary>
		static MedalView Medal(GameObject parent)
		{
			MedalView medal = Label("Medal", parent).gameObject.AddComponent<MedalView>();
			Set(medal, "rankLabel", medal.gameObject);
			return medal;
		}

		/// <summary>A round of a game (the first by default) played to five stars, its results fixed as the results screen does.</summary>
		static void PlayRound(int gameIndex = 0)
		{
			Project.Game game = App.GameManager.GetAllGames()[gameIndex];
			var context = new GameplayContext(game, App.CurrentDifficulty);
			context.Reset();
			context.AddScore(game.difficulty.GetParameters(App.CurrentDifficulty).scoreToComplete);
			context.Update(0f);
			context.FixResults();
		}

		static UserProfile Me() { return new UserProfile(Provider.FACEBOOK, "me", "Ann", "Lee"); }
		static UserProfile Pal() { return new UserProfile(Provider.FACEBOOK, "pal", "Bob", "Ray"); }

		static int CloudScore(string userId)
		{
			return ParseObject.GetQuery("lb").WhereEqualTo("userId", userId).FirstAsync().Result.Get<int>("score");
		}

		[Fact]
		public void FriendsLeaderboard_ScoresLoad_ThePlayersHigherScoreIsUploaded_TheRankShows()
		{
			foreach (var (user, stars) in new[] { ("me", 1), ("pal", 3) })
			{
				var row = new ParseObject("lb");
				row["userId"] = user;
				row["score"] = ScoreEncoder.Encode(stars, 0);
				row["scoredAt"] = DateTime.UtcNow;
				row.SaveAsync();
			}
			StartApp();
			PlayRound();
			GameObject screen = new GameObject("CupScene", typeof(CupSceneController));
			GameObject item = new GameObject("Row");
			LeaderboardScoreView itemView = item.AddComponent<LeaderboardScoreView>();
			Set(itemView, "labelPlayerName", Label("Name", item));
			Set(itemView, "labelScore", Label("Stars", item));
			Set(itemView, "medalView", Medal(item));
			Resources.Register("Row", item);
			LeaderboardView list = screen.AddComponent<LeaderboardView>();
			Set(list, "itemPrefab", item);
			UIGrid grid = new GameObject("Grid").AddComponent<UIGrid>();
			Set(list, "grid", grid);
			MedalHUD hud = screen.AddComponent<MedalHUD>();
			Set(hud, "view", Medal(screen));
			Run(0.5f);
			Assert.Equal(0, Leaderboard.Current.Count);

			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			SoomlaProfile.SignInForTest(Me(), Pal());
			Run(0.5f);
			int score = ScoreEncoder.Encode(App.Player.Progress.Stars, App.Player.Progress.GetCompletedAchievements().Length);
			Assert.Equal(score, CloudScore("me"));
			Assert.Equal(new[] { "me", "pal" }, Leaderboard.Current.GetScores().Select(l => l.userId));
			Assert.Equal("1", screen.GetComponentInChildren<MedalView>().GetComponent<UILabel>().text);
			LeaderboardScoreView first = grid.GetComponentsInChildren<LeaderboardScoreView>()[0];
			Assert.Equal("Ann Lee", first.GetComponentsInChildren<UILabel>()[0].text);
			Assert.Equal(App.Player.Progress.Stars.ToString(), first.GetComponentsInChildren<UILabel>()[1].text);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void CloudSave_ProgressIsSavedWhenItChanges_AndLoadedBackForTheProfileOnANewDevice()
		{
			StartApp();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			SoomlaProfile.SignInForTest(Me());
			Run(0.5f);
			PlayRound();
			Run(0.5f);
			int stars = App.Player.Progress.Stars;
			Assert.True(stars > 0);
			Assert.Single(ParseObject.GetQuery("userData").WhereEqualTo("userId", "me").FindAsync().Result);

			EngineLoop.Reset();
			SoomlaProfile.ResetForTest();
			SocialData.Current = null;
			StartApp();
			Assert.Equal(0, App.Player.Progress.Stars);
			SoomlaProfile.SignInForTest(Me());
			Run(0.5f);
			Assert.Equal(stars, App.Player.Progress.Stars);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void AndroidLeaderboards_TheBestScoreOfEachPlayedGameIsSubmittedOncePerRun()
		{
			StartApp();
			PlayRound(0);
			PlayRound(1);
			EngineLoop.Reset(keepSavedData: true);
			AndroidJavaObject.Calls.Clear();
			StartApp();
			Go("Main");
			Go("Start");
			Assert.Contains("com.elvarex.leaderboard.TILeaderboardsUtils.Init", AndroidJavaObject.Calls);
			Assert.Equal(2, AndroidJavaObject.Calls.Count(c => c == "com.elvarex.leaderboard.TILeaderboardsUtils.SubmitScore"));
			Assert.Empty(EngineLoop.Errors);
		}

		/// <summary>The game list scene: one card per game two units apart, and the candy that flies to the tapped card.</summary>
		static GameObject MainScene()
		{
			GameObject screen = new GameObject("MainScene");
			screen.SetActive(false);
			screen.AddComponent<DialogCandy>().Bonus = Resources.Load<Good>("Goods/candy");
			GameObject card = new GameObject("GameCard", typeof(GameView));
			new GameObject("Tap", typeof(BoxCollider)).transform.SetParent(card.transform);
			Resources.Register("GameCard", card);
			GameObject list = new GameObject("Games", typeof(UIPanel), typeof(UIScrollView));
			list.transform.SetParent(screen.transform);
			GameObject grid = new GameObject("Grid", typeof(UIGrid), typeof(UICenterOnChild));
			grid.transform.SetParent(list.transform);
			grid.GetComponent<UIGrid>().cellWidth = 2f;
			GameListView listView = list.AddComponent<GameListView>();
			Set(listView, "viewPrefab", card);
			Set(listView, "container", grid);
			GameObject candy = new GameObject("CandyParticle", typeof(UISprite), typeof(ParticleSystem));
			Set(Set(candy.AddComponent<CandyParticleController>(), "label", Label("Label", candy)), "particleSystem", candy.GetComponent<ParticleSystem>());
			Resources.Register("CandyParticle", candy);
			SelectGameController controller = screen.AddComponent<SelectGameController>();
			Set(controller, "candyParticlePrefab", candy);
			Set(controller, "candyParticleObject", new GameObject("Candies"));
			Set(controller, "listView", listView);
			screen.SetActive(true);
			Run(2f);
			return grid;
		}

		[Fact]
		public void Analytics_FirstLaunch_AGameStartedWithACandy_AndItsLossOrWin_ReachFlurry()
		{
			StartApp();
			Assert.Single(NerdFlurry.Events, e => e.Id == "first_launch");
			StoreService.GiveItem("candy", 1);
			Project.Game game = App.GameManager.GetAllGames().First(g => App.GameManager.GetRequiredStars(g, App.CurrentDifficulty) == 0);
			App.Player.Progress.UpdateGameJustOpenedState(game.id, App.CurrentDifficulty, false);
			Go("Main");
			GameObject grid = MainScene();
			GameView first = grid.GetComponentsInChildren<GameView>().Single(v => v.Game.id == game.id);
			grid.GetComponent<UICenterOnChild>().CenterOn(first.transform);
			Run(2f);
			Assert.True(UICamera.Click(first.transform.Find("Tap").gameObject));
			for (int i = 0; i < 500 && Application.loadedLevelName != first.Game.sceneName; i++) EngineLoop.Step(0.02f);
			string mode = App.CurrentDifficulty.ToString();
			Assert.Single(NerdFlurry.Events, e => e.Id == first.Game.name && e.Parameters.ContainsKey("start_game") && e.Parameters["start_game"] == mode);

			Go("GameOver");
			ResultsScene();
			Gameplay.Init(new GameplayContext(game, App.CurrentDifficulty));
			Gameplay.Context.AddScore(game.difficulty.GetParameters(App.CurrentDifficulty).scoreToComplete);
			Gameplay.Context.Update(0f);
			Go("GameOver");
			ResultsScene();
			Assert.Equal(new[] { "finish_game_lose", "finish_game_win" }, NerdFlurry.Events.Where(e => e.Id == first.Game.name)
				.SelectMany(e => e.Parameters.Keys).Where(k => k.StartsWith("finish_game")));
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void Survey_TheAgeStaysWithinOneToNineteen_AfterOkItIsNotShownAgain_ClosedItIsHiddenForTheRun()
		{
			StartApp();
			GameObject survey = new GameObject("Survey", typeof(QuestionnaireScript));
			UILabel age = Label("Age", survey);
			QuestionnaireScript script = survey.GetComponent<QuestionnaireScript>();
			for (int i = 0; i < 20; i++) script.OnAgeIncrease(age);
			Assert.Equal("19", age.text);
			for (int i = 0; i < 20; i++) script.OnAgeDecrease(age);
			Assert.Equal("1", age.text);
			script.OnOkButton();
			Assert.False(new GameObject("Survey", typeof(QuestionnaireScript)).activeSelf);

			PlayerPrefs.DeleteKey(QuestionnaireScript.PlayerPrefsKey);
			Assert.True(new GameObject("Survey", typeof(QuestionnaireScript)).activeSelf);
			script.OnCloseButton();
			Assert.False(new GameObject("Survey", typeof(QuestionnaireScript)).activeSelf);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void VersionLabel_ShowsTheBuildsVersionAfterTheLocalizedWord_AndFollowsTheLanguage()
		{
			StartApp();
			GameObject label = new GameObject("Version", typeof(UILabel));
			label.SetActive(false);
			Set(label.AddComponent<ProjectVersionHUD>(), "localiationText", "VERSION");
			label.SetActive(true);
			Assert.Equal("Version 1.0.1", label.GetComponent<UILabel>().text);
			LocalizationController.ChangeLanguage("ru", false);
			Assert.Equal("Версия 1.0.1", label.GetComponent<UILabel>().text);
			MGProjectBuildInfo.current.UpdateBuildVersion();
			Assert.True(MGProjectBuildInfo.current.BuildVersionCode > 1);
			LocalizationController.ChangeLanguage("en", false);
			Assert.Equal("Version 1.0.2", label.GetComponent<UILabel>().text);
			Assert.Empty(EngineLoop.Errors);
		}
	}
}
