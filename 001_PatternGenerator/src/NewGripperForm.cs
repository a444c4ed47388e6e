/*
 * Collects a gripper ID and name and checks the ID while the dialog closes with OK. SetGUIStrings
 * replaces the English design-time texts with resource strings and keeps the manager for the later
 * error messages; without it the checks show the resource key names as text. The caller reads
 * GripperID and GripperName after OK.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace PatternGenerator
{
    /// <summary>
    /// Asks for the ID and name of a new gripper. The gripper type comes from the menu item that
    /// opened it; the caller adds the gripper and a duplicate ID is refused there.
    /// </summary>
    public class NewGripperForm : Form
    {
        private ResourceManager resources;
        private CultureInfo culture;

        private Label gripperIDLabel;
        private Label gripperNameLabel;
        private TextBox gripperIDTextBox;
        private TextBox gripperNameTextBox;
        private Button okButton;
        private Button cancelButton;

        public NewGripperForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text as typed; OK is only accepted when it is an integer of at least 1 (the virtual
        /// gripper tree takes an ID of 0 or less as "no gripper").
        /// </summary>
        public string GripperID
        {
            get { return gripperIDTextBox.Text.Trim(); }
        }

        public string GripperName
        {
            get { return gripperNameTextBox.Text; }
        }

        /// <summary>
        /// The resources argument is used directly here, so it must not be null; only GetString
        /// copes with a missing manager.
        /// </summary>
        public void SetGUIStrings(ResourceManager resources, CultureInfo culture)
        {
            this.resources = resources;
            this.culture = culture;

            this.Text = resources.GetString("NewGripperForm_NewGripper", culture);
            gripperIDLabel.Text = resources.GetString("GripperEditor_GripperID", culture);
            gripperNameLabel.Text = resources.GetString("PatternGenerator_Name", culture);
            okButton.Text = resources.GetString("PatternGenerator_OK", culture);
            cancelButton.Text = resources.GetString("PatternGenerator_Cancel", culture);
        }

        /// <summary>
        /// OK with an ID that is not an integer of at least 1 shows a message and keeps the dialog
        /// open; Cancel closes without checks.
        /// </summary>
        private void NewGripperForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any other result, including closing from the title bar, skips the check.
            if (DialogResult != DialogResult.OK)
            {
                return;
            }
            int gripperID;
            string message = null;
            if (!int.TryParse(GripperID, out gripperID))
            {
                // The label's current text leads the message so it matches the chosen language; a
                // number too big for int, such as 3000000000, fails the parse and lands here, not
                // in the range branch.
                message = gripperIDLabel.Text + GetString("PatternGenerator_MustBeUnsignedInteger");
            }
            else if (gripperID < 1)
            {
                // Zero and negatives, e.g. "-5", parse fine and get the range text with 1 and
                // int.MaxValue filled in.
                message = gripperIDLabel.Text + string.Format(GetString("PatternGenerator_ValueRangeError"), 1, int.MaxValue);
            }
            if (message != null)
            {
                MessageBox.Show(message);
                gripperIDTextBox.Focus();
                // Cancelling the close keeps the dialog open with the typed values, ready for
                // another try.
                e.Cancel = true;
            }
        }

        private string GetString(string name)
        {
            return resources != null ? resources.GetString(name, culture) : name;
        }

        private void InitializeComponent()
        {
            this.gripperIDLabel = new Label();
            this.gripperNameLabel = new Label();
            this.gripperIDTextBox = new TextBox();
            this.gripperNameTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // gripperIDLabel
            // 
            this.gripperIDLabel.AutoSize = true;
            this.gripperIDLabel.Location = new Point(12, 18);
            this.gripperIDLabel.Name = "gripperIDLabel";
            this.gripperIDLabel.TabIndex = 0;
            this.gripperIDLabel.Text = "Gripper ID";
            // 
            // gripperIDTextBox
            // 
            this.gripperIDTextBox.Location = new Point(130, 15);
            this.gripperIDTextBox.Name = "gripperIDTextBox";
            this.gripperIDTextBox.Size = new Size(160, 20);
            this.gripperIDTextBox.TabIndex = 1;
            // 
            // gripperNameLabel
            // 
            this.gripperNameLabel.AutoSize = true;
            this.gripperNameLabel.Location = new Point(12, 48);
            this.gripperNameLabel.Name = "gripperNameLabel";
            this.gripperNameLabel.TabIndex = 2;
            this.gripperNameLabel.Text = "Name";
            // 
            // gripperNameTextBox
            // 
            this.gripperNameTextBox.Location = new Point(130, 45);
            this.gripperNameTextBox.Name = "gripperNameTextBox";
            this.gripperNameTextBox.Size = new Size(160, 20);
            this.gripperNameTextBox.TabIndex = 3;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(134, 84);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(215, 84);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // NewGripperForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(304, 120);
            this.Controls.Add(this.gripperIDLabel);
            this.Controls.Add(this.gripperIDTextBox);
            this.Controls.Add(this.gripperNameLabel);
            this.Controls.Add(this.gripperNameTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewGripperForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New gripper";
            this.FormClosing += new FormClosingEventHandler(this.NewGripperForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
