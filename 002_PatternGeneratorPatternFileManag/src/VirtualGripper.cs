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
        /// The gripper types under the names the pick position search gives them (Globals.GripperType)
        /// </summary>
        public enum GripperType
        {
            GRIPPER_VACUUM_CUPS = (int)Globals.GripperType.GRIPPER_VACUUM_CUPS, GRIPPER_PNP = (int)Globals.GripperType.GRIPPER_PNP,
            GRIPPER_PADDLE_PALLET_FORKS = (int)Globals.GripperType.GRIPPER_PADDLE_PALLET_FORKS, GRIPPER_PALLET_FORKS = (int)Globals.GripperType.GRIPPER_PALLET_FORKS,
            GRIPPER_PALLET_FORKS_V2 = (int)Globals.GripperType.GRIPPER_PALLET_FORKS_V2, GRIPPER_PALLET_FORKS_2 = (int)Globals.GripperType.GRIPPER_PALLET_FORKS_2,
            GRIPPER_ROLLER_CYLINDER = (int)Globals.GripperType.GRIPPER_ROLLER_CYLINDER
        }

        /// <summary>
        /// Initializes a new instance of the VirtualGripper class
        /// </summary>
        public VirtualGripper()
        {
        }
    }
}
