/*
 * Holds a canvas size (canvasLx, canvasLy), two further coordinates and a package list for
 * XmlSerializer. NumberOfPackages is a separate field and is not derived from the list's count.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PatternGenerator.PatternFileManager
{
	#region Class LayerStyleCanvas

	public class LayerStyleCanvas
	{
		public int NumberOfPackages;
		public double canvasLx;
		public double canvasLy;
		public double canvascx;
		public double canvascy;

		/// <summary>
		/// Each list entry is written as a CanvasPackage element inside the ListOfPackages wrapper.
		/// </summary>
		[XmlArrayItem("CanvasPackage")]
		public List<LayerStyleCanvasPackage> ListOfPackages;

		public LayerStyleCanvas()
        {
			this.NumberOfPackages = 0;
			this.ListOfPackages = null;
        }
	}

	#endregion Class LayerStyleCanvas
}
