using System;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// How View2D.CommandRotateSelectedItems turns the selection. The Any kinds turn each item by
    /// 90 degrees in their direction when the item allows it, else by 180 degrees.
    /// </summary>
    public enum RotateType
    {
        RotateType90CW,
        RotateType90CCW,
        RotateType180,
        RotateTypeAnyCW,
        RotateTypeAnyCCW
    }
}
