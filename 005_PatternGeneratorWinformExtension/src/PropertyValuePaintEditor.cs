/*
 * Type editor that lets a property grid paint an image beside a value, taking the image from a
 * CustomPropertyDescriptor's ValueImage and offering no editing UI.
 */
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;


namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Summary description for PropertyValuePaintEditor.
	/// </summary>
	public class PropertyValuePaintEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			if(context!= null)
			{
				// check image available
				if(context.PropertyDescriptor != null)
				{
					// A CustomPropertyDescriptor answers by itself, returning false when it has no
					// image; any other descriptor or a null context falls back to the base.
					if(context.PropertyDescriptor is CustomPropertyDescriptor)
					{
						CustomPropertyDescriptor _pd = context.PropertyDescriptor as CustomPropertyDescriptor;
						return (_pd.ValueImage != null);
					}
				}
				
			}
			return base.GetPaintValueSupported (context);
		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.None;
		}
		public override void PaintValue(PaintValueEventArgs pe)
		{
			if(pe.Context!= null)
			{
				if(pe.Context.PropertyDescriptor != null)
				{
					if(pe.Context.PropertyDescriptor is CustomPropertyDescriptor)
					{
						CustomPropertyDescriptor _pd = pe.Context.PropertyDescriptor as CustomPropertyDescriptor;
						if(_pd.ValueImage  != null)
						{
							// The image is scaled into the bounds the grid supplies.
							pe.Graphics.DrawImage(_pd.ValueImage, pe.Bounds);
							return;
						}
					}
				}
				
			}
			base.PaintValue (pe);
		}
	}
}
