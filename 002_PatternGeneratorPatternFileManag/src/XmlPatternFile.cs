namespace PatternGenerator.PatternFileManager
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Rootof pattern xml file
    /// </summary>
    [XmlRoot("PatternFile")]
    public class XmlPatternFile
    {
        /// <summary>
        /// Pattern information
        /// </summary>
        [XmlElement("PatternInformation")]
        public PatternInfo PatternInfo;

        /// <summary>
        /// Packages information
        /// </summary>
        [XmlElement("PackagesInformation")]
        public PackagesInfo PackagesInfo;

        /// <summary>
        /// Stations information
        /// </summary>
        [XmlElement("StationsInformation")]
        public StationsInfo StationsInfo;

        /// <summary>
        /// Gripper information
        /// </summary>
        [XmlElement("GripperInformation")]
        public GripperInfo GripperInfo;

        /// <summary>
        /// Build information
        /// </summary>
        [XmlElement("BuildInformation")]
        public BuildInfo BuildInfo;

        /// <summary>
        /// Layer styles information
        /// </summary>
        [XmlElement("LayerStylesInformation")]
        public LayerStylesInfo LayerStylesInfo;
    }
}
