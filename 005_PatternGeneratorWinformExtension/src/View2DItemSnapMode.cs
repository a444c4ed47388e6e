using System;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// What View2D does with moved items when they are dropped: nothing, snap them to the nearest
    /// boundary point of a fixed item, or spread a moved group along the fixed items.
    /// </summary>
    public class View2DItemSnapMode
    {
        public const int Inactive = 0;
        public const int Active = 1;
        public const int Spread = 2;
    }
}
