namespace PatternGenerator.PatternFileManager
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Virtual gripper
    /// </summary>
    public class VirtualGripper
    {
        /// <summary>
        /// Virtual gripper index in the pattern, index begin at 1
        /// </summary>
        public int VirtualGripperIndex;

        /// <summary>
        /// Virtual gripper name
        /// </summary>
        public string VirtualGripperName;

        /// <summary>
        /// Number of zone on the virtual gripper
        /// </summary>
        public int NumberOfZones;

        /// <summary>
        /// Virtual gripper zones
        /// </summary>
        [XmlArrayItem("Zone")]
        public List<GripperZone> Zones;

        /// <summary>
        /// Initializes a new instance of the VirtualGripper class
        /// </summary>
        public VirtualGripper()
        {
        }
    }
}
