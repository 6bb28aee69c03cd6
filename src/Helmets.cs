/*
 * Holds the helmet tiers. GameDataInfo starts HelmetUnlockingType at normal.
 */
namespace Cultivate
{
    public class Helmets
    {
        public enum HelmType
        {
            normal,
            silver,
            gold
        }
    }
}
