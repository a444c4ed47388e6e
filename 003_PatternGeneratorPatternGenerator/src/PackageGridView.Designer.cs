namespace PatternGenerator.PatternGeneratorEditor
{
    partial class PackageGridView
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.palletizationDataSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.packageDataGridView = new System.Windows.Forms.DataGridView();
            this.palletizationDataSet = new PatternGenerator.PatternFileManager.PalletizationDataSet();
            this.packageIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.productIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lengthXDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.widthYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.heightZDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.weightDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accelerationDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.velocityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelPositionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.OverlapSides = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OverlapTop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OverlapBottom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.palletizationDataSetBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packageDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.palletizationDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // palletizationDataSetBindingSource
            // 
            this.palletizationDataSetBindingSource.DataSource = typeof(PatternGenerator.PatternFileManager.PalletizationDataSet);
            this.palletizationDataSetBindingSource.Position = 0;
            // 
            // packageDataGridView
            // 
            this.packageDataGridView.AllowUserToAddRows = false;
            this.packageDataGridView.AllowUserToDeleteRows = false;
            this.packageDataGridView.AllowUserToResizeRows = false;
            this.packageDataGridView.AutoGenerateColumns = false;
            this.packageDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.packageDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.packageIDDataGridViewTextBoxColumn,
            this.productIDDataGridViewTextBoxColumn,
            this.typeDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.lengthXDataGridViewTextBoxColumn,
            this.widthYDataGridViewTextBoxColumn,
            this.heightZDataGridViewTextBoxColumn,
            this.weightDataGridViewTextBoxColumn,
            this.accelerationDataGridViewTextBoxColumn,
            this.velocityDataGridViewTextBoxColumn,
            this.labelPositionDataGridViewTextBoxColumn,
            this.OverlapSides,
            this.OverlapTop,
            this.OverlapBottom});
            this.packageDataGridView.DataMember = "Package";
            this.packageDataGridView.DataSource = this.palletizationDataSet;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.packageDataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            this.packageDataGridView.Dock = System.Windows.Forms.DockStyle.Left;
            this.packageDataGridView.Location = new System.Drawing.Point(0, 0);
            this.packageDataGridView.MultiSelect = false;
            this.packageDataGridView.Name = "packageDataGridView";
            this.packageDataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.packageDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.packageDataGridView.Size = new System.Drawing.Size(1153, 479);
            this.packageDataGridView.TabIndex = 6;
            this.packageDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.packageDataGridView_CellClick);
            this.packageDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.packageDataGridView_CellDoubleClick);
            this.packageDataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.packageDataGridView_CellEndEdit);
            this.packageDataGridView.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.packageDataGridView_CellEnter);
            this.packageDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.packageDataGridView_CellFormatting);
            this.packageDataGridView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.packageDataGridView_CellMouseDown);
            this.packageDataGridView.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.packageDataGridView_CellParsing);
            this.packageDataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.PackageDataGridView_CellValidating);
            this.packageDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.PackageDataGridView_CellValueChanged);
            this.packageDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.PackageDataGridView_DataError);
            this.packageDataGridView.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.packageDataGridView_RowEnter);
            this.packageDataGridView.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.packageDataGridView_RowHeaderMouseClick);
            this.packageDataGridView.RowHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.packageDataGridView_RowHeaderMouseDoubleClick);
            this.packageDataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.PackageDataGridView_RowsAdded);
            this.packageDataGridView.SelectionChanged += new System.EventHandler(this.PackageDataGridView_SelectionChanged);
            this.packageDataGridView.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.packageDataGridView_UserDeletingRow);
            this.packageDataGridView.Enter += new System.EventHandler(this.packageDataGridView_Enter);
            this.packageDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.packageDataGridView_KeyDown);
            // 
            // palletizationDataSet
            // 
            this.palletizationDataSet.DataSetName = "PalletizationDataSet";
            this.palletizationDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // packageIDDataGridViewTextBoxColumn
            // 
            this.packageIDDataGridViewTextBoxColumn.DataPropertyName = "PackageID";
            this.packageIDDataGridViewTextBoxColumn.HeaderText = "PackageID";
            this.packageIDDataGridViewTextBoxColumn.Name = "packageIDDataGridViewTextBoxColumn";
            this.packageIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.packageIDDataGridViewTextBoxColumn.Visible = false;
            this.packageIDDataGridViewTextBoxColumn.Width = 120;
            // 
            // productIDDataGridViewTextBoxColumn
            // 
            this.productIDDataGridViewTextBoxColumn.DataPropertyName = "ProductID";
            this.productIDDataGridViewTextBoxColumn.HeaderText = "ProductID";
            this.productIDDataGridViewTextBoxColumn.Name = "productIDDataGridViewTextBoxColumn";
            this.productIDDataGridViewTextBoxColumn.Width = 120;
            // 
            // typeDataGridViewTextBoxColumn
            // 
            this.typeDataGridViewTextBoxColumn.DataPropertyName = "Type";
            this.typeDataGridViewTextBoxColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.typeDataGridViewTextBoxColumn.HeaderText = "Type";
            this.typeDataGridViewTextBoxColumn.Name = "typeDataGridViewTextBoxColumn";
            this.typeDataGridViewTextBoxColumn.ReadOnly = true;
            this.typeDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.typeDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.typeDataGridViewTextBoxColumn.Width = 120;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.Width = 160;
            // 
            // lengthXDataGridViewTextBoxColumn
            // 
            this.lengthXDataGridViewTextBoxColumn.DataPropertyName = "LengthX";
            this.lengthXDataGridViewTextBoxColumn.HeaderText = "LengthX";
            this.lengthXDataGridViewTextBoxColumn.Name = "lengthXDataGridViewTextBoxColumn";
            // 
            // widthYDataGridViewTextBoxColumn
            // 
            this.widthYDataGridViewTextBoxColumn.DataPropertyName = "WidthY";
            this.widthYDataGridViewTextBoxColumn.HeaderText = "WidthY";
            this.widthYDataGridViewTextBoxColumn.Name = "widthYDataGridViewTextBoxColumn";
            // 
            // heightZDataGridViewTextBoxColumn
            // 
            this.heightZDataGridViewTextBoxColumn.DataPropertyName = "HeightZ";
            this.heightZDataGridViewTextBoxColumn.HeaderText = "HeightZ";
            this.heightZDataGridViewTextBoxColumn.Name = "heightZDataGridViewTextBoxColumn";
            // 
            // weightDataGridViewTextBoxColumn
            // 
            this.weightDataGridViewTextBoxColumn.DataPropertyName = "Weight";
            this.weightDataGridViewTextBoxColumn.HeaderText = "Weight";
            this.weightDataGridViewTextBoxColumn.Name = "weightDataGridViewTextBoxColumn";
            // 
            // accelerationDataGridViewTextBoxColumn
            // 
            this.accelerationDataGridViewTextBoxColumn.DataPropertyName = "Acceleration";
            this.accelerationDataGridViewTextBoxColumn.HeaderText = "Acceleration";
            this.accelerationDataGridViewTextBoxColumn.Name = "accelerationDataGridViewTextBoxColumn";
            this.accelerationDataGridViewTextBoxColumn.Width = 110;
            // 
            // velocityDataGridViewTextBoxColumn
            // 
            this.velocityDataGridViewTextBoxColumn.DataPropertyName = "Velocity";
            this.velocityDataGridViewTextBoxColumn.HeaderText = "Velocity";
            this.velocityDataGridViewTextBoxColumn.Name = "velocityDataGridViewTextBoxColumn";
            // 
            // labelPositionDataGridViewTextBoxColumn
            // 
            this.labelPositionDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.labelPositionDataGridViewTextBoxColumn.DataPropertyName = "LabelPosition";
            this.labelPositionDataGridViewTextBoxColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.labelPositionDataGridViewTextBoxColumn.HeaderText = "LabelPosition";
            this.labelPositionDataGridViewTextBoxColumn.Name = "labelPositionDataGridViewTextBoxColumn";
            this.labelPositionDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.labelPositionDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // OverlapSides
            // 
            this.OverlapSides.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.OverlapSides.DataPropertyName = "OverlapSides";
            this.OverlapSides.HeaderText = "OverlapSides";
            this.OverlapSides.Name = "OverlapSides";
            this.OverlapSides.Visible = false;
            // 
            // OverlapTop
            // 
            this.OverlapTop.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.OverlapTop.DataPropertyName = "OverlapTop";
            this.OverlapTop.HeaderText = "OverlapTop";
            this.OverlapTop.Name = "OverlapTop";
            this.OverlapTop.Visible = false;
            // 
            // OverlapBottom
            // 
            this.OverlapBottom.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.OverlapBottom.DataPropertyName = "OverlapBottom";
            this.OverlapBottom.HeaderText = "OverlapBottom";
            this.OverlapBottom.Name = "OverlapBottom";
            this.OverlapBottom.Visible = false;
            // 
            // PackageGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.packageDataGridView);
            this.Name = "PackageGridView";
            this.Size = new System.Drawing.Size(1170, 479);
            this.Load += new System.EventHandler(this.PackageEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.palletizationDataSetBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packageDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.palletizationDataSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource palletizationDataSetBindingSource;
        private System.Windows.Forms.DataGridView packageDataGridView;
        private PatternFileManager.PalletizationDataSet palletizationDataSet;
        private System.Windows.Forms.DataGridViewTextBoxColumn packageIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn productIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn typeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lengthXDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn widthYDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn heightZDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn weightDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn accelerationDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn velocityDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn labelPositionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn OverlapSides;
        private System.Windows.Forms.DataGridViewTextBoxColumn OverlapTop;
        private System.Windows.Forms.DataGridViewTextBoxColumn OverlapBottom;
    }
}
