using System;
using System.Data;
using System.Runtime.CompilerServices;

namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// Typed data set of a project: packages, grippers with their grip areas, sensors and virtual
    /// grippers, cells with their stations, and the patterns. A project file is this data set's
    /// WriteXml output. Tables, columns and relations are looked up by name, so Copy and Clone
    /// give working typed sets too.
    /// </summary>
    public partial class PalletizationDataSet : DataSet
    {
        /// <summary>Version written into every pattern file.</summary>
        public static readonly Version CurrentVersion = new Version(4, 0, 0);

        /// <summary>Version of the PC software written into every pattern file.</summary>
        public static readonly Version CurrentPCVersion = new Version(4, 0, 0);

        /// <summary>Values of Package.Type, as written into pattern files.</summary>
        public static class PackageTypeEnum
        {
            public const int CARDBOARD_BOX = 1;
            public const int PALLET = 2;
            public const int SLIPSHEET = 3;
            public const int CARDBOARD_BOX_ECONOMICAL = 4;
        }

        /// <summary>Station types, as written into pattern files.</summary>
        public static class StationTypeEnum
        {
            public const int BUILD_STATION = 1;
            public const int INFEED = 2;
            public const int PALLET_DISP = 3;
            public const int SLIPSHEET_DISP = 4;
        }

        public PalletizationDataSet()
        {
            DataSetName = "PalletizationDataSet";
            Namespace = "http://tempuri.org/PalletizationDataSet.xsd";
            Tables.AddRange(new DataTable[]
            {
                new PackageDataTable(), new GripperDataTable(), new GripAreaDataTable(), new SensorDataTable(),
                new VirtualGripperDataTable(), new GripperZoneDataTable(), new ZoneGripAreaDataTable(), new ZoneSensorDataTable(),
                new CellDataTable(), new InfeedStationDataTable(), new BuildStationDataTable(), new PalletDispensingStationDataTable(),
                new SlipsheetDispensingStationDataTable(), new PatternDataTable(), new DatabaseDataTable(),
                new ProjectInformationDataTable()
            });
            // Relations only, with no foreign-key constraints: a zone may name a grip area that is
            // gone (validation reports it), and a gripper or cell is replaced on import by deleting
            // it and importing it again, which must leave its cells and patterns in place.
            AddRelation("FK_Gripper_Cell", Gripper, Cell, "GripperID");
            AddRelation("FK_Gripper_GripArea", Gripper, GripArea, "GripperID");
            AddRelation("FK_Gripper_Sensor", Gripper, Sensor, "GripperID");
            AddRelation("FK_Gripper_VirtualGripper", Gripper, VirtualGripper, "GripperID");
            AddRelation("FK_Cell_Pattern", Cell, Pattern, "CellID");
            AddRelation("FK_GripArea_ZoneGripArea", GripArea, ZoneGripArea, "GripperID", "GripAreaID");
        }

        public PackageDataTable Package => (PackageDataTable)Tables["Package"];
        public GripperDataTable Gripper => (GripperDataTable)Tables["Gripper"];
        public GripAreaDataTable GripArea => (GripAreaDataTable)Tables["GripArea"];
        public SensorDataTable Sensor => (SensorDataTable)Tables["Sensor"];
        public VirtualGripperDataTable VirtualGripper => (VirtualGripperDataTable)Tables["VirtualGripper"];
        public GripperZoneDataTable GripperZone => (GripperZoneDataTable)Tables["GripperZone"];
        public ZoneGripAreaDataTable ZoneGripArea => (ZoneGripAreaDataTable)Tables["ZoneGripArea"];
        public ZoneSensorDataTable ZoneSensor => (ZoneSensorDataTable)Tables["ZoneSensor"];
        public CellDataTable Cell => (CellDataTable)Tables["Cell"];
        public InfeedStationDataTable InfeedStation => (InfeedStationDataTable)Tables["InfeedStation"];
        public BuildStationDataTable BuildStation => (BuildStationDataTable)Tables["BuildStation"];
        public PalletDispensingStationDataTable PalletDispensingStation => (PalletDispensingStationDataTable)Tables["PalletDispensingStation"];
        public SlipsheetDispensingStationDataTable SlipsheetDispensingStation => (SlipsheetDispensingStationDataTable)Tables["SlipsheetDispensingStation"];
        public PatternDataTable Pattern => (PatternDataTable)Tables["Pattern"];
        public DatabaseDataTable Database => (DatabaseDataTable)Tables["Database"];

        private void AddRelation(string name, DataTable parent, DataTable child, params string[] columns)
        {
            Relations.Add(new DataRelation(name, Array.ConvertAll(columns, c => parent.Columns[c]), Array.ConvertAll(columns, c => child.Columns[c]), false));
        }

        /// <summary>
        /// Gives the project a new GUID, adding the Database row if there is none. Pattern files
        /// carry this GUID to tie them to their project.
        /// </summary>
        public void GenerateGUID()
        {
            DatabaseRow row = Database.Count > 0 ? (DatabaseRow)Database.Rows[0] : Database.AddDatabaseRow(null);
            row.GUID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Moves a gripper position, in place, from its TCP to the centre of the gripper body. The
        /// body reaches NegativeConstraint below and PositiveConstraint above the TCP on each axis
        /// of the gripper, and the gripper is turned counter-clockwise by orientation degrees.
        /// mirrorY is true where the layout is seen from above (patterns, top views) and false in
        /// the view from below, where the gripper's Y axis keeps its data sense.
        /// </summary>
        public void GetGripperCenterCoordFromTCP(GripperRow gripperRow, ref double positionX, ref double positionY, double orientation, bool mirrorY)
        {
            MoveByCenterOffset(gripperRow, ref positionX, ref positionY, orientation, mirrorY, 1);
        }

        /// <summary>Inverse of GetGripperCenterCoordFromTCP: from the gripper body's centre to its TCP.</summary>
        public void GetGripperTCPFromCenterCoord(GripperRow gripperRow, ref double positionX, ref double positionY, double orientation, bool mirrorY)
        {
            MoveByCenterOffset(gripperRow, ref positionX, ref positionY, orientation, mirrorY, -1);
        }

        private static void MoveByCenterOffset(GripperRow gripperRow, ref double positionX, ref double positionY, double orientation, bool mirrorY, int sense)
        {
            double offsetX = (gripperRow.PositiveConstraintX - gripperRow.NegativeConstraintX) / 2;
            double offsetY = (gripperRow.PositiveConstraintY - gripperRow.NegativeConstraintY) / 2 * (mirrorY ? -1 : 1);
            double angle = orientation % 360;
            double cos, sin;
            // Quarter turns are taken exactly, so that a conversion and its inverse meet again.
            if (angle % 90 == 0)
            {
                int quarter = (int)((angle + 360) / 90) % 4;
                cos = new[] { 1, 0, -1, 0 }[quarter];
                sin = new[] { 0, 1, 0, -1 }[quarter];
            }
            else
            {
                cos = Math.Cos(angle * Math.PI / 180);
                sin = Math.Sin(angle * Math.PI / 180);
            }
            positionX += sense * (offsetX * cos - offsetY * sin);
            positionY += sense * (offsetX * sin + offsetY * cos);
        }

        /// <summary>Shared part of the typed tables: name, row type, Count, keys and row adding.</summary>
        public abstract class PalletizationDataTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
        {
            protected PalletizationDataTable(string tableName)
            {
                TableName = tableName;
            }

            public int Count => Rows.Count;

            protected override Type GetRowType() => typeof(TRow);

            protected void AddColumns(Type type, params string[] names)
            {
                foreach (string name in names)
                {
                    Columns.Add(name, type);
                }
            }

            protected void SetAutoIncrement(string name)
            {
                Columns[name].AutoIncrement = true;
                Columns[name].AutoIncrementSeed = 1;
                Columns[name].AutoIncrementStep = 1;
            }

            protected void SetPrimaryKey(params string[] names)
            {
                PrimaryKey = Array.ConvertAll(names, n => Columns[n]);
            }

            /// <summary>Values in column order; null leaves a column to its auto-increment.</summary>
            protected TRow AddRow(params object[] values)
            {
                TRow row = (TRow)NewRow();
                row.ItemArray = values;
                Rows.Add(row);
                return row;
            }

            protected TRow Find(params object[] keys) => (TRow)Rows.Find(keys);

            /// <summary>Key of a parent row for AddRow, or null to leave the column unset.</summary>
            protected static object ParentKey(DataRow parent, string column) => parent?[column];
        }

        /// <summary>Shared part of the typed rows: column values read and written by property name.</summary>
        public abstract class PalletizationDataRow : DataRow
        {
            protected PalletizationDataRow(DataRowBuilder builder) : base(builder)
            {
            }

            protected T Get<T>([CallerMemberName] string column = null)
            {
                object value = this[column];
                if (value is DBNull)
                {
                    throw new StrongTypingException("The value for column '" + column + "' in table '" + Table.TableName + "' is DBNull.");
                }
                return (T)value;
            }

            protected void Set(object value, [CallerMemberName] string column = null)
            {
                this[column] = value;
            }

            protected DataRow Parent(string relation) => GetParentRow(Table.DataSet.Relations[relation]);
        }
    }
}
