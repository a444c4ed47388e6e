namespace PatternGenerator.PatternGeneratorEditor
{
    partial class PatternComponentsEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label labelPatternName;
        private System.Windows.Forms.TextBox textBoxPatternName;
        private System.Windows.Forms.Label labelCell;
        private System.Windows.Forms.ComboBox comboBoxCell;
        private System.Windows.Forms.Label labelGripper;
        private System.Windows.Forms.TextBox textBoxGripper;
        private System.Windows.Forms.Label labelBox;
        private System.Windows.Forms.ComboBox comboBoxBox;
        private System.Windows.Forms.Label labelPallet;
        private System.Windows.Forms.ComboBox comboBoxPallet;
        private System.Windows.Forms.Label labelSlipsheet1;
        private System.Windows.Forms.ComboBox comboBoxSlipsheet1;
        private System.Windows.Forms.Label labelSlipsheet2;
        private System.Windows.Forms.ComboBox comboBoxSlipsheet2;
        private System.Windows.Forms.Label labelInfeedStation;
        private System.Windows.Forms.ComboBox comboBoxInfeedStation;
        private System.Windows.Forms.Label labelInfeedAlignment;
        private System.Windows.Forms.TextBox textBoxInfeedAlignment;
        private System.Windows.Forms.Label labelBuildStation;
        private System.Windows.Forms.ComboBox comboBoxBuildStation;
        private System.Windows.Forms.Label labelPalletDispenser;
        private System.Windows.Forms.ComboBox comboBoxPalletDispenser;
        private System.Windows.Forms.Label labelSlipsheetDispenser1;
        private System.Windows.Forms.ComboBox comboBoxSlipsheetDispenser1;
        private System.Windows.Forms.Label labelSlipsheetDispenser2;
        private System.Windows.Forms.ComboBox comboBoxSlipsheetDispenser2;
        private System.Windows.Forms.CheckBox checkBoxLabelsOut;
        private System.Windows.Forms.Label labelPalletOverhang;
        private System.Windows.Forms.TextBox textBoxPalletOverhang;
        private System.Windows.Forms.Label labelInfeedStopperOffset;
        private System.Windows.Forms.TextBox textBoxInfeedStopperOffset;
        private System.Windows.Forms.Label labelApproachVectorMagnitude;
        private System.Windows.Forms.TextBox textBoxApproachVectorMagnitude;
        private System.Windows.Forms.Label[] labelsUserDefinedData;
        private System.Windows.Forms.TextBox[] textBoxesUserDefinedData;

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
        /// One row per component: its label in the first column, its box or list in the second;
        /// the four user-defined data come last.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelPatternName = new System.Windows.Forms.Label();
            this.textBoxPatternName = new System.Windows.Forms.TextBox();
            this.labelCell = new System.Windows.Forms.Label();
            this.comboBoxCell = new System.Windows.Forms.ComboBox();
            this.labelGripper = new System.Windows.Forms.Label();
            this.textBoxGripper = new System.Windows.Forms.TextBox();
            this.labelBox = new System.Windows.Forms.Label();
            this.comboBoxBox = new System.Windows.Forms.ComboBox();
            this.labelPallet = new System.Windows.Forms.Label();
            this.comboBoxPallet = new System.Windows.Forms.ComboBox();
            this.labelSlipsheet1 = new System.Windows.Forms.Label();
            this.comboBoxSlipsheet1 = new System.Windows.Forms.ComboBox();
            this.labelSlipsheet2 = new System.Windows.Forms.Label();
            this.comboBoxSlipsheet2 = new System.Windows.Forms.ComboBox();
            this.labelInfeedStation = new System.Windows.Forms.Label();
            this.comboBoxInfeedStation = new System.Windows.Forms.ComboBox();
            this.labelInfeedAlignment = new System.Windows.Forms.Label();
            this.textBoxInfeedAlignment = new System.Windows.Forms.TextBox();
            this.labelBuildStation = new System.Windows.Forms.Label();
            this.comboBoxBuildStation = new System.Windows.Forms.ComboBox();
            this.labelPalletDispenser = new System.Windows.Forms.Label();
            this.comboBoxPalletDispenser = new System.Windows.Forms.ComboBox();
            this.labelSlipsheetDispenser1 = new System.Windows.Forms.Label();
            this.comboBoxSlipsheetDispenser1 = new System.Windows.Forms.ComboBox();
            this.labelSlipsheetDispenser2 = new System.Windows.Forms.Label();
            this.comboBoxSlipsheetDispenser2 = new System.Windows.Forms.ComboBox();
            this.checkBoxLabelsOut = new System.Windows.Forms.CheckBox();
            this.labelPalletOverhang = new System.Windows.Forms.Label();
            this.textBoxPalletOverhang = new System.Windows.Forms.TextBox();
            this.labelInfeedStopperOffset = new System.Windows.Forms.Label();
            this.textBoxInfeedStopperOffset = new System.Windows.Forms.TextBox();
            this.labelApproachVectorMagnitude = new System.Windows.Forms.Label();
            this.textBoxApproachVectorMagnitude = new System.Windows.Forms.TextBox();
            this.labelsUserDefinedData = new System.Windows.Forms.Label[4];
            this.textBoxesUserDefinedData = new System.Windows.Forms.TextBox[4];
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 21;
            this.labelPatternName.AutoSize = true;
            this.labelPatternName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPatternName.Name = "labelPatternName";
            this.tableLayoutPanel.Controls.Add(this.labelPatternName, 0, 0);
            this.textBoxPatternName.Name = "textBoxPatternName";
            this.textBoxPatternName.Width = 250;
            this.textBoxPatternName.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.textBoxPatternName.Validated += new System.EventHandler(this.TextBox_Validated);
            this.tableLayoutPanel.Controls.Add(this.textBoxPatternName, 1, 0);
            this.labelCell.AutoSize = true;
            this.labelCell.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelCell.Name = "labelCell";
            this.tableLayoutPanel.Controls.Add(this.labelCell, 0, 1);
            this.comboBoxCell.Name = "comboBoxCell";
            this.comboBoxCell.Width = 250;
            this.comboBoxCell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCell.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            this.tableLayoutPanel.Controls.Add(this.comboBoxCell, 1, 1);
            this.labelGripper.AutoSize = true;
            this.labelGripper.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelGripper.Name = "labelGripper";
            this.tableLayoutPanel.Controls.Add(this.labelGripper, 0, 2);
            this.textBoxGripper.Name = "textBoxGripper";
            this.textBoxGripper.Width = 250;
            this.textBoxGripper.ReadOnly = true;
            this.textBoxGripper.TabStop = false;
            this.tableLayoutPanel.Controls.Add(this.textBoxGripper, 1, 2);
            this.labelBox.AutoSize = true;
            this.labelBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelBox.Name = "labelBox";
            this.tableLayoutPanel.Controls.Add(this.labelBox, 0, 3);
            this.comboBoxBox.Name = "comboBoxBox";
            this.comboBoxBox.Width = 250;
            this.comboBoxBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            this.tableLayoutPanel.Controls.Add(this.comboBoxBox, 1, 3);
            this.labelPallet.AutoSize = true;
            this.labelPallet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPallet.Name = "labelPallet";
            this.tableLayoutPanel.Controls.Add(this.labelPallet, 0, 4);
            this.comboBoxPallet.Name = "comboBoxPallet";
            this.comboBoxPallet.Width = 250;
            this.comboBoxPallet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPallet.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            this.tableLayoutPanel.Controls.Add(this.comboBoxPallet, 1, 4);
            this.labelSlipsheet1.AutoSize = true;
            this.labelSlipsheet1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSlipsheet1.Name = "labelSlipsheet1";
            this.tableLayoutPanel.Controls.Add(this.labelSlipsheet1, 0, 5);
            this.comboBoxSlipsheet1.Name = "comboBoxSlipsheet1";
            this.comboBoxSlipsheet1.Width = 250;
            this.comboBoxSlipsheet1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSlipsheet1.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            this.tableLayoutPanel.Controls.Add(this.comboBoxSlipsheet1, 1, 5);
            this.labelSlipsheet2.AutoSize = true;
            this.labelSlipsheet2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSlipsheet2.Name = "labelSlipsheet2";
            this.tableLayoutPanel.Controls.Add(this.labelSlipsheet2, 0, 6);
            this.comboBoxSlipsheet2.Name = "comboBoxSlipsheet2";
            this.comboBoxSlipsheet2.Width = 250;
            this.comboBoxSlipsheet2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSlipsheet2.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            this.tableLayoutPanel.Controls.Add(this.comboBoxSlipsheet2, 1, 6);
            this.labelInfeedStation.AutoSize = true;
            this.labelInfeedStation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelInfeedStation.Name = "labelInfeedStation";
            this.tableLayoutPanel.Controls.Add(this.labelInfeedStation, 0, 7);
            this.comboBoxInfeedStation.Name = "comboBoxInfeedStation";
            this.comboBoxInfeedStation.Width = 250;
            this.comboBoxInfeedStation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInfeedStation.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            this.tableLayoutPanel.Controls.Add(this.comboBoxInfeedStation, 1, 7);
            this.labelInfeedAlignment.AutoSize = true;
            this.labelInfeedAlignment.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelInfeedAlignment.Name = "labelInfeedAlignment";
            this.tableLayoutPanel.Controls.Add(this.labelInfeedAlignment, 0, 8);
            this.textBoxInfeedAlignment.Name = "textBoxInfeedAlignment";
            this.textBoxInfeedAlignment.Width = 250;
            this.textBoxInfeedAlignment.ReadOnly = true;
            this.textBoxInfeedAlignment.TabStop = false;
            this.tableLayoutPanel.Controls.Add(this.textBoxInfeedAlignment, 1, 8);
            this.labelBuildStation.AutoSize = true;
            this.labelBuildStation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelBuildStation.Name = "labelBuildStation";
            this.tableLayoutPanel.Controls.Add(this.labelBuildStation, 0, 9);
            this.comboBoxBuildStation.Name = "comboBoxBuildStation";
            this.comboBoxBuildStation.Width = 250;
            this.comboBoxBuildStation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBuildStation.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            this.tableLayoutPanel.Controls.Add(this.comboBoxBuildStation, 1, 9);
            this.labelPalletDispenser.AutoSize = true;
            this.labelPalletDispenser.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPalletDispenser.Name = "labelPalletDispenser";
            this.tableLayoutPanel.Controls.Add(this.labelPalletDispenser, 0, 10);
            this.comboBoxPalletDispenser.Name = "comboBoxPalletDispenser";
            this.comboBoxPalletDispenser.Width = 250;
            this.comboBoxPalletDispenser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPalletDispenser.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            this.tableLayoutPanel.Controls.Add(this.comboBoxPalletDispenser, 1, 10);
            this.labelSlipsheetDispenser1.AutoSize = true;
            this.labelSlipsheetDispenser1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSlipsheetDispenser1.Name = "labelSlipsheetDispenser1";
            this.tableLayoutPanel.Controls.Add(this.labelSlipsheetDispenser1, 0, 11);
            this.comboBoxSlipsheetDispenser1.Name = "comboBoxSlipsheetDispenser1";
            this.comboBoxSlipsheetDispenser1.Width = 250;
            this.comboBoxSlipsheetDispenser1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSlipsheetDispenser1.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            this.tableLayoutPanel.Controls.Add(this.comboBoxSlipsheetDispenser1, 1, 11);
            this.labelSlipsheetDispenser2.AutoSize = true;
            this.labelSlipsheetDispenser2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSlipsheetDispenser2.Name = "labelSlipsheetDispenser2";
            this.tableLayoutPanel.Controls.Add(this.labelSlipsheetDispenser2, 0, 12);
            this.comboBoxSlipsheetDispenser2.Name = "comboBoxSlipsheetDispenser2";
            this.comboBoxSlipsheetDispenser2.Width = 250;
            this.comboBoxSlipsheetDispenser2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSlipsheetDispenser2.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            this.tableLayoutPanel.Controls.Add(this.comboBoxSlipsheetDispenser2, 1, 12);
            this.checkBoxLabelsOut.Name = "checkBoxLabelsOut";
            this.checkBoxLabelsOut.AutoSize = true;
            this.checkBoxLabelsOut.CheckedChanged += new System.EventHandler(this.CheckBoxLabelsOut_CheckedChanged);
            this.tableLayoutPanel.Controls.Add(this.checkBoxLabelsOut, 1, 13);
            this.labelPalletOverhang.AutoSize = true;
            this.labelPalletOverhang.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPalletOverhang.Name = "labelPalletOverhang";
            this.tableLayoutPanel.Controls.Add(this.labelPalletOverhang, 0, 14);
            this.textBoxPalletOverhang.Name = "textBoxPalletOverhang";
            this.textBoxPalletOverhang.Width = 250;
            this.textBoxPalletOverhang.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.textBoxPalletOverhang.Validated += new System.EventHandler(this.TextBox_Validated);
            this.tableLayoutPanel.Controls.Add(this.textBoxPalletOverhang, 1, 14);
            this.labelInfeedStopperOffset.AutoSize = true;
            this.labelInfeedStopperOffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelInfeedStopperOffset.Name = "labelInfeedStopperOffset";
            this.tableLayoutPanel.Controls.Add(this.labelInfeedStopperOffset, 0, 15);
            this.textBoxInfeedStopperOffset.Name = "textBoxInfeedStopperOffset";
            this.textBoxInfeedStopperOffset.Width = 250;
            this.textBoxInfeedStopperOffset.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.textBoxInfeedStopperOffset.Validated += new System.EventHandler(this.TextBox_Validated);
            this.tableLayoutPanel.Controls.Add(this.textBoxInfeedStopperOffset, 1, 15);
            this.labelApproachVectorMagnitude.AutoSize = true;
            this.labelApproachVectorMagnitude.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelApproachVectorMagnitude.Name = "labelApproachVectorMagnitude";
            this.tableLayoutPanel.Controls.Add(this.labelApproachVectorMagnitude, 0, 16);
            this.textBoxApproachVectorMagnitude.Name = "textBoxApproachVectorMagnitude";
            this.textBoxApproachVectorMagnitude.Width = 250;
            this.textBoxApproachVectorMagnitude.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.textBoxApproachVectorMagnitude.Validated += new System.EventHandler(this.TextBox_Validated);
            this.tableLayoutPanel.Controls.Add(this.textBoxApproachVectorMagnitude, 1, 16);
            for (int i = 0; i < 4; i++)
            {
                this.labelsUserDefinedData[i] = new System.Windows.Forms.Label();
                this.labelsUserDefinedData[i].AutoSize = true;
                this.labelsUserDefinedData[i].Anchor = System.Windows.Forms.AnchorStyles.Left;
                this.labelsUserDefinedData[i].Name = "labelUserDefinedData" + (i + 1);
                this.tableLayoutPanel.Controls.Add(this.labelsUserDefinedData[i], 0, 17 + i);
                this.textBoxesUserDefinedData[i] = new System.Windows.Forms.TextBox();
                this.textBoxesUserDefinedData[i].Name = "textBoxUserDefinedData" + (i + 1);
                this.textBoxesUserDefinedData[i].Width = 250;
                this.textBoxesUserDefinedData[i].TextChanged += new System.EventHandler(this.TextBox_TextChanged);
                this.textBoxesUserDefinedData[i].Validated += new System.EventHandler(this.TextBox_Validated);
                this.tableLayoutPanel.Controls.Add(this.textBoxesUserDefinedData[i], 1, 17 + i);
            }
            this.textBoxPatternName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxPatternName_KeyDown);
            // 
            // PatternComponentsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "PatternComponentsEditor";
            this.Size = new System.Drawing.Size(600, 560);
            this.VisibleChanged += new System.EventHandler(this.PatternComponentsEditor_VisibleChanged);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
