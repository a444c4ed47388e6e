namespace PatternGenerator
{
    using System.Windows.Forms;

    partial class OptionsForm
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Patterns Output");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Units");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Application", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Security Check");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("PalletBuildEditor");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Data Types");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("User Defined Data");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Project", new System.Windows.Forms.TreeNode[] {
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.optionsTreeView = new System.Windows.Forms.TreeView();
            this.optionPanel = new System.Windows.Forms.Panel();
            this.SecurityCheckPasswordReconfirmationTextBox = new System.Windows.Forms.TextBox();
            this.SecurityCheckPasswordReconfirmationLabel = new System.Windows.Forms.Label();
            this.SecurityCheckPasswordTextBox = new System.Windows.Forms.TextBox();
            this.SecurityCheckPasswordLabel = new System.Windows.Forms.Label();
            this.SecurityCheckCheckBox = new System.Windows.Forms.CheckBox();
            this.CreateProjectAndCellsSubdirCheckBox = new System.Windows.Forms.CheckBox();
            this.outputImageHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.outputImageWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.OutputImageHeightLabel = new System.Windows.Forms.Label();
            this.OutputImageWidthLabel = new System.Windows.Forms.Label();
            this.maxBuildWeightTextBox = new System.Windows.Forms.TextBox();
            this.maxBuildHeightTextBox = new System.Windows.Forms.TextBox();
            this.maxBuildWeightLabel = new System.Windows.Forms.Label();
            this.maxBuildHeightLabel = new System.Windows.Forms.Label();
            this.output2DViewFilesCheckBox = new System.Windows.Forms.CheckBox();
            this.output3DViewFileCheckBox = new System.Windows.Forms.CheckBox();
            this.weightLabel = new System.Windows.Forms.Label();
            this.dimensionsLabel = new System.Windows.Forms.Label();
            this.weightComboBox = new System.Windows.Forms.ComboBox();
            this.dimensionsComboBox = new System.Windows.Forms.ComboBox();
            this.patternIDTypeLabel = new System.Windows.Forms.Label();
            this.patternIDTypeComboBox = new System.Windows.Forms.ComboBox();
            this.noteLabel = new System.Windows.Forms.Label();
            this.selectFolderButton = new System.Windows.Forms.Button();
            this.productIDTypeComboBox = new System.Windows.Forms.ComboBox();
            this.patternsOutputTextBox = new System.Windows.Forms.TextBox();
            this.productIDTypeLabel = new System.Windows.Forms.Label();
            this.patternsOutputLabel = new System.Windows.Forms.Label();
            this.selectPostProcessorFileButton = new System.Windows.Forms.Button();
            this.PostProcessorPathTextBox = new System.Windows.Forms.TextBox();
            this.RunPostProcessorAfterPatternGeneratorCheckBox = new System.Windows.Forms.CheckBox();
            this.UserDefinedValuePanel = new System.Windows.Forms.Panel();
            this.UserDefinedDataType4ComboBox = new System.Windows.Forms.ComboBox();
            this.UserDefinedDataType1ComboBox = new System.Windows.Forms.ComboBox();
            this.UserDefinedDataType4Label = new System.Windows.Forms.Label();
            this.UserDefinedData1Label = new System.Windows.Forms.Label();
            this.UserDefinedDataName4TextBox = new System.Windows.Forms.TextBox();
            this.UserDefinedDataName1Label = new System.Windows.Forms.Label();
            this.UserDefinedDataName4Label = new System.Windows.Forms.Label();
            this.UserDefinedDataName1TextBox = new System.Windows.Forms.TextBox();
            this.UserDefinedData4Label = new System.Windows.Forms.Label();
            this.UserDefinedDataType1Label = new System.Windows.Forms.Label();
            this.UserDefinedDataType3ComboBox = new System.Windows.Forms.ComboBox();
            this.UserDefinedData2Label = new System.Windows.Forms.Label();
            this.UserDefinedDataType3Label = new System.Windows.Forms.Label();
            this.UserDefinedDataName2Label = new System.Windows.Forms.Label();
            this.UserDefinedDataName3TextBox = new System.Windows.Forms.TextBox();
            this.UserDefinedDataName2TextBox = new System.Windows.Forms.TextBox();
            this.UserDefinedDataName3Label = new System.Windows.Forms.Label();
            this.UserDefinedDataType2Label = new System.Windows.Forms.Label();
            this.UserDefinedData3Label = new System.Windows.Forms.Label();
            this.UserDefinedDataType2ComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.optionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outputImageHeightNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputImageWidthNumericUpDown)).BeginInit();
            this.UserDefinedValuePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // optionsTreeView
            // 
            this.optionsTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.optionsTreeView.Location = new System.Drawing.Point(12, 12);
            this.optionsTreeView.Name = "optionsTreeView";
            treeNode1.Name = "PatternsOutputNode";
            treeNode1.Text = "Patterns Output";
            treeNode2.Name = "UnitsNode";
            treeNode2.Text = "Units";
            treeNode3.Name = "ApplicationNode";
            treeNode3.Text = "Application";
            treeNode4.Name = "SecurityCheckNode";
            treeNode4.Text = "Security Check";
            treeNode5.Name = "PalletBuildEditorNode";
            treeNode5.Text = "PalletBuildEditor";
            treeNode6.Name = "DataTypesNode";
            treeNode6.Text = "Data Types";
            treeNode7.Name = "UserDefinedDataNode";
            treeNode7.Text = "User Defined Data";
            treeNode8.Name = "ProjectNode";
            treeNode8.Text = "Project";
            this.optionsTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode8});
            this.optionsTreeView.Size = new System.Drawing.Size(179, 319);
            this.optionsTreeView.TabIndex = 0;
            this.optionsTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.optionsTreeView_AfterCheck);
            this.optionsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.optionsTreeView_AfterSelect);
            // 
            // optionPanel
            // 
            this.optionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.optionPanel.Controls.Add(this.SecurityCheckPasswordReconfirmationTextBox);
            this.optionPanel.Controls.Add(this.SecurityCheckPasswordReconfirmationLabel);
            this.optionPanel.Controls.Add(this.SecurityCheckPasswordTextBox);
            this.optionPanel.Controls.Add(this.UserDefinedValuePanel);
            this.optionPanel.Controls.Add(this.SecurityCheckPasswordLabel);
            this.optionPanel.Controls.Add(this.SecurityCheckCheckBox);
            this.optionPanel.Controls.Add(this.CreateProjectAndCellsSubdirCheckBox);
            this.optionPanel.Controls.Add(this.outputImageHeightNumericUpDown);
            this.optionPanel.Controls.Add(this.outputImageWidthNumericUpDown);
            this.optionPanel.Controls.Add(this.OutputImageHeightLabel);
            this.optionPanel.Controls.Add(this.OutputImageWidthLabel);
            this.optionPanel.Controls.Add(this.maxBuildWeightTextBox);
            this.optionPanel.Controls.Add(this.maxBuildHeightTextBox);
            this.optionPanel.Controls.Add(this.maxBuildWeightLabel);
            this.optionPanel.Controls.Add(this.maxBuildHeightLabel);
            this.optionPanel.Controls.Add(this.output2DViewFilesCheckBox);
            this.optionPanel.Controls.Add(this.output3DViewFileCheckBox);
            this.optionPanel.Controls.Add(this.weightLabel);
            this.optionPanel.Controls.Add(this.dimensionsLabel);
            this.optionPanel.Controls.Add(this.weightComboBox);
            this.optionPanel.Controls.Add(this.dimensionsComboBox);
            this.optionPanel.Controls.Add(this.patternIDTypeLabel);
            this.optionPanel.Controls.Add(this.patternIDTypeComboBox);
            this.optionPanel.Controls.Add(this.noteLabel);
            this.optionPanel.Controls.Add(this.selectFolderButton);
            this.optionPanel.Controls.Add(this.productIDTypeComboBox);
            this.optionPanel.Controls.Add(this.patternsOutputTextBox);
            this.optionPanel.Controls.Add(this.productIDTypeLabel);
            this.optionPanel.Controls.Add(this.patternsOutputLabel);
            this.optionPanel.Controls.Add(this.selectPostProcessorFileButton);
            this.optionPanel.Controls.Add(this.PostProcessorPathTextBox);
            this.optionPanel.Controls.Add(this.RunPostProcessorAfterPatternGeneratorCheckBox);
            this.optionPanel.Location = new System.Drawing.Point(202, 12);
            this.optionPanel.Name = "optionPanel";
            this.optionPanel.Size = new System.Drawing.Size(540, 328);
            this.optionPanel.TabIndex = 1;
            // 
            // SecurityCheckPasswordReconfirmationTextBox
            // 
            this.SecurityCheckPasswordReconfirmationTextBox.Location = new System.Drawing.Point(10, 293);
            this.SecurityCheckPasswordReconfirmationTextBox.MaxLength = 10;
            this.SecurityCheckPasswordReconfirmationTextBox.Name = "SecurityCheckPasswordReconfirmationTextBox";
            this.SecurityCheckPasswordReconfirmationTextBox.PasswordChar = '*';
            this.SecurityCheckPasswordReconfirmationTextBox.Size = new System.Drawing.Size(214, 20);
            this.SecurityCheckPasswordReconfirmationTextBox.TabIndex = 39;
            // 
            // SecurityCheckPasswordReconfirmationLabel
            // 
            this.SecurityCheckPasswordReconfirmationLabel.AutoSize = true;
            this.SecurityCheckPasswordReconfirmationLabel.Location = new System.Drawing.Point(7, 278);
            this.SecurityCheckPasswordReconfirmationLabel.Name = "SecurityCheckPasswordReconfirmationLabel";
            this.SecurityCheckPasswordReconfirmationLabel.Size = new System.Drawing.Size(109, 13);
            this.SecurityCheckPasswordReconfirmationLabel.TabIndex = 38;
            this.SecurityCheckPasswordReconfirmationLabel.Text = "Reconfirm password :";
            // 
            // SecurityCheckPasswordTextBox
            // 
            this.SecurityCheckPasswordTextBox.Location = new System.Drawing.Point(10, 247);
            this.SecurityCheckPasswordTextBox.MaxLength = 10;
            this.SecurityCheckPasswordTextBox.Name = "SecurityCheckPasswordTextBox";
            this.SecurityCheckPasswordTextBox.PasswordChar = '*';
            this.SecurityCheckPasswordTextBox.Size = new System.Drawing.Size(214, 20);
            this.SecurityCheckPasswordTextBox.TabIndex = 37;
            // 
            // SecurityCheckPasswordLabel
            // 
            this.SecurityCheckPasswordLabel.AutoSize = true;
            this.SecurityCheckPasswordLabel.Location = new System.Drawing.Point(7, 232);
            this.SecurityCheckPasswordLabel.Name = "SecurityCheckPasswordLabel";
            this.SecurityCheckPasswordLabel.Size = new System.Drawing.Size(59, 13);
            this.SecurityCheckPasswordLabel.TabIndex = 36;
            this.SecurityCheckPasswordLabel.Text = "Password :";
            // 
            // SecurityCheckCheckBox
            // 
            this.SecurityCheckCheckBox.AutoSize = true;
            this.SecurityCheckCheckBox.Location = new System.Drawing.Point(10, 208);
            this.SecurityCheckCheckBox.Name = "SecurityCheckCheckBox";
            this.SecurityCheckCheckBox.Size = new System.Drawing.Size(98, 17);
            this.SecurityCheckCheckBox.TabIndex = 35;
            this.SecurityCheckCheckBox.Text = "Security Check";
            this.SecurityCheckCheckBox.UseVisualStyleBackColor = true;
            this.SecurityCheckCheckBox.CheckedChanged += new System.EventHandler(this.SecurityCheckCheckBox_CheckedChanged);
            // 
            // CreateProjectAndCellsSubdirCheckBox
            // 
            this.CreateProjectAndCellsSubdirCheckBox.AutoSize = true;
            this.CreateProjectAndCellsSubdirCheckBox.Location = new System.Drawing.Point(6, 165);
            this.CreateProjectAndCellsSubdirCheckBox.Name = "CreateProjectAndCellsSubdirCheckBox";
            this.CreateProjectAndCellsSubdirCheckBox.Size = new System.Drawing.Size(204, 17);
            this.CreateProjectAndCellsSubdirCheckBox.TabIndex = 34;
            this.CreateProjectAndCellsSubdirCheckBox.Text = "Create Project and Cell Subdirectories";
            this.CreateProjectAndCellsSubdirCheckBox.UseVisualStyleBackColor = true;
            // 
            // outputImageHeightNumericUpDown
            // 
            this.outputImageHeightNumericUpDown.Location = new System.Drawing.Point(136, 131);
            this.outputImageHeightNumericUpDown.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.outputImageHeightNumericUpDown.Name = "outputImageHeightNumericUpDown";
            this.outputImageHeightNumericUpDown.Size = new System.Drawing.Size(85, 20);
            this.outputImageHeightNumericUpDown.TabIndex = 33;
            // 
            // outputImageWidthNumericUpDown
            // 
            this.outputImageWidthNumericUpDown.Location = new System.Drawing.Point(6, 132);
            this.outputImageWidthNumericUpDown.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.outputImageWidthNumericUpDown.Name = "outputImageWidthNumericUpDown";
            this.outputImageWidthNumericUpDown.Size = new System.Drawing.Size(85, 20);
            this.outputImageWidthNumericUpDown.TabIndex = 32;
            // 
            // OutputImageHeightLabel
            // 
            this.OutputImageHeightLabel.AutoSize = true;
            this.OutputImageHeightLabel.Location = new System.Drawing.Point(133, 105);
            this.OutputImageHeightLabel.Name = "OutputImageHeightLabel";
            this.OutputImageHeightLabel.Size = new System.Drawing.Size(108, 13);
            this.OutputImageHeightLabel.TabIndex = 31;
            this.OutputImageHeightLabel.Text = "Output Image Height:";
            this.OutputImageHeightLabel.Click += new System.EventHandler(this.label1_Click);
            // 
            // OutputImageWidthLabel
            // 
            this.OutputImageWidthLabel.AutoSize = true;
            this.OutputImageWidthLabel.Location = new System.Drawing.Point(3, 105);
            this.OutputImageWidthLabel.Name = "OutputImageWidthLabel";
            this.OutputImageWidthLabel.Size = new System.Drawing.Size(105, 13);
            this.OutputImageWidthLabel.TabIndex = 30;
            this.OutputImageWidthLabel.Text = "Output Image Width:";
            this.OutputImageWidthLabel.Click += new System.EventHandler(this.label2_Click);
            // 
            // maxBuildWeightTextBox
            // 
            this.maxBuildWeightTextBox.Location = new System.Drawing.Point(408, 293);
            this.maxBuildWeightTextBox.MaxLength = 10;
            this.maxBuildWeightTextBox.Name = "maxBuildWeightTextBox";
            this.maxBuildWeightTextBox.Size = new System.Drawing.Size(100, 20);
            this.maxBuildWeightTextBox.TabIndex = 29;
            this.maxBuildWeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.maxBuildWeightTextBox_Validating);
            // 
            // maxBuildHeightTextBox
            // 
            this.maxBuildHeightTextBox.Location = new System.Drawing.Point(408, 251);
            this.maxBuildHeightTextBox.MaxLength = 10;
            this.maxBuildHeightTextBox.Name = "maxBuildHeightTextBox";
            this.maxBuildHeightTextBox.Size = new System.Drawing.Size(100, 20);
            this.maxBuildHeightTextBox.TabIndex = 28;
            this.maxBuildHeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.maxBuildHeightTextBox_Validating);
            // 
            // maxBuildWeightLabel
            // 
            this.maxBuildWeightLabel.AutoSize = true;
            this.maxBuildWeightLabel.Location = new System.Drawing.Point(405, 278);
            this.maxBuildWeightLabel.Name = "maxBuildWeightLabel";
            this.maxBuildWeightLabel.Size = new System.Drawing.Size(93, 13);
            this.maxBuildWeightLabel.TabIndex = 27;
            this.maxBuildWeightLabel.Text = "Max Build Weight:";
            // 
            // maxBuildHeightLabel
            // 
            this.maxBuildHeightLabel.AutoSize = true;
            this.maxBuildHeightLabel.Location = new System.Drawing.Point(405, 236);
            this.maxBuildHeightLabel.Name = "maxBuildHeightLabel";
            this.maxBuildHeightLabel.Size = new System.Drawing.Size(90, 13);
            this.maxBuildHeightLabel.TabIndex = 26;
            this.maxBuildHeightLabel.Text = "Max Build Height:";
            // 
            // output2DViewFilesCheckBox
            // 
            this.output2DViewFilesCheckBox.AutoSize = true;
            this.output2DViewFilesCheckBox.Location = new System.Drawing.Point(136, 53);
            this.output2DViewFilesCheckBox.Name = "output2DViewFilesCheckBox";
            this.output2DViewFilesCheckBox.Size = new System.Drawing.Size(121, 17);
            this.output2DViewFilesCheckBox.TabIndex = 15;
            this.output2DViewFilesCheckBox.Text = "Output 2D view files";
            this.output2DViewFilesCheckBox.UseVisualStyleBackColor = true;
            // 
            // output3DViewFileCheckBox
            // 
            this.output3DViewFileCheckBox.AutoSize = true;
            this.output3DViewFileCheckBox.Location = new System.Drawing.Point(4, 53);
            this.output3DViewFileCheckBox.Name = "output3DViewFileCheckBox";
            this.output3DViewFileCheckBox.Size = new System.Drawing.Size(116, 17);
            this.output3DViewFileCheckBox.TabIndex = 14;
            this.output3DViewFileCheckBox.Text = "Output 3D view file";
            this.output3DViewFileCheckBox.UseVisualStyleBackColor = true;
            // 
            // weightLabel
            // 
            this.weightLabel.AutoSize = true;
            this.weightLabel.Location = new System.Drawing.Point(405, 189);
            this.weightLabel.Name = "weightLabel";
            this.weightLabel.Size = new System.Drawing.Size(44, 13);
            this.weightLabel.TabIndex = 11;
            this.weightLabel.Text = "Weight:";
            // 
            // dimensionsLabel
            // 
            this.dimensionsLabel.AutoSize = true;
            this.dimensionsLabel.Location = new System.Drawing.Point(405, 147);
            this.dimensionsLabel.Name = "dimensionsLabel";
            this.dimensionsLabel.Size = new System.Drawing.Size(64, 13);
            this.dimensionsLabel.TabIndex = 10;
            this.dimensionsLabel.Text = "Dimensions:";
            // 
            // weightComboBox
            // 
            this.weightComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.weightComboBox.FormattingEnabled = true;
            this.weightComboBox.Location = new System.Drawing.Point(408, 204);
            this.weightComboBox.Name = "weightComboBox";
            this.weightComboBox.Size = new System.Drawing.Size(126, 21);
            this.weightComboBox.TabIndex = 9;
            this.weightComboBox.SelectedIndexChanged += new System.EventHandler(this.weightComboBox_SelectedIndexChanged);
            // 
            // dimensionsComboBox
            // 
            this.dimensionsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dimensionsComboBox.FormattingEnabled = true;
            this.dimensionsComboBox.Location = new System.Drawing.Point(408, 161);
            this.dimensionsComboBox.Name = "dimensionsComboBox";
            this.dimensionsComboBox.Size = new System.Drawing.Size(126, 21);
            this.dimensionsComboBox.TabIndex = 8;
            this.dimensionsComboBox.SelectedIndexChanged += new System.EventHandler(this.dimensionsComboBox_SelectedIndexChanged);
            // 
            // patternIDTypeLabel
            // 
            this.patternIDTypeLabel.AutoSize = true;
            this.patternIDTypeLabel.Location = new System.Drawing.Point(405, 105);
            this.patternIDTypeLabel.Name = "patternIDTypeLabel";
            this.patternIDTypeLabel.Size = new System.Drawing.Size(85, 13);
            this.patternIDTypeLabel.TabIndex = 7;
            this.patternIDTypeLabel.Text = "Pattern ID Type:";
            // 
            // patternIDTypeComboBox
            // 
            this.patternIDTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.patternIDTypeComboBox.FormattingEnabled = true;
            this.patternIDTypeComboBox.Location = new System.Drawing.Point(408, 119);
            this.patternIDTypeComboBox.Name = "patternIDTypeComboBox";
            this.patternIDTypeComboBox.Size = new System.Drawing.Size(126, 21);
            this.patternIDTypeComboBox.TabIndex = 6;
            // 
            // noteLabel
            // 
            this.noteLabel.AutoSize = true;
            this.noteLabel.Location = new System.Drawing.Point(3, 79);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new System.Drawing.Size(310, 13);
            this.noteLabel.TabIndex = 5;
            this.noteLabel.Text = "Note: Alphanumeric type allows these special characters: -!%&\'()_ ";
            // 
            // selectFolderButton
            // 
            this.selectFolderButton.Location = new System.Drawing.Point(457, 25);
            this.selectFolderButton.Name = "selectFolderButton";
            this.selectFolderButton.Size = new System.Drawing.Size(28, 20);
            this.selectFolderButton.TabIndex = 4;
            this.selectFolderButton.Text = "...";
            this.selectFolderButton.UseVisualStyleBackColor = true;
            this.selectFolderButton.Click += new System.EventHandler(this.SelectFolderButton_Click);
            // 
            // productIDTypeComboBox
            // 
            this.productIDTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.productIDTypeComboBox.FormattingEnabled = true;
            this.productIDTypeComboBox.Location = new System.Drawing.Point(408, 76);
            this.productIDTypeComboBox.Name = "productIDTypeComboBox";
            this.productIDTypeComboBox.Size = new System.Drawing.Size(126, 21);
            this.productIDTypeComboBox.TabIndex = 3;
            // 
            // patternsOutputTextBox
            // 
            this.patternsOutputTextBox.Location = new System.Drawing.Point(6, 25);
            this.patternsOutputTextBox.Name = "patternsOutputTextBox";
            this.patternsOutputTextBox.Size = new System.Drawing.Size(443, 20);
            this.patternsOutputTextBox.TabIndex = 2;
            // 
            // productIDTypeLabel
            // 
            this.productIDTypeLabel.AutoSize = true;
            this.productIDTypeLabel.Location = new System.Drawing.Point(405, 63);
            this.productIDTypeLabel.Name = "productIDTypeLabel";
            this.productIDTypeLabel.Size = new System.Drawing.Size(88, 13);
            this.productIDTypeLabel.TabIndex = 1;
            this.productIDTypeLabel.Text = "Product ID Type:";
            // 
            // patternsOutputLabel
            // 
            this.patternsOutputLabel.AutoSize = true;
            this.patternsOutputLabel.Location = new System.Drawing.Point(3, 6);
            this.patternsOutputLabel.Name = "patternsOutputLabel";
            this.patternsOutputLabel.Size = new System.Drawing.Size(148, 13);
            this.patternsOutputLabel.TabIndex = 0;
            this.patternsOutputLabel.Text = "Pattern Files Output Directory:";
            // 
            // selectPostProcessorFileButton
            // 
            this.selectPostProcessorFileButton.Location = new System.Drawing.Point(342, 186);
            this.selectPostProcessorFileButton.Name = "selectPostProcessorFileButton";
            this.selectPostProcessorFileButton.Size = new System.Drawing.Size(28, 20);
            this.selectPostProcessorFileButton.TabIndex = 43;
            this.selectPostProcessorFileButton.Text = "...";
            this.selectPostProcessorFileButton.UseVisualStyleBackColor = true;
            this.selectPostProcessorFileButton.Click += new System.EventHandler(this.selectPostProcessorFileButton_Click);
            // 
            // PostProcessorPathTextBox
            // 
            this.PostProcessorPathTextBox.Location = new System.Drawing.Point(248, 186);
            this.PostProcessorPathTextBox.Name = "PostProcessorPathTextBox";
            this.PostProcessorPathTextBox.Size = new System.Drawing.Size(88, 20);
            this.PostProcessorPathTextBox.TabIndex = 42;
            // 
            // RunPostProcessorAfterPatternGeneratorCheckBox
            // 
            this.RunPostProcessorAfterPatternGeneratorCheckBox.AutoSize = true;
            this.RunPostProcessorAfterPatternGeneratorCheckBox.Location = new System.Drawing.Point(6, 192);
            this.RunPostProcessorAfterPatternGeneratorCheckBox.Name = "RunPostProcessorAfterPatternGeneratorCheckBox";
            this.RunPostProcessorAfterPatternGeneratorCheckBox.Size = new System.Drawing.Size(236, 17);
            this.RunPostProcessorAfterPatternGeneratorCheckBox.TabIndex = 41;
            this.RunPostProcessorAfterPatternGeneratorCheckBox.Text = "Run Post-Processor after Pattern Generation";
            this.RunPostProcessorAfterPatternGeneratorCheckBox.UseVisualStyleBackColor = true;
            this.RunPostProcessorAfterPatternGeneratorCheckBox.CheckedChanged += new System.EventHandler(this.RunPostProcessorAfterPatternGeneratorCheckBox_CheckedChanged_1);
            // 
            // UserDefinedValuePanel
            // 
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataType4ComboBox);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataType1ComboBox);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataType4Label);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedData1Label);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataName4TextBox);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataName1Label);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataName4Label);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataName1TextBox);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedData4Label);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataType1Label);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataType3ComboBox);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedData2Label);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataType3Label);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataName2Label);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataName3TextBox);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataName2TextBox);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataName3Label);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataType2Label);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedData3Label);
            this.UserDefinedValuePanel.Controls.Add(this.UserDefinedDataType2ComboBox);
            this.UserDefinedValuePanel.Location = new System.Drawing.Point(3, 6);
            this.UserDefinedValuePanel.Name = "UserDefinedValuePanel";
            this.UserDefinedValuePanel.Size = new System.Drawing.Size(537, 318);
            this.UserDefinedValuePanel.TabIndex = 40;
            // 
            // UserDefinedDataType4ComboBox
            // 
            this.UserDefinedDataType4ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UserDefinedDataType4ComboBox.FormattingEnabled = true;
            this.UserDefinedDataType4ComboBox.Items.AddRange(new object[] {
            "None",
            "Integer",
            "Boolean"});
            this.UserDefinedDataType4ComboBox.Location = new System.Drawing.Point(326, 208);
            this.UserDefinedDataType4ComboBox.Name = "UserDefinedDataType4ComboBox";
            this.UserDefinedDataType4ComboBox.Size = new System.Drawing.Size(124, 21);
            this.UserDefinedDataType4ComboBox.TabIndex = 57;
            this.UserDefinedDataType4ComboBox.Visible = false;
            this.UserDefinedDataType4ComboBox.SelectedValueChanged += new System.EventHandler(this.UserDefinedDataTypeComboBox_SelectedValueChanged);
            // 
            // UserDefinedDataType1ComboBox
            // 
            this.UserDefinedDataType1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UserDefinedDataType1ComboBox.FormattingEnabled = true;
            this.UserDefinedDataType1ComboBox.Items.AddRange(new object[] {
            "None",
            "Integer",
            "Boolean"});
            this.UserDefinedDataType1ComboBox.Location = new System.Drawing.Point(326, 38);
            this.UserDefinedDataType1ComboBox.Name = "UserDefinedDataType1ComboBox";
            this.UserDefinedDataType1ComboBox.Size = new System.Drawing.Size(124, 21);
            this.UserDefinedDataType1ComboBox.TabIndex = 42;
            this.UserDefinedDataType1ComboBox.Visible = false;
            this.UserDefinedDataType1ComboBox.SelectedValueChanged += new System.EventHandler(this.UserDefinedDataTypeComboBox_SelectedValueChanged);
            // 
            // UserDefinedDataType4Label
            // 
            this.UserDefinedDataType4Label.AutoSize = true;
            this.UserDefinedDataType4Label.Location = new System.Drawing.Point(256, 211);
            this.UserDefinedDataType4Label.Name = "UserDefinedDataType4Label";
            this.UserDefinedDataType4Label.Size = new System.Drawing.Size(37, 13);
            this.UserDefinedDataType4Label.TabIndex = 56;
            this.UserDefinedDataType4Label.Text = "Type :";
            this.UserDefinedDataType4Label.Visible = false;
            // 
            // UserDefinedData1Label
            // 
            this.UserDefinedData1Label.AutoSize = true;
            this.UserDefinedData1Label.Location = new System.Drawing.Point(11, 19);
            this.UserDefinedData1Label.Name = "UserDefinedData1Label";
            this.UserDefinedData1Label.Size = new System.Drawing.Size(70, 13);
            this.UserDefinedData1Label.TabIndex = 31;
            this.UserDefinedData1Label.Text = "User Data 1 :";
            this.UserDefinedData1Label.Visible = false;
            // 
            // UserDefinedDataName4TextBox
            // 
            this.UserDefinedDataName4TextBox.Location = new System.Drawing.Point(81, 209);
            this.UserDefinedDataName4TextBox.MaxLength = 30;
            this.UserDefinedDataName4TextBox.Name = "UserDefinedDataName4TextBox";
            this.UserDefinedDataName4TextBox.Size = new System.Drawing.Size(150, 20);
            this.UserDefinedDataName4TextBox.TabIndex = 55;
            this.UserDefinedDataName4TextBox.Text = "";
            this.UserDefinedDataName4TextBox.Visible = false;
            // 
            // UserDefinedDataName1Label
            // 
            this.UserDefinedDataName1Label.AutoSize = true;
            this.UserDefinedDataName1Label.Location = new System.Drawing.Point(31, 43);
            this.UserDefinedDataName1Label.Name = "UserDefinedDataName1Label";
            this.UserDefinedDataName1Label.Size = new System.Drawing.Size(44, 13);
            this.UserDefinedDataName1Label.TabIndex = 32;
            this.UserDefinedDataName1Label.Text = "Name : ";
            this.UserDefinedDataName1Label.Visible = false;
            // 
            // UserDefinedDataName4Label
            // 
            this.UserDefinedDataName4Label.AutoSize = true;
            this.UserDefinedDataName4Label.Location = new System.Drawing.Point(31, 213);
            this.UserDefinedDataName4Label.Name = "UserDefinedDataName4Label";
            this.UserDefinedDataName4Label.Size = new System.Drawing.Size(44, 13);
            this.UserDefinedDataName4Label.TabIndex = 54;
            this.UserDefinedDataName4Label.Text = "Name : ";
            this.UserDefinedDataName4Label.Visible = false;
            // 
            // UserDefinedDataName1TextBox
            // 
            this.UserDefinedDataName1TextBox.Location = new System.Drawing.Point(81, 39);
            this.UserDefinedDataName1TextBox.MaxLength = 30;
            this.UserDefinedDataName1TextBox.Name = "UserDefinedDataName1TextBox";
            this.UserDefinedDataName1TextBox.Size = new System.Drawing.Size(150, 20);
            this.UserDefinedDataName1TextBox.TabIndex = 40;
            this.UserDefinedDataName1TextBox.Text = "";
            this.UserDefinedDataName1TextBox.Visible = false;
            // 
            // UserDefinedData4Label
            // 
            this.UserDefinedData4Label.AutoSize = true;
            this.UserDefinedData4Label.Location = new System.Drawing.Point(11, 189);
            this.UserDefinedData4Label.Name = "UserDefinedData4Label";
            this.UserDefinedData4Label.Size = new System.Drawing.Size(70, 13);
            this.UserDefinedData4Label.TabIndex = 53;
            this.UserDefinedData4Label.Text = "User Data 4 :";
            this.UserDefinedData4Label.Visible = false;
            // 
            // UserDefinedDataType1Label
            // 
            this.UserDefinedDataType1Label.AutoSize = true;
            this.UserDefinedDataType1Label.Location = new System.Drawing.Point(256, 41);
            this.UserDefinedDataType1Label.Name = "UserDefinedDataType1Label";
            this.UserDefinedDataType1Label.Size = new System.Drawing.Size(37, 13);
            this.UserDefinedDataType1Label.TabIndex = 41;
            this.UserDefinedDataType1Label.Text = "Type :";
            this.UserDefinedDataType1Label.Visible = false;
            // 
            // UserDefinedDataType3ComboBox
            // 
            this.UserDefinedDataType3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UserDefinedDataType3ComboBox.FormattingEnabled = true;
            this.UserDefinedDataType3ComboBox.Items.AddRange(new object[] {
            "None",
            "Integer",
            "Boolean"});
            this.UserDefinedDataType3ComboBox.Location = new System.Drawing.Point(326, 151);
            this.UserDefinedDataType3ComboBox.Name = "UserDefinedDataType3ComboBox";
            this.UserDefinedDataType3ComboBox.Size = new System.Drawing.Size(124, 21);
            this.UserDefinedDataType3ComboBox.TabIndex = 52;
            this.UserDefinedDataType3ComboBox.Visible = false;
            this.UserDefinedDataType3ComboBox.SelectedValueChanged += new System.EventHandler(this.UserDefinedDataTypeComboBox_SelectedValueChanged);
            // 
            // UserDefinedData2Label
            // 
            this.UserDefinedData2Label.AutoSize = true;
            this.UserDefinedData2Label.Location = new System.Drawing.Point(11, 76);
            this.UserDefinedData2Label.Name = "UserDefinedData2Label";
            this.UserDefinedData2Label.Size = new System.Drawing.Size(70, 13);
            this.UserDefinedData2Label.TabIndex = 43;
            this.UserDefinedData2Label.Text = "User Data 2 :";
            this.UserDefinedData2Label.Visible = false;
            // 
            // UserDefinedDataType3Label
            // 
            this.UserDefinedDataType3Label.AutoSize = true;
            this.UserDefinedDataType3Label.Location = new System.Drawing.Point(256, 154);
            this.UserDefinedDataType3Label.Name = "UserDefinedDataType3Label";
            this.UserDefinedDataType3Label.Size = new System.Drawing.Size(37, 13);
            this.UserDefinedDataType3Label.TabIndex = 51;
            this.UserDefinedDataType3Label.Text = "Type :";
            this.UserDefinedDataType3Label.Visible = false;
            // 
            // UserDefinedDataName2Label
            // 
            this.UserDefinedDataName2Label.AutoSize = true;
            this.UserDefinedDataName2Label.Location = new System.Drawing.Point(31, 100);
            this.UserDefinedDataName2Label.Name = "UserDefinedDataName2Label";
            this.UserDefinedDataName2Label.Size = new System.Drawing.Size(44, 13);
            this.UserDefinedDataName2Label.TabIndex = 44;
            this.UserDefinedDataName2Label.Text = "Name : ";
            this.UserDefinedDataName2Label.Visible = false;
            // 
            // UserDefinedDataName3TextBox
            // 
            this.UserDefinedDataName3TextBox.Location = new System.Drawing.Point(81, 152);
            this.UserDefinedDataName3TextBox.MaxLength = 30;
            this.UserDefinedDataName3TextBox.Name = "UserDefinedDataName3TextBox";
            this.UserDefinedDataName3TextBox.Size = new System.Drawing.Size(150, 20);
            this.UserDefinedDataName3TextBox.TabIndex = 50;
            this.UserDefinedDataName3TextBox.Text = "";
            this.UserDefinedDataName3TextBox.Visible = false;
            // 
            // UserDefinedDataName2TextBox
            // 
            this.UserDefinedDataName2TextBox.Location = new System.Drawing.Point(81, 96);
            this.UserDefinedDataName2TextBox.MaxLength = 30;
            this.UserDefinedDataName2TextBox.Name = "UserDefinedDataName2TextBox";
            this.UserDefinedDataName2TextBox.Size = new System.Drawing.Size(150, 20);
            this.UserDefinedDataName2TextBox.TabIndex = 45;
            this.UserDefinedDataName2TextBox.Text = "";
            this.UserDefinedDataName2TextBox.Visible = false;
            // 
            // UserDefinedDataName3Label
            // 
            this.UserDefinedDataName3Label.AutoSize = true;
            this.UserDefinedDataName3Label.Location = new System.Drawing.Point(31, 156);
            this.UserDefinedDataName3Label.Name = "UserDefinedDataName3Label";
            this.UserDefinedDataName3Label.Size = new System.Drawing.Size(44, 13);
            this.UserDefinedDataName3Label.TabIndex = 49;
            this.UserDefinedDataName3Label.Text = "Name : ";
            this.UserDefinedDataName3Label.Visible = false;
            // 
            // UserDefinedDataType2Label
            // 
            this.UserDefinedDataType2Label.AutoSize = true;
            this.UserDefinedDataType2Label.Location = new System.Drawing.Point(256, 98);
            this.UserDefinedDataType2Label.Name = "UserDefinedDataType2Label";
            this.UserDefinedDataType2Label.Size = new System.Drawing.Size(37, 13);
            this.UserDefinedDataType2Label.TabIndex = 46;
            this.UserDefinedDataType2Label.Text = "Type :";
            this.UserDefinedDataType2Label.Visible = false;
            // 
            // UserDefinedData3Label
            // 
            this.UserDefinedData3Label.AutoSize = true;
            this.UserDefinedData3Label.Location = new System.Drawing.Point(11, 132);
            this.UserDefinedData3Label.Name = "UserDefinedData3Label";
            this.UserDefinedData3Label.Size = new System.Drawing.Size(70, 13);
            this.UserDefinedData3Label.TabIndex = 48;
            this.UserDefinedData3Label.Text = "User Data 3 :";
            this.UserDefinedData3Label.Visible = false;
            // 
            // UserDefinedDataType2ComboBox
            // 
            this.UserDefinedDataType2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UserDefinedDataType2ComboBox.FormattingEnabled = true;
            this.UserDefinedDataType2ComboBox.Items.AddRange(new object[] {
            "None",
            "Integer",
            "Boolean"});
            this.UserDefinedDataType2ComboBox.Location = new System.Drawing.Point(326, 95);
            this.UserDefinedDataType2ComboBox.Name = "UserDefinedDataType2ComboBox";
            this.UserDefinedDataType2ComboBox.Size = new System.Drawing.Size(124, 21);
            this.UserDefinedDataType2ComboBox.TabIndex = 47;
            this.UserDefinedDataType2ComboBox.Visible = false;
            this.UserDefinedDataType2ComboBox.SelectedValueChanged += new System.EventHandler(this.UserDefinedDataTypeComboBox_SelectedValueChanged);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(675, 346);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(761, 346);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // OptionsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(848, 380);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.optionPanel);
            this.Controls.Add(this.optionsTreeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Activated += new System.EventHandler(this.OptionsForm_Activated);
            this.Shown += new System.EventHandler(this.OptionsForm_Shown);
            this.optionPanel.ResumeLayout(false);
            this.optionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outputImageHeightNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputImageWidthNumericUpDown)).EndInit();
            this.UserDefinedValuePanel.ResumeLayout(false);
            this.UserDefinedValuePanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView optionsTreeView;
        private System.Windows.Forms.Panel optionPanel;
        private System.Windows.Forms.ComboBox productIDTypeComboBox;
        private System.Windows.Forms.TextBox patternsOutputTextBox;
        private System.Windows.Forms.Label productIDTypeLabel;
        private System.Windows.Forms.Label patternsOutputLabel;
        private System.Windows.Forms.Button selectFolderButton;
        private System.Windows.Forms.Label noteLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ComboBox patternIDTypeComboBox;
        private System.Windows.Forms.Label patternIDTypeLabel;
        private System.Windows.Forms.Label weightLabel;
        private System.Windows.Forms.Label dimensionsLabel;
        private System.Windows.Forms.ComboBox weightComboBox;
        private System.Windows.Forms.ComboBox dimensionsComboBox;
        private System.Windows.Forms.CheckBox output2DViewFilesCheckBox;
        private System.Windows.Forms.CheckBox output3DViewFileCheckBox;
        private Label maxBuildWeightLabel;
        private Label maxBuildHeightLabel;
        private TextBox maxBuildWeightTextBox;
        private TextBox maxBuildHeightTextBox;
        private Label OutputImageHeightLabel;
        private Label OutputImageWidthLabel;
        private NumericUpDown outputImageHeightNumericUpDown;
        private NumericUpDown outputImageWidthNumericUpDown;
        private CheckBox CreateProjectAndCellsSubdirCheckBox;
        private TextBox SecurityCheckPasswordTextBox;
        private Label SecurityCheckPasswordLabel;
        private CheckBox SecurityCheckCheckBox;
        private TextBox SecurityCheckPasswordReconfirmationTextBox;
        private Label SecurityCheckPasswordReconfirmationLabel;
        private Label UserDefinedData1Label;
        private Label UserDefinedDataName1Label;
        private TextBox UserDefinedDataName1TextBox;
        private Label UserDefinedDataType1Label;
        private ComboBox UserDefinedDataType1ComboBox;
        private ComboBox UserDefinedDataType2ComboBox;
        private Label UserDefinedDataType2Label;
        private TextBox UserDefinedDataName2TextBox;
        private Label UserDefinedDataName2Label;
        private Label UserDefinedData2Label;
        private ComboBox UserDefinedDataType4ComboBox;
        private Label UserDefinedDataType4Label;
        private TextBox UserDefinedDataName4TextBox;
        private Label UserDefinedDataName4Label;
        private Label UserDefinedData4Label;
        private ComboBox UserDefinedDataType3ComboBox;
        private Label UserDefinedDataType3Label;
        private TextBox UserDefinedDataName3TextBox;
        private Label UserDefinedDataName3Label;
        private Label UserDefinedData3Label;
        private Panel UserDefinedValuePanel;
        private Button selectPostProcessorFileButton;
        private TextBox PostProcessorPathTextBox;
        private CheckBox RunPostProcessorAfterPatternGeneratorCheckBox;
    }
}
