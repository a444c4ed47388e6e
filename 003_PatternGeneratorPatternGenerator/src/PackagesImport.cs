/*
 * A dialog that collects IDs for a box (or bag) and a pallet before a package import, showing
 * their names read-only. The caller sets the names and labels, and calls PackagesExist to hide the
 * section of a package that already exists and shrink the form. When the dialog closes with OK, by
 * button or Return key, FormClosing asks the PatternFileManager to validate the ID of each package
 * not marked as existing. Any rejection shows a message and cancels the close, so the dialog stays
 * open until the IDs pass or the user cancels.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    public partial class PackagesImport : Form
    {
        #region Private members

        private ResourceManager resourceManager;
        private CultureInfo culture;
        /// <summary>
        /// Used only in FormClosing, to validate new product IDs.
        /// </summary>
        private PatternFileManager.PatternFileManager dataManager;
        /// <summary>
        /// Both flags start false, so unless PackagesExist is called, both IDs are validated on OK.
        /// </summary>
        private bool boxExists;
        private bool palletExists;

        #endregion

        #region Constructors
        
        public PackagesImport(PatternFileManager.PatternFileManager dataManager)
        {
            InitializeComponent();
            this.dataManager = dataManager;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// FormClosing reads resourceManager and culture when a validation fails; if this was never
        /// called, that call throws inside the try, and the catch shows the exception and cancels
        /// the close.
        /// </summary>
        public void SetGUIStrings(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;

            this.Text = resourceManager.GetString("PatternGenerator_ImportPackages", culture);
            boxIDLabel.Text = resourceManager.GetString("PackagesImport_BoxID", culture);
            boxNameLabel.Text = resourceManager.GetString("PackagesImport_BoxName", culture);
            palletIDLabel.Text = resourceManager.GetString("PackagesImport_PalletID", culture);
            palletNameLabel.Text = resourceManager.GetString("PackagesImport_PalletName", culture);
            okButton.Text = resourceManager.GetString("PatternGenerator_OK", culture);
            cancelButton.Text = resourceManager.GetString("PatternGenerator_Cancel", culture);
        }

        public void SetPackagesNames(string boxName, string palletName)
        {
            boxNameTextBox.Text = boxName;
            palletNameTextBox.Text = palletName;
        }

        #endregion

        #region Properties

        public string BoxIDText
        {
            get { return boxIDTextBox.Text; }
        }

        public string BoxNameText
        {
            set { boxNameTextBox.Text = value; }
        }

        public string PalletIDText
        {
            get { return palletIDTextBox.Text; }
        }

        public string PalletNameText
        {
            set { palletNameTextBox.Text = value; }
        }

        #endregion

        #region Event handling

        public void PackagesExist(bool boxExists, bool palletExists)
        {
            this.boxExists = boxExists;
            this.palletExists = palletExists;

            // Layout changes only when exactly one package exists; with (true, true) or (false,
            // false) both sections stay visible at their designer positions.
            if ((this.boxExists && !this.palletExists) || (!this.boxExists && this.palletExists))
            {
                if (!(this.boxExists) && this.palletExists)
                {
                    this.palletIDLabel.Visible = false;
                    this.palletIDTextBox.Visible = false;
                    this.palletNameLabel.Visible = false;
                    this.palletNameTextBox.Visible = false;
                }
                else if (this.boxExists && !(this.palletExists))
                {
                    this.boxIDLabel.Visible = false;
                    this.boxIDTextBox.Visible = false;
                    this.boxNameLabel.Visible = false;
                    this.boxNameTextBox.Visible = false;
                    // The pallet's fields take the places of the hidden box fields, above the
                    // buttons moved up below.
                    this.palletIDLabel.Location = this.boxIDLabel.Location;
                    this.palletIDTextBox.Location = this.boxIDTextBox.Location;
                    this.palletNameLabel.Location = this.boxNameLabel.Location;
                    this.palletNameTextBox.Location = this.boxNameTextBox.Location;
                }

                // Moves the buttons up and shrinks the window to close the gap left by the one
                // hidden section.
                this.okButton.Location = new System.Drawing.Point(76, 120);
                this.cancelButton.Location = new System.Drawing.Point(170, 120);
                this.Size = new System.Drawing.Size(330, 210);
            }
        }

        /// <summary>
        /// The designer sets KeyPreview, so Return reaches the form even while a text box has
        /// focus; the close it starts still runs the validation in FormClosing, which can cancel
        /// it.
        /// </summary>
        private void PackagesImport_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void PatternPackagesImport_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Closing with Cancel or the window's close box skips validation entirely.
                if (DialogResult == DialogResult.OK)
                {
                    // The box is checked first; if it fails, the pallet ID is not checked until
                    // the next OK.
                    if (!this.boxExists)
                    {
                        ValidationResult result = dataManager.ValidateNewProductID(BoxIDText);

                        if (!result.Valid)
                        {
                            // The validator's message is used as a format string, with the
                            // localized product-ID label as its argument.
                            string message = String.Format(result.Message, resourceManager.GetString("PackageEditor_ProductID", culture));
                            MessageBox.Show(message);
                            e.Cancel = true;
                            return;
                        }
                    }

                    if (!this.palletExists)
                    {
                        ValidationResult result = dataManager.ValidateNewProductID(PalletIDText);

                        if (!result.Valid)
                        {
                            string message = String.Format(result.Message, resourceManager.GetString("PackageEditor_ProductID", culture));
                            MessageBox.Show(message);
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during validation keeps the dialog open and shows its message and
                // stack trace.
                MessageBox.Show(ex.Message + ex.StackTrace);
                e.Cancel = true;
            }
        }

        #endregion
    }
}
