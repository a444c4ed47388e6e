namespace PatternGenerator.PatternFileManager
{
	using System;

	/// <summary>
	/// Pattern information
	/// </summary>
	public class PatternInfo
	{
		/// <summary>
		/// Unique id for the pattern
		/// </summary>
		public int PatternFileID;

		/// <summary>
		/// Product code for the pattern
		/// </summary>
		public string ProductID;

		/// <summary>
		/// Product name for the pattern
		/// </summary>
        public string ProductName;

        /// <summary>
        /// True if product label should be considered
        /// </summary>
        public byte ConsiderProductLabels;

		/// <summary>
		/// pattern code for the pattern
		/// </summary>
		public string PatternID;

		/// <summary>
		/// Pattern name for the pattern
		/// </summary>
		public string PatternName;

		/// <summary>
		/// Unique id for the cell associated with this pattern
		/// </summary>
		public int CellID;

		/// <summary>
		/// Cell name for the cell associated with this pattern
		/// </summary>
		public string CellName;

		/// <summary>
		/// Unique id for the build station associated with this pattern
		/// </summary>
		public int BuildStationID;

		/// <summary>
		/// Name of build station
		/// </summary>
		public string BuildStationName;

		/// <summary>
		/// The amount of overhang in the X and Y direction allowed past the pallets width and length
		/// </summary>
		public double PalletOverhang;

		/// <summary>
		/// Max build flag
		/// </summary>
		public byte DefineMaxBuild;

		/// <summary>
		/// Max build height
		/// </summary>
		public double MaxBuildHeight;

		/// <summary>
		/// Max build weight
		/// </summary>
		public double MaxBuildWeight;

		/// <summary>
		/// Full path of output file
		/// </summary>
		public string OutputFileName;
		
        /// <summary>
        /// Pattern creation datetime
        /// </summary>
        public string Creation;

        /// <summary>
        /// Pattern creation computer name and user 
        /// </summary>
        public string PC_SoftwareVersion;

        /// <summary>
        /// Pattern version
        /// </summary>
        public string Version;

        /// <summary>
        /// Pattern database GUID
        /// </summary>
        public Guid DatabaseGUID;

        /// <summary>
        /// The units are not stated here; the value is copied as is by the copy constructor.
        /// </summary>
        public double InfeedStopperOffset;

        public double ApproachVectorMagnitude;

		/// <summary>
		/// UserDefinedValue1 - This cell can be used for any purpose. 
		/// </summary>
		public string UserDefinedValue1;
		
		/// <summary>
		/// UserDefinedValue2 - This cell can be used for any purpose. 
		/// </summary>
		public string UserDefinedValue2;
		
		/// <summary>
		/// UserDefinedValue3 - This cell can be used for any purpose. 
		/// </summary>
		public string UserDefinedValue3;
		
		/// <summary>
		/// UserDefinedValue4 - This cell can be used for any purpose. 
		/// </summary>
		public string UserDefinedValue4;

        /// <summary>
        /// The constructor leaves this at 0, never NaN, so by default it is always serialized.
        /// </summary>
        public double InfeedOffsetY;

        /// <summary>
        /// Initializes a new instance of the PatternInfo class
        /// </summary>
		public PatternInfo()
		{
            this.PatternFileID = 0;
            this.ProductID = string.Empty;
			this.ProductName = string.Empty;
			this.ConsiderProductLabels = 0;
            this.PatternID = string.Empty;
            this.PatternName = string.Empty;
            this.CellID = 0;
            this.CellName = string.Empty;
            this.BuildStationID = 0;
            this.BuildStationName = string.Empty;
            this.PalletOverhang = 0;
            // A byte flag where 1 means the pattern's own max build values apply. Height 1000 and
            // weight 100 are the defaults.
            this.DefineMaxBuild = 1;
            this.MaxBuildHeight = 1000;
            this.MaxBuildWeight = 100;
            this.OutputFileName = string.Empty;
			this.Creation = string.Empty;
			this.PC_SoftwareVersion = string.Empty;
			this.Version = string.Empty;
            this.DatabaseGUID = Guid.Empty;
            this.InfeedStopperOffset = 0;
            this.ApproachVectorMagnitude = 0;	
            // User defined values default to the text "0", not an empty string.
            this.UserDefinedValue1 = "0"; 
		    this.UserDefinedValue2 = "0";
			this.UserDefinedValue3 = "0";
			this.UserDefinedValue4 = "0";
        }
        

        /// <summary>
        /// Initializes a new instance of the PatternInfo class
        /// </summary>
        public PatternInfo(PatternInfo patternInfo)
		{
			// A field-by-field copy.
			this.PatternFileID = patternInfo.PatternFileID;
			this.ProductID = patternInfo.ProductID;
			this.ProductName = patternInfo.ProductName;
            this.ConsiderProductLabels = patternInfo.ConsiderProductLabels;
			this.PatternID = patternInfo.PatternID;
			this.PatternName = patternInfo.PatternName;
			this.CellID = patternInfo.CellID;
			this.CellName = patternInfo.CellName;
			this.BuildStationID = patternInfo.BuildStationID;
			this.BuildStationName = patternInfo.BuildStationName;
			this.PalletOverhang = patternInfo.PalletOverhang;
            this.DefineMaxBuild = patternInfo.DefineMaxBuild;
			this.MaxBuildHeight = patternInfo.MaxBuildHeight;
			this.MaxBuildWeight = patternInfo.MaxBuildWeight;
            this.OutputFileName = patternInfo.OutputFileName;
            this.Creation = patternInfo.Creation;
			this.PC_SoftwareVersion = patternInfo.PC_SoftwareVersion;
			this.Version = patternInfo.Version;
			this.DatabaseGUID = patternInfo.DatabaseGUID;
		    this.InfeedStopperOffset = patternInfo.InfeedStopperOffset;
			this.ApproachVectorMagnitude = patternInfo.ApproachVectorMagnitude;
			this.UserDefinedValue1 = patternInfo.UserDefinedValue1;
			this.UserDefinedValue2 = patternInfo.UserDefinedValue2;
			this.UserDefinedValue3 = patternInfo.UserDefinedValue3; 
			this.UserDefinedValue4 = patternInfo.UserDefinedValue4;
			this.InfeedOffsetY = patternInfo.InfeedOffsetY;
        }


        #region XML SERIALIZATION METHODS

        /// <summary>
        /// XmlSerializer picks up ShouldSerialize&lt;Name&gt; methods by convention. Values above 1
        /// are left out of the file and read back as 1.
        /// </summary>
        public bool ShouldSerializeDefineMaxBuild()
        {
            return (this.DefineMaxBuild <= 1);
        }

        /// <summary>
        /// Null or empty names are omitted from the XML.
        /// </summary>
        public bool ShouldSerializeOutputFileName()
        {
            return (!string.IsNullOrEmpty(this.OutputFileName));
        }
        /// <summary>
        /// Setting NaN is the way to leave InfeedOffsetY out of the file.
        /// </summary>
        public bool ShouldSerializeInfeedOffsetY()
        {
            return (!double.IsNaN(this.InfeedOffsetY));
        }

        #endregion
    }
}
