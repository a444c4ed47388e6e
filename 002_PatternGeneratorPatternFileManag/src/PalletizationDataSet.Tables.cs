/*
 * Defines the typed tables and rows of the palletization data set: packages, grippers with their
 * grip areas, sensors, virtual grippers and zones, cells with four kinds of station, patterns and
 * the project GUID. Each table constructor declares typed columns in order and then, in all tables
 * but Database, the primary key; each row class mirrors the columns with typed properties and is
 * created through its table's NewRowFromBuilder override. Child keys nest under their parents,
 * e.g. a grip area is keyed by gripper then area, and a zone grip area by gripper, virtual
 * gripper, zone and area.
 */
using System.Data;

namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// The tables and rows of the project data set. Each Add…Row takes the values in column order,
    /// leaves out auto-increment columns and takes the parent row for a column it shares with one.
    /// </summary>
    public partial class PalletizationDataSet
    {
        /// <summary>
        /// Packages and patterns are the only tables here with an auto-increment key, and packages
        /// the only one with a unique column besides the key.
        /// </summary>
        public class PackageDataTable : PalletizationDataTable<PackageRow>
        {
            public PackageDataTable() : base("Package")
            {
                // The column order set here is also the order of the values AddPackageRow passes,
                // so both must change together.
                AddColumns(typeof(int), "PackageID");
                AddColumns(typeof(string), "ProductID");
                AddColumns(typeof(int), "Type");
                AddColumns(typeof(string), "Name");
                AddColumns(typeof(double), "LengthX", "WidthY", "HeightZ");
                // LabelPosition and the three overlap columns are bytes, so they take values from
                // 0 to 255 only.
                AddColumns(typeof(byte), "LabelPosition");
                AddColumns(typeof(double), "Weight", "Acceleration", "Velocity");
                AddColumns(typeof(byte), "OverlapSides", "OverlapTop", "OverlapBottom");
                // PackageID gets its value from auto-increment, so the caller never chooses it and
                // reads it from the returned row.
                SetAutoIncrement("PackageID");
                SetPrimaryKey("PackageID");
                // A product ID names one package: the main form reports a ConstraintException on
                // adding as "not defined or already used", and the package grid shows it for a
                // duplicate.
                Columns["ProductID"].Unique = true;
            }

            /// <summary>
            /// Each column property looks the column up by name on every call and returns null if
            /// that name is not in the table.
            /// </summary>
            public DataColumn ProductIDColumn => Columns["ProductID"];
            public DataColumn NameColumn => Columns["Name"];
            public DataColumn LengthXColumn => Columns["LengthX"];
            public DataColumn WidthYColumn => Columns["WidthY"];
            public DataColumn HeightZColumn => Columns["HeightZ"];
            public DataColumn LabelPositionColumn => Columns["LabelPosition"];
            public DataColumn OverlapSidesColumn => Columns["OverlapSides"];
            public DataColumn OverlapTopColumn => Columns["OverlapTop"];
            public DataColumn OverlapBottomColumn => Columns["OverlapBottom"];

            public PackageRow AddPackageRow(string ProductID, int Type, string Name, double LengthX, double WidthY, double HeightZ, byte LabelPosition,
                double Weight, double Acceleration, double Velocity, byte OverlapSides, byte OverlapTop, byte OverlapBottom)
            {
                // null takes the PackageID position so the thirteen values from ProductID to
                // OverlapBottom line up with the fourteen columns behind it.
                return AddRow(null, ProductID, Type, Name, LengthX, WidthY, HeightZ, LabelPosition, Weight, Acceleration, Velocity, OverlapSides, OverlapTop, OverlapBottom);
            }

            /// <summary>
            /// The key is the auto-increment number, so this finds a package by the ID it got when
            /// added, not by its ProductID.
            /// </summary>
            public PackageRow FindByPackageID(int PackageID) => Find(PackageID);

            /// <summary>
            /// Every row this table creates comes through here, which is what lets AddPackageRow
            /// and FindByPackageID return PackageRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new PackageRow(builder);
        }

        public class PackageRow : PalletizationDataRow
        {
            internal PackageRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// The property types follow the column types declared in the constructor, e.g.
            /// LabelPosition and the overlap values are bytes in both.
            /// </summary>
            public int PackageID { get => Get<int>(); set => Set(value); }
            public string ProductID { get => Get<string>(); set => Set(value); }
            public int Type { get => Get<int>(); set => Set(value); }
            public string Name { get => Get<string>(); set => Set(value); }
            public double LengthX { get => Get<double>(); set => Set(value); }
            public double WidthY { get => Get<double>(); set => Set(value); }
            public double HeightZ { get => Get<double>(); set => Set(value); }
            public byte LabelPosition { get => Get<byte>(); set => Set(value); }
            public double Weight { get => Get<double>(); set => Set(value); }
            public double Acceleration { get => Get<double>(); set => Set(value); }
            public double Velocity { get => Get<double>(); set => Set(value); }
            public byte OverlapSides { get => Get<byte>(); set => Set(value); }
            public byte OverlapTop { get => Get<byte>(); set => Set(value); }
            public byte OverlapBottom { get => Get<byte>(); set => Set(value); }
        }

        /// <summary>
        /// Gripper bodies. ForkLengthY and Fork2LengthY are read by no code yet; they are the two
        /// fork lengths the gripper property grid edits along with the other columns.
        /// </summary>
        public class GripperDataTable : PalletizationDataTable<GripperRow>
        {
            public GripperDataTable() : base("Gripper")
            {
                // GripperID is not auto-increment: the caller supplies it, and adding an ID
                // already in the table is refused with a ConstraintException from the primary key.
                AddColumns(typeof(int), "GripperID");
                AddColumns(typeof(string), "Name");
                AddColumns(typeof(int), "Type");
                // All measures are doubles, declared in the same order the row properties follow:
                // X and Y limits, paddles, side walls and forks, box heights, then the package
                // center control pair.
                AddColumns(typeof(double), "NegativeConstraintX", "PositiveConstraintX", "NegativeConstraintY", "PositiveConstraintY",
                    "Paddle1StrokeY", "Paddle1ThicknessY", "Paddle1PositionY", "Paddle2StrokeY", "Paddle2ThicknessY", "Paddle2PositionY",
                    "SideWallPositionY", "ForkMaxStrokeY", "ForkLengthY", "ForkMinStrokeY", "SideWall2PositionY", "Fork2MaxStrokeY", "Fork2LengthY",
                    "ForkPitchX", "ForkWidthX", "BoxMaxHeightZ", "BoxMinHeightZ", "PackageCenterControlX", "PackageCenterControlY");
                // The two coverage columns are the only bool columns of a gripper.
                AddColumns(typeof(bool), "GripZoneFullCoverage", "GripAreaSinglePackageCoverage");
                SetPrimaryKey("GripperID");
            }

            /// <summary>
            /// Only these three columns get named accessors; the others are reached through the row
            /// properties or by name.
            /// </summary>
            public DataColumn GripperIDColumn => Columns["GripperID"];
            public DataColumn NameColumn => Columns["Name"];
            public DataColumn TypeColumn => Columns["Type"];

            /// <summary>
            /// Looks up by the caller-chosen GripperID, which is the whole key of this table.
            /// </summary>
            public GripperRow FindByGripperID(int GripperID) => Find(GripperID);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new GripperRow(builder);
        }

        public class GripperRow : PalletizationDataRow
        {
            internal GripperRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int GripperID { get => Get<int>(); set => Set(value); }
            public string Name { get => Get<string>(); set => Set(value); }
            public int Type { get => Get<int>(); set => Set(value); }
            public double NegativeConstraintX { get => Get<double>(); set => Set(value); }
            public double PositiveConstraintX { get => Get<double>(); set => Set(value); }
            public double NegativeConstraintY { get => Get<double>(); set => Set(value); }
            public double PositiveConstraintY { get => Get<double>(); set => Set(value); }
            public double Paddle1StrokeY { get => Get<double>(); set => Set(value); }
            public double Paddle1ThicknessY { get => Get<double>(); set => Set(value); }
            public double Paddle1PositionY { get => Get<double>(); set => Set(value); }
            public double Paddle2StrokeY { get => Get<double>(); set => Set(value); }
            public double Paddle2ThicknessY { get => Get<double>(); set => Set(value); }
            public double Paddle2PositionY { get => Get<double>(); set => Set(value); }
            public double SideWallPositionY { get => Get<double>(); set => Set(value); }
            public double ForkMaxStrokeY { get => Get<double>(); set => Set(value); }
            public double ForkLengthY { get => Get<double>(); set => Set(value); }
            public double ForkMinStrokeY { get => Get<double>(); set => Set(value); }
            public double SideWall2PositionY { get => Get<double>(); set => Set(value); }
            public double Fork2MaxStrokeY { get => Get<double>(); set => Set(value); }
            public double Fork2LengthY { get => Get<double>(); set => Set(value); }
            public double ForkPitchX { get => Get<double>(); set => Set(value); }
            public double ForkWidthX { get => Get<double>(); set => Set(value); }
            public double BoxMaxHeightZ { get => Get<double>(); set => Set(value); }
            public double BoxMinHeightZ { get => Get<double>(); set => Set(value); }
            public double PackageCenterControlX { get => Get<double>(); set => Set(value); }
            public double PackageCenterControlY { get => Get<double>(); set => Set(value); }
            public bool GripZoneFullCoverage { get => Get<bool>(); set => Set(value); }
            public bool GripAreaSinglePackageCoverage { get => Get<bool>(); set => Set(value); }
        }

        public class GripAreaDataTable : PalletizationDataTable<GripAreaRow>
        {
            public GripAreaDataTable() : base("GripArea")
            {
                // GripAreaID is declared first but is second in the key, so the column order,
                // which AddGripAreaRow follows, differs from the key order.
                AddColumns(typeof(int), "GripAreaID", "GripperID");
                AddColumns(typeof(double), "CenterPositionX", "CenterPositionY", "LX", "LY");
                // The composite key lets each gripper number its grip areas on its own: area 1 of
                // gripper 5 and area 1 of gripper 6 are different rows.
                SetPrimaryKey("GripperID", "GripAreaID");
            }

            public GripAreaRow AddGripAreaRow(int GripAreaID, GripperRow parentGripperRowByFK_Gripper_GripArea, double CenterPositionX, double CenterPositionY, double LX, double LY)
            {
                // The area ID is the caller's, not generated; the GripperID value is taken from
                // the parent gripper row through ParentKey, so the row belongs to that gripper.
                return AddRow(GripAreaID, ParentKey(parentGripperRowByFK_Gripper_GripArea, "GripperID"), CenterPositionX, CenterPositionY, LX, LY);
            }

            /// <summary>
            /// Rows.Remove takes the row out of the table at once rather than marking it deleted,
            /// so it does not appear among the changes GetChanges would report.
            /// </summary>
            public void RemoveGripAreaRow(GripAreaRow row) => Rows.Remove(row);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new GripAreaRow(builder);
        }

        public class GripAreaRow : PalletizationDataRow
        {
            internal GripAreaRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int GripAreaID { get => Get<int>(); set => Set(value); }
            public int GripperID { get => Get<int>(); set => Set(value); }
            public double CenterPositionX { get => Get<double>(); set => Set(value); }
            public double CenterPositionY { get => Get<double>(); set => Set(value); }
            public double LX { get => Get<double>(); set => Set(value); }
            public double LY { get => Get<double>(); set => Set(value); }
            public GripperRow GripperRow => (GripperRow)Parent("FK_Gripper_GripArea");
        }

        public class SensorDataTable : PalletizationDataTable<SensorRow>
        {
            public SensorDataTable() : base("Sensor")
            {
                // Sensors are laid out like grip areas: ID first, then the gripper, then center
                // and size.
                AddColumns(typeof(int), "SensorID", "GripperID");
                AddColumns(typeof(double), "CenterPositionX", "CenterPositionY", "LX", "LY");
                // As with grip areas, sensor IDs are numbered per gripper and the key puts the
                // gripper first.
                SetPrimaryKey("GripperID", "SensorID");
            }

            public SensorRow AddSensorRow(int SensorID, GripperRow parentGripperRowByFK_Gripper_Sensor, double CenterPositionX, double CenterPositionY, double LX, double LY)
            {
                // Same pattern as AddGripAreaRow: the caller gives the sensor ID and the parent
                // row gives the gripper.
                return AddRow(SensorID, ParentKey(parentGripperRowByFK_Gripper_Sensor, "GripperID"), CenterPositionX, CenterPositionY, LX, LY);
            }

            /// <summary>
            /// Removes outright as RemoveGripAreaRow does, leaving no deleted row behind.
            /// </summary>
            public void RemoveSensorRow(SensorRow row) => Rows.Remove(row);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new SensorRow(builder);
        }

        public class SensorRow : PalletizationDataRow
        {
            internal SensorRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int SensorID { get => Get<int>(); set => Set(value); }
            public int GripperID { get => Get<int>(); set => Set(value); }
            public double CenterPositionX { get => Get<double>(); set => Set(value); }
            public double CenterPositionY { get => Get<double>(); set => Set(value); }
            public double LX { get => Get<double>(); set => Set(value); }
            public double LY { get => Get<double>(); set => Set(value); }
        }

        public class VirtualGripperDataTable : PalletizationDataTable<VirtualGripperRow>
        {
            public VirtualGripperDataTable() : base("VirtualGripper")
            {
                // Column order is virtual gripper then gripper, while the key and
                // FindByGripperIDVirtualGripperID take the gripper first.
                AddColumns(typeof(int), "VirtualGripperID", "GripperID");
                AddColumns(typeof(string), "Name");
                // Virtual gripper IDs are numbered within one gripper, so the same ID may appear
                // under several grippers.
                SetPrimaryKey("GripperID", "VirtualGripperID");
            }

            public VirtualGripperRow AddVirtualGripperRow(int VirtualGripperID, GripperRow parentGripperRowByFK_Gripper_VirtualGripper, string Name)
            {
                // The caller picks the virtual gripper ID; the gripper ID comes from the parent
                // row.
                return AddRow(VirtualGripperID, ParentKey(parentGripperRowByFK_Gripper_VirtualGripper, "GripperID"), Name);
            }

            /// <summary>
            /// Arguments go in key order, gripper first, e.g. (5, 2) finds virtual gripper 2 of
            /// gripper 5.
            /// </summary>
            public VirtualGripperRow FindByGripperIDVirtualGripperID(int GripperID, int VirtualGripperID) => Find(GripperID, VirtualGripperID);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new VirtualGripperRow(builder);
        }

        public class VirtualGripperRow : PalletizationDataRow
        {
            internal VirtualGripperRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int VirtualGripperID { get => Get<int>(); set => Set(value); }
            public int GripperID { get => Get<int>(); set => Set(value); }
            public string Name { get => Get<string>(); set => Set(value); }
        }

        public class GripperZoneDataTable : PalletizationDataTable<GripperZoneRow>
        {
            public GripperZoneDataTable() : base("GripperZone")
            {
                // Both parent IDs come in as plain ints here rather than through a parent row.
                AddColumns(typeof(int), "GripperZoneID", "GripperID", "VirtualGripperID");
                // Zones are numbered within one virtual gripper of one gripper, so the key has
                // three parts with the zone last.
                SetPrimaryKey("GripperID", "VirtualGripperID", "GripperZoneID");
            }

            /// <summary>
            /// Values are passed in column order, zone ID first, though the key puts it last.
            /// </summary>
            public GripperZoneRow AddGripperZoneRow(int GripperZoneID, int GripperID, int VirtualGripperID) => AddRow(GripperZoneID, GripperID, VirtualGripperID);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new GripperZoneRow(builder);
        }

        public class GripperZoneRow : PalletizationDataRow
        {
            internal GripperZoneRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int GripperZoneID { get => Get<int>(); set => Set(value); }
            public int GripperID { get => Get<int>(); set => Set(value); }
            public int VirtualGripperID { get => Get<int>(); set => Set(value); }
        }

        public class ZoneGripAreaDataTable : PalletizationDataTable<ZoneGripAreaRow>
        {
            public ZoneGripAreaDataTable() : base("ZoneGripArea")
            {
                // All four columns form the key, so each row only records that one grip area
                // belongs to one zone, and the same pair added twice is refused by the key.
                AddColumns(typeof(int), "GripperID", "VirtualGripperID", "GripperZoneID", "GripAreaID");
                SetPrimaryKey("GripperID", "VirtualGripperID", "GripperZoneID", "GripAreaID");
            }

            public ZoneGripAreaRow AddZoneGripAreaRow(int GripperID, int VirtualGripperID, int GripperZoneID, int GripAreaID)
            {
                return AddRow(GripperID, VirtualGripperID, GripperZoneID, GripAreaID);
            }

            /// <summary>
            /// The arguments follow the column order, which in this table is also the key order.
            /// </summary>
            public ZoneGripAreaRow FindByGripperIDVirtualGripperIDGripperZoneIDGripAreaID(int GripperID, int VirtualGripperID, int GripperZoneID, int GripAreaID)
            {
                return Find(GripperID, VirtualGripperID, GripperZoneID, GripAreaID);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ZoneGripAreaRow(builder);
        }

        public class ZoneGripAreaRow : PalletizationDataRow
        {
            internal ZoneGripAreaRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int GripperID { get => Get<int>(); set => Set(value); }
            public int VirtualGripperID { get => Get<int>(); set => Set(value); }
            public int GripperZoneID { get => Get<int>(); set => Set(value); }
            public int GripAreaID { get => Get<int>(); set => Set(value); }
            /// <summary>The grip area this zone names, or null when the gripper has no such area.</summary>
            public GripAreaRow GripAreaRowParent => (GripAreaRow)Parent("FK_GripArea_ZoneGripArea");
        }

        public class ZoneSensorDataTable : PalletizationDataTable<ZoneSensorRow>
        {
            public ZoneSensorDataTable() : base("ZoneSensor")
            {
                // Mirrors ZoneGripArea with a sensor in place of the grip area; each row links one
                // sensor to one zone.
                AddColumns(typeof(int), "GripperID", "VirtualGripperID", "GripperZoneID", "SensorID");
                // The whole row is the key, so a sensor may sit in several zones but only once in
                // each.
                SetPrimaryKey("GripperID", "VirtualGripperID", "GripperZoneID", "SensorID");
            }

            public ZoneSensorRow AddZoneSensorRow(int GripperID, int VirtualGripperID, int GripperZoneID, int SensorID)
            {
                return AddRow(GripperID, VirtualGripperID, GripperZoneID, SensorID);
            }

            public ZoneSensorRow FindByGripperIDVirtualGripperIDGripperZoneIDSensorID(int GripperID, int VirtualGripperID, int GripperZoneID, int SensorID)
            {
                return Find(GripperID, VirtualGripperID, GripperZoneID, SensorID);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ZoneSensorRow(builder);
        }

        public class ZoneSensorRow : PalletizationDataRow
        {
            internal ZoneSensorRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int GripperID { get => Get<int>(); set => Set(value); }
            public int VirtualGripperID { get => Get<int>(); set => Set(value); }
            public int GripperZoneID { get => Get<int>(); set => Set(value); }
            public int SensorID { get => Get<int>(); set => Set(value); }
        }

        public class CellDataTable : PalletizationDataTable<CellRow>
        {
            public CellDataTable() : base("Cell")
            {
                AddColumns(typeof(int), "CellID");
                AddColumns(typeof(string), "Name");
                // GripperID ties the cell to one gripper, which CellRow.GripperRow reads back as a
                // row.
                AddColumns(typeof(int), "GripperID", "NumberOfInfeedStations", "NumberOfBuildStations",
                    "NumberOfPalletDispensingStations", "NumberOfSlipsheetDispensingStations");
                // CellID is not auto-increment, so cells are keyed by the IDs the caller sets.
                SetPrimaryKey("CellID");
            }

            public DataColumn NameColumn => Columns["Name"];
            public DataColumn GripperIDColumn => Columns["GripperID"];

            public CellRow FindByCellID(int CellID) => Find(CellID);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new CellRow(builder);
        }

        public class CellRow : PalletizationDataRow
        {
            internal CellRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int CellID { get => Get<int>(); set => Set(value); }
            public string Name { get => Get<string>(); set => Set(value); }
            public int GripperID { get => Get<int>(); set => Set(value); }
            public int NumberOfInfeedStations { get => Get<int>(); set => Set(value); }
            public int NumberOfBuildStations { get => Get<int>(); set => Set(value); }
            public int NumberOfPalletDispensingStations { get => Get<int>(); set => Set(value); }
            public int NumberOfSlipsheetDispensingStations { get => Get<int>(); set => Set(value); }
            public GripperRow GripperRow => (GripperRow)Parent("FK_Gripper_Cell");

            /// <summary>Text of the cell in a cell list, e.g. "3 - Line A".</summary>
            public override string ToString() => this["CellID"] + " - " + this["Name"];
        }

        /// <summary>Infeed stations; RobotPositionX and RobotPositionY are missing from older projects and may be null.</summary>
        public class InfeedStationDataTable : PalletizationDataTable<InfeedStationRow>
        {
            public InfeedStationDataTable() : base("InfeedStation")
            {
                // Stations are keyed by cell, then station, so each cell numbers its infeed
                // stations on its own.
                AddColumns(typeof(int), "CellID", "StationID");
                AddColumns(typeof(string), "Name");
                AddColumns(typeof(double), "Width");
                AddColumns(typeof(int), "Alignment", "FeedType");
                // ForkableSide is a byte, unlike the int Alignment and FeedType.
                AddColumns(typeof(byte), "ForkableSide");
                AddColumns(typeof(int), "GripperOrientationRestriction");
                // The roll columns follow the X and Y limits; the two robot position columns come
                // last.
                AddColumns(typeof(double), "NegativeConstraintX", "PositiveConstraintX", "NegativeConstraintY", "PositiveConstraintY",
                    "RollDiameter", "RollPitch", "FirstRollOffset", "RobotPositionX", "RobotPositionY");
                SetPrimaryKey("CellID", "StationID");
            }

            public DataColumn NameColumn => Columns["Name"];
            public DataColumn AlignmentColumn => Columns["Alignment"];

            public InfeedStationRow FindByCellIDStationID(int CellID, int StationID) => Find(CellID, StationID);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new InfeedStationRow(builder);
        }

        public class InfeedStationRow : PalletizationDataRow
        {
            internal InfeedStationRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int CellID { get => Get<int>(); set => Set(value); }
            public int StationID { get => Get<int>(); set => Set(value); }
            public string Name { get => Get<string>(); set => Set(value); }
            public double Width { get => Get<double>(); set => Set(value); }
            public int Alignment { get => Get<int>(); set => Set(value); }
            public int FeedType { get => Get<int>(); set => Set(value); }
            public byte ForkableSide { get => Get<byte>(); set => Set(value); }
            public int GripperOrientationRestriction { get => Get<int>(); set => Set(value); }
            public double NegativeConstraintX { get => Get<double>(); set => Set(value); }
            public double PositiveConstraintX { get => Get<double>(); set => Set(value); }
            public double NegativeConstraintY { get => Get<double>(); set => Set(value); }
            public double PositiveConstraintY { get => Get<double>(); set => Set(value); }
            public double RollDiameter { get => Get<double>(); set => Set(value); }
            public double RollPitch { get => Get<double>(); set => Set(value); }
            public double FirstRollOffset { get => Get<double>(); set => Set(value); }
            public double RobotPositionX { get => Get<double>(); set => Set(value); }
            public double RobotPositionY { get => Get<double>(); set => Set(value); }
            /// <summary>
            /// IsNull tests the stored value by column name; the build station row has no such
            /// checks for its own robot position columns.
            /// </summary>
            public bool IsRobotPositionXNull() => IsNull("RobotPositionX");
            public bool IsRobotPositionYNull() => IsNull("RobotPositionY");
        }

        public class BuildStationDataTable : PalletizationDataTable<BuildStationRow>
        {
            public BuildStationDataTable() : base("BuildStation")
            {
                AddColumns(typeof(int), "CellID", "StationID");
                AddColumns(typeof(string), "Name");
                // Orientation is a byte here, while infeed stations have no orientation column.
                AddColumns(typeof(byte), "Orientation");
                AddColumns(typeof(int), "GripperOrientationRestriction");
                AddColumns(typeof(double), "NegativeConstraintX", "PositiveConstraintX", "NegativeConstraintY", "PositiveConstraintY",
                    "RobotPositionX", "RobotPositionY");
                // Same (CellID, StationID) key as infeed stations but in a separate table, so a
                // build station and an infeed station of one cell may share a station number.
                SetPrimaryKey("CellID", "StationID");
            }

            public DataColumn NameColumn => Columns["Name"];

            public BuildStationRow FindByCellIDStationID(int CellID, int StationID) => Find(CellID, StationID);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new BuildStationRow(builder);
        }

        public class BuildStationRow : PalletizationDataRow
        {
            internal BuildStationRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int CellID { get => Get<int>(); set => Set(value); }
            public int StationID { get => Get<int>(); set => Set(value); }
            public string Name { get => Get<string>(); set => Set(value); }
            public byte Orientation { get => Get<byte>(); set => Set(value); }
            public int GripperOrientationRestriction { get => Get<int>(); set => Set(value); }
            public double NegativeConstraintX { get => Get<double>(); set => Set(value); }
            public double PositiveConstraintX { get => Get<double>(); set => Set(value); }
            public double NegativeConstraintY { get => Get<double>(); set => Set(value); }
            public double PositiveConstraintY { get => Get<double>(); set => Set(value); }
            public double RobotPositionX { get => Get<double>(); set => Set(value); }
            public double RobotPositionY { get => Get<double>(); set => Set(value); }
        }

        /// <summary>Pallet dispensers, keyed (StationID, CellID) in that order, unlike the other stations.</summary>
        public class PalletDispensingStationDataTable : PalletizationDataTable<PalletDispensingStationRow>
        {
            public PalletDispensingStationDataTable() : base("PalletDispensingStation")
            {
                // Columns are declared station first, matching the key, so FindByStationIDCellID
                // takes the station before the cell; passing the cell first, as for the other
                // stations, looks up another row or none.
                AddColumns(typeof(int), "StationID", "CellID");
                AddColumns(typeof(string), "Name");
                // PalletPackageID is an int, the same type as PackageID in the package table.
                AddColumns(typeof(int), "PalletPackageID");
                AddColumns(typeof(byte), "PalletOrientation");
                SetPrimaryKey("StationID", "CellID");
            }

            public DataColumn NameColumn => Columns["Name"];
            public DataColumn PalletPackageIDColumn => Columns["PalletPackageID"];

            public PalletDispensingStationRow FindByStationIDCellID(int StationID, int CellID) => Find(StationID, CellID);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new PalletDispensingStationRow(builder);
        }

        public class PalletDispensingStationRow : PalletizationDataRow
        {
            internal PalletDispensingStationRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int StationID { get => Get<int>(); set => Set(value); }
            public int CellID { get => Get<int>(); set => Set(value); }
            public string Name { get => Get<string>(); set => Set(value); }
            public int PalletPackageID { get => Get<int>(); set => Set(value); }
            public byte PalletOrientation { get => Get<byte>(); set => Set(value); }
        }

        public class SlipsheetDispensingStationDataTable : PalletizationDataTable<SlipsheetDispensingStationRow>
        {
            public SlipsheetDispensingStationDataTable() : base("SlipsheetDispensingStation")
            {
                // Back to (CellID, StationID) order, as for infeed and build stations.
                AddColumns(typeof(int), "CellID", "StationID");
                AddColumns(typeof(string), "Name");
                AddColumns(typeof(int), "SlipsheetPackageID");
                AddColumns(typeof(byte), "SlipsheetOrientation");
                SetPrimaryKey("CellID", "StationID");
            }

            public DataColumn NameColumn => Columns["Name"];
            public DataColumn SlipsheetPackageIDColumn => Columns["SlipsheetPackageID"];

            /// <summary>
            /// Arguments go cell first, the reverse of FindByStationIDCellID on pallet dispensers.
            /// </summary>
            public SlipsheetDispensingStationRow FindByCellIDStationID(int CellID, int StationID) => Find(CellID, StationID);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new SlipsheetDispensingStationRow(builder);
        }

        public class SlipsheetDispensingStationRow : PalletizationDataRow
        {
            internal SlipsheetDispensingStationRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int CellID { get => Get<int>(); set => Set(value); }
            public int StationID { get => Get<int>(); set => Set(value); }
            public string Name { get => Get<string>(); set => Set(value); }
            public int SlipsheetPackageID { get => Get<int>(); set => Set(value); }
            public byte SlipsheetOrientation { get => Get<byte>(); set => Set(value); }
        }

        /// <summary>Patterns of the project; PatternFileID is also the pattern file's name.</summary>
        public class PatternDataTable : PalletizationDataTable<PatternRow>
        {
            public PatternDataTable() : base("Pattern")
            {
                // PatternFileID is auto-increment, so unlike cells and stations the caller never
                // picks a pattern's ID.
                AddColumns(typeof(int), "PatternFileID", "CellID");
                AddColumns(typeof(string), "Name", "Path");
                SetAutoIncrement("PatternFileID");
                // The key is the file ID alone, so pattern IDs are unique across all cells, not
                // per cell.
                SetPrimaryKey("PatternFileID");
            }

            public PatternRow AddPatternRow(CellRow parentCellRowByFK_Cell_Pattern, string Name, string Path)
            {
                // null takes the PatternFileID position and the cell row supplies CellID, e.g.
                // adding to cell 3 gives a row with the next auto-increment file ID and CellID 3.
                return AddRow(null, ParentKey(parentCellRowByFK_Cell_Pattern, "CellID"), Name, Path);
            }

            public PatternRow FindByPatternFileID(int PatternFileID) => Find(PatternFileID);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new PatternRow(builder);
        }

        public class PatternRow : PalletizationDataRow
        {
            internal PatternRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int PatternFileID { get => Get<int>(); set => Set(value); }
            public int CellID { get => Get<int>(); set => Set(value); }
            public string Name { get => Get<string>(); set => Set(value); }
            public string Path { get => Get<string>(); set => Set(value); }
        }

        /// <summary>One row holding the project's GUID.</summary>
        public class DatabaseDataTable : PalletizationDataTable<DatabaseRow>
        {
            public DatabaseDataTable() : base("Database")
            {
                // No primary key is declared, so Rows.Find on this table throws a
                // MissingPrimaryKeyException.
                AddColumns(typeof(string), "GUID");
            }

            /// <summary>
            /// Takes just the GUID, the table's only column.
            /// </summary>
            public DatabaseRow AddDatabaseRow(string GUID) => AddRow(GUID);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DatabaseRow(builder);
        }

        public class DatabaseRow : PalletizationDataRow
        {
            internal DatabaseRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// The GUID is kept as a string, not a Guid, so its format is whatever text was stored.
            /// </summary>
            public string GUID { get => Get<string>(); set => Set(value); }
        }
    }
}
