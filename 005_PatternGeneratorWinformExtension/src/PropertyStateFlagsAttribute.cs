/*
 * Property attribute holding a PropertyFlags set; by default it turns on localization of display
 * name, category, description and enumerations plus IEnumerable expansion and standard values, and
 * unlike the resource attributes it is not inherited.
 */
using System;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Summary description for PropertyStateFlag.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property,AllowMultiple = false, Inherited = false)]
	public class PropertyStateFlagsAttribute : System.Attribute
	{
		private PropertyFlags	m_Flags = PropertyFlags.LocalizeDisplayName | 
											PropertyFlags.LocalizeCategoryName | 
											PropertyFlags.LocalizeDescription | 
											PropertyFlags.LocalizeEnumerations |
											PropertyFlags.ExpandIEnumerable |
											PropertyFlags.SupportStandardValues;

		public			PropertyStateFlagsAttribute()
		{
		}

		/// <summary>
		/// The given flags replace the defaults entirely rather than adding to them.
		/// </summary>
		public			PropertyStateFlagsAttribute(PropertyFlags flags)
		{
			this.m_Flags = flags;
		}
		

		public PropertyFlags Flags
		{
			get{ return (this.m_Flags);}
			set{ this.m_Flags = value; }
		}
	}
}
