/*
 * Drives the lower bar of the decorate screen. Init shows the category panel with only the
 * category buttons whose room, per DataBase.RoomOfCategory, is the current room, then Clean hides
 * the unlock panel and the furniture helper. A door click runs the before-callbacks, moves
 * DataBase to its next room, lets DecorateSystem enter it, rebuilds the bar with Init and then
 * runs the after-callbacks. ShowFurnitureCategoryUnlock keeps the category that a later Unlock
 * buys, so it must be called first. The two helper methods return callbacks for the caller to run
 * later rather than acting at once.
 */
namespace Cultivate
{
    using UnityEngine;

    /// <summary>
    /// The lower bar: the category panel of the current room, the unlock panel of a category,
    /// the furniture helper, and the door to the next room.
    /// </summary>
    public class UILowerDecorate : MonoBehaviour
    {
        [SerializeField]
        private GameObject categoryPanel;
        [SerializeField]
        private UIFurnitureHelper furnitureHelper;
        [SerializeField]
        private GameObject unlockPanel;
        [SerializeField]
        private Transform unlockContent;
        [SerializeField]
        private GameObject unlockIcon;
        [SerializeField]
        private GameObject door;

        /// <summary>
        /// Multicast callbacks, each null until a callback is added and null again once the last
        /// one is removed, which is why OnDoorClick checks them before calling.
        /// </summary>
        private EventDelegate.Callback doorBeforeEnterRoom;
        private EventDelegate.Callback doorAfterEnterRoom;
        private UIFurnitureCategory unlockCategory;

        public Vector3 UnlockContent
        {
            get { return unlockContent.position; }
        }

        public GameObject UnlockIconGo
        {
            get { return unlockIcon; }
        }

        public void Init()
        {
            categoryPanel.SetActive(true);
            foreach (UIFurnitureCategory category in UIDecorateSystem.Instance.UIFurnitureCategories.Values)
            {
                // Categories of other rooms are switched off, so after the door takes room 10001
                // to 20001, category 1100 hides and 2100 shows.
                category.gameObject.SetActive(DataBase.Instance.RoomOfCategory(category.CategoryID) == DataBase.Instance.CurrentRoomID);
            }
            Clean();
        }

        public void Clean()
        {
            unlockPanel.SetActive(false);
            furnitureHelper.gameObject.SetActive(false);
        }

        public void SetDoorActive(bool value)
        {
            door.SetActive(value);
        }

        public void AddDoorBeforeEnterRoom(EventDelegate.Callback callback)
        {
            doorBeforeEnterRoom += callback;
        }

        public void RemoveDoorBeforeEnterRoom(EventDelegate.Callback callback)
        {
            doorBeforeEnterRoom -= callback;
        }

        public void AddDoorAfterEnterRoom(EventDelegate.Callback callback)
        {
            doorAfterEnterRoom += callback;
        }

        public void RemoveDoorAfterEnterRoom(EventDelegate.Callback callback)
        {
            doorAfterEnterRoom -= callback;
        }

        public void OnDoorClick()
        {
            if (doorBeforeEnterRoom != null)
            {
                doorBeforeEnterRoom();
            }
            // The room id has to change before EnterRoom and Init, because Init picks the visible
            // categories by comparing against CurrentRoomID.
            DataBase.Instance.CurrentRoomID = DataBase.Instance.NextRoomID();
            DecorateSystem.Instance.EnterRoom();
            Init();
            if (doorAfterEnterRoom != null)
            {
                doorAfterEnterRoom();
            }
        }

        public void ShowFurnitureCategoryUnlock(UIFurnitureCategory category)
        {
            unlockCategory = category;
            unlockPanel.SetActive(true);
        }

        public void Unlock(DataType dataType)
        {
            // Uses the category kept by the last ShowFurnitureCategoryUnlock; with none kept,
            // unlockCategory is null and this throws NullReferenceException.
            PurchaseHandler.Instance.PurchaseFurnitureCategory(dataType, unlockCategory.CategoryID);
        }

        public EventDelegate.Callback ShowFurnitureHelper(int categoryId)
        {
            // categoryId is captured when the callback is built; running it hides both panels and
            // opens the helper for that category.
            return () =>
            {
                categoryPanel.SetActive(false);
                unlockPanel.SetActive(false);
                furnitureHelper.Show(categoryId);
            };
        }

        public EventDelegate.Callback ShowFurnitureCategoryHelper()
        {
            return () =>
            {
                Clean();
                categoryPanel.SetActive(true);
            };
        }
    }
}
