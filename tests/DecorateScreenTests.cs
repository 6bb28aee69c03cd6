/*
 * xUnit tests that drive the decorate screen through the host Engine. Each test starts from a
 * fresh scene, advances time with DecorateScene.Run, taps objects by name and then asserts on
 * which named objects are active in the hierarchy, the hint target of UIGuildNotify, the popup
 * list of UIScreenController and the calls recorded by RiseSdk and IvyCloud. Parallelization is
 * turned off because the engine's object list, PlayerPrefs and the singletons are static and
 * shared by all tests.
 */
using System;
using System.Linq;
using System.Reflection;
using Cultivate;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DecorateScreenTests
{
    /// <summary>
    /// Built anew for every test, since xUnit creates a new class instance per test and the
    /// constructor loads the scene.
    /// </summary>
    private readonly UIDecorateScreen screen;

    // A clean game for each test: no objects, prefs or singletons, the default screen.
    public DecorateScreenTests()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        // Nulls every static field that is neither const nor readonly and whose type is its own
        // class (an Instance-style field) or a delegate type, so no instance or static handler
        // carries over between tests; static fields of other types are left alone.
        foreach (Type type in typeof(Game).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly && (field.FieldType == type || typeof(Delegate).IsAssignableFrom(field.FieldType)))
                {
                    field.SetValue(null, null);
                }
            }
        }
        // This flag is a bool, so the loop skips it, as it does Screen's int sizes, which AdIcon
        // changes.
        CheckSubscription.isSubscriptionActive = false;
        Screen.width = 1080;
        Screen.height = 1920;
        screen = DecorateScene.Load();
    }

    /// <summary>
    /// Each name must be tappable, or the assertion reports which one is missing; the 2 seconds
    /// after each tap are far longer than UITweenAnimator's default 0.3 s duration, so tweens
    /// finish before the next tap.
    /// </summary>
    private static void Tap(params string[] names)
    {
        foreach (string name in names)
        {
            Assert.True(DecorateScene.Tap(name), name + " is not shown");
            DecorateScene.Run(2f);
        }
    }

    private static bool Shown(string name)
    {
        // GameObject.Find only sees objects that are active in the hierarchy, so true means the
        // object and all of its parents are active.
        return GameObject.Find(name) != null;
    }

    private static string Hint()
    {
        // Null when UIGuildNotify has no target.
        return UIGuildNotify.Instance.Target?.name;
    }

    private static Vector3 Position(string name)
    {
        // Throws NullReferenceException when the object is not shown, because Find returns null.
        return GameObject.Find(name).transform.position;
    }

    private static void CompleteRoom(int roomId)
    {
        DataBase.Instance.CurrentRoomID = roomId;
        // Worked example: roomId 10001 gives 10001 / 10 + 100 = 1100, so 1100, 1200 and 1300 are
        // bought and 1400 stops the loop, since 1400 % 1000 is 400; room 20001 buys 2100 through
        // 2300.
        for (int category = roomId / 10 + 100; category % 1000 != 400; category += 100)
        {
            DataBase.Instance.PurchaseFurnitureCategory(category);
        }
        DataBase.Instance.CheckHasRoomAllFurnitureCategoryUnlock();
    }

    [Fact]
    public void OpenScreen()
    {
        DecorateScene.Run(2f);
        // After opening, the mask collider is off, the categories of room 10001 are shown, the
        // later buttons are hidden and the hint points at Play.
        Assert.False(GameObject.Find("Mask").GetComponent<BoxCollider>().enabled);
        Assert.True(Shown("Category1100") && Shown("Category1300") && !Shown("Category2100"));
        Assert.False(Shown("Mission") || Shown("ShotButton") || Shown("Map"));
        Assert.Equal("Play", Hint());
    }

    [Fact]
    public void PopupsOnOpening()
    {
        GameDataInfo data = GameDataInfo.Instance;
        data.tutorialCompleted = true;
        data.firstInstallDate = DateTime.UtcNow.AddDays(-1);
        data.shouldShowDailyLandingPopup = true;
        data.ShowRemoveAdRunNum = 6;
        CheckSubscription.isSubscriptionActive = true;
        PlayerPrefs.SetString("lastShowSubscribedDate", DateTime.UtcNow.Date.ToString());
        DecorateScene.Run(2f);
        // With a subscription active and the daily popup due, only SubscribePopup is open, and
        // closing it lets the queued DailyRewardsPopup take its place through ClosePopup's
        // dequeue.
        Assert.Equal(new[] { "SubscribePopup" }, UIScreenController.Instance.popups);
        Assert.Null(Hint());
        UIScreenController.Instance.ClosePopup();
        Assert.Equal(new[] { "DailyRewardsPopup" }, UIScreenController.Instance.popups);
    }

    [Fact]
    public void FocusLostAndBack()
    {
        DecorateScene.Run(2f);
        // Pushing onto an empty popup list makes the screen lose focus: the room camera and bars
        // turn off and the hint clears; closing the last popup restores them through GainFocus.
        UIScreenController.Instance.PushPopup("ShopPopup");
        DecorateScene.Run(2f);
        Assert.False(ModelsManager.Instance.GetRoomCameraActivate());
        Assert.False(Shown("Top") || Shown("Lower") || Shown("TopCenter"));
        Assert.Null(Hint());
        UIScreenController.Instance.ClosePopup();
        DecorateScene.Run(2f);
        Assert.True(ModelsManager.Instance.GetRoomCameraActivate());
        Assert.True(Shown("Top") && Shown("Lower"));
        Assert.Equal("Play", Hint());
    }

    [Fact]
    public void HideScreen()
    {
        DecorateScene.Run(2f);
        Tap("Category1100", "UnlockCoin");
        // Fetched while the helper is still active, because Find cannot see it once the screen
        // hides.
        GameObject helper = GameObject.Find("Helper");
        DecorateScene.Tap("Place");
        Assert.Equal("Mission", Hint());
        // Hide works at once, with no frame run: the tween's onFinished is emptied and the helper
        // and the screen are inactive.
        screen.Hide();
        Assert.Empty(screen.GetComponent<UITweenAnimator>().onFinished);
        Assert.False(helper.activeSelf || screen.gameObject.activeSelf);
        Assert.Null(Hint());
    }

    [Fact]
    public void TapCategory()
    {
        DecorateScene.Run(2f);
        DecorateScene.Tap("Category1100");
        // One frame after the tap the unlock panel is not up yet; only after the 2-second run does
        // it show, with the room camera at x = -4.
        Engine.Step(DecorateScene.Frame);
        Assert.False(Shown("UnlockPanel"));
        DecorateScene.Run(2f);
        Assert.Equal(-4f, Position("RoomCamera").x);
        Assert.True(Shown("UnlockPanel") && Shown("Top"));

        // A category bought beforehand opens the furniture helper instead of the unlock panel.
        DataBase.Instance.PurchaseFurnitureCategory(1200);
        Tap("Category1200");
        Assert.True(Shown("Helper") && !Shown("UnlockPanel"));

        Tap("CancelHelper");
        // With unlockCategoryByMission set, the unlock panel is again delayed until frames run.
        Game.Instance.unlockCategoryByMission = true;
        DecorateScene.Tap("Category1300");
        Assert.False(Shown("UnlockPanel"));
        DecorateScene.Run(2f);
        Assert.True(Shown("UnlockPanel"));
    }

    [Fact]
    public void TapFurnitureModel()
    {
        DecorateScene.Run(2f);
        DataBase.Instance.PurchaseFurnitureCategory(1200);
        Tap("Model1200");
        Assert.Equal(0f, Position("RoomCamera").x);
        Assert.True(Shown("Helper") && !Shown("Play"));
    }

    [Fact]
    public void UnlockCategory()
    {
        DecorateScene.Run(2f);
        Tap("Category1100", "UnlockCoin");
        // A coin unlock raises the level to 2 and shows x2; the later star unlock of 1200 shows
        // x3, with each effect at (0, -400, 0).
        Assert.Equal(new Vector3(0f, -400f, 0f), Position("CoinEffect"));
        Assert.True(Shown("Helper") && Shown("Coin") && !Shown("Play"));
        Assert.Equal(2, DataBase.Instance.Level);
        Assert.Equal("x2", GameObject.Find("Multiple").GetComponent<Multiple>().text);

        Tap("Place", "Category1200");
        Assert.False(Shown("Coin"));
        Tap("UnlockStar");
        Assert.Equal(new Vector3(0f, -400f, 0f), Position("KeyEffect"));
        Assert.True(Shown("Coin") && Shown("Helper"));
        Assert.Equal("x3", GameObject.Find("Multiple").GetComponent<Multiple>().text);
    }

    [Fact]
    public void BuyFurniture()
    {
        DecorateScene.Run(2f);
        Tap("Category1100", "UnlockCoin", "BuyCoin");
        // Compared to 3 decimal places, so the y value only has to round to -0.300.
        Assert.Equal(-0.3f, Position("CoinEffect").y, 3);
        Assert.True(DataBase.Instance.HasFurnitureCategoryPlaced(1100));
        Assert.True(Shown("Categories") && !Shown("Helper"));

        Tap("Category1300", "UnlockStar");
        // BuyStar places 1300 with no frames run after the tap.
        DecorateScene.Tap("BuyStar");
        Assert.True(DataBase.Instance.HasFurnitureCategoryPlaced(1300));
    }

    [Fact]
    public void CloseHelper()
    {
        DecorateScene.Run(2f);
        Tap("Category1200", "UnlockCoin", "CancelHelper");
        Assert.False(DataBase.Instance.HasFurnitureCategoryPlaced(1200));
        Assert.True(Shown("Coin") && !Shown("Mission"));

        Tap("Category1100", "UnlockCoin", "Place");
        Assert.True(DataBase.Instance.HasFurnitureCategoryPlaced(1100));
        Assert.True(Shown("Mission") && Shown("Categories") && !Shown("Coin"));
        Assert.Equal("Mission", Hint());

        Tap("SideMission", "Category1200", "CancelHelper");
        Assert.True(Shown("Category3100") && !Shown("Category1100"));
    }

    [Fact]
    public void RoomCompleted()
    {
        DecorateScene.Run(2f);
        DataBase.Instance.PurchaseFurnitureCategory(1100);
        DataBase.Instance.PurchaseFurnitureCategory(1200);
        Tap("Category1300", "UnlockCoin", "Place");
        // Buying 1100 and 1200 directly and placing 1300 through the bar completes the room:
        // exactly these two RiseSdk events, two IvyCloud calls, hidden bars and only
        // BuildCompletedPopup open.
        Assert.Equal(new[] { "UM_onEvent BuildsTime_LivingRoom 30min -", "UM_onEvent Builds_percent_LivingRoom 34% -" }, RiseSdk.Instance.calls);
        Assert.Equal(2, IvyCloud.Instance.calls.Count);
        Assert.False(Shown("Top") || Shown("Lower"));
        Assert.Equal(new[] { "BuildCompletedPopup" }, UIScreenController.Instance.popups);
    }

    [Fact]
    public void ChangeRoom()
    {
        DecorateScene.Run(2f);
        // The door moves room 10001 to 20001 and swaps the room model and categories; SideMission
        // then moves on to 30001.
        Tap("Door");
        Assert.Equal(20001, DataBase.Instance.CurrentRoomID);
        Assert.True(Shown("Category2100") && !Shown("Category1100") && Shown("Top") && Shown("Door"));
        Assert.True(Shown("Room20001") && !Shown("Room10001"));

        Tap("SideMission");
        Assert.Equal(30001, DataBase.Instance.CurrentRoomID);
        Assert.True(Shown("Room30001") && Shown("Mission") && Shown("Top"));
    }

    [Fact]
    public void PhotoVertical()
    {
        CompleteRoom(10001);
        DecorateScene.Run(2f);
        Tap("ShotButton", "Vertical");
        Assert.False(Shown("Top"));
        Assert.Equal(3f, Position("RoomCamera").y);
        Tap("ShutterVertical");
        // The photo height equals Screen.height, 1920, because CaptureScreenshotAsTexture sizes
        // the texture to Screen.
        Assert.Equal(1920, ModelsManager.Instance.CurrentRoomModel.Photograph.height);
        Assert.Equal(new[] { "BuildSharePopup" }, UIScreenController.Instance.popups);
        UIScreenController.Instance.ClosePopup();
        DecorateScene.Run(2f);
        Assert.Equal(new Vector3(0f, 0f, -10f), Position("RoomCamera"));
        Assert.True(Shown("Top") && !Shown("Vertical"));
        Assert.Equal("Play", Hint());
    }

    [Fact]
    public void PhotoHorizontal()
    {
        CompleteRoom(10001);
        DecorateScene.Run(2f);
        Tap("ShotButton", "Horizontal");
        Assert.Equal(-3f, Position("RoomCamera").y);
        Tap("ExitHorizontal");
        // Leaving horizontal mode brings the room camera back to y = 0 from -3.
        Assert.Equal(0f, Position("RoomCamera").y);
        Assert.True(Shown("Top") && !Shown("Horizontal"));
    }

    /// <summary>
    /// Each row gives the screen size, whether an ad exists and the single expected call. 720x1280
    /// is 2/3 of 1080x1920, so 75, 1425 and 195 become 50, 950 and 130; SingleOrDefault gives null
    /// for no call and fails on more than one.
    /// </summary>
    [Theory]
    [InlineData(1080, 1920, true, "ShowDeliciousIconAd 75 1425 195 195 delicious9-16")]
    [InlineData(720, 1280, true, "ShowDeliciousIconAd 50 950 130 130 delicious9-16")]
    [InlineData(1200, 1920, true, "ShowDeliciousIconAd 75 1425 195 195 delicious3-4")]
    [InlineData(1536, 2048, true, "ShowDeliciousIconAd 80 1520 208 208 delicious3-4")]
    [InlineData(1080, 1920, false, null)]
    public void AdIcon(int width, int height, bool hasAd, string call)
    {
        Screen.width = width;
        Screen.height = height;
        RiseSdk.Instance.hasDeliciousAd = hasAd;
        screen.ShowDeliciousIcon();
        Assert.Equal(call, RiseSdk.Instance.calls.SingleOrDefault());
    }

    [Fact]
    public void TutorialHints()
    {
        DecorateScene.Run(2f);
        Assert.False(Shown("Map") || Shown("Puzzle"));
        Tap("Play");
        // PushScreen calls Init and Show again, so the buttons revealed by Play appear: Map and
        // Puzzle, with the hint on Puzzle.
        UIScreenController.Instance.PushScreen(screen);
        DecorateScene.Run(2f);
        Assert.True(Shown("Map") && Shown("Puzzle") && !Shown("Chest"));
        Assert.Equal("Puzzle", Hint());
        Tap("Puzzle");
        UIScreenController.Instance.PushPopup("ShopPopup");
        // Opening and closing a popup gives focus back, after which Chest shows and becomes the
        // hint.
        UIScreenController.Instance.ClosePopup();
        DecorateScene.Run(2f);
        Assert.True(Shown("Chest"));
        Assert.Equal("Chest", Hint());
    }

    [Fact]
    public void NotificationTips()
    {
        DecorateScene.Run(2f);
        // The tip shows and hides as soon as it is set, with no frame run.
        NotificationsObserver.instance.SetNotification("DailyRewards", true);
        Assert.True(Shown("DailyRewards"));
        NotificationsObserver.instance.SetNotification("DailyRewards", false);
        Assert.False(Shown("DailyRewards"));
    }

    [Fact]
    public void CategoryRegistry()
    {
        DecorateScene.Run(2f);
        UIFurnitureCategory first = GameObject.Find("Category1100").GetComponent<UIFurnitureCategory>();
        GameObject copy = new GameObject("Copy");
        copy.SetActive(false);
        // The copy is inactive while CategoryID is set, so AddComponent does not run Awake or
        // OnEnable before the id exists; activating it must leave the registry at 9 entries, still
        // holding the first 1100.
        copy.AddComponent<UIFurnitureCategory>().CategoryID = 1100;
        copy.SetActive(true);
        Assert.Equal(9, UIDecorateSystem.Instance.UIFurnitureCategories.Count);
        Assert.Same(first, UIDecorateSystem.Instance.UIFurnitureCategories[1100]);
    }

    [Theory]
    [InlineData(10001, 2700f, 19, "BuildsTime_LivingRoom 40-50min", "Builds_percent_LivingRoom 34%-67%")]
    [InlineData(10001, 3600f, 20, "BuildsTime_LivingRoom 60min +", "Builds_percent_LivingRoom 67%-100%")]
    [InlineData(20001, 5400f, 8, "BuildsTime_BedRoom 1-2h", "Builds_percent_BedRoom 34% -")]
    [InlineData(30001, 0f, 30, null, "Builds_percent_DiningRoom 67%-100%")]
    public void AnalyticsBuckets(int roomId, float time, int amount, string timeEvent, string percentEvent)
    {
        // Times are seconds: 2700 is 45 min, 3600 is 60 min and 5400 is 90 min. Calls are cleared
        // after the run, so only the events from CompleteRoom are compared, and a null time event,
        // as for room 30001, is dropped from the expected list.
        PlayerPrefs.SetFloat("LivingRoomBuildTime", time);
        PlayerPrefs.SetFloat("BedRoomBuildTime", time);
        GameDataInfo.Instance.LivingRoomBuildAmount = GameDataInfo.Instance.BedRoomBuildAmount = GameDataInfo.Instance.DiningRoomBuildAmount = amount;
        DecorateScene.Run(2f);
        RiseSdk.Instance.calls.Clear();
        CompleteRoom(roomId);
        string[] expected = { timeEvent, percentEvent };
        Assert.Equal(expected.Where(e => e != null).Select(e => "UM_onEvent " + e), RiseSdk.Instance.calls);
    }

    [Fact]
    public void ProgressRevealsButtons()
    {
        // A silver helmet and one opened silver chest reveal Puzzle and Chest from the start,
        // while the hint stays on Play.
        GameDataInfo.Instance.HelmetUnlockingType = Helmets.HelmType.silver;
        GameDataInfo.Instance.amountOfSliverChestsOpened = 1;
        DecorateScene.Run(2f);
        Assert.True(Shown("Puzzle") && Shown("Chest"));
        Assert.Equal("Play", Hint());
    }

    [Fact]
    public void HintChecks()
    {
        DecorateScene.Run(2f);
        UIGuildNotify guild = UIGuildNotify.Instance;
        // Of these calls, only the Check_Once right after Activate returns true, and Finish turns
        // it false again.
        Assert.False(guild.Check_Once(0, 1));
        guild.Cancel();
        Assert.False(guild.Check_Once(0, 2));
        guild.DeActivate();
        Assert.False(guild.Check_Once(0, 1));
        guild.Activate();
        Assert.True(guild.Check_Once(0, 1));
        guild.Finish();
        Assert.False(guild.Check_Once(0, 1));
    }
}
