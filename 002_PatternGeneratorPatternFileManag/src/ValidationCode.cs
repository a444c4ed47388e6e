namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// Codes of a failed placement validation (ValidationResult.Code)
    /// </summary>
    public static class ValidationCode
    {
        /// <summary>
        /// The gripper or its boxes collide at the approach pose, on their way down to the pallet
        /// </summary>
        public const int ColideOnPallet = 1;
    }
}
