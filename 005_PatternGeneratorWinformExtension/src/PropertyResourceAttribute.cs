/*
 * Attaches resource lookup data to a property: base name, key prefix and assembly full name, each
 * an empty string until set. Equals matches on base name and assembly name without regard to case,
 * while GetHashCode and Match also fold in the key prefix and are case-sensitive.
 */
using System;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Summary description for PropertyResourceAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property,AllowMultiple = false, Inherited = true)]
	public class PropertyResourceAttribute : System.Attribute, IResourceAttribute
	{
		string m_BaseName = string.Empty;
		string m_KeyPrefix = string.Empty;
		string m_AssemblyFullName = string.Empty;

		public PropertyResourceAttribute()
		{
		
		}
		public PropertyResourceAttribute(string baseString)
		{
			m_BaseName = baseString;
		}

		public PropertyResourceAttribute(string baseString,string keyPrefix)
		{
			m_BaseName = baseString;
			m_KeyPrefix = keyPrefix;
		}

		public string BaseName
		{
			get{ return this.m_BaseName;}
			set{ this.m_BaseName = value;}
		}

		public string KeyPrefix
		{
			get{ return this.m_KeyPrefix;}
			set{ this.m_KeyPrefix = value;}
		}
		public string AssemblyFullName
		{
			get{ return this.m_AssemblyFullName;}
			set{ this.m_AssemblyFullName = value;}
		}

		#region Attribute Overrides

		public override int GetHashCode()
		{
			// XOR of the three string hashes; each string has to be non-null here.
			return BaseName.GetHashCode() ^ KeyPrefix.GetHashCode() ^ AssemblyFullName.GetHashCode();
		}
		public override bool Equals(object obj)
		{
			if ( ! (obj is PropertyResourceAttribute) )
			{
				return false;
			}

			PropertyResourceAttribute val = obj as PropertyResourceAttribute;
            if ( string.Compare(BaseName, val.BaseName,true) == 0 &&
				string.Compare(AssemblyFullName,val.AssemblyFullName,true)==0)
			{
                return true;
			}
			return false;
		}

		public override bool Match(object obj)
		{
			if ( obj == this )
				return true;
			if ( obj == null ) 
				return false;

			if ( obj is PropertyResourceAttribute )
				return ((((PropertyResourceAttribute)obj).GetHashCode() & GetHashCode())
					== GetHashCode());
			return false;

		}
		#endregion
	}
}
