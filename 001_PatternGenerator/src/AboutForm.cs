/*
 * Builds a fixed-size dialog of three labels and an OK button, and fills their texts from a
 * resource manager once one is set, or from built-in English defaults until then. The constructor,
 * the HardwareKeyID setter and SetResourceManager each end by re-running UpdateTexts, so they can
 * be called in any order and the labels show the latest values.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace PatternGenerator
{
    /// <summary>
    /// Shows the program name, its version and the ID of the hardware key found at opening.
    /// </summary>
    public class AboutForm : Form
    {
        private ResourceManager resources;
        private CultureInfo culture;
        /// <summary>
        /// Starts empty, not null, so before any key is set the label shows only its prefix.
        /// </summary>
        private string hardwareKeyID = string.Empty;

        private Label productNameLabel;
        private Label versionLabel;
        private Label hardwareKeyLabel;
        private Button okButton;

        public AboutForm()
        {
            InitializeComponent();
            UpdateTexts();
        }

        /// <summary>
        /// "id type" of the first key, or empty when no key was found.
        /// </summary>
        public string HardwareKeyID
        {
            set
            {
                hardwareKeyID = value ?? string.Empty;
                UpdateTexts();
            }
        }

        /// <summary>
        /// Both fields are stored before the refresh so the new texts use the new culture; a null
        /// manager brings back the defaults.
        /// </summary>
        public void SetResourceManager(ResourceManager resources, CultureInfo culture)
        {
            this.resources = resources;
            this.culture = culture;
            UpdateTexts();
        }

        private void UpdateTexts()
        {
            // The menu item's text is reused, without its access-key marker.
            this.Text = GetString("PatternGenerator_AboutPalletSolver", "About").Replace("&", "");
            productNameLabel.Text = GetString("PatternGenerator_PalletSolver", Application.ProductName);
            versionLabel.Text = GetString("AboutForm_Version", "Version: ") + Application.ProductVersion;
            hardwareKeyLabel.Text = GetString("AboutForm_HardwareKeyID", "Hardware key: ") + hardwareKeyID;
            okButton.Text = GetString("PatternGenerator_OK", "OK");
        }

        /// <summary>
        /// Once a manager is set the default text is no longer used; the lookup result is returned
        /// as it is.
        /// </summary>
        private string GetString(string name, string defaultText)
        {
            return resources != null ? resources.GetString(name, culture) : defaultText;
        }

        private void InitializeComponent()
        {
            this.productNameLabel = new Label();
            this.versionLabel = new Label();
            this.hardwareKeyLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // productNameLabel
            // 
            this.productNameLabel.AutoSize = true;
            this.productNameLabel.Font = new Font(this.Font, FontStyle.Bold);
            this.productNameLabel.Location = new Point(20, 20);
            this.productNameLabel.Name = "productNameLabel";
            // 
            // versionLabel
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.Location = new Point(20, 50);
            this.versionLabel.Name = "versionLabel";
            // 
            // hardwareKeyLabel
            // 
            this.hardwareKeyLabel.AutoSize = true;
            this.hardwareKeyLabel.Location = new Point(20, 75);
            this.hardwareKeyLabel.Name = "hardwareKeyLabel";
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(225, 110);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 148);
            this.Controls.Add(this.productNameLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.hardwareKeyLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
