/*
 * Stand-in for the AdMob plug-in's AdPosition: the banner positions the game uses, as ints.
 */
namespace admob
{
    public class AdPosition
    {
        public const int TOP_CENTER = 1;
    }
}
