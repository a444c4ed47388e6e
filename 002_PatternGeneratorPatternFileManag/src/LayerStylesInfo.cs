namespace PatternGenerator.PatternFileManager
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Layers information
    /// </summary>
    public class LayerStylesInfo
    {
        /// <summary>
        /// Number of layer styles
        /// </summary>
        public int NumberOfLayerStyles;

        /// <summary>
        /// Layer styles in the pattern
        /// </summary>
        [XmlArrayItem("LayerStyle")]
        public List<LayerStyle> LayerStyles;

        /// <summary>
        /// Initializes a new instance of the LayerStylesInfo class
        /// </summary>
        public LayerStylesInfo()
        {
            // LayerStyles starts null; the pattern allows at most
            // Globals.MaxNumberOfLayerStylePerPattern entries.
            this.NumberOfLayerStyles = 0;
            this.LayerStyles = null;
        }
    }
}
