/*
 * Stores a position and orientation as doubles. Other types use it for pick, placement and
 * per-package locations.
 */
namespace PatternGenerator.PatternFileManager
{
    public class PackageCoordinates
    {
        public double X;
        public double Y;
        public double Orientation;

        public PackageCoordinates()
        {
            this.X = 0;
            this.Y = 0;
            this.Orientation = 0;
        }

        public PackageCoordinates(double x, double y, double orientation)
        {
            this.X = x;
            this.Y = y;
            this.Orientation = orientation;
        }
        /// <summary>
        /// Field-by-field copy that other copy constructors use for deep copies. A null argument
        /// throws when p.X is read.
        /// </summary>
        public PackageCoordinates(PackageCoordinates p)
        {
            this.X = p.X;
            this.Y = p.Y;
            this.Orientation = p.Orientation;
        }
    }
}
