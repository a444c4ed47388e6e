namespace PatternGenerator.PatternGeneratorEditor
{
    partial class CellComponentsEditor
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
            this.cellIDLabel = new System.Windows.Forms.Label();
            this.cellNameLabel = new System.Windows.Forms.Label();
            this.gripperLabel = new System.Windows.Forms.Label();
            this.infeedStationsLabel = new System.Windows.Forms.Label();
            this.buildStationsLabel = new System.Windows.Forms.Label();
            this.palletDispensersLabel = new System.Windows.Forms.Label();
            this.slipsheetDispensersLabel = new System.Windows.Forms.Label();
            this.cellIDTextBox = new System.Windows.Forms.TextBox();
            this.cellNameTextBox = new System.Windows.Forms.TextBox();
            this.gripperComboBox = new System.Windows.Forms.ComboBox();
            this.infeedStationsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.buildStationsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.palletDispensersNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.slipsheetDispensersNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.changeStationsNumbersButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.infeedStationsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buildStationsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.palletDispensersNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slipsheetDispensersNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // One row per field: the label on the left, the value at x = 220
            // 
            System.Windows.Forms.Label[] labels = { this.cellIDLabel, this.cellNameLabel, this.gripperLabel, this.infeedStationsLabel,
                                                    this.buildStationsLabel, this.palletDispensersLabel, this.slipsheetDispensersLabel };
            System.Windows.Forms.Control[] values = { this.cellIDTextBox, this.cellNameTextBox, this.gripperComboBox, this.infeedStationsNumericUpDown,
                                                      this.buildStationsNumericUpDown, this.palletDispensersNumericUpDown, this.slipsheetDispensersNumericUpDown };
            string[] names = { "cellID", "cellName", "gripper", "infeedStations", "buildStations", "palletDispensers", "slipsheetDispensers" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new System.Drawing.Point(12, 18 + i * 30);
                labels[i].Name = names[i] + "Label";
                labels[i].Text = names[i];
                labels[i].TabIndex = 2 * i;
                values[i].Location = new System.Drawing.Point(220, 15 + i * 30);
                values[i].Name = names[i] + values[i].GetType().Name;
                values[i].Size = new System.Drawing.Size(200, 20);
                values[i].TabIndex = 2 * i + 1;
                this.Controls.Add(labels[i]);
                this.Controls.Add(values[i]);
            }
            // 
            // cellIDTextBox: the ID of an existing cell is never changed
            // 
            this.cellIDTextBox.ReadOnly = true;
            this.cellIDTextBox.TabStop = false;
            // 
            // cellNameTextBox
            // 
            this.cellNameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.cellNameTextBox_Validating);
            this.cellNameTextBox.Validated += new System.EventHandler(this.cellNameTextBox_Validated);
            // 
            // gripperComboBox
            // 
            this.gripperComboBox.DisplayMember = "Text";
            this.gripperComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gripperComboBox.SelectionChangeCommitted += new System.EventHandler(this.gripperComboBox_SelectionChangeCommitted);
            // 
            // The numbers of stations are shown only; changeStationsNumbersButton changes them
            // 
            this.infeedStationsNumericUpDown.Enabled = false;
            this.buildStationsNumericUpDown.Enabled = false;
            this.palletDispensersNumericUpDown.Enabled = false;
            this.slipsheetDispensersNumericUpDown.Enabled = false;
            // 
            // changeStationsNumbersButton
            // 
            this.changeStationsNumbersButton.Location = new System.Drawing.Point(220, 228);
            this.changeStationsNumbersButton.Name = "changeStationsNumbersButton";
            this.changeStationsNumbersButton.Size = new System.Drawing.Size(200, 23);
            this.changeStationsNumbersButton.TabIndex = 14;
            this.changeStationsNumbersButton.Text = "Change number of stations...";
            this.changeStationsNumbersButton.UseVisualStyleBackColor = true;
            // 
            // CellComponentsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.changeStationsNumbersButton);
            this.Name = "CellComponentsEditor";
            this.Size = new System.Drawing.Size(748, 400);
            ((System.ComponentModel.ISupportInitialize)(this.infeedStationsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buildStationsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.palletDispensersNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slipsheetDispensersNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label cellIDLabel;
        private System.Windows.Forms.Label cellNameLabel;
        private System.Windows.Forms.Label gripperLabel;
        private System.Windows.Forms.Label infeedStationsLabel;
        private System.Windows.Forms.Label buildStationsLabel;
        private System.Windows.Forms.Label palletDispensersLabel;
        private System.Windows.Forms.Label slipsheetDispensersLabel;
        private System.Windows.Forms.TextBox cellIDTextBox;
        private System.Windows.Forms.TextBox cellNameTextBox;
        private System.Windows.Forms.ComboBox gripperComboBox;
        private System.Windows.Forms.NumericUpDown infeedStationsNumericUpDown;
        private System.Windows.Forms.NumericUpDown buildStationsNumericUpDown;
        private System.Windows.Forms.NumericUpDown palletDispensersNumericUpDown;
        private System.Windows.Forms.NumericUpDown slipsheetDispensersNumericUpDown;
        private System.Windows.Forms.Button changeStationsNumbersButton;
    }
}
