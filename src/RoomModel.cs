/*
 * One room's scene object: its id, its furniture helpers and the photo flow. A Ready call
 * remembers where the shared camera was and moves it to the vertical or horizontal spot. A Shot
 * call stores a screenshot in Photograph, and an End call moves the camera back.
 */
namespace Cultivate
{
    using UnityEngine;

    public class RoomModel : MonoBehaviour
    {
        public int RoomID;
        public FurnitureModelHelper[] furnitureModelHelpers;

        [SerializeField]
        private Camera roomCamera;
        [SerializeField]
        private Transform verticalShot;
        [SerializeField]
        private Transform horizontalShot;

        public Texture2D Photograph;

        private Vector3 cameraPosition;

        public void TakePhotographReady_Vertical()
        {
            MoveCamera(verticalShot);
        }

        public void TakePhotographReady_Horizontal()
        {
            MoveCamera(horizontalShot);
        }

        private void MoveCamera(Transform shot)
        {
            // Ready and End must alternate. Each Ready overwrites the saved position, and an End
            // before any Ready moves the camera to the origin.
            cameraPosition = roomCamera.transform.position;
            roomCamera.transform.position = shot.position;
        }

        public void TakePhotographShot_Vertical()
        {
            // Each shot replaces the previous Photograph. Both orientations capture the same way
            // and differ only in where Ready placed the camera.
            Photograph = ScreenCapture.CaptureScreenshotAsTexture();
        }

        public void TakePhotographShot_Horizontal()
        {
            Photograph = ScreenCapture.CaptureScreenshotAsTexture();
        }

        public void TakePhotographEnd_Vertical()
        {
            roomCamera.transform.position = cameraPosition;
        }

        public void TakePhotographEnd_Horizontal()
        {
            roomCamera.transform.position = cameraPosition;
        }
    }
}
