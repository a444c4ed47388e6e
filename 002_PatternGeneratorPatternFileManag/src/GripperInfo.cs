namespace PatternGenerator.PatternFileManager
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Gripper information
    /// </summary>
    public class GripperInfo
    {
        /// <summary>
        /// Gripper
        /// </summary>
        public Gripper Gripper;

        /// <summary>
        /// Number of virtual grippers
        /// </summary>
        public int NumberOfVirtualGrippers;

        /// <summary>
        /// Virtual grippers
        /// </summary>
        [XmlArrayItem("VirtualGripper")]
        public List<VirtualGripper> VirtualGrippers;

        /// <summary>
        /// Initializes a new instance of the GripperInfo class
        /// </summary>
        public GripperInfo()
        {
        }
    }
}
