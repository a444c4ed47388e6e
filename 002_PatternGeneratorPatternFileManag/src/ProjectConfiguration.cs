namespace PatternGenerator.PatternFileManager
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Project Configuration Information
    /// </summary>
    public class ProjectConfiguration
    {
        /// <summary>
        /// Culture string
        /// </summary>
        public string culture;

        /// <summary>
        /// Last opened project full path
        /// </summary>
        public string OpenedProjectFile;

        /// <summary>
        /// Output directory full path
        /// </summary>
        public string PatternsOutputDirectory;

        /// <summary>
        /// Project 3D output flag
        /// </summary>
        public bool Output3DViewFile;

        /// <summary>
        /// Project 2D outputs flag
        /// </summary>
        public bool Output2DViewFiles;

        /// <summary>
        /// Create cell and project sub directories if neccessary flag
        /// </summary>
        public bool CreateProjectAndCellSubdirectories;

        /// <summary>
        /// 2d and 3D output image width
        /// </summary>
        public int OutputImageWidth;

        /// <summary>
        /// 2d and 3D output image Height
        /// </summary>
        public int OutputImageHeight;

        /// <summary>
        /// Dictionary of current units
        /// </summary>
        public Dictionary<Globals.Quantity, Globals.Unit> Units;

        /// <summary>
        /// Dictionary of new units
        /// </summary>
        public Dictionary<Globals.Quantity, Globals.Unit> NewUnits;

        /// <summary>
        /// Type of product ID
        /// </summary>
        public string ProductIDType;

        /// <summary>
        /// Pattern ID type
        /// </summary>
        public string PatternIDType;

        /// <summary>
        /// Maximum pallet build height
        /// </summary>
        public double MaxBuildHeight;

        /// <summary>
        /// Maximum pallet build weight
        /// </summary>
        public double MaxBuildWeight;

        /// <summary>
        /// Security check flag
        /// </summary>
        public bool SecurityCheck;

        /// <summary>
        /// Security check password
        /// </summary>
        public string SecurityCheckPassword;

        /// <summary>
        /// User authentication
        /// </summary>
        public bool Authenticated;

        /// <summary>
        /// Gets or sets configured name of first user defined value name
        /// </summary>
        public string UserDefinedValueName1;

        /// <summary>
        /// Gets or sets configured name of second user defined value name
        /// </summary>
        public string UserDefinedValueName2;

        /// <summary>
        /// Gets or sets configured name of third user defined value name
        /// </summary>
        public string UserDefinedValueName3;

        /// <summary>
        /// Gets or sets configured name of fourth user defined value name
        /// </summary>
        public string UserDefinedValueName4;

        /// <summary>
        /// Gets or sets configured type of first user defined value 
        /// </summary>
        public Globals.UserDefinedDataType UserDefinedValueType1;

        /// <summary>
        /// Gets or sets configured type of second user defined value 
        /// </summary>
        public Globals.UserDefinedDataType UserDefinedValueType2;

        /// <summary>
        /// Gets or sets configured type of third user defined value 
        /// </summary>
        public Globals.UserDefinedDataType UserDefinedValueType3;

        /// <summary>
        /// Gets or sets configured type of fourth user defined value  
        /// </summary>
        public Globals.UserDefinedDataType UserDefinedValueType4;

        /// <summary>
        /// Gets or sets user defined value list
        /// </summary>
        public Dictionary<string, Globals.UserDefinedDataType> UserDefinedValues;

        /// <summary>
        /// Run pattern post processor after pattern generation flag
        /// </summary>
        public bool RunPostProcessorAfterPatternGeneration;

        /// <summary>
        /// Post processor full path
        /// </summary>
        public string PostProcessorFilePath;

        /// <summary>
        /// Initializes a new instance of the ProjectConfiguration class
        /// </summary>
        public ProjectConfiguration()
        {
            // Every string starts as empty rather than null, so callers can read them without null
            // checks.
            this.culture = string.Empty;
            this.OpenedProjectFile = string.Empty;
            this.PatternsOutputDirectory = string.Empty;
            // Units and NewUnits start as separate dictionaries with the same content. Editing one
            // never changes the other.
            this.Units = new Dictionary<Globals.Quantity, Globals.Unit> { { Globals.Quantity.Dimensions, Globals.Unit.Millimeter }, { Globals.Quantity.Weight, Globals.Unit.Kilogram } };
            this.NewUnits = new Dictionary<Globals.Quantity, Globals.Unit> { { Globals.Quantity.Dimensions, Globals.Unit.Millimeter }, { Globals.Quantity.Weight, Globals.Unit.Kilogram } };
            // Both ID types default to "Alphanumeric"; no other value appears here.
            this.ProductIDType = "Alphanumeric";
            this.PatternIDType = "Alphanumeric";
            // These values are expressed in the default units of millimeters and kilograms (4000
            // mm, 1000 kg). They differ from the PatternInfo defaults of 1000 and 100.
            this.MaxBuildHeight = 4000;
            this.MaxBuildWeight = 1000;
            // The width and height defaults apply to both the 2D and the 3D image output.
            this.OutputImageWidth = 400;
            this.OutputImageHeight = 400;
            this.CreateProjectAndCellSubdirectories = true;
            this.RunPostProcessorAfterPatternGeneration = false;
            this.PostProcessorFilePath = string.Empty;
            // Security checking is off by default and the password starts empty.
            this.SecurityCheck = false;
            this.SecurityCheckPassword = string.Empty;
            this.UserDefinedValueName1 = string.Empty;
            this.UserDefinedValueName2 = string.Empty;
            this.UserDefinedValueName3 = string.Empty;
            this.UserDefinedValueName4 = string.Empty;
            // None leaves each user defined value untyped until it is configured.
            this.UserDefinedValueType1 = Globals.UserDefinedDataType.None;
            this.UserDefinedValueType2 = Globals.UserDefinedDataType.None;
            this.UserDefinedValueType3 = Globals.UserDefinedDataType.None;
            this.UserDefinedValueType4 = Globals.UserDefinedDataType.None;
        }
    }
}
