namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// The editor that must fix a pick-and-place validation error, given as the error code of the
    /// ValidationResult (values of Globals.EditorControlType).
    /// </summary>
    public static class EnumExportModuleId
    {
        public const int InfeedStation = (int)Globals.EditorControlType.InfeedStations;
        public const int BuildStation = (int)Globals.EditorControlType.BuildStations;
        public const int Gripper = (int)Globals.EditorControlType.Grippers;
        public const int PickSequencing = (int)Globals.EditorControlType.GripperZoning;
        public const int PlaceSequencing = (int)Globals.EditorControlType.PlaceSequencing;
    }
}
