using System;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// What a gripper zone does with its packages during a placement.
    /// </summary>
    public class eZoneAction
    {
        public const int ZA_DROP_BOX = 1;
    }
}
