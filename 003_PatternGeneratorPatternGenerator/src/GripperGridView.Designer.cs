namespace PatternGenerator.PatternGeneratorEditor
{
    partial class GripperGridView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gripperDataGridView = new System.Windows.Forms.DataGridView();
            this.gripperIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.negativeConstraintXDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.positiveConstraintXDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.negativeConstraintYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.positiveConstraintYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gripperDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // gripperDataGridView
            // 
            this.gripperDataGridView.AllowUserToAddRows = false;
            this.gripperDataGridView.AllowUserToDeleteRows = false;
            this.gripperDataGridView.AllowUserToResizeRows = false;
            this.gripperDataGridView.AutoGenerateColumns = false;
            this.gripperDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gripperDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.gripperIDDataGridViewTextBoxColumn,
            this.typeDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.negativeConstraintXDataGridViewTextBoxColumn,
            this.positiveConstraintXDataGridViewTextBoxColumn,
            this.negativeConstraintYDataGridViewTextBoxColumn,
            this.positiveConstraintYDataGridViewTextBoxColumn});
            this.gripperDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gripperDataGridView.Location = new System.Drawing.Point(0, 0);
            this.gripperDataGridView.MultiSelect = true;
            this.gripperDataGridView.Name = "gripperDataGridView";
            this.gripperDataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.gripperDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gripperDataGridView.Size = new System.Drawing.Size(760, 240);
            this.gripperDataGridView.TabIndex = 0;
            this.gripperDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gripperDataGridView_CellFormatting);
            this.gripperDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gripperDataGridView_CellValueChanged);
            this.gripperDataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.gripperDataGridView_CellValidating);
            this.gripperDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gripperDataGridView_DataError);
            this.gripperDataGridView.SelectionChanged += new System.EventHandler(this.gripperDataGridView_SelectionChanged);
            // 
            // gripperIDDataGridViewTextBoxColumn
            // 
            this.gripperIDDataGridViewTextBoxColumn.DataPropertyName = "GripperID";
            this.gripperIDDataGridViewTextBoxColumn.HeaderText = "GripperID";
            this.gripperIDDataGridViewTextBoxColumn.Name = "gripperIDDataGridViewTextBoxColumn";
            this.gripperIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.gripperIDDataGridViewTextBoxColumn.Width = 80;
            // 
            // typeDataGridViewTextBoxColumn
            // 
            this.typeDataGridViewTextBoxColumn.DataPropertyName = "Type";
            this.typeDataGridViewTextBoxColumn.HeaderText = "Type";
            this.typeDataGridViewTextBoxColumn.Name = "typeDataGridViewTextBoxColumn";
            this.typeDataGridViewTextBoxColumn.ReadOnly = true;
            this.typeDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.typeDataGridViewTextBoxColumn.Width = 140;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.Width = 160;
            // 
            // negativeConstraintXDataGridViewTextBoxColumn
            // 
            this.negativeConstraintXDataGridViewTextBoxColumn.DataPropertyName = "NegativeConstraintX";
            this.negativeConstraintXDataGridViewTextBoxColumn.HeaderText = "NegativeConstraintX";
            this.negativeConstraintXDataGridViewTextBoxColumn.Name = "negativeConstraintXDataGridViewTextBoxColumn";
            this.negativeConstraintXDataGridViewTextBoxColumn.Width = 110;
            // 
            // positiveConstraintXDataGridViewTextBoxColumn
            // 
            this.positiveConstraintXDataGridViewTextBoxColumn.DataPropertyName = "PositiveConstraintX";
            this.positiveConstraintXDataGridViewTextBoxColumn.HeaderText = "PositiveConstraintX";
            this.positiveConstraintXDataGridViewTextBoxColumn.Name = "positiveConstraintXDataGridViewTextBoxColumn";
            this.positiveConstraintXDataGridViewTextBoxColumn.Width = 110;
            // 
            // negativeConstraintYDataGridViewTextBoxColumn
            // 
            this.negativeConstraintYDataGridViewTextBoxColumn.DataPropertyName = "NegativeConstraintY";
            this.negativeConstraintYDataGridViewTextBoxColumn.HeaderText = "NegativeConstraintY";
            this.negativeConstraintYDataGridViewTextBoxColumn.Name = "negativeConstraintYDataGridViewTextBoxColumn";
            this.negativeConstraintYDataGridViewTextBoxColumn.Width = 110;
            // 
            // positiveConstraintYDataGridViewTextBoxColumn
            // 
            this.positiveConstraintYDataGridViewTextBoxColumn.DataPropertyName = "PositiveConstraintY";
            this.positiveConstraintYDataGridViewTextBoxColumn.HeaderText = "PositiveConstraintY";
            this.positiveConstraintYDataGridViewTextBoxColumn.Name = "positiveConstraintYDataGridViewTextBoxColumn";
            this.positiveConstraintYDataGridViewTextBoxColumn.Width = 110;
            // 
            // GripperGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gripperDataGridView);
            this.Name = "GripperGridView";
            this.Size = new System.Drawing.Size(760, 240);
            this.Load += new System.EventHandler(this.GripperGridView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gripperDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView gripperDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn gripperIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn negativeConstraintXDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn positiveConstraintXDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn negativeConstraintYDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn positiveConstraintYDataGridViewTextBoxColumn;
    }
}
