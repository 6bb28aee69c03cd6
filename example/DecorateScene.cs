/*
 * Builds the decorate scene entirely in code. An inactive root receives the game, screen, room,
 * model, effect and UI objects, every private serialized field is filled by reflection, and the
 * root is activated last so that Awake and Start see a fully wired scene. Run advances the engine
 * in fixed 1/30 s steps. Tap imitates a touch: it finds an active object by name, finishes a hint
 * that points at it, and sends OnClick to it. Program calls Load once, then alternates Tap and
 * Run.
 */
namespace Example
{
    using System.Collections.Generic;
    using System.Reflection;
    using Cultivate;
    using UnityEngine;

    /// <summary>
    /// The host's part: what the decorate scene holds, built in code with its serialized fields
    /// set as Unity's loader would, the frame loop, and taps.
    /// </summary>
    public static class DecorateScene
    {
        /// <summary>
        /// One engine step. Run cuts its span into steps of this size.
        /// </summary>
        public const float Frame = 1f / 30f;

        public static UIDecorateScreen Load()
        {
            // The root starts inactive so that no Awake runs while fields are still empty. Unity
            // defers Awake on components added to inactive objects until they become active in the
            // hierarchy.
            GameObject scene = new GameObject("Scene");
            scene.SetActive(false);
            GameObject screenObject = Make("UIDecorateScreen", scene);
            // The screen object stays inactive even after the root is activated. Its Awake and its
            // children's wait until something activates it, and GameObject.Find cannot see any of
            // them before then.
            screenObject.SetActive(false);
            UIDecorateScreen screen = screenObject.AddComponent<UIDecorateScreen>();

            // Game.Start later pushes this screen through UIScreenController.
            Set(Add<Game>("Game", scene), "startScreen", screen);
            Add<UIScreenController>("UIScreenController", scene);
            Add<NotificationsObserver>("NotificationsObserver", scene);
            // Tapping SideMission moves the game to room 30001, unless it is already there.
            Set(Add<SideMissionLine>("SideMission", scene), "roomId", 30001);

            Camera camera = Add<Camera>("RoomCamera", scene);
            camera.transform.position = new Vector3(0f, 0f, -10f);
            List<RoomModel> rooms = new List<RoomModel>();
            for (int r = 1; r <= 3; r++)
            {
                // Names line up with ids: r = 2 gives Room20001 with RoomID 20001.
                RoomModel room = Add<RoomModel>("Room" + r + "0001", scene);
                room.RoomID = r * 10000 + 1;
                Set(room, "roomCamera", camera);
                // Both photo spots keep the camera's depth of -10, three units above and below the
                // room centre.
                Set(room, "verticalShot", Make("VerticalShot", room.gameObject, 0f, 3f, -10f).transform);
                Set(room, "horizontalShot", Make("HorizontalShot", room.gameObject, 0f, -3f, -10f).transform);
                List<FurnitureModelHelper> helpers = new List<FurnitureModelHelper>();
                for (int c = 1; c <= 3; c++)
                {
                    // A category id is the room digit followed by the column: r = 2, c = 3 gives
                    // 2300, which matches DataBase's table.
                    int categoryId = r * 1000 + c * 100;
                    // Models sit at x = -4, 0 and 4 for c = 1, 2 and 3. Helpers sit at the same x,
                    // one unit higher.
                    FurnitureModel model = Add<FurnitureModel>("Model" + categoryId, room.gameObject, c * 4f - 8f, -1f);
                    Set(model, "categoryId", categoryId);
                    // Category 1300 gets a model but no helper, so
                    // ModelsManager.RoomCameraAutoMove runs its callback at once for it instead of
                    // moving the camera.
                    if (categoryId != 1300)
                    {
                        FurnitureModelHelper helper = Add<FurnitureModelHelper>("Helper" + categoryId, room.gameObject, c * 4f - 8f, 0f);
                        helper.CategoryID = categoryId;
                        helper.UIPoint = model.transform;
                        helpers.Add(helper);
                    }
                }
                room.furnitureModelHelpers = helpers.ToArray();
                rooms.Add(room);
            }
            // ModelsManager shares the single camera with the rooms and looks up the current room
            // in this array by RoomID.
            ModelsManager models = Add<ModelsManager>("ModelsManager", scene);
            Set(models, "roomCamera", camera);
            Set(models, "roomModels", rooms.ToArray());

            DecorateEffect effect = Add<DecorateEffect>("DecorateEffect", scene);
            // The effect icons start inactive. DecorateEffect activates one when it flies.
            Set(effect, "coinIcon", Make("CoinEffect", effect.gameObject, 0f, 0f, 0f, false));
            Set(effect, "keyIcon", Make("KeyEffect", effect.gameObject, 0f, 0f, 0f, false));
            Set(effect, "multipleIcon", Make("MultipleEffect", effect.gameObject, 0f, 0f, 0f, false));

            // The shutter and exit buttons hang off the root, outside the inactive screen, so they
            // are active and tappable by name as soon as Load returns.
            Button("ShutterVertical", scene, screen.OnTakePhotographShot_Vertical);
            Button("ShutterHorizontal", scene, screen.OnTakePhotographShot_Horizontal);
            Button("ExitVertical", scene, screen.OnTakePhotographEnd_Vertical);
            Button("ExitHorizontal", scene, screen.OnTakePhotographEnd_Horizontal);

            UILowerDecorate lower = Add<UILowerDecorate>("Lower", screenObject);
            Set(screen, "uiLowerDecorate", lower);
            GameObject top = Make("Top", screenObject);
            GameObject topCenter = Make("TopCenter", screenObject);
            // Tween groups follow argument order: Lower is group 0, Top is group 1 and TopCenter
            // is group 2.
            Set(screen, "uiTweenAnimator", Animator(screenObject, lower.gameObject, top, topCenter));
            Set(screen, "mask", Add<BoxCollider>("Mask", screenObject));
            // No field points at DailyRewards. It starts inactive, and Program lists it among the
            // names it checks.
            Make("DailyRewards", screenObject, 0f, 0f, 0f, false);

            GameObject map = Make("Map", top);
            Set(screen, "play", Make("Play", top).transform);
            Set(screen, "map", map.transform);
            // Map serves both as the map transform and as the only object in hideWhenStartGuild.
            Set(screen, "hideWhenStartGuild", new GameObject[] { map });
            Set(screen, "PuzzleButton", Make("Puzzle", top));
            Set(screen, "ChestButton", Make("Chest", top));
            MissionButton mission = Add<MissionButton>("Mission", top);
            // MissionButton.CheckShowTip turns this tip on and off.
            Set(mission, "tip", Make("MissionTip", mission.gameObject));
            Set(screen, "missionButton", mission.gameObject);
            UICameraShot shot = Add<UICameraShot>("ShotButton", top);
            // The photo buttons start hidden under ShotButton. Its animator's only tween item,
            // group 0, targets them, and UICameraShot plays that animator on click.
            GameObject photoButtons = Make("PhotoButtons", shot.gameObject, 0f, 0f, 0f, false);
            Set(shot, "uiTweenAnimator", Animator(shot.gameObject, photoButtons));
            Button("Vertical", photoButtons, screen.OnTakePhotographReady_Vertical);
            Button("Horizontal", photoButtons, screen.OnTakePhotographReady_Horizontal);
            Set(screen, "ShotButton", shot);

            Set(screen, "coin", Make("Coin", topCenter, -400f, 600f).transform);
            Set(screen, "star", Make("Star", topCenter, 400f, 600f).transform);
            GameObject multipleScore = Make("MultipleScore", topCenter, 0f, 500f);
            Set(screen, "multipleScore", multipleScore.transform);
            Multiple multiple = Add<Multiple>("Multiple", multipleScore);
            // This animator's only item is the Multiple object itself, as group 0.
            Set(multiple, "uiTweenAnimator", Animator(multiple.gameObject, multiple.gameObject));
            Set(screen, "multiple", multiple);

            GameObject categories = Make("Categories", lower.gameObject);
            // The step jumps by 800 after each id ending in 300. The ids run 1100, 1200, 1300,
            // 2100, 2200, 2300, 3100, 3200, 3300 and stop at 4100: nine categories, three per
            // room.
            for (int categoryId = 1100; categoryId < 4000; categoryId += categoryId % 1000 == 300 ? 800 : 100)
            {
                // Each category registers with UIDecorateSystem in its Awake, which runs only once
                // its object is active in the hierarchy.
                Add<UIFurnitureCategory>("Category" + categoryId, categories).CategoryID = categoryId;
            }
            GameObject unlockPanel = Make("UnlockPanel", lower.gameObject);
            // The unlock buttons pass their currency to the lower panel.
            Button("UnlockCoin", unlockPanel, () => lower.Unlock(DataType.Coin));
            Button("UnlockStar", unlockPanel, () => lower.Unlock(DataType.Star));
            UIFurnitureHelper helperPanel = Add<UIFurnitureHelper>("Helper", lower.gameObject);
            Button("Place", helperPanel.gameObject, helperPanel.Place);
            // Buying sends furniture id 1 for coin and 2 for star through PurchaseHandler, using
            // the category last given to the helper's Show.
            Button("BuyCoin", helperPanel.gameObject, () => helperPanel.Buy(DataType.Coin, 1));
            Button("BuyStar", helperPanel.gameObject, () => helperPanel.Buy(DataType.Star, 2));
            Button("CancelHelper", helperPanel.gameObject, helperPanel.Cancel);
            Set(lower, "categoryPanel", categories);
            Set(lower, "furnitureHelper", helperPanel);
            Set(lower, "unlockPanel", unlockPanel);
            Set(lower, "unlockContent", Make("UnlockContent", unlockPanel, 0f, -400f).transform);
            Set(lower, "unlockIcon", Make("UnlockIcon", unlockPanel, 0f, -350f));
            // The door field holds the button's GameObject, not the UIButton.
            Set(lower, "door", Button("Door", lower.gameObject, lower.OnDoorClick).gameObject);

            // Activating the root runs Awake, and later Start, for components on active objects,
            // after every field above has been set.
            scene.SetActive(true);
            return screen;
        }

