/*
 * Attaches resource lookup data to an enum type: base name, key prefix and assembly full name, all
 * empty strings unless set. Equals ignores case and skips the key prefix, whereas GetHashCode and
 * Match combine all three strings case-sensitively.
 */
using System;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Basestring attribute for enum
	/// </summary>
	[AttributeUsage(AttributeTargets.Enum,AllowMultiple = false, Inherited = true)]
	public class EnumResourceAttribute : System.Attribute, IResourceAttribute
	{
		string m_BaseName = string.Empty;
		string m_KeyPrefix = string.Empty;
		string m_AssemblyFullName = string.Empty;

		public EnumResourceAttribute()
		{
		
		}
		public EnumResourceAttribute(string baseString)
		{
			m_BaseName = baseString;
		}

		public EnumResourceAttribute(string baseString,string keyPrefix)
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
			// XOR of the three string hashes, so none of the three may be null when this runs.
			return BaseName.GetHashCode() ^ KeyPrefix.GetHashCode() ^ AssemblyFullName.GetHashCode();
		}
		public override bool Equals(object obj)
		{
			if ( ! (obj is EnumResourceAttribute) )
			{
				return false;
			}

			EnumResourceAttribute val = obj as EnumResourceAttribute;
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

			if ( obj is EnumResourceAttribute )
				return ((((EnumResourceAttribute)obj).GetHashCode() & GetHashCode())
					== GetHashCode());
			return false;

		}
		#endregion
	}
}
