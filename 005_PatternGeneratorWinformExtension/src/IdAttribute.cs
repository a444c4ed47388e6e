/*
 * Property attribute carrying two integers, a property id and a category id, both 0 unless set
 * through the constructor or the properties.
 */
using System;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Summary description for IdAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property,AllowMultiple = false, Inherited = true)]
	public class IdAttribute : System.Attribute 
	{
		int m_PropertyId = 0;
		int m_CategoryId = 0;

		public IdAttribute()
		{
		
		}
		public IdAttribute(int propertyId, int categoryId)
		{
			PropertyId = propertyId;
			CategoryId = categoryId;
		}

		public int PropertyId
		{
			get{ return this.m_PropertyId;}
			set{ this.m_PropertyId = value;}
		}

		public int CategoryId
		{
			get{ return this.m_CategoryId;}
			set{ this.m_CategoryId = value;}
		}
	}
}
