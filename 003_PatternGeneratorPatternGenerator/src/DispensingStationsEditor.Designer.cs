namespace PatternGenerator.PatternGeneratorEditor
{
    partial class DispensingStationsEditor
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
            this.palletDispensersLabel = new System.Windows.Forms.Label();
            this.palletDispensersGridView = new PatternGenerator.PatternGeneratorEditor.StationGridView();
            this.slipsheetDispensersLabel = new System.Windows.Forms.Label();
            this.slipsheetDispensersGridView = new PatternGenerator.PatternGeneratorEditor.StationGridView();
            ((System.ComponentModel.ISupportInitialize)(this.palletDispensersGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slipsheetDispensersGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // palletDispensersLabel
            // 
            this.palletDispensersLabel.AutoSize = true;
            this.palletDispensersLabel.Location = new System.Drawing.Point(3, 6);
            this.palletDispensersLabel.Name = "palletDispensersLabel";
            this.palletDispensersLabel.TabIndex = 0;
            this.palletDispensersLabel.Text = "Pallet dispensers";
            // 
            // palletDispensersGridView
            // 
            this.palletDispensersGridView.Location = new System.Drawing.Point(3, 22);
            this.palletDispensersGridView.Name = "palletDispensersGridView";
            this.palletDispensersGridView.Size = new System.Drawing.Size(500, 120);
            this.palletDispensersGridView.TabIndex = 1;
            // 
            // slipsheetDispensersLabel
            // 
            this.slipsheetDispensersLabel.AutoSize = true;
            this.slipsheetDispensersLabel.Location = new System.Drawing.Point(3, 157);
            this.slipsheetDispensersLabel.Name = "slipsheetDispensersLabel";
            this.slipsheetDispensersLabel.TabIndex = 2;
            this.slipsheetDispensersLabel.Text = "Slipsheet dispensers";
            // 
            // slipsheetDispensersGridView
            // 
            this.slipsheetDispensersGridView.Location = new System.Drawing.Point(3, 173);
            this.slipsheetDispensersGridView.Name = "slipsheetDispensersGridView";
            this.slipsheetDispensersGridView.Size = new System.Drawing.Size(500, 120);
            this.slipsheetDispensersGridView.TabIndex = 3;
            // 
            // DispensingStationsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.palletDispensersLabel);
            this.Controls.Add(this.palletDispensersGridView);
            this.Controls.Add(this.slipsheetDispensersLabel);
            this.Controls.Add(this.slipsheetDispensersGridView);
            this.Name = "DispensingStationsEditor";
            this.Size = new System.Drawing.Size(748, 400);
            this.Load += new System.EventHandler(this.DispensingStationsEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.palletDispensersGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slipsheetDispensersGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label palletDispensersLabel;
        private StationGridView palletDispensersGridView;
        private System.Windows.Forms.Label slipsheetDispensersLabel;
        private StationGridView slipsheetDispensersGridView;
    }
}
