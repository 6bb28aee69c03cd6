namespace Cultivate
{
    using UnityEngine;

    /// <summary>
    /// The photo button: a tap shows the vertical and horizontal photo buttons through its own
    /// animator.
    /// </summary>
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
