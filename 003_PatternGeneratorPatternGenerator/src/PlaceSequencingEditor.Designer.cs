namespace PatternGenerator.PatternGeneratorEditor
{
    partial class PlaceSequencingEditor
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
            if (disposing)
            {
                SetPatternFileHelper(null);
                if (view2DLayerStyleSequencing != null) view2DLayerStyleSequencing.Dispose();
                if (view2DGripperZoningPick != null) view2DGripperZoningPick.Dispose();
                if (components != null) components.Dispose();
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
            this.toolStripCycle = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelLayerStyle = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxLayerStyle = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabelCycle = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxCycle = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonAddCycle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemoveCycle = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelVirtualGripper = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxVirtualGripper = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonPickSelection = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAutoSequencing = new System.Windows.Forms.ToolStripButton();
            this.toolStripPick = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddRow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemoveRow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRotateRow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddPackage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemovePackage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorPlacement = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelPlacement = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxPlacement = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonAddPlacement = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHighDrop = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonApproachVector = new System.Windows.Forms.ToolStripButton();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.zoningPickControl = new PatternGenerator.WinformExtensions.View2DControl();
            this.sequencingControl = new PatternGenerator.WinformExtensions.View2DControl();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelPick = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelPlacement = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripCycle.SuspendLayout();
            this.toolStripPick.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStripCycle
            //
            this.toolStripCycle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelLayerStyle,
            this.toolStripComboBoxLayerStyle,
            this.toolStripLabelCycle,
            this.toolStripComboBoxCycle,
            this.toolStripButtonAddCycle,
            this.toolStripButtonRemoveCycle,
            this.toolStripLabelVirtualGripper,
            this.toolStripComboBoxVirtualGripper,
            this.toolStripButtonPickSelection,
            this.toolStripButtonAutoSequencing});
            this.toolStripCycle.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripCycle.Name = "toolStripCycle";
            this.toolStripCycle.TabIndex = 0;
            //
            // toolStripComboBoxLayerStyle
            //
            this.toolStripComboBoxLayerStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxLayerStyle.Name = "toolStripComboBoxLayerStyle";
            this.toolStripComboBoxLayerStyle.Size = new System.Drawing.Size(150, 25);
            this.toolStripComboBoxLayerStyle.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxLayerStyle_SelectedIndexChanged);
            //
            // toolStripComboBoxCycle
            //
            this.toolStripComboBoxCycle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxCycle.Name = "toolStripComboBoxCycle";
            this.toolStripComboBoxCycle.Size = new System.Drawing.Size(90, 25);
            this.toolStripComboBoxCycle.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxCycle_SelectedIndexChanged);
            //
            // toolStripButtonAddCycle
            //
            this.toolStripButtonAddCycle.Name = "toolStripButtonAddCycle";
            this.toolStripButtonAddCycle.Click += new System.EventHandler(this.toolStripButtonAddCycle_Click);
            //
            // toolStripButtonRemoveCycle
            //
            this.toolStripButtonRemoveCycle.Name = "toolStripButtonRemoveCycle";
            this.toolStripButtonRemoveCycle.Click += new System.EventHandler(this.toolStripButtonRemoveCycle_Click);
            //
            // toolStripComboBoxVirtualGripper
            //
            this.toolStripComboBoxVirtualGripper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxVirtualGripper.Name = "toolStripComboBoxVirtualGripper";
            this.toolStripComboBoxVirtualGripper.Size = new System.Drawing.Size(120, 25);
            this.toolStripComboBoxVirtualGripper.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxVirtualGripper_SelectedIndexChanged);
            //
            // toolStripButtonPickSelection
            //
            this.toolStripButtonPickSelection.Name = "toolStripButtonPickSelection";
            this.toolStripButtonPickSelection.Click += new System.EventHandler(this.toolStripButtonPickSelection_Click);
            //
            // toolStripButtonAutoSequencing
            //
            this.toolStripButtonAutoSequencing.Name = "toolStripButtonAutoSequencing";
            this.toolStripButtonAutoSequencing.Click += new System.EventHandler(this.toolStripButtonAutoSequencing_Click);
            //
            // toolStripPick
            //
            this.toolStripPick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddRow,
            this.toolStripButtonRemoveRow,
            this.toolStripButtonRotateRow,
            this.toolStripButtonAddPackage,
            this.toolStripButtonRemovePackage,
            this.toolStripSeparatorPlacement,
            this.toolStripLabelPlacement,
            this.toolStripComboBoxPlacement,
            this.toolStripButtonAddPlacement,
            this.toolStripButtonHighDrop,
            this.toolStripButtonApproachVector});
            this.toolStripPick.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripPick.Name = "toolStripPick";
            this.toolStripPick.TabIndex = 1;
            //
            // toolStripButtonAddRow
            //
            this.toolStripButtonAddRow.Name = "toolStripButtonAddRow";
            this.toolStripButtonAddRow.Click += new System.EventHandler(this.toolStripButtonAddRow_Click);
            //
            // toolStripButtonRemoveRow
            //
            this.toolStripButtonRemoveRow.Name = "toolStripButtonRemoveRow";
            this.toolStripButtonRemoveRow.Click += new System.EventHandler(this.toolStripButtonRemoveRow_Click);
            //
            // toolStripButtonRotateRow
            //
            this.toolStripButtonRotateRow.Name = "toolStripButtonRotateRow";
            this.toolStripButtonRotateRow.Click += new System.EventHandler(this.toolStripButtonRotateRow_Click);
            //
            // toolStripButtonAddPackage
            //
            this.toolStripButtonAddPackage.Name = "toolStripButtonAddPackage";
            this.toolStripButtonAddPackage.Click += new System.EventHandler(this.toolStripButtonAddPackage_Click);
            //
            // toolStripButtonRemovePackage
            //
            this.toolStripButtonRemovePackage.Name = "toolStripButtonRemovePackage";
            this.toolStripButtonRemovePackage.Click += new System.EventHandler(this.toolStripButtonRemovePackage_Click);
            //
            // toolStripComboBoxPlacement
            //
            this.toolStripComboBoxPlacement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxPlacement.Name = "toolStripComboBoxPlacement";
            this.toolStripComboBoxPlacement.Size = new System.Drawing.Size(100, 25);
            this.toolStripComboBoxPlacement.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxPlacement_SelectedIndexChanged);
            //
            // toolStripButtonAddPlacement
            //
            this.toolStripButtonAddPlacement.Name = "toolStripButtonAddPlacement";
            this.toolStripButtonAddPlacement.Click += new System.EventHandler(this.toolStripButtonAddPlacement_Click);
            //
            // toolStripButtonHighDrop
            //
            this.toolStripButtonHighDrop.CheckOnClick = true;
            this.toolStripButtonHighDrop.Name = "toolStripButtonHighDrop";
            this.toolStripButtonHighDrop.Click += new System.EventHandler(this.toolStripButtonHighDrop_Click);
            //
            // toolStripButtonApproachVector
            //
            this.toolStripButtonApproachVector.Name = "toolStripButtonApproachVector";
            this.toolStripButtonApproachVector.Click += new System.EventHandler(this.toolStripButtonApproachVector_Click);
            //
            // splitContainer
            //
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.zoningPickControl);
            this.splitContainer.Panel2.Controls.Add(this.sequencingControl);
            this.splitContainer.Size = new System.Drawing.Size(800, 500);
            this.splitContainer.SplitterDistance = 400;
            this.splitContainer.TabIndex = 2;
            //
            // zoningPickControl
            //
            this.zoningPickControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zoningPickControl.Name = "zoningPickControl";
            //
            // sequencingControl
            //
            this.sequencingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sequencingControl.Name = "sequencingControl";
            //
            // statusStrip
            //
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelPick,
            this.toolStripStatusLabelPlacement});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.TabIndex = 3;
            //
            // toolStripStatusLabelPick
            //
            this.toolStripStatusLabelPick.Name = "toolStripStatusLabelPick";
            this.toolStripStatusLabelPick.Spring = true;
            this.toolStripStatusLabelPick.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // toolStripStatusLabelPlacement
            //
            this.toolStripStatusLabelPlacement.Name = "toolStripStatusLabelPlacement";
            this.toolStripStatusLabelPlacement.Spring = true;
            this.toolStripStatusLabelPlacement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // PlaceSequencingEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStripPick);
            this.Controls.Add(this.toolStripCycle);
            this.Name = "PlaceSequencingEditor";
            this.Size = new System.Drawing.Size(800, 550);
            this.toolStripCycle.ResumeLayout(false);
            this.toolStripCycle.PerformLayout();
            this.toolStripPick.ResumeLayout(false);
            this.toolStripPick.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripCycle;
        private System.Windows.Forms.ToolStripLabel toolStripLabelLayerStyle;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxLayerStyle;
        private System.Windows.Forms.ToolStripLabel toolStripLabelCycle;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxCycle;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddCycle;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemoveCycle;
        private System.Windows.Forms.ToolStripLabel toolStripLabelVirtualGripper;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxVirtualGripper;
        private System.Windows.Forms.ToolStripButton toolStripButtonPickSelection;
        private System.Windows.Forms.ToolStripButton toolStripButtonAutoSequencing;
        private System.Windows.Forms.ToolStrip toolStripPick;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddRow;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemoveRow;
        private System.Windows.Forms.ToolStripButton toolStripButtonRotateRow;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddPackage;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemovePackage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorPlacement;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPlacement;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxPlacement;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddPlacement;
        private System.Windows.Forms.ToolStripButton toolStripButtonHighDrop;
        private System.Windows.Forms.ToolStripButton toolStripButtonApproachVector;
        private System.Windows.Forms.SplitContainer splitContainer;
        private PatternGenerator.WinformExtensions.View2DControl zoningPickControl;
        private PatternGenerator.WinformExtensions.View2DControl sequencingControl;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPick;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPlacement;
    }
}
