using System;
using System.Data;
using System.Drawing;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Grid of the stations of one kind of one cell, with the help picture that explains their
    /// values. Edits write the cell's station rows; InfeedStationEditor and BuildStationEditor give
    /// the table and its columns.
    /// </summary>
    public abstract partial class StationEditor : CommandHandlerControl
    {
        /// <summary>
        /// Picture shown under the grid; set before the editor is shown
        /// </summary>
        public Image helpImage;

        private int cellID;

        protected StationEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The table of the stations shown, of every cell
        /// </summary>
        protected abstract DataTable StationTable { get; }

        private void StationEditor_Load(object sender, EventArgs e)
        {
            helpPictureBox.Image = helpImage;
            ResizeDataGridView();
        }

        public bool DataGridViewPopulated
        {
            set { dataGridView.Populated = value; }
        }

        public override void SetPatternFileManager(PatternFileManager.PatternFileManager patternFileManager)
        {
            base.SetPatternFileManager(patternFileManager);
            dataGridView.SetPatternFileManager(patternFileManager);
        }

        /// <summary>
        /// Shows the stations of the cell
        /// </summary>
        public void SetSelectedCellID(int cellID)
        {
            this.cellID = cellID;
            SetGridViewData();
            ResizeDataGridView();
        }

        public void SetGridViewData()
        {
            dataGridView.SetRows(StationTable, cellID);
        }

        /// <summary>
        /// Fits the grid to its columns and rows and puts the help picture under it
        /// </summary>
        public void ResizeDataGridView()
        {
            dataGridView.FitToContent();
            helpPictureBox.Location = new Point(dataGridView.Left, dataGridView.Bottom + 10);
        }

        /// <summary>
        /// bSave ends the edit in progress, so its value is written to the row; otherwise the
        /// grid shows the rows again.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            if (bSave)
            {
                dataGridView.EndEdits();
            }
            else
            {
                dataGridView.Refresh();
            }
        }

        public override void ValidateSecurityCheck(bool PermissionValid)
        {
            dataGridView.SetLocked(!PermissionValid);
        }
    }
}
