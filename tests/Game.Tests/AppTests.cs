using System;
using Project;
using Project.Controllers;
using Project.Dialogs;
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
			Resources.Register(path, root);
			DialogInfo info = ScriptableObject.CreateInstance<DialogInfo>();
			info.title = title;
			info.text = text;
			info.prefab = root;
			return info;
		}

		/// <summary>The text of the dialog on screen, then its OK button is tapped.</summary>
		static string AnswerDialog()
		{
			DialogController dialog = UnityEngine.Object.FindObjectOfType<DialogController>();
			Assert.NotNull(dialog);
			string text = dialog.content.GetComponent<MessageDialogView>().Text;
			UICamera.Click(dialog.GetComponentInChildren<DialogButton>().gameObject);
			Run(0.5f);
			return text;
		}

		static Project.Game LevelGame(int index) { return App.GameManager.GetAllGames()[index]; }

		[Fact]
		public void Start_SplashThenLoaderThenFirstScene_ASecondStartReadsWhatTheFirstSaved()
		{
			GameObject boot = Obj("Splash");
			boot.SetActive(false);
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

			Project.Game game = LevelGame(0);
			var context = new GameplayContext(game, App.CurrentDifficulty);
			context.Reset();
			context.AddScore(200);
			context.Update(0f);
			context.FixResults();

			EngineLoop.Reset(keepSavedData: true);
			StartApp();
			Assert.False(App.IsFirstRun);
			Assert.Equal(game.id, LevelGame(0).id);
			Assert.Equal(200, App.Player.Progress.GetGameLevelResult(game.id, DifficultyMode.Easy).score);
			Assert.Empty(EngineLoop.Errors);
		}

		/// <summary>The daily bonus screen: five day cards and the take button.</summary>
		static GameObject[] DailyBonusScene(out GameObject take)
		{
			Go("DailyBonus");
			GameObject screen = Obj("DailyBonus");
			screen.SetActive(false);
			screen.AddComponent<ShopItemInfo>().CurrencyInfo = ScriptableObject.CreateInstance<ShopCurrencyInfo>();
			var controller = screen.AddComponent<DailyBonusController>();
			Set(controller, "todayCaption", "Today");
			Set(controller, "dayCaption", "Day");
			Set(controller, "nextNavigation", Resources.Load<NavigationInfo>("Navigation/Main"));
			var cards = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				cards[i] = Obj("Day" + (i + 1), screen, typeof(ShopItemView), typeof(SelectableElement), typeof(DailyBonusItemView));
				Set(cards[i].GetComponent<ShopItemView>(), "itemBalanceLabel", Label("Balance", cards[i]).gameObject);
				Set(cards[i].GetComponent<DailyBonusItemView>(), "dayNameLabel", Label("DayName", cards[i]));
				Set(controller, "day" + (i + 1) + "Item", cards[i]);
			}
			take = Obj("Take", screen);
			Set(controller, "takeBonusButton", take);
			screen.SetActive(true);
			Run(0.1f);
			return cards;
		}

		static int TodayCard(GameObject[] cards)
		{
			int today = Array.FindIndex(cards, c => c.GetComponent<SelectableElement>().selected);
			Assert.Equal("Today", DayName(cards[today]));
			return today + 1;
		}

		static string DayName(GameObject card) { return card.transform.Find("DayName").GetComponent<UILabel>().text; }

		static void PassDays(int days)
		{
			DailyBonus.Current.lastTakenDate = DailyBonus.Current.lastTakenDate.AddDays(-days);
		}

		[Fact]
		public void DailyBonus_TodaysCardGivesItsItem_TheStreakGoesOnNextDayAndStartsAgainAfterAGap()
		{
			StartApp();
			GameObject take;
			GameObject[] cards = DailyBonusScene(out take);
			Assert.Equal(1, TodayCard(cards));
			Assert.Equal("Day 2", DayName(cards[1]));
			UICamera.Click(take);
			Run(1f);
			Assert.Equal(1, StoreService.GetBalance("candy"));
			Assert.Equal("Main", Application.loadedLevelName);

			PassDays(1);
			cards = DailyBonusScene(out take);
			Assert.Equal(2, TodayCard(cards));
			UICamera.Click(take);
			Run(1f);
			Assert.Equal(2, StoreService.GetBalance("candy"));

			PassDays(1);
			cards = DailyBonusScene(out take);
			Assert.Equal(3, TodayCard(cards));
			UICamera.Click(take);
			Run(1f);
			Assert.Equal(1, StoreService.GetBalance("time"));

			PassDays(2);
			cards = DailyBonusScene(out take);
			Assert.Equal(1, TodayCard(cards));
			Assert.Empty(EngineLoop.Errors);
		}
	}
}
