using System;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// The place of a property in the grid when its class uses PropertySorter. Lower comes first;
	/// equal orders keep the order of declaration.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property,AllowMultiple = false, Inherited = true)]
	public class PropertyOrderAttribute : System.Attribute
	{
		int m_Order = 0;

		public PropertyOrderAttribute(int order)
		{
			m_Order = order;
		}

		public int Order
		{
			get{ return this.m_Order;}
		}
	}
}
