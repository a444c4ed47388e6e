using System;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// Enumerations shared by the dialogs and the 2D view.
    /// </summary>
    public class AxGlobals
    {
        /// <summary>
        /// The value type a numeric dialog must hold. Undefined, the default, and Double_Value
        /// accept any number.
        /// </summary>
        public enum TypeDef
        {
            Undefined = 0,
            Int32,
            UInt32,
            Double_Value
        }

        /// <summary>
        /// Where a point lies around a center, counter-clockwise from the +X, +Y quarter. The
        /// compass names are the same values: north is +Y and east is +X.
        /// </summary>
        public enum Quadrant
        {
            None = 0,
            Q1 = 1,
            Q2 = 2,
            Q3 = 3,
            Q4 = 4,
            NORTHEAST = Q1,
            NORTHWEST = Q2,
            SOUTHWEST = Q3,
            SOUTHEAST = Q4
        }
    }
}
