/*
 * Owns the shared room camera and the room models. It shows one room's model, finds the current
 * room and its helpers by DataBase's current room id, and glides the camera toward a category's
 * helper. RoomCameraAutoMove only stores the move. Update advances it by frame time and runs the
 * stored callback once moveTime has passed. A non-null stored callback marks a move in progress.
 */
namespace Cultivate
{
    using UnityEngine;

    public class ModelsManager : MonoBehaviour
    {
        public static ModelsManager Instance;

        [SerializeField]
        private Camera roomCamera;
        [SerializeField]
        private RoomModel[] roomModels;
        [SerializeField]
        private float moveTime = 0.5f;

        private Vector3 moveFrom;
        private Vector3 moveTo;
        private float moveElapsed;
        private EventDelegate.Callback onMoved;

        private void Awake()
        {
            Instance = this;
        }

        public RoomModel CurrentRoomModel
        {
            // Null when no model has the current room id, in which case GetFurnitureModelHelper
            // throws when it reads the helpers.
            get { return System.Array.Find(roomModels, model => model.RoomID == DataBase.Instance.CurrentRoomID); }
        }

        public void ShowRoom(int roomId)
        {
            // A room id that matches no model hides every room.
            foreach (RoomModel model in roomModels)
            {
                model.gameObject.SetActive(model.RoomID == roomId);
            }
        }

        public void SetRoomCameraActivate(bool value)
        {
            roomCamera.gameObject.SetActive(value);
        }

        public bool GetRoomCameraActivate()
        {
            // activeSelf reports the camera object's own flag, ignoring its parents.
            return roomCamera.gameObject.activeSelf;
        }

        /// <summary>
        /// The camera glides to the category's helper, keeping its depth, then callback runs; with
        /// no helper it runs at once.
        /// </summary>
        public void RoomCameraAutoMove(int categoryId, EventDelegate.Callback callback)
        {
            FurnitureModelHelper helper = GetFurnitureModelHelper(categoryId);
            if (helper == null)
            {
                callback();
                return;
            }
            moveFrom = roomCamera.transform.position;
            moveTo = helper.transform.position;
            // The camera keeps its own depth: moving from (0,0,-10) toward the 1100 helper at
            // (-4,0,0), it aims for (-4,0,-10).
            moveTo.z = moveFrom.z;
            moveElapsed = 0f;
            // A second call before arrival replaces the stored callback, so the first callback
            // never runs.
            onMoved = callback;
        }

        private void Update()
        {
            if (onMoved == null)
            {
                return;
            }
            moveElapsed += Time.deltaTime;
            roomCamera.transform.position = Vector3.Lerp(moveFrom, moveTo, moveElapsed / moveTime);
            if (moveElapsed >= moveTime)
            {
                // The callback is cleared before it runs so that it can start a new move.
                EventDelegate.Callback callback = onMoved;
                onMoved = null;
                callback();
            }
        }

        public FurnitureModelHelper GetFurnitureModelHelper(int categoryId)
        {
            return System.Array.Find(CurrentRoomModel.furnitureModelHelpers, helper => helper.CategoryID == categoryId);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return roomCamera.WorldToScreenPoint(position);
        }
    }
}
