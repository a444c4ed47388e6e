/*
 * A fixed-size dialog that asks for one entry of a list. The caller gives the title and the label
 * text, fills ComboBox.Items, shows the dialog and reads ComboBox.SelectedItem when the result is
 * OK. The list is a drop-down list, so no typed text can be chosen. Enter and Escape act as OK and
 * Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// Small dialog that asks the user to pick one entry of a list. The caller fills ComboBox.Items
    /// and reads ComboBox.SelectedItem after OK. Sibling of NumericUpDownBox.
    /// </summary>
    public class ComboBoxForm : Form
    {
        #region Private Data Members ...
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ComboBox comboBox;
        #endregion

        #region Constructors ...
        public ComboBoxForm(string text, string labelText)
        {
            // Must run first: LabelText writes to the label this creates.
            InitializeComponent();

            this.Text = text;
            LabelText = labelText;
        }
        #endregion

        #region Public Properties ...
        public string LabelText
        {
            set { label.Text = value; }
            get { return label.Text; }
        }

        /// <summary>
        /// The list itself; only entries of Items can be chosen.
        /// </summary>
        public ComboBox ComboBox
        {
            get { return comboBox; }
        }

        /// <summary>
        /// A wider list widens the dialog with it.
        /// </summary>
        public Size ComboBoxSize
        {
            set
            {
                comboBox.Size = value;
                // Keeps 48 pixels right of the list, never below the designed 277; a list at x 157
                // widened to 200 ends at 357, giving a width of 405. The height is kept.
                this.ClientSize = new Size(Math.Max(277, comboBox.Right + 48), this.ClientSize.Height);
            }
            get { return comboBox.Size; }
        }

        public string OkButtonText
        {
            set { okButton.Text = value; }
            get { return okButton.Text; }
        }

        public string CancelButtonText
        {
            set { cancelButton.Text = value; }
            get { return cancelButton.Text; }
        }
        #endregion

        #region Code Wizard ...
        private void InitializeComponent()
        {
            this.label = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(44, 30);
            this.label.Name = "label";
            this.label.TabIndex = 0;
            this.label.Text = "Label";
            // 
            // comboBox
            // 
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.Location = new System.Drawing.Point(157, 27);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(72, 21);
            this.comboBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(62, 78);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(154, 78);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ComboBoxForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(277, 120);
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ComboBoxForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ComboBoxForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
