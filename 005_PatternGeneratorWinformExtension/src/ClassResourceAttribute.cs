/*
 * Attaches resource lookup data to a class or property: a base name, a key prefix and an assembly
 * full name, each starting as an empty string. Equals compares only base name and assembly name,
 * ignoring case, while GetHashCode and Match use all three strings and are case-sensitive.
 */
using System;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Summary description for ClassResourceAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property,AllowMultiple = false, Inherited = true)]
	public class ClassResourceAttribute : System.Attribute, IResourceAttribute
	{
		string m_BaseName = string.Empty;
		string m_KeyPrefix = string.Empty;
		string m_AssemblyFullName = string.Empty;

		public ClassResourceAttribute()
		{
		}
		public ClassResourceAttribute(string baseString)
		{
			m_BaseName = baseString;
		}

		public ClassResourceAttribute(string baseString,string keyPrefix)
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
			// XOR of the three string hashes; each of the three strings has to be non-null when
			// this runs.
			return BaseName.GetHashCode() ^ KeyPrefix.GetHashCode() ^ AssemblyFullName.GetHashCode();
		}
		public override bool Equals(object obj)
		{
			if ( ! (obj is ClassResourceAttribute) )
			{
				return false;
			}
            
			ClassResourceAttribute val = obj as ClassResourceAttribute;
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

			if ( obj is ClassResourceAttribute )
				return ((((ClassResourceAttribute)obj).GetHashCode() & GetHashCode())
					== GetHashCode());
			return false;

		}
		#endregion
	}
}
