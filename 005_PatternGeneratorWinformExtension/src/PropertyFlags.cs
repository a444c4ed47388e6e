using System;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// What a property grid row may do, one bit each; combined in PropertyStateFlagsAttribute.
	/// </summary>
	[Flags]
	public enum PropertyFlags
	{
		None = 0,
		LocalizeDisplayName = 1,
		LocalizeCategoryName = 2,
		LocalizeDescription = 4,
		LocalizeEnumerations = 8,
		ExpandIEnumerable = 16,
		SupportStandardValues = 32
	}
}
