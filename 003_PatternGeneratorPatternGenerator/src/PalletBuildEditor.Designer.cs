namespace PatternGenerator.PatternGeneratorEditor
{
    partial class PalletBuildEditor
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
                if (view2DPalletBuild != null) view2DPalletBuild.Dispose();
                if (pictureBox3DView.Image != null) pictureBox3DView.Image.Dispose();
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
            this.panelLayers = new System.Windows.Forms.Panel();
            this.labelLayers = new System.Windows.Forms.Label();
            this.listBoxLayers = new System.Windows.Forms.ListBox();
            this.labelLayerStyle = new System.Windows.Forms.Label();
            this.comboBoxLayerStyle = new System.Windows.Forms.ComboBox();
            this.buttonAddLayer = new System.Windows.Forms.Button();
            this.buttonRemoveLayer = new System.Windows.Forms.Button();
            this.labelTotalHeight = new System.Windows.Forms.Label();
            this.labelTotalWeight = new System.Windows.Forms.Label();
            this.labelMaxBuildHeight = new System.Windows.Forms.Label();
            this.textBoxMaxBuildHeight = new System.Windows.Forms.TextBox();
            this.labelMaxBuildWeight = new System.Windows.Forms.Label();
            this.textBoxMaxBuildWeight = new System.Windows.Forms.TextBox();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.palletBuildControl = new PatternGenerator.WinformExtensions.View2DControl();
            this.pictureBox3DView = new System.Windows.Forms.PictureBox();
            this.panelLayers.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3DView)).BeginInit();
            this.SuspendLayout();
            //
            // panelLayers
            //
            this.panelLayers.Controls.Add(this.labelLayers);
            this.panelLayers.Controls.Add(this.listBoxLayers);
            this.panelLayers.Controls.Add(this.labelLayerStyle);
            this.panelLayers.Controls.Add(this.comboBoxLayerStyle);
            this.panelLayers.Controls.Add(this.buttonAddLayer);
            this.panelLayers.Controls.Add(this.buttonRemoveLayer);
            this.panelLayers.Controls.Add(this.labelTotalHeight);
            this.panelLayers.Controls.Add(this.labelTotalWeight);
            this.panelLayers.Controls.Add(this.labelMaxBuildHeight);
            this.panelLayers.Controls.Add(this.textBoxMaxBuildHeight);
            this.panelLayers.Controls.Add(this.labelMaxBuildWeight);
            this.panelLayers.Controls.Add(this.textBoxMaxBuildWeight);
            this.panelLayers.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLayers.Name = "panelLayers";
            this.panelLayers.Size = new System.Drawing.Size(220, 550);
            this.panelLayers.TabIndex = 0;
            //
            // labelLayers
            //
            this.labelLayers.AutoSize = true;
            this.labelLayers.Location = new System.Drawing.Point(6, 6);
            this.labelLayers.Name = "labelLayers";
            //
            // listBoxLayers
            //
            this.listBoxLayers.IntegralHeight = false;
            this.listBoxLayers.Location = new System.Drawing.Point(6, 24);
            this.listBoxLayers.Name = "listBoxLayers";
            this.listBoxLayers.Size = new System.Drawing.Size(208, 220);
            this.listBoxLayers.TabIndex = 1;
            this.listBoxLayers.SelectedIndexChanged += new System.EventHandler(this.listBoxLayers_SelectedIndexChanged);
            //
            // labelLayerStyle
            //
            this.labelLayerStyle.AutoSize = true;
            this.labelLayerStyle.Location = new System.Drawing.Point(6, 252);
            this.labelLayerStyle.Name = "labelLayerStyle";
            //
            // comboBoxLayerStyle
            //
            this.comboBoxLayerStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayerStyle.Location = new System.Drawing.Point(6, 270);
            this.comboBoxLayerStyle.Name = "comboBoxLayerStyle";
            this.comboBoxLayerStyle.Size = new System.Drawing.Size(208, 21);
            this.comboBoxLayerStyle.TabIndex = 2;
            //
            // buttonAddLayer
            //
            this.buttonAddLayer.Location = new System.Drawing.Point(6, 297);
            this.buttonAddLayer.Name = "buttonAddLayer";
            this.buttonAddLayer.Size = new System.Drawing.Size(100, 23);
            this.buttonAddLayer.TabIndex = 3;
            this.buttonAddLayer.Click += new System.EventHandler(this.buttonAddLayer_Click);
            //
            // buttonRemoveLayer
            //
            this.buttonRemoveLayer.Location = new System.Drawing.Point(114, 297);
            this.buttonRemoveLayer.Name = "buttonRemoveLayer";
            this.buttonRemoveLayer.Size = new System.Drawing.Size(100, 23);
            this.buttonRemoveLayer.TabIndex = 4;
            this.buttonRemoveLayer.Click += new System.EventHandler(this.buttonRemoveLayer_Click);
            //
            // labelTotalHeight
            //
            this.labelTotalHeight.AutoSize = true;
            this.labelTotalHeight.Location = new System.Drawing.Point(6, 332);
            this.labelTotalHeight.Name = "labelTotalHeight";
            //
            // labelTotalWeight
            //
            this.labelTotalWeight.AutoSize = true;
            this.labelTotalWeight.Location = new System.Drawing.Point(6, 352);
            this.labelTotalWeight.Name = "labelTotalWeight";
            //
            // labelMaxBuildHeight
            //
            this.labelMaxBuildHeight.AutoSize = true;
            this.labelMaxBuildHeight.Location = new System.Drawing.Point(6, 380);
            this.labelMaxBuildHeight.Name = "labelMaxBuildHeight";
            //
            // textBoxMaxBuildHeight
            //
            this.textBoxMaxBuildHeight.Location = new System.Drawing.Point(6, 398);
            this.textBoxMaxBuildHeight.Name = "textBoxMaxBuildHeight";
            this.textBoxMaxBuildHeight.Size = new System.Drawing.Size(100, 20);
            this.textBoxMaxBuildHeight.TabIndex = 5;
            this.textBoxMaxBuildHeight.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxMaxBuildHeight_Validating);
            //
            // labelMaxBuildWeight
            //
            this.labelMaxBuildWeight.AutoSize = true;
            this.labelMaxBuildWeight.Location = new System.Drawing.Point(6, 426);
            this.labelMaxBuildWeight.Name = "labelMaxBuildWeight";
            //
            // textBoxMaxBuildWeight
            //
            this.textBoxMaxBuildWeight.Location = new System.Drawing.Point(6, 444);
            this.textBoxMaxBuildWeight.Name = "textBoxMaxBuildWeight";
            this.textBoxMaxBuildWeight.Size = new System.Drawing.Size(100, 20);
            this.textBoxMaxBuildWeight.TabIndex = 6;
            this.textBoxMaxBuildWeight.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxMaxBuildWeight_Validating);
            //
            // splitContainer
            //
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.palletBuildControl);
            this.splitContainer.Panel2.Controls.Add(this.pictureBox3DView);
            this.splitContainer.Size = new System.Drawing.Size(580, 550);
            this.splitContainer.SplitterDistance = 290;
            this.splitContainer.TabIndex = 7;
            //
            // palletBuildControl
            //
            this.palletBuildControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.palletBuildControl.Name = "palletBuildControl";
            //
            // pictureBox3DView
            //
            this.pictureBox3DView.BackColor = System.Drawing.Color.White;
            this.pictureBox3DView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox3DView.Name = "pictureBox3DView";
            this.pictureBox3DView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox3DView.Resize += new System.EventHandler(this.pictureBox3DView_Resize);
            //
            // PalletBuildEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.panelLayers);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "PalletBuildEditor";
            this.Size = new System.Drawing.Size(800, 550);
            this.panelLayers.ResumeLayout(false);
            this.panelLayers.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3DView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelLayers;
        private System.Windows.Forms.Label labelLayers;
        private System.Windows.Forms.ListBox listBoxLayers;
        private System.Windows.Forms.Label labelLayerStyle;
        private System.Windows.Forms.ComboBox comboBoxLayerStyle;
        private System.Windows.Forms.Button buttonAddLayer;
        private System.Windows.Forms.Button buttonRemoveLayer;
        private System.Windows.Forms.Label labelTotalHeight;
        private System.Windows.Forms.Label labelTotalWeight;
        private System.Windows.Forms.Label labelMaxBuildHeight;
        private System.Windows.Forms.TextBox textBoxMaxBuildHeight;
        private System.Windows.Forms.Label labelMaxBuildWeight;
        private System.Windows.Forms.TextBox textBoxMaxBuildWeight;
        private System.Windows.Forms.SplitContainer splitContainer;
        private PatternGenerator.WinformExtensions.View2DControl palletBuildControl;
        private System.Windows.Forms.PictureBox pictureBox3DView;
    }
}
