/*
 * A button whose click plays its animator forward and whose PlayReversed plays it backward. The
 * scene points this animator at the hidden photo buttons.
 */
namespace Cultivate
{
    using UnityEngine;

    public class UICameraShot : MonoBehaviour
    {
        [SerializeField]
        private UITweenAnimator uiTweenAnimator;

        private void OnClick()
        {
            uiTweenAnimator.Play(true);
        }

        public void PlayReversed()
        {
            uiTweenAnimator.Play(false);
        }
    }
}
