namespace PatternGenerator.PatternFileManager
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Holds a project's data set and settings. It creates, loads and clears the data set, adds and
    /// deletes its packages, grippers and cells, checks package values before they are imported,
    /// and publishes every row change of the data set's tables on the event aggregator.
    /// </summary>
    public class PatternFileManager
    {
        /// <summary>
        /// Largest package dimension, in millimetres, as in the package grid
        /// </summary>
        private const double MaxPackageDimension = 4000.0;

        /// <summary>
        /// Largest package weight, in kilograms, as in the package grid
        /// </summary>
        private const double MaxPackageWeight = 100.0;

        /// <summary>
        /// Acceleration and velocity are percentages from 1 to 100; new packages get 100
        /// </summary>
        private const double MinPackagePercentage = 1.0;

        private const double MaxPackagePercentage = 100.0;

        private const int MaxProductIDLength = 16;

        private const byte MaxLabelPosition = 15;

        /// <summary>
        /// Package centre control value that turns the control off
        /// </summary>
        private const double NoPackageCenterControl = -50.0;

        /// <summary>
        /// Key columns shared by the gripper tables, outermost first
        /// </summary>
        private static readonly string[] GripperKeyColumns = { "GripperID", "VirtualGripperID", "GripperZoneID" };

        private PalletizationDataSet dataSet;

        private ProjectConfiguration projectConfig;

        private ResourceManager resourceManager;

        private CultureInfo culture;

        private ControlsEventAggregator eventAggregator;

        /// <summary>
        /// The publishing of each row being deleted: made while the row can still be read, run once
        /// it is gone
        /// </summary>
        private readonly Dictionary<DataRow, Action> pendingDeletions = new Dictionary<DataRow, Action>();

        /// <summary>
        /// Initializes a new instance of the PatternFileManager class with an empty data set and
        /// default settings
        /// </summary>
        public PatternFileManager()
        {
            this.projectConfig = new ProjectConfiguration();
            this.DataSet = new PalletizationDataSet();
        }

        /// <summary>
        /// Gets or sets the project data set. A data set set here gets the project information
        /// table and has its row changes published.
        /// </summary>
        public PalletizationDataSet DataSet
        {
            get
            {
                return this.dataSet;
            }

            set
            {
                if (this.dataSet != null)
                {
                    this.AttachTableEvents(this.dataSet, false);
                }

                this.dataSet = value;
                if (value != null)
                {
                    this.AttachTableEvents(value, true);
                }
            }
        }

        /// <summary>
        /// Gets the project configuration given by SetProjectConfig
        /// </summary>
        public ProjectConfiguration ProjectConfig
        {
            get { return this.projectConfig; }
        }

        public void SetProjectConfig(ProjectConfiguration config)
        {
            this.projectConfig = config;
        }

        public void SetGUIStrings(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;
        }

        /// <summary>
        /// From now on each row added, changed or deleted in the data set is published on this
        /// aggregator as its table's change event.
        /// </summary>
        public void SetEventAggregator(ControlsEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Reads a data set file into a new data set, which replaces the current one.
        /// </summary>
        /// <param name="filePath">project file, or file written by the database export</param>
        /// <param name="projectFile">true for a project: one that lacks its GUID or its settings
        /// (older files, or an export file opened as a project) gets a new GUID and the default
        /// settings</param>
        /// <exception cref="InvalidDataException">the file is XML, but not a data set file</exception>
        public void InitializeDataset(string filePath, bool projectFile)
        {
            PalletizationDataSet newDataSet = new PalletizationDataSet();
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(filePath))
            {
                if (reader.MoveToContent() != System.Xml.XmlNodeType.Element || reader.LocalName != newDataSet.DataSetName)
                {
                    throw new InvalidDataException(this.GetString("PatternGenerator_InvalidFileFormat"));
                }
            }

            newDataSet.ReadXml(filePath);
            if (projectFile)
            {
                if (newDataSet.Database.Count == 0)
                {
                    newDataSet.GenerateGUID();
                }

                if (newDataSet.ProjectInformation.Count == 0)
                {
                    WriteProjectInformation(newDataSet, new ProjectConfiguration());
                }
            }

            this.DataSet = newDataSet;
        }

        /// <summary>
        /// Gives a new project the default project settings
        /// </summary>
        public void InitializeDefaultSettings()
        {
            WriteProjectInformation(this.dataSet, new ProjectConfiguration());
        }

        /// <summary>
        /// Copies the project settings kept in the data set into the configuration. A project
        /// without security check is open to its user; one with it stays locked until unlocked.
        /// </summary>
        public void SetProjectInformationToProjectConfig(ProjectConfiguration config)
        {
            PalletizationDataSet.ProjectInformationRow row = Live(this.dataSet.ProjectInformation).FirstOrDefault();
            if (row != null)
            {
                config.ProductIDType = row.ProductIDType;
                config.PatternIDType = row.PatternIDType;
                config.MaxBuildHeight = row.MaxBuildHeight;
                config.MaxBuildWeight = row.MaxBuildWeight;
                config.SecurityCheck = row.SecurityCheck;
                config.SecurityCheckPassword = row.SecurityCheckPassword;
                config.UserDefinedValueName1 = row.UserDefinedValueName1;
                config.UserDefinedValueName2 = row.UserDefinedValueName2;
                config.UserDefinedValueName3 = row.UserDefinedValueName3;
                config.UserDefinedValueName4 = row.UserDefinedValueName4;
                config.UserDefinedValueType1 = (Globals.UserDefinedDataType)row.UserDefinedValueType1;
                config.UserDefinedValueType2 = (Globals.UserDefinedDataType)row.UserDefinedValueType2;
                config.UserDefinedValueType3 = (Globals.UserDefinedDataType)row.UserDefinedValueType3;
                config.UserDefinedValueType4 = (Globals.UserDefinedDataType)row.UserDefinedValueType4;
            }

            config.Authenticated = !config.SecurityCheck;
        }

        /// <summary>
        /// Copies the project settings of the configuration into the data set
        /// </summary>
        public void SetProjectConfigToDataSet()
        {
            WriteProjectInformation(this.dataSet, this.projectConfig);
        }

        /// <summary>
        /// Gets the project's GUID, or an empty string when the data set has none
        /// </summary>
        public string GetGUID()
        {
            return this.dataSet.Database.Count > 0 ? this.dataSet.Database.Rows[0]["GUID"].ToString() : string.Empty;
        }

        /// <summary>
        /// Replaces the data set with an empty one
        /// </summary>
        public void Clear()
        {
            this.DataSet = new PalletizationDataSet();
        }

        /// <summary>
        /// Tells whether the data set holds packages, grippers or cells, the data that can be
        /// exported
        /// </summary>
        public bool ContainsData()
        {
            return this.dataSet.Package.Count > 0 || this.dataSet.Gripper.Count > 0 || this.dataSet.Cell.Count > 0;
        }

        #region Packages

        /// <summary>
        /// Adds a package of the type with default values. Its product ID is the number after the
        /// highest numeric product ID, so it suits both product ID types.
        /// </summary>
        public void AddNewPackage(Globals.PackageType type)
        {
            long productNumber = Live(this.dataSet.Package).Select(p => { long number; return long.TryParse(p.ProductID, out number) ? number : 0; }).DefaultIfEmpty(0).Max() + 1;
            string productID = productNumber.ToString(CultureInfo.InvariantCulture);
            this.AddNewPackage(productID, type, this.GetPackageTypeName(type) + " " + productID, 0, 0, 0, 0);
        }

        /// <summary>
        /// Adds a package at full acceleration and velocity, its label at position 0 and no overlaps
        /// </summary>
        /// <returns>the new PackageID</returns>
        public int AddNewPackage(string productID, Globals.PackageType type, string name, double lengthX, double widthY, double heightZ, double weight)
        {
            return this.dataSet.Package.AddPackageRow(productID, (int)type, name, lengthX, widthY, heightZ, 0, weight, MaxPackagePercentage, MaxPackagePercentage, 0, 0, 0).PackageID;
        }

        /// <summary>
        /// Finds the first package of the type with exactly this name and these dimensions, or
        /// null
        /// </summary>
        public PalletizationDataSet.PackageRow FindPackageByProperties(Globals.PackageType type, string name, double lengthX, double widthY, double heightZ)
        {
            return Live(this.dataSet.Package).FirstOrDefault(p => p.Type == (int)type && p.Name == name && p.LengthX == lengthX && p.WidthY == widthY && p.HeightZ == heightZ);
        }

        /// <summary>
        /// Finds the first package of the type with exactly this name, these dimensions and this
        /// weight, or null
        /// </summary>
        public PalletizationDataSet.PackageRow FindPackageByProperties(Globals.PackageType type, string name, double lengthX, double widthY, double heightZ, double weight)
        {
            return Live(this.dataSet.Package).FirstOrDefault(p => p.Type == (int)type && p.Name == name && p.LengthX == lengthX && p.WidthY == widthY && p.HeightZ == heightZ && p.Weight == weight);
        }

        // The checks below are those of the package grid, for package values read as text. A
        // failed check's message is a format string whose {0} takes the name of the field.

        /// <summary>
        /// Checks the format of a product ID and that no package has it yet
        /// </summary>
        public ValidationResult ValidateNewProductID(string productID)
        {
            ValidationResult result = this.ValidateProductIDFormat(productID);
            if (result.Valid && Live(this.dataSet.Package).Any(p => p.ProductID == productID))
            {
                result = new ValidationResult(false, this.GetString("PatternGenerator_AlreadyExists"));
            }

            return result;
        }

        /// <summary>
        /// Checks that a product ID is not empty, has at most 16 characters, and holds letters,
        /// digits and -!%&amp;()_ for alphanumeric product IDs or digits only otherwise
        /// </summary>
        public ValidationResult ValidateProductIDFormat(string productID)
        {
            bool alphanumeric = this.projectConfig.ProductIDType == "Alphanumeric";
            if (string.IsNullOrEmpty(productID))
            {
                return this.Invalid("PatternFileManager_CannotBeEmpty");
            }
            else if (!Regex.IsMatch(productID, alphanumeric ? @"^[a-zA-Z0-9\-!%&()_]*$" : @"^[0-9]*$"))
            {
                return this.Invalid(alphanumeric ? "PatternFileManager_InvalidProductIDFormat" : "PatternGenerator_MustBeUnsignedInteger");
            }
            else if (productID.Length > MaxProductIDLength)
            {
                return this.Invalid("PatternFileManager_MaxLengthExceeded", MaxProductIDLength);
            }

            return new ValidationResult(true, string.Empty);
        }

        public ValidationResult ValidatePackageName(string name)
        {
            return string.IsNullOrEmpty(name) ? this.Invalid("PatternFileManager_CannotBeEmpty") : new ValidationResult(true, string.Empty);
        }

        /// <summary>
        /// Checks a dimension in millimetres: above 0, or 0 too for the height of a base plate
        /// (pallet), and at most 4000
        /// </summary>
        public ValidationResult ValidatePackageDimension(string dimension, bool isBasePlate)
        {
            return this.ValidateNumber(dimension, 0, isBasePlate, MaxPackageDimension);
        }

        /// <summary>
        /// Checks a weight in kilograms: above 0 and at most 100
        /// </summary>
        public ValidationResult ValidatePackageWeight(string weight)
        {
            return this.ValidateNumber(weight, 0, false, MaxPackageWeight);
        }

        public ValidationResult ValidatePackageAcceleration(string acceleration)
        {
            return this.ValidateNumber(acceleration, MinPackagePercentage, true, MaxPackagePercentage);
        }

        public ValidationResult ValidatePackageVelocity(string velocity)
        {
            return this.ValidateNumber(velocity, MinPackagePercentage, true, MaxPackagePercentage);
        }

        public ValidationResult ValidatePackageLabelPosition(string labelPosition)
        {
            return this.ValidateByte(labelPosition, MaxLabelPosition);
        }

        public ValidationResult ValidateOverlapFormat(string overlap)
        {
            return this.ValidateByte(overlap, byte.MaxValue);
        }

        #endregion

        #region Cells

        /// <summary>
        /// Throws InvalidOperationException when a cell cannot be added: a cell needs a gripper
        /// </summary>
        public void CheckNewCellRequirements()
        {
            if (this.dataSet.Gripper.Count == 0)
            {
                throw new InvalidOperationException(this.GetString("PatternFileHelper_GripperNotDefined"));
            }
        }

        /// <summary>
        /// Adds a cell with its stations. An existing cell ID throws ConstraintException.
        /// </summary>
        public void AddNewCell(int cellID, string name, int gripperID, int infeedStations, int buildStations, int palletDispensers, int slipsheetDispensers)
        {
            PalletizationDataSet.CellRow cellRow = (PalletizationDataSet.CellRow)NewRowWithDefaults(this.dataSet.Cell);
            cellRow.CellID = cellID;
            cellRow.Name = name;
            cellRow.GripperID = gripperID;
            this.dataSet.Cell.Rows.Add(cellRow);
            this.UpdateCellStations(cellID, infeedStations, buildStations, palletDispensers, slipsheetDispensers);
        }

        /// <summary>
        /// Gives a cell the numbers of stations of each kind. Stations are numbered from 1 in their
        /// cell: those above the number are deleted, the missing ones are added.
        /// </summary>
        public void UpdateCellStations(int cellID, int infeedStations, int buildStations, int palletDispensers, int slipsheetDispensers)
        {
            PalletizationDataSet.CellRow cellRow = this.dataSet.Cell.FindByCellID(cellID);
            cellRow.NumberOfInfeedStations = infeedStations;
            cellRow.NumberOfBuildStations = buildStations;
            cellRow.NumberOfPalletDispensingStations = palletDispensers;
            cellRow.NumberOfSlipsheetDispensingStations = slipsheetDispensers;
            this.UpdateStations(this.dataSet.InfeedStation, cellID, infeedStations, "PatternFileManager_InfeedStationName");
            this.UpdateStations(this.dataSet.BuildStation, cellID, buildStations, "PatternFileManager_BuildStationName");
            this.UpdateStations(this.dataSet.PalletDispensingStation, cellID, palletDispensers, "PatternFileManager_PalletDispenserName");
            this.UpdateStations(this.dataSet.SlipsheetDispensingStation, cellID, slipsheetDispensers, "PatternFileManager_SlipsheetDispenserName");
        }

        public bool CellIsUsedInPatterns(int cellID)
        {
            return Live(this.dataSet.Pattern).Any(p => p.CellID == cellID);
        }

        /// <summary>
        /// Deletes a cell and its stations; its patterns stay
        /// </summary>
        public void DeleteCell(int cellID)
        {
            foreach (DataTable table in new DataTable[] { this.dataSet.InfeedStation, this.dataSet.BuildStation, this.dataSet.PalletDispensingStation, this.dataSet.SlipsheetDispensingStation, this.dataSet.Cell })
            {
                DeleteRows(Live(table.Rows.Cast<DataRow>()).Where(row => (int)row["CellID"] == cellID), true);
            }
        }

        #endregion

        #region Grippers

        /// <summary>
        /// Adds a gripper with all measures at 0 and no package centre control. An existing
        /// gripper ID throws ConstraintException.
        /// </summary>
        public void AddNewGripper(int gripperID, Globals.GripperType type, string name)
        {
            PalletizationDataSet.GripperRow gripperRow = (PalletizationDataSet.GripperRow)NewRowWithDefaults(this.dataSet.Gripper);
            gripperRow.GripperID = gripperID;
            gripperRow.Type = (int)type;
            gripperRow.Name = name;
            gripperRow.PackageCenterControlX = NoPackageCenterControl;
            gripperRow.PackageCenterControlY = NoPackageCenterControl;
            this.dataSet.Gripper.Rows.Add(gripperRow);
        }

        /// <summary>
        /// Deletes a gripper with its grip areas, sensors, virtual grippers and their zones
        /// </summary>
        public void DeleteGripper(int gripperID)
        {
            this.ClearVirtualGrippers(gripperID);
            foreach (DataTable table in new DataTable[] { this.dataSet.GripArea, this.dataSet.Sensor, this.dataSet.Gripper })
            {
                DeleteRows(GripperRows(table, gripperID), true);
            }
        }

        /// <summary>
        /// Adds a grip area with the lowest free ID, covering the gripper
        /// </summary>
        public void AddNewGripArea(int gripperID)
        {
            PalletizationDataSet.GripperRow gripperRow = this.dataSet.Gripper.FindByGripperID(gripperID);
            int gripAreaID = LowestFreeID(GripperRows(this.dataSet.GripArea, gripperID), "GripAreaID");
            this.dataSet.GripArea.AddGripAreaRow(gripAreaID, gripperRow, (gripperRow.PositiveConstraintX - gripperRow.NegativeConstraintX) / 2, (gripperRow.PositiveConstraintY - gripperRow.NegativeConstraintY) / 2,
                gripperRow.NegativeConstraintX + gripperRow.PositiveConstraintX, gripperRow.NegativeConstraintY + gripperRow.PositiveConstraintY);
        }

        /// <summary>
        /// Adds a sensor with the lowest free ID, covering the gripper
        /// </summary>
        public void AddNewSensor(int gripperID)
        {
            PalletizationDataSet.GripperRow gripperRow = this.dataSet.Gripper.FindByGripperID(gripperID);
            int sensorID = LowestFreeID(GripperRows(this.dataSet.Sensor, gripperID), "SensorID");
            this.dataSet.Sensor.AddSensorRow(sensorID, gripperRow, (gripperRow.PositiveConstraintX - gripperRow.NegativeConstraintX) / 2, (gripperRow.PositiveConstraintY - gripperRow.NegativeConstraintY) / 2,
                gripperRow.NegativeConstraintX + gripperRow.PositiveConstraintX, gripperRow.NegativeConstraintY + gripperRow.PositiveConstraintY);
        }

        /// <summary>
        /// Fits the grip areas of a fork gripper to its forks and commits them. An area spans whole
        /// forks along X (from the left edge of its first fork to the right edge of its last), is
        /// as long as the forks along Y when their length is set, and lies against the side wall
        /// the forks reach from: the first side wall, toward -Y, or for a bag gripper's second fork
        /// set the second side wall, toward +Y.
        /// </summary>
        public void UpdateForkGripperGripArea(int gripperID)
        {
            PalletizationDataSet.GripperRow gripperRow = this.dataSet.Gripper.FindByGripperID(gripperID);
            if (gripperRow == null)
            {
                return;
            }

            foreach (PalletizationDataSet.GripAreaRow gripAreaRow in GripperRows(this.dataSet.GripArea, gripperID))
            {
                if (gripperRow.ForkPitchX > 0 && gripAreaRow.LX >= gripperRow.ForkWidthX)
                {
                    int forkCount = (int)((gripAreaRow.LX - gripperRow.ForkWidthX) / gripperRow.ForkPitchX) + 1;
                    gripAreaRow.LX = ((forkCount - 1) * gripperRow.ForkPitchX) + gripperRow.ForkWidthX;
                }

                bool secondForkSet = gripperRow.Type == (int)Globals.GripperType.BagGripper &&
                    Math.Abs(gripAreaRow.CenterPositionY - gripperRow.SideWall2PositionY) < Math.Abs(gripAreaRow.CenterPositionY - gripperRow.SideWallPositionY);
                double forkLength = secondForkSet ? gripperRow.Fork2LengthY : gripperRow.ForkLengthY;
                if (forkLength > 0)
                {
                    gripAreaRow.LY = forkLength;
                }

                gripAreaRow.CenterPositionY = secondForkSet ? gripperRow.SideWall2PositionY + (gripAreaRow.LY / 2) : gripperRow.SideWallPositionY - (gripAreaRow.LY / 2);
                gripAreaRow.AcceptChanges();
            }
        }

        // In the deletes below, acceptChanges true removes the deleted rows from their tables at
        // once; false leaves that to an AcceptChanges of the caller.

        /// <summary>
        /// Deletes a virtual gripper with its zones and their grip areas and sensors
        /// </summary>
        public void DeleteVirtualGripper(int gripperID, int virtualGripperID, bool acceptChanges)
        {
            foreach (DataTable table in new DataTable[] { this.dataSet.ZoneGripArea, this.dataSet.ZoneSensor, this.dataSet.GripperZone, this.dataSet.VirtualGripper })
            {
                DeleteRows(GripperRows(table, gripperID, virtualGripperID), acceptChanges);
            }
        }

        /// <summary>
        /// Deletes every virtual gripper of a gripper, with their zones
        /// </summary>
        public void ClearVirtualGrippers(int gripperID)
        {
            foreach (DataTable table in new DataTable[] { this.dataSet.ZoneGripArea, this.dataSet.ZoneSensor, this.dataSet.GripperZone, this.dataSet.VirtualGripper })
            {
                DeleteRows(GripperRows(table, gripperID), true);
            }
        }

        /// <summary>
        /// Deletes a zone of a virtual gripper with its grip areas and sensors
        /// </summary>
        public void DeleteGripperZone(int gripperID, int virtualGripperID, int gripperZoneID, bool acceptChanges)
        {
            foreach (DataTable table in new DataTable[] { this.dataSet.ZoneGripArea, this.dataSet.ZoneSensor, this.dataSet.GripperZone })
            {
                DeleteRows(GripperRows(table, gripperID, virtualGripperID, gripperZoneID), acceptChanges);
            }
        }

        /// <summary>
        /// Takes a grip area out of a zone
        /// </summary>
        public void DeleteGripAreaZone(int gripperID, int virtualGripperID, int gripperZoneID, int gripAreaID, bool acceptChanges)
        {
            DeleteRows(GripperRows(this.dataSet.ZoneGripArea, gripperID, virtualGripperID, gripperZoneID).Where(row => (int)row["GripAreaID"] == gripAreaID), acceptChanges);
        }

        /// <summary>
        /// Takes every grip area out of a zone
        /// </summary>
        public void ClearGripAreaZones(int gripperID, int virtualGripperID, int gripperZoneID)
        {
            DeleteRows(GripperRows(this.dataSet.ZoneGripArea, gripperID, virtualGripperID, gripperZoneID), true);
        }

        /// <summary>
        /// Takes a sensor out of a zone
        /// </summary>
        public void DeleteSensorZone(int gripperID, int virtualGripperID, int gripperZoneID, int sensorID, bool acceptChanges)
        {
            DeleteRows(GripperRows(this.dataSet.ZoneSensor, gripperID, virtualGripperID, gripperZoneID).Where(row => (int)row["SensorID"] == sensorID), acceptChanges);
        }

        /// <summary>
        /// Takes every sensor out of a zone
        /// </summary>
        public void ClearSensorZones(int gripperID, int virtualGripperID, int gripperZoneID)
        {
            DeleteRows(GripperRows(this.dataSet.ZoneSensor, gripperID, virtualGripperID, gripperZoneID), true);
        }

        #endregion

        #region Patterns

        /// <summary>
        /// Throws InvalidOperationException when a pattern cannot be made: it needs a gripper, a
        /// cell, a box (or bag) and a pallet
        /// </summary>
        public void CheckNewPatternRequirements()
        {
            string missing = null;
            if (this.dataSet.Gripper.Count == 0)
            {
                missing = "PatternFileHelper_GripperNotDefined";
            }
            else if (this.dataSet.Cell.Count == 0)
            {
                missing = "PatternFileHelper_CellNotDefined";
            }
            else if (!Live(this.dataSet.Package).Any(p => p.Type == (int)Globals.PackageType.Box || p.Type == (int)Globals.PackageType.Bag))
            {
                missing = "PatternFileHelper_BoxNotDefined";
            }
            else if (!Live(this.dataSet.Package).Any(p => p.Type == (int)Globals.PackageType.Pallet))
            {
                missing = "PatternFileHelper_PalletNotDefined";
            }

            if (missing != null)
            {
                throw new InvalidOperationException(this.GetString(missing));
            }
        }

        public void SetPatternName(int patternID, string name)
        {
            PalletizationDataSet.PatternRow patternRow = this.dataSet.Pattern.FindByPatternFileID(patternID);
            if (patternRow != null)
            {
                patternRow.Name = name;
            }
        }

        /// <summary>
        /// Gives the path, without extension, of a pattern's output files: in the output directory,
        /// or with the subdirectories in its subdirectory "project file name\Cell cell ID".
        /// </summary>
        /// <param name="createDirectory">true to create the directory when it is missing</param>
        public string GetOutputFilePath(string outputDirectory, string cellID, string outputFileName, bool projectAndCellSubdirectories, bool createDirectory)
        {
            string directory = outputDirectory;
            if (projectAndCellSubdirectories)
            {
                directory = Path.Combine(outputDirectory, Path.GetFileNameWithoutExtension(this.projectConfig.OpenedProjectFile), "Cell" + cellID);
            }

            if (createDirectory)
            {
                Directory.CreateDirectory(directory);
            }

            return Path.Combine(directory, outputFileName);
        }

        #endregion

        #region Private

        /// <summary>
        /// Writes the project settings of the configuration into the data set's one project
        /// information row. The password is kept as its hash: one given in clear is hashed, the
        /// hash read from the project is kept as it is, and an empty one stays empty.
        /// </summary>
        private static void WriteProjectInformation(PalletizationDataSet dataSet, ProjectConfiguration config)
        {
            PalletizationDataSet.ProjectInformationRow row = Live(dataSet.ProjectInformation).FirstOrDefault();
            bool newRow = row == null;
            if (newRow)
            {
                row = (PalletizationDataSet.ProjectInformationRow)dataSet.ProjectInformation.NewRow();
                row.ProjectInformationID = 1;
            }

            string password = config.SecurityCheckPassword ?? string.Empty;
            if (password.Length > 0 && (newRow || password != row.SecurityCheckPassword))
            {
                password = Globals.ShaHash(password);
            }

            row.ProductIDType = config.ProductIDType;
            row.PatternIDType = config.PatternIDType;
            row.MaxBuildHeight = config.MaxBuildHeight;
            row.MaxBuildWeight = config.MaxBuildWeight;
            row.SecurityCheck = config.SecurityCheck;
            row.SecurityCheckPassword = password;
            config.SecurityCheckPassword = password;
            row.UserDefinedValueName1 = config.UserDefinedValueName1;
            row.UserDefinedValueName2 = config.UserDefinedValueName2;
            row.UserDefinedValueName3 = config.UserDefinedValueName3;
            row.UserDefinedValueName4 = config.UserDefinedValueName4;
            row.UserDefinedValueType1 = (int)config.UserDefinedValueType1;
            row.UserDefinedValueType2 = (int)config.UserDefinedValueType2;
            row.UserDefinedValueType3 = (int)config.UserDefinedValueType3;
            row.UserDefinedValueType4 = (int)config.UserDefinedValueType4;
            if (newRow)
            {
                dataSet.ProjectInformation.Rows.Add(row);
            }
        }

        private void UpdateStations(DataTable table, int cellID, int count, string nameKey)
        {
            List<DataRow> stations = Live(table.Rows.Cast<DataRow>()).Where(row => (int)row["CellID"] == cellID).ToList();
            HashSet<int> stationIDs = new HashSet<int>(stations.Select(row => (int)row["StationID"]));
            DeleteRows(stations.Where(row => (int)row["StationID"] > count), true);
            for (int stationID = 1; stationID <= count; stationID++)
            {
                if (!stationIDs.Contains(stationID))
                {
                    DataRow station = NewRowWithDefaults(table);
                    station["CellID"] = cellID;
                    station["StationID"] = stationID;
                    station["Name"] = string.Format(this.GetString(nameKey), stationID);
                    table.Rows.Add(station);
                }
            }
        }

        /// <summary>
        /// A new row whose columns hold 0, false or an empty string, so that the typed properties
        /// can read every one of them
        /// </summary>
        private static DataRow NewRowWithDefaults(DataTable table)
        {
            DataRow row = table.NewRow();
            foreach (DataColumn column in table.Columns)
            {
                if (!column.AutoIncrement)
                {
                    row[column] = column.DataType == typeof(string) ? (object)string.Empty : Convert.ChangeType(0, column.DataType, CultureInfo.InvariantCulture);
                }
            }

            return row;
        }

        /// <summary>
        /// Rows of a table holding GripperID whose first key columns (GripperID, VirtualGripperID,
        /// GripperZoneID) hold the IDs given
        /// </summary>
        private static List<DataRow> GripperRows(DataTable table, params int[] ids)
        {
            return Live(table.Rows.Cast<DataRow>()).Where(row => ids.Select((id, index) => (int)row[GripperKeyColumns[index]] == id).All(same => same)).ToList();
        }

        private static int LowestFreeID(IEnumerable<DataRow> rows, string idColumn)
        {
            HashSet<int> usedIDs = new HashSet<int>(rows.Select(row => (int)row[idColumn]));
            int id = 1;
            while (usedIDs.Contains(id))
            {
                id++;
            }

            return id;
        }

        /// <summary>
        /// The rows not deleted, whose values can be read
        /// </summary>
        private static IEnumerable<T> Live<T>(IEnumerable<T> rows) where T : DataRow
        {
            return rows.Where(row => row.RowState != DataRowState.Deleted);
        }

        private static void DeleteRows(IEnumerable<DataRow> rows, bool acceptChanges)
        {
            foreach (DataRow row in rows.ToList())
            {
                row.Delete();
                if (acceptChanges && row.RowState == DataRowState.Deleted)
                {
                    row.AcceptChanges();
                }
            }
        }

        private string GetPackageTypeName(Globals.PackageType type)
        {
            switch (type)
            {
                case Globals.PackageType.Box:
                    return this.GetString("PatternGenerator_Box");
                case Globals.PackageType.Pallet:
                    return this.GetString("PatternGenerator_Pallet");
                case Globals.PackageType.Slipsheet:
                    return this.GetString("PatternGenerator_Slipsheet");
                case Globals.PackageType.Bag:
                    return this.GetString("PatternGenerator_Bag");
                default:
                    return this.GetString("PatternGenerator_Package");
            }
        }

        /// <summary>
        /// Checks that the text is a number above min, or equal to it when minIncluded, and at most
        /// max
        /// </summary>
        private ValidationResult ValidateNumber(string text, double min, bool minIncluded, double max)
        {
            double value;
            if (string.IsNullOrEmpty(text))
            {
                return this.Invalid("PatternFileManager_CannotBeEmpty");
            }
            else if (!double.TryParse(text, out value))
            {
                return this.Invalid("PatternFileManager_MustBeNumber");
            }
            else if (!(minIncluded ? value >= min : value > min) || !(value <= max))
            {
                return this.Invalid("PatternGenerator_ValueRangeError", min, max);
            }

            return new ValidationResult(true, string.Empty);
        }

        private ValidationResult ValidateByte(string text, byte max)
        {
            byte value;
            if (string.IsNullOrEmpty(text))
            {
                return this.Invalid("PatternFileManager_CannotBeEmpty");
            }
            else if (!byte.TryParse(text, out value) || value > max)
            {
                return this.Invalid("PatternGenerator_ValueRangeError", 0, max);
            }

            return new ValidationResult(true, string.Empty);
        }

        /// <summary>
        /// A failed check whose message is the field name {0} followed by the text of the key
        /// </summary>
        private ValidationResult Invalid(string key, params object[] args)
        {
            return new ValidationResult(false, "{0}" + string.Format(this.GetString(key), args));
        }

        private string GetString(string key)
        {
            return this.resourceManager.GetString(key, this.culture);
        }

        #endregion

        #region Table change events

        private void AttachTableEvents(PalletizationDataSet dataSet, bool attach)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                if (attach)
                {
                    table.ColumnChanging += this.TableColumnChanging;
                    table.ColumnChanged += this.TableColumnChanged;
                    table.RowChanged += this.TableRowChanged;
                    table.RowDeleting += this.TableRowDeleting;
                    table.RowDeleted += this.TableRowDeleted;
                }
                else
                {
                    table.ColumnChanging -= this.TableColumnChanging;
                    table.ColumnChanged -= this.TableColumnChanged;
                    table.RowChanged -= this.TableRowChanged;
                    table.RowDeleting -= this.TableRowDeleting;
                    table.RowDeleted -= this.TableRowDeleted;
                }
            }
        }

        /// <summary>
        /// A pattern moved to another cell: the cell it leaves is only known before the change
        /// </summary>
        private void TableColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (this.eventAggregator != null && e.Row.RowState != DataRowState.Detached && e.Row.Table.TableName == "Pattern" && e.Column.ColumnName == "CellID")
            {
                int oldCellID = e.Row["CellID"] as int? ?? 0;
                int newCellID = e.ProposedValue as int? ?? 0;
                if (oldCellID != newCellID)
                {
                    this.eventAggregator.Publish(new PatternCellChangedEvent(e.Row["PatternFileID"] as int? ?? 0, oldCellID, newCellID));
                }
            }
        }

        private void TableColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Row.RowState != DataRowState.Detached)
            {
                this.TableChangePublisher(DataRowAction.Change, e.Column, e.Row)?.Invoke();
                if (this.eventAggregator != null && e.Row.Table.TableName == "Cell" && e.Column.ColumnName == "Name")
                {
                    this.eventAggregator.Publish(new CellNameChangedEvent(e.Row["CellID"] as int? ?? 0, e.Row["Name"] as string));
                }
            }
        }

        private void TableRowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action == DataRowAction.Add)
            {
                this.TableChangePublisher(DataRowAction.Add, null, e.Row)?.Invoke();
            }
        }

        private void TableRowDeleting(object sender, DataRowChangeEventArgs e)
        {
            this.pendingDeletions[e.Row] = this.TableChangePublisher(DataRowAction.Delete, null, e.Row);
        }

        private void TableRowDeleted(object sender, DataRowChangeEventArgs e)
        {
            Action publish;
            if (this.pendingDeletions.TryGetValue(e.Row, out publish))
            {
                this.pendingDeletions.Remove(e.Row);
                publish?.Invoke();
            }
        }

        /// <summary>
        /// Makes the publishing of a row's change as its table's event, with the IDs the row holds
        /// now; null for a table without event or when no aggregator is set
        /// </summary>
        private Action TableChangePublisher(DataRowAction action, DataColumn column, DataRow row)
        {
            if (this.eventAggregator == null)
            {
                return null;
            }

            Func<string, int> id = name => row[name] as int? ?? 0;
            switch (row.Table.TableName)
            {
                case "Package":
                    return this.Publisher(new PackageTableChangeEvent(action, column, id("PackageID"), (Globals.PackageType)id("Type")));
                case "Gripper":
                    return this.Publisher(new GripperTableChangeEvent(action, column, id("GripperID")));
                case "GripArea":
                    return this.Publisher(new GripAreaTableChangeEvent(action, column, id("GripperID"), id("GripAreaID")));
                case "Sensor":
                    return this.Publisher(new SensorTableChangeEvent(action, column, id("GripperID"), id("SensorID")));
                case "VirtualGripper":
                    return this.Publisher(new VirtualGripperTableChangeEvent(action, column, id("GripperID"), id("VirtualGripperID")));
                case "GripperZone":
                    return this.Publisher(new VirtualGripperZoneTableChangeEvent(action, column, id("GripperID"), id("VirtualGripperID"), id("GripperZoneID")));
                case "ZoneGripArea":
                    return this.Publisher(new VirtualGripperZoneGripAreaTableChangeEvent(action, column, id("GripperID"), id("VirtualGripperID"), id("GripperZoneID"), id("GripAreaID")));
                case "ZoneSensor":
                    return this.Publisher(new VirtualGripperZoneSensorTableChangeEvent(action, column, id("GripperID"), id("VirtualGripperID"), id("GripperZoneID"), id("SensorID")));
                case "Cell":
                    return this.Publisher(new CellTableChangeEvent(action, column, id("CellID")));
                case "InfeedStation":
                    return this.Publisher(new InfeedStationTableChangeEvent(action, column, id("StationID"), id("CellID")));
                case "BuildStation":
                    return this.Publisher(new BuildStationTableChangeEvent(action, column, id("StationID"), id("CellID")));
                case "PalletDispensingStation":
                    return this.Publisher(new PalletDispenserTableChangeEvent(action, column, id("StationID"), id("CellID")));
                case "SlipsheetDispensingStation":
                    return this.Publisher(new SlipsheetDispenserTableChangeEvent(action, column, id("StationID"), id("CellID")));
                case "ProjectInformation":
                    return this.Publisher(new ProjectInformationTableChangeEvent(action, column, id("ProjectInformationID")));
                default:
                    return null;
            }
        }

        private Action Publisher<T>(T payload)
        {
            ControlsEventAggregator aggregator = this.eventAggregator;
            return () => aggregator.Publish(payload);
        }

        #endregion
    }
}
