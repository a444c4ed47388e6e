namespace PatternGenerator.PatternFileManager
{
    using System.Xml.Serialization;

    /// <summary>
    /// Layer
    /// </summary>
    public class Layer
    {
        /// <summary>
        /// Layer index
        /// </summary>
        public int LayerIndex;

        /// <summary>
        /// Layer style index
        /// </summary>
        public int LayerStyleIndex;

        /// <summary>
        /// Initializes a new instance of the Layer class
        /// </summary>
        public Layer()
        {
            // Both indexes start at 0. Other index fields in the pattern file are documented as
            // starting at 1.
            this.LayerIndex = 0;
            this.LayerStyleIndex = 0;
        }
    }
}
