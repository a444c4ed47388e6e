namespace PatternGenerator.PatternFileManager
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Layer style information
    /// </summary>
    public class LayerStyle
    {
        /// <summary>
        /// Layer style index
        /// </summary>
        public int LayerStyleIndex;

        /// <summary>
        /// Layer style name
        /// </summary>
        public string LayerStyleName;

        /// <summary>
        /// Layer style's package index
        /// </summary>
        public int PackageIndex;
        
        /// <summary>
        /// Package type.  0 = all type, 1 = box, 2 = pallet, 3 = slipsheet or all, 4 = bag or all
        /// </summary>
        public int PackageType;

        /// <summary>
        /// Number of build cycle count
        /// </summary>
        public int NumberOfCycles;

        /// <summary>
        /// Build cycles of the layers style
        /// </summary>
        [XmlArrayItem("Cycle")]
        public List<LayerBuildCycle> Cycles;

        /// <summary>
        /// Canvas is not initialised and stays null unless it is assigned or read from the file.
        /// </summary>
        [XmlElement("Canvas")]
        public LayerStyleCanvas Canvas;

        /// <summary>
        /// Initializes a new instance of the LayerStyle class
        /// </summary>
        public LayerStyle()
        {
            // PackageType is not set here and keeps 0, which is All.
            this.LayerStyleIndex = 0;
            this.LayerStyleName = null;
            this.PackageIndex = 0;
            this.NumberOfCycles = 0;
            this.Cycles = null;
        }
        #region XML SERIALIZATION METHODS
        /// <summary>
        /// Type 0 (All) is left out of the XML and reads back as 0.
        /// </summary>
        public bool ShouldSerializePackageType()
        {
            return (this.PackageType != 0);
        }
        #endregion
        /// <summary>
        /// Returns null when no name has been set.
        /// </summary>
        public override string ToString()
        {
            return LayerStyleName;
        }
    }
}
