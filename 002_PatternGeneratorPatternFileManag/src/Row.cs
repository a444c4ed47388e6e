/*
 * Holds a row of packages with an index, count and package orientation. The copy constructor
 * deep-copies every package and may replace the orientation with one taken from the last package.
 * Clear resets the row in place.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace PatternGenerator.PatternFileManager
{
	public class Row
	{
		public int RowIndex;
		public int NumberOfPackagesInRow;
        public int OrientationOfPackages;
		
		[XmlArrayItem("Package")]
		public List<PackageInfo> Packages;

		public Row()
		{
			this.RowIndex = 0;
			this.NumberOfPackagesInRow = 0;
            this.OrientationOfPackages = 0;
			this.Packages = null;
		}
		public Row(Row r)
		{
			this.RowIndex = r.RowIndex;
			this.NumberOfPackagesInRow = r.NumberOfPackagesInRow;
            this.OrientationOfPackages = r.OrientationOfPackages;
            // When the orientation is not 0, 90, 180 or 270, the last package's orientation is
            // used instead, cast to int so the fraction is truncated (for example, 45.7 becomes
            // 45). On this path r.Packages must be non-empty, because Last() throws on an empty
            // list.
            if (r.OrientationOfPackages != 0 &&
                r.OrientationOfPackages != 90 &&
                r.OrientationOfPackages != 180 &&
                r.OrientationOfPackages != 270)
            {
                this.OrientationOfPackages = (int)r.Packages.Last().PackageCoordinates.Orientation;
            }

            // Each PackageInfo is copied through its own copy constructor, so r.Packages must be
            // non-null and each package needs non-null coordinates.
            this.Packages = new List<PackageInfo>();
			foreach (var p in r.Packages)
			{
				this.Packages.Add(new PackageInfo(p));
			}	
		}

		public void Clear()
		{
			this.RowIndex = 0;
			this.NumberOfPackagesInRow = 0;
            this.OrientationOfPackages = 0;
            if (this.Packages != null)
				this.Packages.Clear();
		}

        /// <summary>
        /// Writes the orientation whenever it is zero or positive. A negative value is omitted and
        /// loads back as 0.
        /// </summary>
        public bool ShouldSerializeOrientationOfPackages()
        {
            return this.OrientationOfPackages >= 0;
        }
    }
}
