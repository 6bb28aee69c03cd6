/*
 * A lazily made holder of two side mission sets: the first holds categories 3100 and 3200, the
 * second holds 3300.
 */
namespace Cultivate
{
    public class SideMissions
    {
        private static SideMissions _instance;

        public int[][] sideMissionsArray =
        {
            new int[] { 3100, 3200 },
            new int[] { 3300 }
        };

        public static SideMissions Instance()
        {
            if (_instance == null)
            {
                _instance = new SideMissions();
            }
            return _instance;
        }
    }
}
