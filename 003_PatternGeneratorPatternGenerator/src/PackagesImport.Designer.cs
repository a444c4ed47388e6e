namespace PatternGenerator.PatternGeneratorEditor
{
    partial class PackagesImport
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
            this.boxIDLabel = new System.Windows.Forms.Label();
            this.boxIDTextBox = new System.Windows.Forms.TextBox();
            this.boxNameLabel = new System.Windows.Forms.Label();
            this.boxNameTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.palletNameTextBox = new System.Windows.Forms.TextBox();
            this.palletNameLabel = new System.Windows.Forms.Label();
            this.palletIDTextBox = new System.Windows.Forms.TextBox();
            this.palletIDLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // boxIDLabel
            // 
            this.boxIDLabel.AutoSize = true;
            this.boxIDLabel.Location = new System.Drawing.Point(51, 33);
            this.boxIDLabel.Name = "boxIDLabel";
            this.boxIDLabel.Size = new System.Drawing.Size(63, 13);
            this.boxIDLabel.TabIndex = 0;
            this.boxIDLabel.Text = "Box/Bag ID";
            // 
            // boxIDTextBox
            // 
            this.boxIDTextBox.Location = new System.Drawing.Point(145, 30);
            this.boxIDTextBox.MaxLength = 16;
            this.boxIDTextBox.Name = "boxIDTextBox";
            this.boxIDTextBox.Size = new System.Drawing.Size(125, 20);
            this.boxIDTextBox.TabIndex = 0;
            // 
            // boxNameLabel
            // 
            this.boxNameLabel.AutoSize = true;
            this.boxNameLabel.Location = new System.Drawing.Point(51, 68);
            this.boxNameLabel.Name = "boxNameLabel";
            this.boxNameLabel.Size = new System.Drawing.Size(80, 13);
            this.boxNameLabel.TabIndex = 0;
            this.boxNameLabel.Text = "Box/Bag Name";
            // 
            // boxNameTextBox
            // 
            this.boxNameTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.boxNameTextBox.Location = new System.Drawing.Point(145, 65);
            this.boxNameTextBox.Name = "boxNameTextBox";
            this.boxNameTextBox.ReadOnly = true;
            this.boxNameTextBox.Size = new System.Drawing.Size(125, 20);
            this.boxNameTextBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(76, 223);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(170, 223);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // palletNameTextBox
            // 
            this.palletNameTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.palletNameTextBox.Location = new System.Drawing.Point(145, 160);
            this.palletNameTextBox.Name = "palletNameTextBox";
            this.palletNameTextBox.ReadOnly = true;
            this.palletNameTextBox.Size = new System.Drawing.Size(125, 20);
            this.palletNameTextBox.TabIndex = 3;
            // 
            // palletNameLabel
            // 
            this.palletNameLabel.AutoSize = true;
            this.palletNameLabel.Location = new System.Drawing.Point(51, 163);
            this.palletNameLabel.Name = "palletNameLabel";
            this.palletNameLabel.Size = new System.Drawing.Size(64, 13);
            this.palletNameLabel.TabIndex = 0;
            this.palletNameLabel.Text = "Pallet Name";
            // 
            // palletIDTextBox
            // 
            this.palletIDTextBox.Location = new System.Drawing.Point(145, 124);
            this.palletIDTextBox.MaxLength = 16;
            this.palletIDTextBox.Name = "palletIDTextBox";
            this.palletIDTextBox.Size = new System.Drawing.Size(125, 20);
            this.palletIDTextBox.TabIndex = 2;
            // 
            // palletIDLabel
            // 
            this.palletIDLabel.AutoSize = true;
            this.palletIDLabel.Location = new System.Drawing.Point(51, 127);
            this.palletIDLabel.Name = "palletIDLabel";
            this.palletIDLabel.Size = new System.Drawing.Size(47, 13);
            this.palletIDLabel.TabIndex = 0;
            this.palletIDLabel.Text = "Pallet ID";
            // 
            // PackagesImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 266);
            this.Controls.Add(this.palletNameTextBox);
            this.Controls.Add(this.palletNameLabel);
            this.Controls.Add(this.palletIDTextBox);
            this.Controls.Add(this.palletIDLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.boxNameTextBox);
            this.Controls.Add(this.boxNameLabel);
            this.Controls.Add(this.boxIDTextBox);
            this.Controls.Add(this.boxIDLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PackagesImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Packages";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PatternPackagesImport_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PackagesImport_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label boxIDLabel;
        private System.Windows.Forms.TextBox boxIDTextBox;
        private System.Windows.Forms.Label boxNameLabel;
        private System.Windows.Forms.TextBox boxNameTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TextBox palletNameTextBox;
        private System.Windows.Forms.Label palletNameLabel;
        private System.Windows.Forms.TextBox palletIDTextBox;
        private System.Windows.Forms.Label palletIDLabel;
    }
}
