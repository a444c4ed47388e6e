namespace PatternGenerator.PatternFileManager
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Build information
    /// </summary>
    public class BuildInfo
    {
        /// <summary>
        /// Number of layers in the build
        /// </summary>
        public int NumberOfLayers;

        /// <summary>
        /// Layers in the build
        /// </summary>
        [XmlArrayItem("Layer")]
        public List<Layer> Layers;

        /// <summary>
        /// Initializes a new instance of the BuildInfo class
        /// </summary>
        public BuildInfo()
        {
            // Layers starts null, not empty, so it must be assigned before items are added.
            this.NumberOfLayers = 0;
            this.Layers = null;
        }
    }
}
