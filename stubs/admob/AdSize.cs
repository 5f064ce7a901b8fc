/*
 * Stand-in for the AdMob plug-in's AdSize: a banner size, of which the game uses Banner.
 */
namespace admob
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        private readonly int width;
        private readonly int height;

        private AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return width + "x" + height;
        }
    }
}
