using System;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// The members shared by the resource attributes of classes, enums and properties: where the
	/// localized strings of the decorated item are found.
	/// </summary>
	public interface IResourceAttribute
	{
		string BaseName { get; set; }
		string KeyPrefix { get; set; }
		string AssemblyFullName { get; set; }
	}
}
