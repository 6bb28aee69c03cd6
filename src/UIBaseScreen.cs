/*
 * Base for screens. Show and Hide toggle the object's active state, and Init, GainFocus and
 * LoseFocus are empty hooks that subclasses can override.
 */
namespace Cultivate
{
    using UnityEngine;

    public class UIBaseScreen : MonoBehaviour
    {
        public virtual void Init()
        {
        }

        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        public virtual void GainFocus()
        {
        }

        public virtual void LoseFocus()
        {
        }
    }
}
