/*
 * Shows the multiplier: PlayAnimation sets text to x followed by the level, so level 3 gives x3,
 * then plays its animator forward.
 */
namespace Cultivate
{
    using UnityEngine;

    public class Multiple : MonoBehaviour
    {
        [SerializeField]
        private UITweenAnimator uiTweenAnimator;

        public string text;

        public void PlayAnimation()
        {
            text = "x" + DataBase.Instance.Level;
            uiTweenAnimator.Play(true);
        }
    }
}
