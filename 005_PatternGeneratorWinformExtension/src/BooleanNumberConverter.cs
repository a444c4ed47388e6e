using System;
using System.ComponentModel;
using System.Globalization;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Shows a bool as the number 1 or 0 and reads any whole number back (0 is false); True and
	/// False are read too. The value itself stays a bool.
	/// </summary>
	public class BooleanNumberConverter : BooleanConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is bool)
			{
				return (bool)value ? "1" : "0";
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			int number;
			if (value is string && int.TryParse(((string)value).Trim(), NumberStyles.Integer, culture, out number))
			{
				return number != 0;
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
