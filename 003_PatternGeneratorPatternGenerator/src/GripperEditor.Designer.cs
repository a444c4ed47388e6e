namespace PatternGenerator.PatternGeneratorEditor
{
    partial class GripperEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.filterToolStrip = new System.Windows.Forms.ToolStrip();
            this.filterToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.filterToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.gripperGridView = new PatternGenerator.PatternGeneratorEditor.GripperGridView();
            this.detailsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.propertiesSplitContainer = new System.Windows.Forms.SplitContainer();
            this.gripperPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.helpPictureBox = new System.Windows.Forms.PictureBox();
            this.definitionSplitContainer = new System.Windows.Forms.SplitContainer();
            this.virtualGripperTreeView = new PatternGenerator.PatternFileManager.VirtualGripperTreeView();
            this.view2DControl = new PatternGenerator.WinformExtensions.View2DControl();
            this.filterToolStrip.SuspendLayout();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.detailsSplitContainer.Panel1.SuspendLayout();
            this.detailsSplitContainer.Panel2.SuspendLayout();
            this.detailsSplitContainer.SuspendLayout();
            this.propertiesSplitContainer.Panel1.SuspendLayout();
            this.propertiesSplitContainer.Panel2.SuspendLayout();
            this.propertiesSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helpPictureBox)).BeginInit();
            this.definitionSplitContainer.Panel1.SuspendLayout();
            this.definitionSplitContainer.Panel2.SuspendLayout();
            this.definitionSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // filterToolStrip
            // 
            this.filterToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.filterToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterToolStripLabel,
            this.filterToolStripComboBox});
            this.filterToolStrip.Location = new System.Drawing.Point(0, 0);
            this.filterToolStrip.Name = "filterToolStrip";
            this.filterToolStrip.Size = new System.Drawing.Size(1000, 25);
            this.filterToolStrip.TabIndex = 0;
            // 
            // filterToolStripLabel
            // 
            this.filterToolStripLabel.Name = "filterToolStripLabel";
            this.filterToolStripLabel.Size = new System.Drawing.Size(34, 22);
            this.filterToolStripLabel.Text = "Type";
            // 
            // filterToolStripComboBox
            // 
            this.filterToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterToolStripComboBox.Name = "filterToolStripComboBox";
            this.filterToolStripComboBox.Size = new System.Drawing.Size(180, 25);
            this.filterToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.filterToolStripComboBox_SelectedIndexChanged);
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplitContainer.Location = new System.Drawing.Point(0, 25);
            this.mainSplitContainer.Name = "mainSplitContainer";
            this.mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.mainSplitContainer.Panel1.Controls.Add(this.gripperGridView);
            this.mainSplitContainer.Panel2.Controls.Add(this.detailsSplitContainer);
            this.mainSplitContainer.Size = new System.Drawing.Size(1000, 615);
            this.mainSplitContainer.SplitterDistance = 200;
            this.mainSplitContainer.TabIndex = 1;
            // 
            // gripperGridView
            // 
            this.gripperGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gripperGridView.Location = new System.Drawing.Point(0, 0);
            this.gripperGridView.Name = "gripperGridView";
            this.gripperGridView.Size = new System.Drawing.Size(1000, 200);
            this.gripperGridView.TabIndex = 0;
            this.gripperGridView.SelectedGripperChanged += new System.EventHandler(this.gripperGridView_SelectedGripperChanged);
            // 
            // detailsSplitContainer
            // 
            this.detailsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailsSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.detailsSplitContainer.Name = "detailsSplitContainer";
            this.detailsSplitContainer.Panel1.Controls.Add(this.propertiesSplitContainer);
            this.detailsSplitContainer.Panel2.Controls.Add(this.definitionSplitContainer);
            this.detailsSplitContainer.Size = new System.Drawing.Size(1000, 411);
            this.detailsSplitContainer.SplitterDistance = 330;
            this.detailsSplitContainer.TabIndex = 0;
            // 
            // propertiesSplitContainer
            // 
            this.propertiesSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertiesSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.propertiesSplitContainer.Name = "propertiesSplitContainer";
            this.propertiesSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.propertiesSplitContainer.Panel1.Controls.Add(this.gripperPropertyGrid);
            this.propertiesSplitContainer.Panel2.Controls.Add(this.helpPictureBox);
            this.propertiesSplitContainer.Size = new System.Drawing.Size(330, 411);
            this.propertiesSplitContainer.SplitterDistance = 250;
            this.propertiesSplitContainer.TabIndex = 0;
            // 
            // gripperPropertyGrid
            // 
            this.gripperPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gripperPropertyGrid.HelpVisible = false;
            this.gripperPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.gripperPropertyGrid.Name = "gripperPropertyGrid";
            this.gripperPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.gripperPropertyGrid.Size = new System.Drawing.Size(330, 250);
            this.gripperPropertyGrid.TabIndex = 0;
            this.gripperPropertyGrid.ToolbarVisible = false;
            this.gripperPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.gripperPropertyGrid_PropertyValueChanged);
            this.gripperPropertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.gripperPropertyGrid_SelectedGridItemChanged);
            // 
            // helpPictureBox
            // 
            this.helpPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpPictureBox.Location = new System.Drawing.Point(0, 0);
            this.helpPictureBox.Name = "helpPictureBox";
            this.helpPictureBox.Size = new System.Drawing.Size(330, 157);
            this.helpPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.helpPictureBox.TabIndex = 0;
            this.helpPictureBox.TabStop = false;
            // 
            // definitionSplitContainer
            // 
            this.definitionSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.definitionSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.definitionSplitContainer.Name = "definitionSplitContainer";
            this.definitionSplitContainer.Panel1.Controls.Add(this.virtualGripperTreeView);
            this.definitionSplitContainer.Panel2.Controls.Add(this.view2DControl);
            this.definitionSplitContainer.Size = new System.Drawing.Size(666, 411);
            this.definitionSplitContainer.SplitterDistance = 220;
            this.definitionSplitContainer.TabIndex = 0;
            // 
            // virtualGripperTreeView
            // 
            this.virtualGripperTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.virtualGripperTreeView.Location = new System.Drawing.Point(0, 0);
            this.virtualGripperTreeView.Name = "virtualGripperTreeView";
            this.virtualGripperTreeView.Size = new System.Drawing.Size(220, 411);
            this.virtualGripperTreeView.TabIndex = 0;
            // 
            // view2DControl
            // 
            this.view2DControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.view2DControl.Location = new System.Drawing.Point(0, 0);
            this.view2DControl.Name = "view2DControl";
            this.view2DControl.Size = new System.Drawing.Size(442, 411);
            this.view2DControl.TabIndex = 0;
            // 
            // GripperEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainSplitContainer);
            this.Controls.Add(this.filterToolStrip);
            this.Name = "GripperEditor";
            this.Size = new System.Drawing.Size(1000, 640);
            this.Load += new System.EventHandler(this.GripperEditor_Load);
            this.filterToolStrip.ResumeLayout(false);
            this.filterToolStrip.PerformLayout();
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            this.mainSplitContainer.ResumeLayout(false);
            this.detailsSplitContainer.Panel1.ResumeLayout(false);
            this.detailsSplitContainer.Panel2.ResumeLayout(false);
            this.detailsSplitContainer.ResumeLayout(false);
            this.propertiesSplitContainer.Panel1.ResumeLayout(false);
            this.propertiesSplitContainer.Panel2.ResumeLayout(false);
            this.propertiesSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.helpPictureBox)).EndInit();
            this.definitionSplitContainer.Panel1.ResumeLayout(false);
            this.definitionSplitContainer.Panel2.ResumeLayout(false);
            this.definitionSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip filterToolStrip;
        private System.Windows.Forms.ToolStripLabel filterToolStripLabel;
        private System.Windows.Forms.ToolStripComboBox filterToolStripComboBox;
        private System.Windows.Forms.SplitContainer mainSplitContainer;
        private GripperGridView gripperGridView;
        private System.Windows.Forms.SplitContainer detailsSplitContainer;
        private System.Windows.Forms.SplitContainer propertiesSplitContainer;
        private System.Windows.Forms.PropertyGrid gripperPropertyGrid;
        private System.Windows.Forms.PictureBox helpPictureBox;
        private System.Windows.Forms.SplitContainer definitionSplitContainer;
        private PatternGenerator.PatternFileManager.VirtualGripperTreeView virtualGripperTreeView;
        private PatternGenerator.WinformExtensions.View2DControl view2DControl;
    }
}
