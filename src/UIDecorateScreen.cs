/*
 * A decorating screen that reacts to user actions: furniture category clicks, furniture model
 * clicks, purchases, room completion and photo taking. Each reaction moves the room camera and
 * then plays tweens on one shared UITweenAnimator. Tween callbacks then advance a small State
 * machine. SetState enables the input mask only while the camera or a tween is running. Show and
 * GainFocus re-run mission button, shot button and UIGuildNotify checks.
 * UIDecorateSystem.Instance.isAnimating is raised before each full or partial tween and cleared in
 * some finish callbacks.
 */
namespace Cultivate
{
    using Parse;
    using UnityEngine;
    using System;
    using UnityEngine.UI;

    /// <summary>
    /// Show, Hide, GainFocus and LoseFocus are overridden from UIBaseScreen. Event handlers are
    /// subscribed in OnEnable and removed in OnDisable, in matching pairs.
    /// </summary>
    public class UIDecorateScreen : UIBaseScreen
    {
        [SerializeField]
        private BoxCollider mask;

        [SerializeField]
        private GameObject PuzzleButton;
        [SerializeField]
        private GameObject ChestButton;
        [SerializeField]
        private UICameraShot ShotButton;

        [SerializeField]
        private UITweenAnimator uiTweenAnimator;

        [SerializeField]
        private UILowerDecorate uiLowerDecorate;

        [SerializeField]
        private Multiple multiple;

        [SerializeField]
        private Transform play;
        [SerializeField]
        private Transform coin;
        [SerializeField]
        private Transform star;
        [SerializeField]
        private Transform map;
        [SerializeField]
        private Transform multipleScore;
        /// <summary>
        /// Objects kept inactive until the UIGuildNotify Start entry 0 is finished;
        /// CheckGuildForStart applies this on each OnEnable.
        /// </summary>
        [SerializeField]
        private GameObject[] hideWhenStartGuild;

        [SerializeField]
        private GameObject missionButton;

        /// <summary>
        /// Screen phases. CameraAnimating and TweenAnimating block input through the mask. Buttom
        /// is set once a furniture helper is open. Shotting marks that a photo is being taken.
        /// </summary>
        public enum State
        {
            Normal,
            Unlock,
            Buttom,
            CameraAnimating,
            TweenAnimating,
            Shotting,
            Hide
        }
        /// <summary>
        /// Starts true and is not reassigned in this class, so clicks on categories and models
        /// cancel UIGuildNotify.
        /// </summary>
        private bool isInGuilding = true;

        private State state;
        private State lastState;

        /// <summary>
        /// Reset to zero in Init.
        /// </summary>
        private int _showTimes;

        /// <summary>
        /// Room camera state saved by LoseFocus so GainFocus can put it back after it was forced
        /// off.
        /// </summary>
        private bool prefCameraActive;

        /// <summary>
        /// Registers UI targets with UIGuildNotify once, before Show or RefreshGuild can trigger
        /// checks against them.
        /// </summary>
        private void Awake()
        {
            UIGuildNotify.Instance.SetTarget(UIGuildNotify.Type.Start, 0, 3, play);

            UIGuildNotify.Instance.SetTarget(UIGuildNotify.Type.Once, 0, 1, PuzzleButton.transform);
            UIGuildNotify.Instance.SetTarget(UIGuildNotify.Type.Once, 1, 0, ChestButton.transform);

            UIGuildNotify.Instance.SetTarget(UIGuildNotify.Type.Once, 3, 0, missionButton.transform);
        }

        /// <summary>
        /// Puts the screen in Hide with the puzzle, chest and shot buttons hidden. RefreshGuild and
        /// RefreshShotButton show them again later, and Show calls the latter.
        /// </summary>
        override public void Init()
        {
            base.Init();
            _showTimes = 0;
            lastState = State.Hide;
            state = State.Hide;
            ChestButton.SetActive(false);
            PuzzleButton.SetActive(false);
            ShotButton.gameObject.SetActive(false);
            // UpdateTips is registered as a callback here and is also called directly by Show.
            NotificationsObserver.instance.RegisterNotificationAction(UpdateTips);
        }

        private void CheckGuildForStart()
        {
            bool isFinished = UIGuildNotify.Instance.IsFinished(UIGuildNotify.Type.Start, 0);

            // Entries that are null are skipped. Others are shown only when the Start entry is
            // finished, otherwise hidden.
            for (int i = 0, max = hideWhenStartGuild.Length; i < max; i++)
            {
                if (hideWhenStartGuild[i] != null)
                {
                    hideWhenStartGuild[i].SetActive(isFinished);
                }
            }
        }

