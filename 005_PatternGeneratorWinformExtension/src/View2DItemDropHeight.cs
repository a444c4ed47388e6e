using System;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// The height from which a package is dropped (View2DItem.DropHeight).
    /// </summary>
    public class View2DItemDropHeight
    {
        public const int LowDrop = 0;
    }
}
