using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Class-level TypeConverter that hands the grid the properties ordered by PropertyOrder.
	/// Properties without the attribute count as order 0.
	/// </summary>
	public class PropertySorter : ExpandableObjectConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// The order is given as a named sort, which the collection keeps first when the grid sorts
		/// it again.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value, attributes);
			string[] names = properties.Cast<PropertyDescriptor>()
				.Select((property, index) => new { property, index })
				.OrderBy(item => GetOrder(item.property))
				.ThenBy(item => item.index)
				.Select(item => item.property.Name)
				.ToArray();
			return properties.Sort(names);
		}

		static int GetOrder(PropertyDescriptor property)
		{
			PropertyOrderAttribute order = property.Attributes[typeof(PropertyOrderAttribute)] as PropertyOrderAttribute;
			return order == null ? 0 : order.Order;
		}
	}
}
