namespace PatternGenerator.PatternFileManager
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Virtual gripper zone
    /// </summary>
    public class GripperZone
    {
        /// <summary>
        /// Zone index in the virtual gripper, index begin at 1
        /// </summary>
        public int ZoneIndex;

        /// <summary>
        /// Zone gripper area count
        /// </summary>
        public int NumberOfGripAreas;

        /// <summary>
        /// Gripper area list
        /// </summary>
        [XmlArrayItem("GripAreaID")]
        public List<int> GripAreas;

        /// <summary>
        /// Number of part present sensor
        /// </summary>
        public int NumberOfPartPresentSensors;

        /// <summary>
        /// List of part present sensor in the zone
        /// </summary>
        [XmlArrayItem("SensorID")]
        public List<int> PartPresentSensors;

        /// <summary>
        /// Initializes a new instance of the GripperZone class
        /// </summary>
        public GripperZone()
        {
        }
    }
}
