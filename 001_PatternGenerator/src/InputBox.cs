/*
 * Lays out a one-line prompt dialog from a caller-given anchor point and dialog size, and hands
 * back the typed text; the two buttons close it with OK or Cancel, and the text is not checked.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PatternGenerator
{
    /// <summary>
    /// Asks for one line of text, for example the security password. Read InputText after OK.
    /// </summary>
    public class InputBox : Form
    {
        private Label promptLabel;
        private TextBox inputTextBox;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// The prompt is placed at inputLocation with the text box under it, as wide as the
        /// dialog leaves on both sides; formSize is the size of the whole dialog. With
        /// passwordInput the typed characters are hidden.
        /// </summary>
        public InputBox(string caption, string prompt, bool passwordInput, Point inputLocation, Size formSize)
        {
            InitializeComponent();

            this.Text = caption;
            this.Size = formSize;
            promptLabel.Text = prompt;
            promptLabel.Location = inputLocation;
            inputTextBox.UseSystemPasswordChar = passwordInput;
            inputTextBox.Location = new Point(inputLocation.X, inputLocation.Y + 22);
            // Taking the left margin twice leaves the same gap on the right, e.g. a client width
            // of 300 with X at 12 gives a 276-wide box ending at 288.
            inputTextBox.Width = this.ClientSize.Width - 2 * inputLocation.X;
            // The buttons are placed from the text box's bounds, so its width must be set first;
            // with the box ending at 288, Cancel spans 213 to 288, 16 below the box, and OK starts
            // at 132, 6 to the left of Cancel.
            cancelButton.Location = new Point(inputTextBox.Right - cancelButton.Width, inputTextBox.Bottom + 16);
            okButton.Location = new Point(cancelButton.Left - okButton.Width - 6, cancelButton.Top);
        }

        public int InputMaxLength
        {
            set { inputTextBox.MaxLength = value; }
        }

        public string InputText
        {
            get { return inputTextBox.Text; }
        }

        private void InitializeComponent()
        {
            this.promptLabel = new Label();
            this.inputTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // promptLabel
            // 
            this.promptLabel.AutoSize = true;
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.TabIndex = 0;
            // 
            // inputTextBox
            // 
            this.inputTextBox.Name = "inputTextBox";
            this.inputTextBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // InputBox
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.inputTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBox";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
