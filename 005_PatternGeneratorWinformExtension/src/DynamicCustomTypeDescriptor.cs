using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Type descriptor of one object whose properties are CustomPropertyDescriptors, so their
	/// labels, categories and visibility can be changed while the object is shown. Installed on the
	/// object by ProviderInstaller.
	/// </summary>
	public class DynamicCustomTypeDescriptor : CustomTypeDescriptor
	{
		List<CustomPropertyDescriptor> m_Properties = new List<CustomPropertyDescriptor>();

		public DynamicCustomTypeDescriptor(ICustomTypeDescriptor parent)
			: base(parent)
		{
			foreach (PropertyDescriptor property in parent.GetProperties())
			{
				m_Properties.Add(new CustomPropertyDescriptor(property, m_Properties));
			}
		}

		/// <summary>
		/// null when the object has no property of that name.
		/// </summary>
		public CustomPropertyDescriptor GetProperty(string propertyName)
		{
			return m_Properties.Find(property => property.Name == propertyName);
		}

		public void SetPropertiesVisibility(bool visible)
		{
			foreach (CustomPropertyDescriptor property in m_Properties)
			{
				property.SetIsBrowsable(visible);
			}
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return new PropertyDescriptorCollection(m_Properties.ToArray());
		}

		/// <summary>
		/// Keeps the properties whose attributes match every filter attribute; a missing attribute
		/// matches only a filter that is the default value.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			if (attributes == null)
			{
				return GetProperties();
			}
			List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
			foreach (CustomPropertyDescriptor property in m_Properties)
			{
				bool match = true;
				foreach (Attribute attribute in attributes)
				{
					Attribute own = property.Attributes[attribute.GetType()];
					if (own == null ? !attribute.IsDefaultAttribute() : !attribute.Match(own))
					{
						match = false;
						break;
					}
				}
				if (match)
				{
					properties.Add(property);
				}
			}
			return new PropertyDescriptorCollection(properties.ToArray());
		}
	}
}
