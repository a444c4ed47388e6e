namespace PatternGenerator.PatternGeneratorEditor
{
    partial class LayerDesignEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddLayerStyle;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemoveLayerStyle;
        private System.Windows.Forms.ToolStripButton toolStripButtonPredefinedLayerStyle;
        private System.Windows.Forms.Label labelLayerStyles;
        private System.Windows.Forms.ListBox listBoxLayerStyles;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private PatternGenerator.WinformExtensions.View2DControl view2DControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SubscribeToPatternEvents(false);
                if (view2DLayerStyleDesign != null)
                {
                    view2DLayerStyleDesign.Dispose();
                }
                if (view2DContextLayerStyleDesign != null)
                {
                    view2DContextLayerStyleDesign.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The layer style list with its buttons and the name box on the left, the 2D view on the
        /// right.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddLayerStyle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemoveLayerStyle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPredefinedLayerStyle = new System.Windows.Forms.ToolStripButton();
            this.labelLayerStyles = new System.Windows.Forms.Label();
            this.listBoxLayerStyles = new System.Windows.Forms.ListBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.view2DControl = new PatternGenerator.WinformExtensions.View2DControl();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.listBoxLayerStyles);
            this.splitContainer.Panel1.Controls.Add(this.labelLayerStyles);
            this.splitContainer.Panel1.Controls.Add(this.labelName);
            this.splitContainer.Panel1.Controls.Add(this.textBoxName);
            this.splitContainer.Panel1.Controls.Add(this.toolStrip);
            this.splitContainer.Panel2.Controls.Add(this.view2DControl);
            this.splitContainer.Size = new System.Drawing.Size(800, 560);
            this.splitContainer.SplitterDistance = 240;
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddLayerStyle,
            this.toolStripButtonRemoveLayerStyle,
            this.toolStripButtonPredefinedLayerStyle});
            this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripButtonAddLayerStyle
            // 
            this.toolStripButtonAddLayerStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddLayerStyle.Name = "toolStripButtonAddLayerStyle";
            this.toolStripButtonAddLayerStyle.Click += new System.EventHandler(this.ToolStripButtonAddLayerStyle_Click);
            // 
            // toolStripButtonRemoveLayerStyle
            // 
            this.toolStripButtonRemoveLayerStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonRemoveLayerStyle.Name = "toolStripButtonRemoveLayerStyle";
            this.toolStripButtonRemoveLayerStyle.Click += new System.EventHandler(this.ToolStripButtonRemoveLayerStyle_Click);
            // 
            // toolStripButtonPredefinedLayerStyle
            // 
            this.toolStripButtonPredefinedLayerStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonPredefinedLayerStyle.Name = "toolStripButtonPredefinedLayerStyle";
            this.toolStripButtonPredefinedLayerStyle.Click += new System.EventHandler(this.ToolStripButtonPredefinedLayerStyle_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextChanged += new System.EventHandler(this.TextBoxName_TextChanged);
            this.textBoxName.Validated += new System.EventHandler(this.TextBoxName_Validated);
            this.textBoxName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxName_KeyDown);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelName.Name = "labelName";
            // 
            // labelLayerStyles
            // 
            this.labelLayerStyles.AutoSize = true;
            this.labelLayerStyles.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLayerStyles.Name = "labelLayerStyles";
            // 
            // listBoxLayerStyles
            // 
            this.listBoxLayerStyles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxLayerStyles.IntegralHeight = false;
            this.listBoxLayerStyles.Name = "listBoxLayerStyles";
            this.listBoxLayerStyles.SelectedIndexChanged += new System.EventHandler(this.ListBoxLayerStyles_SelectedIndexChanged);
            // 
            // view2DControl
            // 
            this.view2DControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.view2DControl.Name = "view2DControl";
            // 
            // LayerDesignEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "LayerDesignEditor";
            this.Size = new System.Drawing.Size(800, 560);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