        public static void Run(float seconds)
        {
            // Float time accumulates, so rounding can add one step at the end: 2 seconds comes to
            // about 60 steps.
            for (float time = 0f; time < seconds; time += Frame)
            {
                Engine.Step(Frame);
            }
        }

        /// <summary>
        /// Taps the shown object of that name, as the hint overlay and the UI camera would; false
        /// when none is shown.
        /// </summary>
        public static bool Tap(string name)
        {
            // GameObject.Find returns only active objects, so a hidden object reports false.
            GameObject target = GameObject.Find(name);
            if (target == null)
            {
                return false;
            }
            // Finish clears the hint's Target first, so a hint check made inside the click
            // handlers can show the next hint. Check refuses while a Target is set.
            if (UIGuildNotify.Instance.Target == target.transform)
            {
                UIGuildNotify.Instance.Finish();
            }
            // SendMessage reaches OnClick on every component of the object, private ones included,
            // such as those in FurnitureModel, SideMissionLine, UICameraShot and
            // UIFurnitureCategory.
            target.SendMessage("OnClick");
            return true;
        }

        private static GameObject Make(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f, bool active = true)
        {
            GameObject gameObject = new GameObject(name);
            gameObject.transform.SetParent(parent.transform);
            // These are world coordinates, not offsets from the parent. Multiple is added with no
            // position under MultipleScore, which sits at y 500, so it ends up at the world
            // origin.
            gameObject.transform.position = new Vector3(x, y, z);
            // An object made inactive here stays invisible to GameObject.Find until something
            // activates it.
            gameObject.SetActive(active);
            return gameObject;
        }

