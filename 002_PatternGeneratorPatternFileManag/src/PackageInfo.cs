/*
 * Ties a package to its row index, gripper index, gripper zone and coordinates. The copy
 * constructor gives the copy its own coordinates object so edits do not leak back.
 */
using System.Xml.Serialization;

namespace PatternGenerator.PatternFileManager
{
	public class PackageInfo
	{
		public int RowPackageIndex;
		public int GripperPackageIndex;

		[XmlElement("PackageCoordinates")]
		public PackageCoordinates PackageCoordinates;
        public int GripperZoneIndex;
        public int GripperZoneAction;

        public PackageInfo()
		{
			this.RowPackageIndex = 0;
			this.GripperPackageIndex = 0;
			this.PackageCoordinates = null;
            this.GripperZoneIndex = 0;
            this.GripperZoneAction = 0;
        }

        /// <summary>
        /// Requires pi.PackageCoordinates to be non-null, because the PackageCoordinates copy
        /// constructor reads p.X and would throw on null.
        /// </summary>
        public PackageInfo(PackageInfo pi)
        {
            this.RowPackageIndex = pi.RowPackageIndex;
            this.GripperPackageIndex = pi.GripperPackageIndex;
            this.PackageCoordinates = new PackageCoordinates(pi.PackageCoordinates);
            this.GripperZoneIndex = pi.GripperZoneIndex;
            this.GripperZoneAction = pi.GripperZoneAction;
        }

        /// <summary>
        /// XmlSerializer calls this by naming convention and omits GripperZoneAction when it is 0.
        /// On load the missing element leaves the constructor's 0, so the value still round-trips.
        /// </summary>
        public bool ShouldSerializeGripperZoneAction()
        {
            return (GripperZoneAction != 0);
        }
    }
}
