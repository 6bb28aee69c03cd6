/*
 * The two currencies passed with purchases, unlocks and their events.
 */
namespace Cultivate
{
    public enum DataType
    {
        Coin,
        Star
    }
}
