/*
 * Static integer indices for the build station's items: the pallet at zero, then its four overhang
 * sides, then its four constraint sides.
 */
namespace PatternGenerator.View2DItems
{
    public class BuildStationItems
    {
        public static int Pallet = 0;
        public static int PalletOverhangTop = 1;
        public static int PalletOverhangBottom = 2;
        public static int PalletOverhangLeft = 3;
        public static int PalletOverhangRight = 4;
        public static int ConstraintTop = 5;
        public static int ConstraintBottom = 6;
        public static int ConstraintLeft = 7;
        public static int ConstraintRight = 8;
        /// <summary>
        /// Holds 8, the index of ConstraintRight, not a count of the nine indices above.
        /// </summary>
        public static int numberOfItems = 8;
    }
}
