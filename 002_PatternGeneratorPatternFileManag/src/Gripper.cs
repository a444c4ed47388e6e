namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// Gripper
    /// </summary>
    public class Gripper
    {
        /// <summary>
        /// Gripper id in database
        /// </summary>
        public int GripperID;

        /// <summary>
        /// Gripper name
        /// </summary>
        public string GripperName;

        /// <summary>
        /// Gripper type
        /// </summary>
        public int GripperType;

        /// <summary>
        /// Number of gripper area
        /// </summary>
        public int NumGripArea;

        /// <summary>
        /// Info about sensor
        /// </summary>
        public int NumSensorArea;

        /// <summary>
        /// The constraint fields default to 0 and are set only through SetGripper.
        /// </summary>
        public double NegativeConstraintX;
        public double PositiveConstraintX;

        public double NegativeConstraintY;
        public double PositiveConstraintY;
        /// <summary>
        /// Initializes a new instance of the Gripper class
        /// </summary>
        public Gripper()
        {
            // The defaults are ID 1 and type 1, which is SuctionCup in Globals.GripperType.
            // NumGripArea and NumSensorArea stay 0.
            this.GripperID = 1;
            this.GripperName = string.Empty;
            this.GripperType = 1;
        }

        /// <summary>
        /// Initializes a new instance of the Gripper class
        /// </summary>
        public void SetGripper(int GripperID, string GripperName, int GripperType,int numGripArea, int numSensorArea, double NegativeConstraintX, double PositiveConstraintX, double NegativeConstraintY, double PositiveConstraintY)
        {
            this.GripperID = GripperID;
            this.GripperName = GripperName;
            this.GripperType = GripperType;
            this.NumGripArea = numGripArea;
            this.NumSensorArea = numSensorArea;
            this.NegativeConstraintX = NegativeConstraintX;
            this.PositiveConstraintX = PositiveConstraintX;
            this.NegativeConstraintY = NegativeConstraintY;
            this.PositiveConstraintY = PositiveConstraintY;
        }
    }
}
