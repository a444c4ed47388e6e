/*
 * Orders Rectangular objects by the X or Y coordinate of their centers for sorting, with the axis
 * and direction chosen by CompareMode.
 */
using System;
using System.Collections.Generic;



namespace PatternGenerator.WinformExtensions
{
    public class RectangularPositionComparer : IComparer<Rectangular>
    {

        public const int minXHigher = 0;
        public const int maxXHigher = 1;
        public const int minYHigher = 2;
        public const int maxYHigher = 3;

        /// <summary>
        /// The same modes by what comes first once sorted: the left-most or the bottom-most center.
        /// </summary>
        public class ComparisonMode
        {
            public const int BY_LEFT_POSITION = maxXHigher;
            public const int BY_BOTTOM_POSITION = maxYHigher;
        }
        
        public int CompareMode { get; set; }

        public RectangularPositionComparer()
        {
            // By default mode 1, the BY_LEFT_POSITION value.
            CompareMode = maxXHigher;
        }

       /// <summary>
       /// Each mode passes a tolerance of 0.5e-6 to Calcul.CompareDouble; modes 0 and 2 pass the
       /// two rectangles in swapped order relative to 1 and 3, giving the opposite order. A
       /// CompareMode outside 0 to 3 returns 0, so every pair counts as equal.
       /// </summary>
       public int Compare(Rectangular x, Rectangular y)
        {
            int res = 0;
            switch (CompareMode)
            {
                case 0:
                    res = Calcul.CompareDouble(y.centerX, x.centerX, Math.Pow(10, -6) / 2.0);
                    break;
                case 1:
                    res = Calcul.CompareDouble(x.centerX, y.centerX, Math.Pow(10, -6) / 2.0);
                    break;          
                case 2:
                    res = Calcul.CompareDouble(y.centerY, x.centerY, Math.Pow(10, -6) / 2.0);
                    break;
                case 3:
                    res = Calcul.CompareDouble(x.centerY, y.centerY, Math.Pow(10, -6) / 2.0);
                    break;
                }
                return res;
        }
    }
}
