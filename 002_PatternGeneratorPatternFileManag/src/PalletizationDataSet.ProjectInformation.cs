/*
 * Declares the ProjectInformation table and its typed row inside the partial PalletizationDataSet.
 * The table constructor lays out the columns in a fixed order with an integer key, the row mirrors
 * every column with a typed property, and the data set reaches the table by its name.
 */
using System.Data;

namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// The project settings that the project file carries and no configuration file holds: ID
    /// types, build limits, the security check and the user defined data. PatternFileManager adds
    /// this table to every data set it is given and keeps one row in it.
    /// </summary>
    public partial class PalletizationDataSet
    {
        /// <summary>
        /// Tables returns null for a missing name, which the cast passes on, so this is null until
        /// the table has been added; a table of that name but of another type makes the cast throw.
        /// </summary>
        public ProjectInformationDataTable ProjectInformation => (ProjectInformationDataTable)Tables["ProjectInformation"];

        public class ProjectInformationDataTable : PalletizationDataTable<ProjectInformationRow>
        {
            public ProjectInformationDataTable() : base("ProjectInformation")
            {
                AddColumns(typeof(int), "ProjectInformationID");
                AddColumns(typeof(string), "ProductIDType", "PatternIDType");
                // The two build limits are doubles; no unit is fixed here.
                AddColumns(typeof(double), "MaxBuildHeight", "MaxBuildWeight");
                AddColumns(typeof(bool), "SecurityCheck");
                AddColumns(typeof(string), "SecurityCheckPassword",
                    "UserDefinedValueName1", "UserDefinedValueName2", "UserDefinedValueName3", "UserDefinedValueName4");
                // The four value types are ints, paired by number with the four value names
                // declared just before.
                AddColumns(typeof(int), "UserDefinedValueType1", "UserDefinedValueType2", "UserDefinedValueType3", "UserDefinedValueType4");
                // One integer key column, so FindByProjectInformationID reaches the row by that
                // single ID, and a second row with the same ID is refused with a
                // ConstraintException.
                SetPrimaryKey("ProjectInformationID");
            }

            public ProjectInformationRow FindByProjectInformationID(int ProjectInformationID) => Find(ProjectInformationID);

            /// <summary>
            /// This override is what makes every row the table creates a ProjectInformationRow, so
            /// typed rows can be handed out by cast.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ProjectInformationRow(builder);
        }

        public class ProjectInformationRow : PalletizationDataRow
        {
            internal ProjectInformationRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int ProjectInformationID { get => Get<int>(); set => Set(value); }
            public string ProductIDType { get => Get<string>(); set => Set(value); }
            public string PatternIDType { get => Get<string>(); set => Set(value); }
            public double MaxBuildHeight { get => Get<double>(); set => Set(value); }
            public double MaxBuildWeight { get => Get<double>(); set => Set(value); }
            public bool SecurityCheck { get => Get<bool>(); set => Set(value); }
            public string SecurityCheckPassword { get => Get<string>(); set => Set(value); }
            public string UserDefinedValueName1 { get => Get<string>(); set => Set(value); }
            public string UserDefinedValueName2 { get => Get<string>(); set => Set(value); }
            public string UserDefinedValueName3 { get => Get<string>(); set => Set(value); }
            public string UserDefinedValueName4 { get => Get<string>(); set => Set(value); }
            public int UserDefinedValueType1 { get => Get<int>(); set => Set(value); }
            public int UserDefinedValueType2 { get => Get<int>(); set => Set(value); }
            public int UserDefinedValueType3 { get => Get<int>(); set => Set(value); }
            public int UserDefinedValueType4 { get => Get<int>(); set => Set(value); }
        }
    }
}
