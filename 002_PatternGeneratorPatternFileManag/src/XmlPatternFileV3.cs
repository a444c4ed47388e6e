/*
 * Defines the classes XmlSerializer maps to a version-3 pattern file: a PatternFile root holding
 * pattern, package, station, gripper, build and layer-style sections. Layer styles nest down to
 * build cycles, and each cycle pairs a pick with a placement. Count fields such as
 * NumberOfLayerStyles are written beside their lists, and nothing here keeps the two equal.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PatternGenerator.PatternFileManager
{
    [XmlRoot("PatternFile")]
    public class XmlPatternFileV3
    {
        [XmlElement("PatternInformation")]
        public PatternInfo PatternInfo;
        [XmlElement("PackagesInformation")]
        public PackagesInfo PackagesInfo;
        [XmlElement("StationsInformation")]
        public StationsInfo StationsInfo;
        [XmlElement("GripperInformation")]
        public GripperInfo GripperInfo;
        [XmlElement("BuildInformation")]
        public BuildInfo BuildInfo;
        [XmlElement("LayerStylesInformation")]
        public LayerStylesInfoV3 LayerStylesInfo;
    }

    public class LayerStylesInfoV3
    {
        public int NumberOfLayerStyles;
        /// <summary>
        /// Written as a LayerStyles wrapper element with one LayerStyle child per entry; while the
        /// list is null, no element is written.
        /// </summary>
        [XmlArrayItem("LayerStyle")]
        public List<LayerStyleV3> LayerStyles;
        public LayerStylesInfoV3()
        {
            NumberOfLayerStyles = 0;
            LayerStyles = null;
        }
    }

    public class LayerStyleV3
    {
        public int LayerStyleIndex;
        public string LayerStyleName;
        public int PackageIndex;
        public int PackageType;
        public int NumberOfCycles;
        [XmlArrayItem("Cycle")]
        public List<LayerBuildCycleV3> Cycles;
        [XmlElement("Canvas")]
        public LayerStyleCanvas Canvas;

        public LayerStyleV3()
        {
            LayerStyleIndex = 0;
            LayerStyleName = null;
            this.PackageIndex = 0;
            this.NumberOfCycles = 0;
            Cycles = null;
        }

        /// <summary>
        /// XmlSerializer calls this by naming convention, so a PackageType of zero is left out of
        /// the XML and reads back as the default zero.
        /// </summary>
        public bool ShouldSerializePackageType()
        {
            return this.PackageType != 0;
        }

        /// <summary>
        /// Returns the name unchanged, so a style with no name yields null.
        /// </summary>
        public override string ToString()
        {
            return this.LayerStyleName;
        }
    }

    public class LayerBuildCycleV3
    {
        public int CycleIndex;
        public int VirtualGripperIndex;
        [XmlElement("PickInformation")]
        public PickInformationV3 PickInformation;
        [XmlElement("PlacementInformation")]
        public PlacementInformation PlacementInformation;

        public LayerBuildCycleV3()
        {
            CycleIndex = 0;
            this.VirtualGripperIndex = 0;
            this.PickInformation = null;
            this.PlacementInformation = null;
        }
    }

    public class PickInformationV3
    {
        [XmlElement("PickCoordinates")]
        public PackageCoordinates Coordinates;
        public int NumberOfPackages;
        [XmlArrayItem("Package")]
        public List<PackageInfo> Packages;
        public PickInformationV3()
        {
            Coordinates = null;
            NumberOfPackages = 0;
            Packages = null;
        }
        /// <summary>
        /// Coordinates and Packages must already be set; on a freshly constructed object both are
        /// null and this throws. Orientation resets to 180, not zero, and the existing list is
        /// emptied in place.
        /// </summary>
        public void Clear()
        {
            this.Coordinates.X = 0.0f;
            this.Coordinates.Y = 0.0f;
            this.Coordinates.Orientation = 180.0f;
            this.NumberOfPackages = 0;
            this.Packages.Clear();
        }
    }
}
