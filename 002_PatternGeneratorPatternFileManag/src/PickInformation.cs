/*
 * Describes what is picked: pick coordinates, package and row counts, a row orientation and the
 * rows themselves. Clear resets the object in place so the same instance and list can be reused.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PatternGenerator.PatternFileManager
{
	public class PickInformation
	{
        [XmlElement("PickCoordinates")]
        public PackageCoordinates Coordinates;

		public int NumberOfPackages;
		public int NumberOfRows;
        public int OrientationOfRows;

		[XmlArrayItem("Row")]
		public List<Row> Rows;

		public PickInformation()
		{
			this.Coordinates = null;
			this.NumberOfPackages = 0;
			this.Rows = null;
            this.OrientationOfRows = 0;
		}

		/// <summary>
		/// Zeroes Coordinates in place rather than replacing it, so Coordinates must already be
		/// non-null. The Rows list is emptied but kept.
		/// </summary>
		public void Clear()
        {
            this.Coordinates.X = 0;
            this.Coordinates.Y = 0;
            this.Coordinates.Orientation = 0;
            this.NumberOfPackages = 0;            
            this.OrientationOfRows = 0;
            if (this.Rows != null)
                this.Rows.Clear();
        }

        /// <summary>
        /// Omits OrientationOfRows from XML unless it is positive. A zero or negative value is
        /// therefore read back as 0.
        /// </summary>
        public bool ShouldSerializeOrientationOfRows()
        {
            return OrientationOfRows > 0;
        }
	}
}
