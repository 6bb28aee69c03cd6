/*
 * A lazily made singleton whose EnterRoom uses ModelsManager to show the room model for DataBase's
 * current room id and hide the rest.
 */
namespace Cultivate
{
    public class DecorateSystem
    {
        private static DecorateSystem _instance;
        public static DecorateSystem Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DecorateSystem();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Needs ModelsManager.Instance, which is set only in that component's Awake.
        /// </summary>
        public void EnterRoom()
        {
            ModelsManager.Instance.ShowRoom(DataBase.Instance.CurrentRoomID);
        }
    }
}
