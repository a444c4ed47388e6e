namespace PatternGenerator
{
    partial class DatabaseImportExportTool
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseImportExportTool));
            this.tablesGroupBox = new System.Windows.Forms.GroupBox();
            this.cellsCheckBox = new System.Windows.Forms.CheckBox();
            this.grippersCheckBox = new System.Windows.Forms.CheckBox();
            this.packagesCheckBox = new System.Windows.Forms.CheckBox();
            this.button = new System.Windows.Forms.Button();
            this.dataTabControl = new PatternGenerator.WinformExtensions.CustomTabControl();
            this.existingDataLabel = new System.Windows.Forms.Label();
            this.existingDataComboBox = new System.Windows.Forms.ComboBox();
            this.onlySelectedCheckBox = new System.Windows.Forms.CheckBox();
            this.tablesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // tablesGroupBox
            // 
            this.tablesGroupBox.Controls.Add(this.cellsCheckBox);
            this.tablesGroupBox.Controls.Add(this.grippersCheckBox);
            this.tablesGroupBox.Controls.Add(this.packagesCheckBox);
            this.tablesGroupBox.Location = new System.Drawing.Point(25, 33);
            this.tablesGroupBox.Name = "tablesGroupBox";
            this.tablesGroupBox.Size = new System.Drawing.Size(124, 163);
            this.tablesGroupBox.TabIndex = 3;
            this.tablesGroupBox.TabStop = false;
            this.tablesGroupBox.Text = "Tables";
            // 
            // cellsCheckBox
            // 
            this.cellsCheckBox.AutoSize = true;
            this.cellsCheckBox.Location = new System.Drawing.Point(29, 124);
            this.cellsCheckBox.Name = "cellsCheckBox";
            this.cellsCheckBox.Size = new System.Drawing.Size(48, 17);
            this.cellsCheckBox.TabIndex = 2;
            this.cellsCheckBox.Text = "Cells";
            this.cellsCheckBox.UseVisualStyleBackColor = true;
            this.cellsCheckBox.CheckedChanged += new System.EventHandler(this.cellsCheckBox_CheckedChanged);
            // 
            // grippersCheckBox
            // 
            this.grippersCheckBox.AutoSize = true;
            this.grippersCheckBox.Location = new System.Drawing.Point(29, 77);
            this.grippersCheckBox.Name = "grippersCheckBox";
            this.grippersCheckBox.Size = new System.Drawing.Size(65, 17);
            this.grippersCheckBox.TabIndex = 1;
            this.grippersCheckBox.Text = "Grippers";
            this.grippersCheckBox.UseVisualStyleBackColor = true;
            this.grippersCheckBox.CheckedChanged += new System.EventHandler(this.grippersCheckBox_CheckedChanged);
            // 
            // packagesCheckBox
            // 
            this.packagesCheckBox.AutoSize = true;
            this.packagesCheckBox.Location = new System.Drawing.Point(29, 30);
            this.packagesCheckBox.Name = "packagesCheckBox";
            this.packagesCheckBox.Size = new System.Drawing.Size(74, 17);
            this.packagesCheckBox.TabIndex = 0;
            this.packagesCheckBox.Text = "Packages";
            this.packagesCheckBox.UseVisualStyleBackColor = true;
            this.packagesCheckBox.CheckedChanged += new System.EventHandler(this.packageCheckBox_CheckedChanged);
            // 
            // button
            // 
            this.button.Location = new System.Drawing.Point(653, 366);
            this.button.Name = "button";
            this.button.Size = new System.Drawing.Size(75, 23);
            this.button.TabIndex = 4;
            this.button.Text = "button";
            this.button.UseVisualStyleBackColor = true;
            this.button.Click += new System.EventHandler(this.button_Click);
            // 
            // dataTabControl
            // 
            this.dataTabControl.CloseButtonEnabled = false;
            this.dataTabControl.ConfirmOnTabClose = false;
            this.dataTabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.dataTabControl.Location = new System.Drawing.Point(211, 33);
            this.dataTabControl.Name = "dataTabControl";
            this.dataTabControl.SelectedIndex = 0;
            this.dataTabControl.Size = new System.Drawing.Size(517, 293);
            this.dataTabControl.TabIndex = 7;
            this.dataTabControl.TabStop = false;
            // 
            // existingDataLabel
            // 
            this.existingDataLabel.AutoSize = true;
            this.existingDataLabel.Location = new System.Drawing.Point(22, 279);
            this.existingDataLabel.Name = "existingDataLabel";
            this.existingDataLabel.Size = new System.Drawing.Size(70, 13);
            this.existingDataLabel.TabIndex = 8;
            this.existingDataLabel.Text = "Existing data:";
            // 
            // existingDataComboBox
            // 
            this.existingDataComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.existingDataComboBox.FormattingEnabled = true;
            this.existingDataComboBox.Location = new System.Drawing.Point(25, 305);
            this.existingDataComboBox.Name = "existingDataComboBox";
            this.existingDataComboBox.Size = new System.Drawing.Size(121, 21);
            this.existingDataComboBox.TabIndex = 9;
            // 
            // onlySelectedCheckBox
            // 
            this.onlySelectedCheckBox.AutoSize = true;
            this.onlySelectedCheckBox.Location = new System.Drawing.Point(25, 232);
            this.onlySelectedCheckBox.Name = "onlySelectedCheckBox";
            this.onlySelectedCheckBox.Size = new System.Drawing.Size(92, 17);
            this.onlySelectedCheckBox.TabIndex = 10;
            this.onlySelectedCheckBox.Text = "Only Selected";
            this.onlySelectedCheckBox.UseVisualStyleBackColor = true;
            // 
            // DatabaseImportExportTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(756, 412);
            this.Controls.Add(this.existingDataComboBox);
            this.Controls.Add(this.existingDataLabel);
            this.Controls.Add(this.dataTabControl);
            this.Controls.Add(this.button);
            this.Controls.Add(this.tablesGroupBox);
            this.Controls.Add(this.onlySelectedCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "DatabaseImportExportTool";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ImportExportTool";
            this.Load += new System.EventHandler(this.DatabaseImportExportTool_Load);
            this.tablesGroupBox.ResumeLayout(false);
            this.tablesGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox tablesGroupBox;
        private System.Windows.Forms.CheckBox cellsCheckBox;
        private System.Windows.Forms.CheckBox grippersCheckBox;
        private System.Windows.Forms.CheckBox packagesCheckBox;
        private System.Windows.Forms.Button button;
        private WinformExtensions.CustomTabControl dataTabControl;
        private System.Windows.Forms.Label existingDataLabel;
        private System.Windows.Forms.ComboBox existingDataComboBox;
        private System.Windows.Forms.CheckBox onlySelectedCheckBox;
    }
}