        override public void Show()
        {
            base.Show();
            // Order matters: the room is entered and the lower panel is initialised before mission
            // and shot buttons are evaluated. The input tween then runs, and only its finish
            // callback sets Normal and runs the popup and guide checks.
            DecorateSystem.Instance.EnterRoom();
            if (MissionButton.instance != null)
            {
                MissionButton.instance.CheckShowTip();
            }
            UpdateTips();
            uiLowerDecorate.Init();
            CheckMissionButtonShow();
            RefreshShotButton();
            SetState(State.TweenAnimating);

                ShowTotalTween(true, true, () =>
                {
                    SetState(State.Normal);
                    InShowAfterTween();
                });
        }

        /// <summary>
        /// Room 30001 shows the mission button while side missions remain (current set index below
        /// the array length) or while the room is incomplete. Any other room hides it once
        /// completed. Otherwise it shows it only after category 1100 is placed, starting the Once
        /// entry 3 on first sight and raising isAnimating.
        /// </summary>
        public void CheckMissionButtonShow()
        {
            if(DataBase.Instance.CurrentRoomID == 30001)
            {
                if (GameDataInfo.Instance.currentSideMissionSet < SideMissions.Instance().sideMissionsArray.Length 
                    || !DataBase.Instance.HasCurrentRoomCompleted())
                {
                    missionButton.SetActive(true);
                }
                else
                {
                    missionButton.SetActive(false);
                }
            }
            else
            {
                if (DataBase.Instance.HasCurrentRoomCompleted())
                {
                    missionButton.SetActive(false);
                }
                else
                {
                    if (DataBase.Instance.HasFurnitureCategoryPlaced(1100))
                    {
                        if (!UIGuildNotify.Instance.IsFinished(UIGuildNotify.Type.Once, 3))
                        {
                            UIDecorateSystem.Instance.isAnimating = true;
                            UIGuildNotify.Instance.Check_Once(3, 0);
                        }

                        missionButton.SetActive(true);
                    }
                    else
                    {
                        missionButton.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the entry tween. At most these popups are queued, and RefreshGuild is skipped
        /// when any was queued so guide prompts do not compete with them.
        /// </summary>
        private void InShowAfterTween()
        {
            GameDataInfo data = GameDataInfo.Instance;

            bool hasPopup = false;
            if (data.tutorialCompleted)
            {
                System.DateTime now = System.DateTime.UtcNow;

                // Needs an active subscription check, no subscription yet, and a run count of
                // exactly 6. The increment moves the count past 6, so this branch cannot match
                // again on later shows.
                if (CheckSubscription.isSubscriptionActive && !GameDataInfo.Instance.hasSubscribed && GameDataInfo.Instance.ShowRemoveAdRunNum == 6)
                {
                    // Compares today's UTC date, formatted as a string, with the string saved
                    // under that PlayerPrefs key.
                    if (now.Date.ToString().Equals(PlayerPrefs.GetString("lastShowSubscribedDate")))
                    {
                        UIScreenController.Instance.QueuePopup("SubscribePopup");
                        GameDataInfo.Instance.ShowRemoveAdRunNum++;
                        hasPopup = true;
                    }
                }
                
                // NOTICE - daily rewards.
                if ((now.Date - data.firstInstallDate.Date).Days > 0)
                {
                    if (data.shouldShowDailyLandingPopup && !data.hasShowDailyLandingPopup)
                    {
                        UIScreenController.Instance.QueuePopup("DailyRewardsPopup");

                        // Both flags are flipped together so the popup is queued at most once
                        // until other code sets shouldShowDailyLandingPopup again.
                        data.shouldShowDailyLandingPopup = false;
                        data.hasShowDailyLandingPopup = true;
                        hasPopup = true;
                    }
                }
            }
            if(!hasPopup)
            RefreshGuild();

            // The lower panel may return nothing to do, hence the null check before invoking.
            EventDelegate.Callback action = uiLowerDecorate.ShowFurnitureCategoryHelper();
            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// The camera shot button is available only in a completed room.
        /// </summary>
        private void RefreshShotButton()
        {
            if (DataBase.Instance.HasCurrentRoomCompleted())
            {
                ShotButton.gameObject.SetActive(true);
            }
            else
            {
                ShotButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// RefreshGuild only ever switches the puzzle and chest buttons on; Init is where they are
        /// switched off. Each button appears when its Once check returns true or when the player
        /// already has the matching progress (a helmet unlock type other than normal, or at least
        /// one chest opened).
        /// </summary>
        private void RefreshGuild()
        {
            UIGuildNotify.Instance.Check_Start(3);

            if (UIGuildNotify.Instance.Check_Once(0, 1) || GameDataInfo.Instance.HelmetUnlockingType != Helmets.HelmType.normal)
            {
                PuzzleButton.SetActive(true);
            }

            if (UIGuildNotify.Instance.Check_Once(1, 0) || GameDataInfo.Instance.amountOfSliverChestsOpened > 0)
            {
                ChestButton.SetActive(true);
            }
            UIGuildNotify.Instance.Check_Recycle(0, -1);
        }

        /// <summary>
        /// Clears the animator and lower panel before setting Hide, then cancels any guide in
        /// progress.
        /// </summary>
        override public void Hide()
        {
            uiTweenAnimator.Clear();
            uiLowerDecorate.Clean();
            UIGuildNotify.Instance.Cancel();
            state = State.Hide;
            base.Hide();
        }

        /// <summary>
        /// In Shotting, OnTakePhotographEnd_Vertical is used whatever the photo orientation, and it
        /// sets Normal only in its tween callback. In Normal, RefreshGuild runs at once and again
        /// when the tween finishes.
        /// </summary>
        override public void GainFocus()
        {
            if (MissionButton.instance != null)
            {
                MissionButton.instance.CheckShowTip();
            }
            // This restores the camera activation saved in LoseFocus.
            ModelsManager.Instance.SetRoomCameraActivate(prefCameraActive);
            UIGuildNotify.Instance.Activate();
            if (state == State.Shotting)
            {
                OnTakePhotographEnd_Vertical();
            }
            // LoseFocus turns Normal into Hide, so returning focus from Normal normally replays
            // the entry tween here.
            if (state == State.Hide || state == State.Normal)
            {
                ShowTotalTween(true, false, () =>
                {
                    SetState(State.Normal);
                    RefreshGuild();
                });
            }
            if (state == State.Normal)
            {
                RefreshGuild();
            }
            base.GainFocus();
        }

        /// <summary>
        /// The camera state must be read before it is forced off, otherwise GainFocus would restore
        /// false.
        /// </summary>
        override public void LoseFocus()
        {
            prefCameraActive = ModelsManager.Instance.GetRoomCameraActivate();
            ModelsManager.Instance.SetRoomCameraActivate(false);
            // Only an idle screen is tweened out. A screen in any other state keeps its current
            // tweens and state.
            if (state == State.Normal)
            {
                SetState(State.Hide);
                ShowTotalTween(false, false, null);
            }
            UIGuildNotify.Instance.DeActivate();
            base.LoseFocus();
        }

        /// <summary>
        /// Setting the current state again returns early, leaving lastState and the mask untouched.
        /// </summary>
        private void SetState(State newState)
        {
            if (state == newState)
            {
                return;
            }
            lastState = state;
            state = newState;
            // The mask is on for CameraAnimating and TweenAnimating and off for every other state.
            if (state == State.CameraAnimating || state == State.TweenAnimating)
            {
                if (!mask.enabled)
                {
                    mask.enabled = true;
                }
            }
            else
            {
                if (mask.enabled)
                {
                    mask.enabled = false;
                }
            }
        }

        /// <summary>
        /// Every branch passes the same rectangle scaled by Screen.height / 1280; only the tag
        /// string varies. Example: a 1080x1920 screen gives ratio 0.5625 and adjust 1.5, so x 75, y
        /// 1425, size 195 by 195.
        /// </summary>
        public void ShowDeliciousIcon()
        {
            if (!RiseSdk.Instance.HasDeliciousAd())
            {
                return;
            }
            float ratio = (float)RiseSdk.Instance.GetScreenWidth() / RiseSdk.Instance.GetScreenHeight();

            // 0.5625 is 720 / 1280, and 0.625 is 800 / 1280, each matched within 0.01.
            if (Mathf.Abs(ratio - 0.5625f) < 0.01f)
            {
                float adjust = Screen.height / 1280f;
                if (Screen.width > 800)
                {
                    RiseSdk.Instance.ShowDeliciousIconAd(50 * adjust, 950 * adjust, 130 * adjust, 130 * adjust, "delicious9-16");
                }
                else
                {
                    RiseSdk.Instance.ShowDeliciousIconAd(50 * adjust, 950 * adjust, 130 * adjust, 130 * adjust, "delicious9-16");
                }
            }
            else if (Mathf.Abs(ratio - 0.625f) < 0.01f)
            {
                float adjust = Screen.height / 1280f;
                RiseSdk.Instance.ShowDeliciousIconAd(50 * adjust, 950 * adjust, 130 * adjust, 130 * adjust, "delicious3-4");
            }
            else
            {
                float adjust = Screen.height / 1280f;
                RiseSdk.Instance.ShowDeliciousIconAd(50 * adjust, 950 * adjust, 130 * adjust, 130 * adjust, "delicious3-4");
            }
        }

        /// <summary>
        /// The same AfterEnterRoom handler is hooked to the lower panel and to SideMissionLine, so
        /// a side mission room change replays the entry tween too.
        /// </summary>
        private void OnEnable()
        {
            UIFurnitureCategory.OnUIFurnitureCategoryClick += OnUIFurnitureCategoryClick;
            FurnitureModel.OnFurnitureModelClick += OnFurnitureCategoryModelClick;
            UIFurnitureHelper.OnFurnitureHelperCancel += HideFurnitureHelper;
            DataBase.Instance.OnRoomCompleted += OnRoomCompleted;

            PurchaseHandler.Instance.OnFurnitureCategoryPurchaseSuccess += OnFurnitureCategoryPurchaseSuccess;
            PurchaseHandler.Instance.OnFurniturePurchaseSuccess += OnFurniturePurchaseSuccess;

            uiLowerDecorate.AddDoorBeforeEnterRoom(BeforeEnterRoom);
            uiLowerDecorate.AddDoorAfterEnterRoom(AfterEnterRoom);

            SideMissionLine.SideMissionChangeRoom += AfterEnterRoom;

            CheckGuildForStart();
        }

        private void OnDisable()
        {
            UIFurnitureCategory.OnUIFurnitureCategoryClick -= OnUIFurnitureCategoryClick;
            FurnitureModel.OnFurnitureModelClick -= OnFurnitureCategoryModelClick;
            UIFurnitureHelper.OnFurnitureHelperCancel -= HideFurnitureHelper;
            DataBase.Instance.OnRoomCompleted -= OnRoomCompleted;

            PurchaseHandler.Instance.OnFurnitureCategoryPurchaseSuccess -= OnFurnitureCategoryPurchaseSuccess;
            PurchaseHandler.Instance.OnFurniturePurchaseSuccess -= OnFurniturePurchaseSuccess;

            uiLowerDecorate.RemoveDoorBeforeEnterRoom(BeforeEnterRoom);
            uiLowerDecorate.RemoveDoorAfterEnterRoom(AfterEnterRoom);

            SideMissionLine.SideMissionChangeRoom -= AfterEnterRoom;
        }

        /// <summary>
        /// The UI tweens out while the camera moves to another room, and the state is left as Hide
        /// until AfterEnterRoom.
        /// </summary>
        private void BeforeEnterRoom()
        {
            SetState(State.CameraAnimating);

            ShowTotalTween(false, false, () =>
            {
                SetState(State.Hide);
            });
        }

        /// <summary>
        /// The mission and shot buttons are re-evaluated for the new room before the UI tweens back
        /// in.
        /// </summary>
        private void AfterEnterRoom()
        {
            CheckMissionButtonShow();
            RefreshShotButton();
            SetState(State.CameraAnimating);
            ShowTotalTween(true, false, () =>
            {
                SetState(State.Normal);
            });
        }

        private void OnUIFurnitureCategoryClick(UIFurnitureCategory uiFurnitureCategory)
        {
            // When categories are unlocked by mission, the UI tweens in first with an empty
            // callback.
            if (Game.Instance.unlockCategoryByMission)
            {
                ShowTotalTween(true, false, () =>
                {

                });
            }

            if(isInGuilding)    UIGuildNotify.Instance.Cancel();

            // The purchase status is read at click time, so the camera move callback acts on the
            // status from before the move.
            bool unlocked = DataBase.Instance.HasFurnitureCategoryPurchased(uiFurnitureCategory.CategoryID);
            SetState(State.CameraAnimating);
            ModelsManager.Instance.RoomCameraAutoMove(uiFurnitureCategory.CategoryID, () =>
            {
                // A locked category opens the unlock panel. In the mission unlock mode the panel
                // opens only after a further tween. An unlocked category goes straight to the
                // furniture helper.
                if (!unlocked)
                {
                    if (!Game.Instance.unlockCategoryByMission)
                    {
                        SetState(State.Unlock);
                        uiLowerDecorate.ShowFurnitureCategoryUnlock(uiFurnitureCategory);
                    }
                    else
                    {
                        SetState(State.TweenAnimating);

                        ShowTotalTween(true, false, () =>
                        {
                            SetState(State.Unlock);
                            uiLowerDecorate.ShowFurnitureCategoryUnlock(uiFurnitureCategory);
                        });
                    }
                    
                }
                else
                {
                    ShowFurnitureHelper(uiFurnitureCategory.CategoryID);
                }
            });
        }

        /// <summary>
        /// Clicking a model always opens the helper after the camera move, without a purchase
        /// check.
        /// </summary>
        private void OnFurnitureCategoryModelClick(int categoryId)
        {
            if(isInGuilding)    UIGuildNotify.Instance.Cancel();

            SetState(State.CameraAnimating);
            ModelsManager.Instance.RoomCameraAutoMove(categoryId, () =>
            {
                SetState(State.TweenAnimating);
                ShowFurnitureHelper(categoryId);
            });
        }

        /// <summary>
        /// The helper callback is fetched before ToggleOther and only invoked once the group 1
        /// tween finishes, followed by the Buttom state.
        /// </summary>
        private void ShowFurnitureHelper(int categoryId)
        {
            EventDelegate.Callback callback = uiLowerDecorate.ShowFurnitureHelper(categoryId);
            ToggleOther(false, () =>
            {
                callback();
                SetState(State.Buttom);
            });
        }

        /// <summary>
        /// The top center group is shown first so the coin or star anchor is visible as the effect
        /// start. Only Coin and Star start an effect; the effect ends in
        /// AfterFurnitureCategoryPurchaseSuccess.
        /// </summary>
        public void OnFurnitureCategoryPurchaseSuccess(DataType dataType, int categoryId)
        {
            ToggleTopCenter(true);
            SetState(State.TweenAnimating);
            if (dataType == DataType.Coin)
            {
                DecorateEffect.Instance.SetCoinEffect<int>(coin.position, uiLowerDecorate.UnlockContent, AfterFurnitureCategoryPurchaseSuccess, categoryId);
            }
            else if (dataType == DataType.Star)
            {
                DecorateEffect.Instance.SetKeyEffect<int>(star.position, uiLowerDecorate.UnlockContent, AfterFurnitureCategoryPurchaseSuccess, categoryId);
            }
        }

        public void OnFurniturePurchaseSuccess(DataType dataType, int categoryId, int furnitureId)
        {
            // With no model helper for the category, the piece is placed and the helper closed at
            // once, without an effect.
            FurnitureModelHelper furnitureModelHelper = ModelsManager.Instance.GetFurnitureModelHelper(categoryId);
            if (furnitureModelHelper == null)
            {
                HideFurnitureHelper(categoryId, furnitureId);
                return;
            }
            // Converts the world point to screen pixels, centres it, and scales by half the UI
            // root height. Example: on a 1080x1920 screen, point (540, 1440) becomes (0, 480).
            // With a root height of 1280 that becomes (0, 0.75).
            Vector3 p = ModelsManager.Instance.WorldToScreenPoint(furnitureModelHelper.UIPoint.position);
            p -= new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
            p /= UIScreenController.Instance.UIRootHeight() * 0.5f;
            SetState(State.TweenAnimating);
            if (dataType == DataType.Coin)
            {
                DecorateEffect.Instance.SetCoinEffect<int[]>(coin.position, p, HideFurnitureHelper, new int[] { categoryId, furnitureId });
            }
            else if (dataType == DataType.Star)
            {
                DecorateEffect.Instance.SetKeyEffect<int[]>(star.position, p, HideFurnitureHelper, new int[] { categoryId, furnitureId });
            }
        }

        /// <summary>
        /// Opens the helper, raises the level, then flies the multiplier effect from the unlock
        /// icon to the score, where AddMultiple plays the Multiple animation.
        /// </summary>
        private void AfterFurnitureCategoryPurchaseSuccess(int categoryId)
        {
            ShowFurnitureHelper(categoryId);
            DataBase.Instance.UpgradeLevel();
            DecorateEffect.Instance.SetMultipleEffect<int>(uiLowerDecorate.UnlockIconGo, multipleScore.position, AddMultiple, 1);
        }

        private void AddMultiple(int add)
        {
            multiple.PlayAnimation();
        }

        /// <summary>
        /// Receives the category and furniture ids from the purchase effect. Placement is recorded
        /// only when at least two ids arrive. The category helper callback is fetched before the
        /// placement and run after the tween back in.
        /// </summary>
        private void HideFurnitureHelper(params int[] ids)
        {
            SetState(State.TweenAnimating);

            EventDelegate.Callback callback = uiLowerDecorate.ShowFurnitureCategoryHelper();

            if (ids != null && ids.Length >= 2)
            {
                DataBase.Instance.PlacedFurniture(ids[0], ids[1]);
            }
            ToggleOther(true, () =>
            {
                SetState(State.Normal);
                callback();
            });
        }

        /// <summary>
        /// Closing a helper: a free close hides the top center group and, after the tween, checks
        /// whether every category in the room is unlocked. Closing category 1100 starts Once entry
        /// 3 on first sight and shows the mission button.
        /// </summary>
        private void HideFurnitureHelper(int categoryId, bool isFree, bool isCancel)
        {
            CheckMissionButtonShow();

            if(isFree)  ToggleTopCenter(false);

            SetState(State.TweenAnimating);

            EventDelegate.Callback callback = uiLowerDecorate.ShowFurnitureCategoryHelper();
            ToggleOther(true, () =>
            {
                SetState(State.Normal);
                callback();
                if (isFree)
                {
                    DataBase.Instance.CheckHasRoomAllFurnitureCategoryUnlock();
                }
                if(categoryId == 1100)
                {
                    if (!UIGuildNotify.Instance.IsFinished(UIGuildNotify.Type.Once, 3))
                    {
                        UIDecorateSystem.Instance.isAnimating = true;
                        UIGuildNotify.Instance.Check_Once(3, 0);
                    }

                    missionButton.SetActive(true);
                }
            });
            
            // This runs synchronously, before the ToggleOther tween finishes, and restarts the
            // whole Show sequence; the flag is cleared afterwards so it happens once per room
            // change.
            if(Game.Instance.sideMissionChangeRoom)
            {
                Show();
                Game.Instance.sideMissionChangeRoom = false;
            }
        }

        private void OnRoomCompleted(int roomId)
        {
            // Analytics differ per room: 10001 and 20001 send time and ratio buckets, 30001 only a
            // ratio, and other rooms none.
            switch (roomId)
            {
                case 10001:
                    SendBuildLivingTimeMsg();
                    SendBuildLivingRatioMsg();
                    break;
                case 20001:
                    SendBuildBedTimeMsg();
                    SendBuildBedRatioMsg();
                    break;
                case 30001:
                    SendBuildDiningRatioMsg();
                    break;
            }
            
            // The UI tweens out before the completion popup is pushed, and the screen stays in
            // Hide.
            SetState(State.TweenAnimating);
            ShowTotalTween(false, false, () =>
            {
                SetState(State.Hide);
                if (UIScreenController.Instance != null)
                {
                    UIScreenController.Instance.PushPopup("BuildCompletedPopup");
                }
            });
        }

        private void SendBuildLivingRatioMsg()
        {
            // Build amount over 33 is bucketed below 0.34, below 0.67, or else. Example: 11 / 33 =
            // 0.333 is the first bucket, and 12 / 33 = 0.364 the second.
            float percent = GameDataInfo.Instance.LivingRoomBuildAmount / 33.0f;

            if (percent < 0.34)
            {
                RiseSdk.Instance.UM_onEvent("Builds_percent_LivingRoom", "34% -");
                IvyCloud.Instance.Statistics("Builds_percent_LivingRoom", "34% -", "34% -");
            }
            else if (percent < 0.67)
            {
                RiseSdk.Instance.UM_onEvent("Builds_percent_LivingRoom", "34%-67%");
                IvyCloud.Instance.Statistics("Builds_percent_LivingRoom", "34%-67%", "34%-67%");
            }
            else
            {
                RiseSdk.Instance.UM_onEvent("Builds_percent_LivingRoom", "67%-100%");
                IvyCloud.Instance.Statistics("Builds_percent_LivingRoom", "67%-100%", "67%-100%");
            }
        }

        private void SendBuildBedRatioMsg()
        {
            // Same 33 divisor and bucket bounds as the living room ratio.
            float percent = GameDataInfo.Instance.BedRoomBuildAmount / 33.0f;

            if (percent < 0.34)
            {
                RiseSdk.Instance.UM_onEvent("Builds_percent_BedRoom", "34% -");
                IvyCloud.Instance.Statistics("Builds_percent_BedRoom", "34% -", "34% -");
            }
            else if (percent < 0.67)
            {
                RiseSdk.Instance.UM_onEvent("Builds_percent_BedRoom", "34%-67%");
                IvyCloud.Instance.Statistics("Builds_percent_BedRoom", "34%-67%", "34%-67%");
            }
            else
            {
                RiseSdk.Instance.UM_onEvent("Builds_percent_BedRoom", "67%-100%");
                IvyCloud.Instance.Statistics("Builds_percent_BedRoom", "67%-100%", "67%-100%");
            }
        }
        private void SendBuildDiningRatioMsg()
        {
            // Same 33 divisor and bucket bounds as the living room ratio.
            float percent = GameDataInfo.Instance.DiningRoomBuildAmount / 33.0f;

            if (percent < 0.34)
            {
                RiseSdk.Instance.UM_onEvent("Builds_percent_DiningRoom", "34% -");
                IvyCloud.Instance.Statistics("Builds_percent_DiningRoom", "34% -", "34% -");
            }
            else if (percent < 0.67)
            {
                RiseSdk.Instance.UM_onEvent("Builds_percent_DiningRoom", "34%-67%");
                IvyCloud.Instance.Statistics("Builds_percent_DiningRoom", "34%-67%", "34%-67%");
            }
            else
            {
                RiseSdk.Instance.UM_onEvent("Builds_percent_DiningRoom", "67%-100%");
                IvyCloud.Instance.Statistics("Builds_percent_DiningRoom", "67%-100%", "67%-100%");
            }
        }
        
        private void SendBuildBedTimeMsg()
        {
            // Play duration plus the stored bedroom build time, compared in seconds against 3600,
            // 7200, 10800 and 14400.
            float time = Game.Instance.EndlessManager.GetStartGameDuration() + PlayerPrefs.GetFloat("BedRoomBuildTime");

            if (time < 1 * 60 * 60)
            {
                RiseSdk.Instance.UM_onEvent("BuildsTime_BedRoom", "1h -");
                IvyCloud.Instance.Statistics("BuildsTime_BedRoom", "1h -", "1h -");
            }
            else if (time < 2 * 60 * 60)
            {
                RiseSdk.Instance.UM_onEvent("BuildsTime_BedRoom", "1-2h");
                IvyCloud.Instance.Statistics("BuildsTime_BedRoom", "1-2h", "1-2h");
            }
            else if (time < 3 * 60 * 60)
            {
                RiseSdk.Instance.UM_onEvent("BuildsTime_BedRoom", "2-3h");
                IvyCloud.Instance.Statistics("BuildsTime_BedRoom", "2-3h", "2-3h");
            }
            else if (time < 4 * 60 * 60)
            {
                RiseSdk.Instance.UM_onEvent("BuildsTime_BedRoom", "3-4h");
                IvyCloud.Instance.Statistics("BuildsTime_BedRoom", "3-4h", "3-4h");
            }
            else
            {
                RiseSdk.Instance.UM_onEvent("BuildsTime_BedRoom", "4h +");
                IvyCloud.Instance.Statistics("BuildsTime_BedRoom", "4h +", "4h +");
            }
        }

        private void SendBuildLivingTimeMsg()
        {
            // Same sum for the living room, in seconds against 1800, 2400, 3000 and 3600. Example:
            // 2500 falls in the 40-50min bucket.
            float time = Game.Instance.EndlessManager.GetStartGameDuration() + PlayerPrefs.GetFloat("LivingRoomBuildTime");

            if (time < 30 * 60)
            {
                RiseSdk.Instance.UM_onEvent("BuildsTime_LivingRoom", "30min -");
                IvyCloud.Instance.Statistics("BuildsTime_LivingRoom", "30min -", "30min -");
            }
            else if (time < 40 * 60)
            {
                RiseSdk.Instance.UM_onEvent("BuildsTime_LivingRoom", "30-40min");
                IvyCloud.Instance.Statistics("BuildsTime_LivingRoom", "30-40min", "30-40min");
            }
            else if (time < 50 * 60)
            {
                RiseSdk.Instance.UM_onEvent("BuildsTime_LivingRoom", "40-50min");
                IvyCloud.Instance.Statistics("BuildsTime_LivingRoom", "40-50min", "40-50min");
            }
            else if (time < 60 * 60)
            {
                RiseSdk.Instance.UM_onEvent("BuildsTime_LivingRoom", "50-60min");
                IvyCloud.Instance.Statistics("BuildsTime_LivingRoom", "50-60min", "50-60min");
            }
            else
            {
                RiseSdk.Instance.UM_onEvent("BuildsTime_LivingRoom", "60min +");
                IvyCloud.Instance.Statistics("BuildsTime_LivingRoom", "60min +", "60min +");
            }
        }

        /// <summary>
        /// Plays the full screen tween (group 2, ignore type Less) and sets the door state to
        /// match. The animator fields are shared, so they are set fresh before each Play.
        /// isAnimating is cleared only in the callback wrapper, so a null callback leaves it set.
        /// </summary>
        private void ShowTotalTween(bool value, bool resetOnPlay, EventDelegate.Callback callback)
        {
            uiLowerDecorate.SetDoorActive(value);

            UIDecorateSystem.Instance.isAnimating = true;
            uiTweenAnimator.resetOnPlay = resetOnPlay;
            uiTweenAnimator.ingoreTweenGroupType = UITweenAnimator.IgnoreTweenGroupType.Less;
            uiTweenAnimator.tweenGroup = 2;
            if (callback != null)
            {
                EventDelegate.Add(uiTweenAnimator.onFinished, () =>
                {
                    callback();
                    UIDecorateSystem.Instance.isAnimating = false;
                });
            }

            uiTweenAnimator.Play(value);
        }

        /// <summary>
        /// Plays group 1 with ignore type Equal. After the callback, isAnimating is cleared only
        /// when Once entry 3 is finished, so it stays set while that entry is pending.
        /// </summary>
        private void ToggleOther(bool value, EventDelegate.Callback callback)
        {
            UIDecorateSystem.Instance.isAnimating = true;
            uiTweenAnimator.resetOnPlay = false;
            uiTweenAnimator.ingoreTweenGroupType = UITweenAnimator.IgnoreTweenGroupType.Equal;
            uiTweenAnimator.tweenGroup = 1;
            if (callback != null)
            {
                EventDelegate.Add(uiTweenAnimator.onFinished, () =>
                {
                    callback();
                    if (UIGuildNotify.Instance.IsFinished(UIGuildNotify.Type.Once, 3))
                    {
                        UIDecorateSystem.Instance.isAnimating = false;
                    }
                });
            }

            uiTweenAnimator.Play(value);
        }

        /// <summary>
        /// Plays group 2 with ignore type Equal and no callback; isAnimating is not touched.
        /// </summary>
        private void ToggleTopCenter(bool value)
        {
            uiTweenAnimator.resetOnPlay = false;
            uiTweenAnimator.ingoreTweenGroupType = UITweenAnimator.IgnoreTweenGroupType.Equal;
            uiTweenAnimator.tweenGroup = 2;

            uiTweenAnimator.Play(value);
        }

        private void UpdateTips()
        {
            NotificationsObserver.instance.SetNotificationShow(this.gameObject);
        }

        /// <summary>
        /// Photo sequence: Ready tweens the UI out and enters Shotting, Shot captures and pushes
        /// the share popup, and End refreshes the guide and tweens the UI back to Normal.
        /// </summary>
        public void OnTakePhotographReady_Vertical()
        {
            UIGuildNotify.Instance.Cancel();

            SetState(State.TweenAnimating);
            ShowTotalTween(false, false, () =>
            {
                SetState(State.Shotting);
                ModelsManager.Instance.CurrentRoomModel.TakePhotographReady_Vertical();
            });
        }

        public void OnTakePhotographShot_Vertical()
        {
            ModelsManager.Instance.CurrentRoomModel.TakePhotographShot_Vertical();
            ShotButton.PlayReversed();
            UIScreenController.Instance.PushPopup("BuildSharePopup");
        }

        public void OnTakePhotographEnd_Vertical()
        {
            RefreshGuild();

            ShotButton.PlayReversed();
            ModelsManager.Instance.CurrentRoomModel.TakePhotographEnd_Vertical();
            ShowTotalTween(true, false, () =>
            {
                SetState(State.Normal);
            });
        }

        public void OnTakePhotographReady_Horizontal()
        {
            UIGuildNotify.Instance.Cancel();

            SetState(State.TweenAnimating);
            ShowTotalTween(false, false, () =>
            {
                SetState(State.Shotting);
                ModelsManager.Instance.CurrentRoomModel.TakePhotographReady_Horizontal();
            });
        }

        public void OnTakePhotographShot_Horizontal()
        {
            ModelsManager.Instance.CurrentRoomModel.TakePhotographShot_Horizontal();
            UIScreenController.Instance.PushPopup("BuildSharePopup");
        }

        public void OnTakePhotographEnd_Horizontal()
        {
            RefreshGuild();
            ShotButton.PlayReversed();
            ModelsManager.Instance.CurrentRoomModel.TakePhotographEnd_Horizontal();
            ShowTotalTween(true, false, () =>
            {
                SetState(State.Normal);
            });
        }

    }
}
