namespace Cultivate
{
    using UnityEngine;

    /// <summary>
    /// The start: the engine calls Start, which opens the start screen.
    /// </summary>
    public class Game : MonoBehaviour
    {
        public static Game Instance;

        public bool unlockCategoryByMission;
        public bool sideMissionChangeRoom;
        public EndlessManager EndlessManager;

        [SerializeField]
        private UIBaseScreen startScreen;

        private void Awake()
        {
            Instance = this;
            EndlessManager = new EndlessManager();
        }

        private void Start()
        {
            UIScreenController.Instance.PushScreen(startScreen);
        }
    }
}
