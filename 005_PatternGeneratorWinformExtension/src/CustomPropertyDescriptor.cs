using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// A property descriptor whose display name, category and browsability can be changed at run
	/// time. It wraps the reflected descriptor of the same property, which still reads and writes
	/// the value.
	/// </summary>
	public class CustomPropertyDescriptor : PropertyDescriptor
	{
		PropertyDescriptor m_BaseDescriptor;
		IList<CustomPropertyDescriptor> m_Siblings;
		string m_DisplayName;
		string m_Category;
		int m_CategoryId = 0;
		Image m_ValueImage = null;

		/// <summary>
		/// siblings are the descriptors shown together with this one; their CategoryIds order the
		/// categories. It may be null.
		/// </summary>
		public CustomPropertyDescriptor(PropertyDescriptor baseDescriptor, IList<CustomPropertyDescriptor> siblings)
			: base(baseDescriptor)
		{
			m_BaseDescriptor = baseDescriptor;
			m_Siblings = siblings;
			m_DisplayName = baseDescriptor.DisplayName;
			m_Category = baseDescriptor.Category;
		}

		public void SetDisplayName(string displayName)
		{
			m_DisplayName = displayName;
		}

		public void SetCategory(string category)
		{
			m_Category = category;
		}

		/// <summary>
		/// Browsability is kept as a BrowsableAttribute, so attribute filters see it too.
		/// </summary>
		public void SetIsBrowsable(bool browsable)
		{
			List<Attribute> attributes = new List<Attribute>();
			foreach (Attribute attribute in AttributeArray)
			{
				if (!(attribute is BrowsableAttribute))
				{
					attributes.Add(attribute);
				}
			}
			attributes.Add(browsable ? BrowsableAttribute.Yes : BrowsableAttribute.No);
			AttributeArray = attributes.ToArray();
		}

		/// <summary>
		/// Categories with an id above 0 are shown by id, not by name. A grid sorts category names
		/// alphabetically, so the name gets one leading tab per id step below the highest id of
		/// its siblings; the tabs are not drawn.
		/// </summary>
		public int CategoryId
		{
			get { return m_CategoryId; }
			set { m_CategoryId = value; }
		}

		/// <summary>
		/// Painted in the value box by PropertyValuePaintEditor when not null.
		/// </summary>
		public Image ValueImage
		{
			get { return m_ValueImage; }
			set { m_ValueImage = value; }
		}

		public override string DisplayName
		{
			get { return m_DisplayName; }
		}

		public override string Category
		{
			get
			{
				if (m_CategoryId <= 0 || m_Siblings == null)
				{
					return m_Category;
				}
				int maxCategoryId = m_CategoryId;
				foreach (CustomPropertyDescriptor sibling in m_Siblings)
				{
					maxCategoryId = Math.Max(maxCategoryId, sibling.CategoryId);
				}
				return new string('\t', maxCategoryId - m_CategoryId) + m_Category;
			}
		}

		public override Type ComponentType
		{
			get { return m_BaseDescriptor.ComponentType; }
		}

		public override bool IsReadOnly
		{
			get { return m_BaseDescriptor.IsReadOnly; }
		}

		public override Type PropertyType
		{
			get { return m_BaseDescriptor.PropertyType; }
		}

		public override bool CanResetValue(object component)
		{
			return m_BaseDescriptor.CanResetValue(component);
		}

		public override object GetValue(object component)
		{
			return m_BaseDescriptor.GetValue(component);
		}

		public override void ResetValue(object component)
		{
			m_BaseDescriptor.ResetValue(component);
		}

		public override void SetValue(object component, object value)
		{
			m_BaseDescriptor.SetValue(component, value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return m_BaseDescriptor.ShouldSerializeValue(component);
		}
	}
}
