using System;
using System.ComponentModel;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Puts a DynamicCustomTypeDescriptor in front of one object, so TypeDescriptor and the
	/// PropertyGrid see its CustomPropertyDescriptors. The descriptor is built from the type, not
	/// the instance, so the provider table, which holds the instance weakly, does not keep it alive.
	/// </summary>
	public static class ProviderInstaller
	{
		public static DynamicCustomTypeDescriptor Install(object instance)
		{
			TypeDescriptionProvider parentProvider = TypeDescriptor.GetProvider(instance);
			DynamicCustomTypeDescriptor descriptor = new DynamicCustomTypeDescriptor(parentProvider.GetTypeDescriptor(instance.GetType()));
			TypeDescriptor.AddProvider(new DynamicTypeDescriptionProvider(parentProvider, descriptor), instance);
			return descriptor;
		}

		class DynamicTypeDescriptionProvider : TypeDescriptionProvider
		{
			DynamicCustomTypeDescriptor m_Descriptor;

			public DynamicTypeDescriptionProvider(TypeDescriptionProvider parent, DynamicCustomTypeDescriptor descriptor)
				: base(parent)
			{
				m_Descriptor = descriptor;
			}

			public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
			{
				return m_Descriptor;
			}
		}
	}
}
