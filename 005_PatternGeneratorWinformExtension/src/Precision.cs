/*
 * Holds the current display unit as static state, together with the format, factor and unit name
 * that go with it. SetCurrentUnit switches all of them at once, and FormatValue turns internal
 * millimeter values into display text.
 */
using System;

namespace PatternGenerator.WinformExtensions
{
    public class Precision
    {
        private static string FFormat0 = "F0";
        private static string FFormat3 = "F3";

        /// <summary>
        /// Metric and Imperial share the values of Millimeter and Inches, so they are the same enum
        /// values and compare equal to them.
        /// </summary>
        public  enum DisplayUnits
        {
            Millimeter = 0,
            Inches = 1,
            Metric = Millimeter,
            Imperial = Inches
        };

        public const int NbDigitMetric = 1;
        public const int NbDigitUS = 4;
        private static DisplayUnits currentUnit = DisplayUnits.Millimeter;
        private static double displayFactor = 1.0;				// affichage
        private static double precisionFactor = 1;            // intern
        private static int precisionDigits = 15;
        private static string strCurrentFormat = FFormat0;
        private static string strCurrentUnitName = string.Empty;
        private static double intersectPrecision = 1;
        private static int NbUnitDigit = 1;
        private static double positionPrecision = 0.1;


        /// <summary>
        /// SetCurrentUnit copies one of these names at the moment it is called, so they must be
        /// assigned first; changing them later has no effect until the next SetCurrentUnit.
        /// </summary>
        public static string StrUnitMillimeters{ get; set;}
        public static string StrUnitInches { get; set; }

        public static DisplayUnits GetCurrentUnit()
        {
            return currentUnit;
        }

        public static void SetCurrentUnit(DisplayUnits unitName)
        {
            currentUnit = unitName;
            // Any value other than Inches, including an undefined cast, falls back to the metric
            // settings.
            if (currentUnit == DisplayUnits.Inches)
            {
                displayFactor			= 1 / 25.4;
                precisionFactor			= 1.5875;
                strCurrentFormat		= FFormat3;
                strCurrentUnitName		= StrUnitInches;
                NbUnitDigit				= NbDigitUS;
                positionPrecision       = 0.00001;
            }
            else
            {
                displayFactor			= 1.0;
                precisionFactor				= 1;
                strCurrentFormat		   = FFormat0;
                strCurrentUnitName		   = StrUnitMillimeters;
                NbUnitDigit				   = NbDigitMetric;
                positionPrecision          = 0.1;

            }
        }

        public static string GetCurrentDisplayFormat()
        {
            return strCurrentFormat;
        }

        public static double GetCurrentDisplayFactor()
        {
            return displayFactor;
        }

        public static double GetCurrentPrecisionFactor()
        {
            return precisionFactor;
        }

        public static int GetPrecisionDigits()
        {
            return 10;
        }

        public static string GetCurrentUnitName()
        {
            return strCurrentUnitName;
        }

        public static double GetCurrentIntersectPrecision()
        {
            return intersectPrecision;
        }

        public static double GetCurrentPositionPrecision()
        {
            return positionPrecision;
        }

        public static int GetUnitsRoundDigits()
        {
            return NbUnitDigit;
        }

        /// <summary>
        /// Scales by the display factor and applies the unit's format: in inches 25.4 gives "1.000"
        /// plus the unit name, in millimeters 12.6 gives "13". Until SetCurrentUnit has run, the
        /// unit name is empty and nothing is appended.
        /// </summary>
        public static string FormatValue(double d, bool bIncludeUnitName = true)
        {
            string s = (d * displayFactor).ToString(strCurrentFormat);
            if (bIncludeUnitName)
            {
                s += strCurrentUnitName;
            }
            return s;
        }

        /// <summary>
        /// Math.Round with no mode rounds midpoints to even, so Round(2.5, 0) is 2 and Round(3.5,
        /// 0) is 4.
        /// </summary>
        public static double Round(double value, int decimals)
        {
            return Math.Round(value, decimals);
        }
    }
}
