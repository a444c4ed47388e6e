/*
 * Holds one placement: index, placement coordinates, approach vector, a byte-sized high-drop value
 * and the package list. Every reference starts null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PatternGenerator.PatternFileManager
{
	public class Placement
	{
        public int PlacementIndex;
        
		/// <summary>
		/// Written under the element name PlacementCoordinates instead of the field name.
		/// </summary>
		[XmlElement("PlacementCoordinates")]
		public PackageCoordinates Coordinates;
		public ApproachVector ApproachVector;
        public byte HighDrop;		
        public int NumberOfPackages;

		[XmlArrayItem("Package")]
		public List<PackageInfo> Packages;		

		public Placement()
		{
            this.PlacementIndex = 0;
			this.Coordinates = null;
			this.ApproachVector = null;
			this.NumberOfPackages = 0;
			this.Packages = null;
            this.HighDrop = 0;
		}
	}
}
