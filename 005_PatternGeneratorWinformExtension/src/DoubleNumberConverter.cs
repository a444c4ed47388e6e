using System;
using System.ComponentModel;
using System.Globalization;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Shows a double rounded to the digits of the current display unit (Precision), so a value
	/// reads as a plain number, e.g. 12.3 rather than 12.300000000000001.
	/// </summary>
	public class DoubleNumberConverter : DoubleConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is double)
			{
				return Precision.Round((double)value, Precision.GetUnitsRoundDigits()).ToString(culture);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
