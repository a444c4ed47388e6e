/*
 * Places one package on a canvas with a position, orientation and gaps, which XmlSerializer
 * writes. It also holds three overlap values that stay in memory only. The copy constructor lets
 * callers duplicate a package without sharing the instance.
 */
using System.Xml.Serialization;

namespace PatternGenerator.PatternFileManager
{
	public class LayerStyleCanvasPackage
	{
        public double X;
		public double Y;
		public double Orientation;
		public double GapX;
		public double GapY;
        /// <summary>
        /// The three overlap fields are marked XmlIgnore, so they are never written. After a save
        /// and load they come back as the constructor's 0.
        /// </summary>
        [XmlIgnore]
        public double TopOverlap;
        [XmlIgnore]
        public double SidesOverlap;
        [XmlIgnore]
        public double BottomOverlap;

        public LayerStyleCanvasPackage()
		{
			this.X = 0;
			this.Y = 0;
			this.Orientation = 0;
			this.GapX = 0;
			this.GapY = 0;
            this.TopOverlap = 0;
            this.SidesOverlap = 0;
            this.BottomOverlap = 0;
        }

		/// <summary>
		/// Bottom overlap comes before sides overlap in the parameter list, which differs from the
		/// field order. Callers must pass them in this order.
		/// </summary>
		public LayerStyleCanvasPackage(double x, double y, double orientation, double GapX, double GapY, double TopOverlap, double BottomOverlap, double SidesOverlap)
		{
			this.X = x;
			this.Y = y;
			this.Orientation = orientation;
			this.GapX = GapX;
			this.GapY = GapY;
            this.TopOverlap = TopOverlap;
            this.BottomOverlap = BottomOverlap;
            this.SidesOverlap = SidesOverlap;
        }
        /// <summary>
        /// Copies all eight fields, including the overlaps that the serializer skips.
        /// </summary>
        public LayerStyleCanvasPackage(LayerStyleCanvasPackage p)
		{
			this.X = p.X;
			this.Y = p.Y;
			this.Orientation = p.Orientation;
			this.GapX = p.GapX;
			this.GapY = p.GapY;
            this.TopOverlap = p.TopOverlap;
            this.BottomOverlap = p.BottomOverlap;
            this.SidesOverlap = p.SidesOverlap;
        }
	}
}