        private static T Add<T>(string name, GameObject parent, float x = 0f, float y = 0f) where T : Component, new()
        {
            // Add takes no depth or active flag, so every component it makes sits at z 0 on an
            // active object.
            return Make(name, parent, x, y).AddComponent<T>();
        }

        private static UIButton Button(string name, GameObject parent, EventDelegate.Callback onClick)
        {
            UIButton button = Add<UIButton>(name, parent);
            // Registers the callback in the button's onClick list. The UIButton is returned so
            // callers can reach its GameObject.
            EventDelegate.Add(button.onClick, onClick);
            return button;
        }

        /// <summary>
        /// An animator on the object whose tween groups are the targets' places in the list.
        /// </summary>
        private static UITweenAnimator Animator(GameObject gameObject, params GameObject[] targets)
        {
            // The animator goes on the given object, and item i gets group i.
            UITweenAnimator animator = gameObject.AddComponent<UITweenAnimator>();
            UITweenAnimator.TweenItem[] items = new UITweenAnimator.TweenItem[targets.Length];
            for (int i = 0; i < targets.Length; i++)
            {
                items[i] = new UITweenAnimator.TweenItem { target = targets[i], group = i };
            }
            Set(animator, "tweenItems", items);
            return animator;
        }

        private static void Set(object target, string field, object value)
        {
            // Looks up only non-public instance fields declared on the runtime type, by exact
            // name. For a missing name, GetField returns null and the SetValue call throws.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
