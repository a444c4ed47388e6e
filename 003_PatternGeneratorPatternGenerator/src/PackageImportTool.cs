/*
 * A modal dialog that lists imported package rows from a source manager in a read-only grid, and
 * copies them into the target manager when Import is clicked. Before ShowDialog the caller must
 * call SetResourceManager, SetDataManager and AddPackagesControl. The first sets the localized
 * texts and the choices for existing data. The second links the two managers and gives the source
 * the target's project config. The third builds the grid tab, which ImportPackages later finds
 * through the tab's Tag. Rows are matched to existing target rows by product id, and the combo box
 * decides whether a match is skipped or overwritten.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    public class PackageImportTool : Form
    {
        /// <summary>
        /// Holds the imported rows shown in the grid; the grid is bound to it.
        /// </summary>
        private PatternFileManager.PatternFileManager sourceDataManager;
        /// <summary>
        /// Receives the new or updated rows when Import is clicked.
        /// </summary>
        private PatternFileManager.PatternFileManager targetDataManager;

        private ResourceManager resourceManager;
        private CultureInfo culture;

        private System.Windows.Forms.Button importButton;
        private PatternGenerator.WinformExtensions.CustomTabControl dataTabControl;
        private System.Windows.Forms.Label existingDataLabel;
        private System.Windows.Forms.ComboBox existingDataComboBox;
        private System.Windows.Forms.CheckBox onlySelectedCheckBox;
        private System.ComponentModel.IContainer components = null;

        public PackageImportTool()
        {
            InitializeComponent();
        }

        public void SetResourceManager(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;

            this.onlySelectedCheckBox.Text = this.resourceManager.GetString("PatternGenerator_ImportOnlySelected", this.culture);
            this.existingDataLabel.Text = this.resourceManager.GetString("DatabaseImportExportTool_ExistingData", this.culture);

            // The order of the items matters: ImportPackages treats index 0 as leaving existing
            // rows alone and index 1 as replacing them; index 0 is the default.
            object[] items = new object[] { this.resourceManager.GetString("DatabaseImportExportTool_DoNotAdd", this.culture), this.resourceManager.GetString("DatabaseImportExportTool_Replace", this.culture) };
            this.existingDataComboBox.Items.Clear();
            this.existingDataComboBox.Items.AddRange(items);
            this.existingDataComboBox.SelectedIndex = 0;
            this.importButton.Text = this.resourceManager.GetString("PatternGenerator_Import", this.culture);

            this.Text = this.resourceManager.GetString("PatternGenerator_ImportPackages", this.culture);
        }

        private enum Tool { Import = 1, Export = 2 }
        public void SetDataManager(PatternFileManager.PatternFileManager sourceDataManager, PatternFileManager.PatternFileManager targetDataManager)
        {
            this.targetDataManager = targetDataManager;
            this.sourceDataManager = sourceDataManager;
            // The source takes the target's project configuration before the grid is bound to it
            // in AddPackagesControl.
            this.sourceDataManager.SetProjectConfig(targetDataManager.ProjectConfig);
        }

        public void AddPackagesControl()
        {
            // Makes a second call harmless, since the tab is added only once.
            if (!dataTabControl.Controls.ContainsKey("Packages"))
            {
                PackageGridView packageGridView = new PackageGridView();
                packageGridView.SetOverlapColumnVisible(true);
                packageGridView.Dock = DockStyle.Fill;
                packageGridView.SetPatternFileManager(sourceDataManager);
                packageGridView.SetGUIStrings(resourceManager, culture);
                packageGridView.SetGridViewReadOnly();
                packageGridView.SetGridViewRowMultiSelect();
                packageGridView.ResizeDataGridView();

                TabPage page = new TabPage();
                page.Name = "Packages";
                page.Text = resourceManager.GetString("PatternGenerator_Packages", culture);
                // ImportPackages reads the grid back from this Tag.
                page.Tag = packageGridView;
                page.Controls.Add(packageGridView);
                dataTabControl.Controls.Add(page);
                dataTabControl.SelectedTab = dataTabControl.TabPages["Packages"];
            }
        }

        private void button_Click(object sender, EventArgs e)
        {
            // The dialog closes whether or not the import succeeds; rows written before an
            // exception stay in the target.
            try
            {
                ImportPackages();
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                this.Close();
            }
        }

        private void ImportPackages()
        {
            if (dataTabControl.TabPages["Packages"] != null)
            {
                if (dataTabControl.TabPages["Packages"].Tag is PackageGridView)
                {
                    PackageGridView shapesGridView = (PackageGridView)dataTabControl.TabPages["Packages"].Tag;
                    System.Collections.Generic.List<PalletizationDataSet.PackageRow> packages = new System.Collections.Generic.List<PalletizationDataSet.PackageRow>();

                    // The checkbox state is passed as the flag to GetPackagesID.
                    if (this.onlySelectedCheckBox.Checked)
                    {
                        packages = shapesGridView.GetPackagesID(true);
                    }
                    else
                    {
                        packages = shapesGridView.GetPackagesID(false);
                    }

                    if (packages.Count > 0)
                    {
                        foreach (PalletizationDataSet.PackageRow package in packages)
                        {
                            // The query is deferred, so Count and each First call run it against
                            // the target table again.
                            var result = from e in targetDataManager.DataSet.Package
                                         where e.ProductID == package.ProductID
                                         select e;

                            // With no row of the same product id, a new target row is added with
                            // all values copied.
                            if (result.Count() <= 0)
                            {
                                targetDataManager.DataSet.Package.AddPackageRow(package.ProductID, package.Type, package.Name, package.LengthX, package.WidthY, package.HeightZ, package.LabelPosition,
                                                                      package.Weight, package.Acceleration, package.Velocity, package.OverlapSides, package.OverlapTop, package.OverlapBottom);
                            }
                            else
                            {
                                // Replace overwrites every field except ProductID, and only on the
                                // first matching row; with index 0 the existing row is left
                                // unchanged.
                                if (this.existingDataComboBox.SelectedIndex == 1)
                                {
                                    result.First().Type = package.Type;
                                    result.First().Name = package.Name;
                                    result.First().LengthX = package.LengthX;
                                    result.First().WidthY = package.WidthY;
                                    result.First().HeightZ = package.HeightZ;
                                    result.First().Weight = package.Weight;
                                    result.First().Acceleration = package.Acceleration;
                                    result.First().Velocity = package.Velocity;
                                    result.First().LabelPosition = package.LabelPosition;
                                    result.First().OverlapSides = package.OverlapSides;
                                    result.First().OverlapTop = package.OverlapTop;
                                    result.First().OverlapBottom = package.OverlapBottom;
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the Import button is wired to button_Click, and the combo box is a
        /// drop-down list, so only the listed choices can be picked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageImportTool));
            this.importButton = new System.Windows.Forms.Button();
            this.dataTabControl = new PatternGenerator.WinformExtensions.CustomTabControl();
            this.existingDataLabel = new System.Windows.Forms.Label();
            this.existingDataComboBox = new System.Windows.Forms.ComboBox();
            this.onlySelectedCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // importButton
            // 
            this.importButton.Location = new System.Drawing.Point(626, 373);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(75, 23);
            this.importButton.TabIndex = 4;
            this.importButton.Text = "Import";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.button_Click);
            // 
            // dataTabControl
            // 
            this.dataTabControl.CloseButtonEnabled = false;
            this.dataTabControl.ConfirmOnTabClose = false;
            this.dataTabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.dataTabControl.Location = new System.Drawing.Point(33, 27);
            this.dataTabControl.Name = "dataTabControl";
            this.dataTabControl.SelectedIndex = 0;
            this.dataTabControl.Size = new System.Drawing.Size(668, 293);
            this.dataTabControl.TabIndex = 7;
            this.dataTabControl.TabStop = false;
            // 
            // existingDataLabel
            // 
            this.existingDataLabel.AutoSize = true;
            this.existingDataLabel.Location = new System.Drawing.Point(441, 348);
            this.existingDataLabel.Name = "existingDataLabel";
            this.existingDataLabel.Size = new System.Drawing.Size(70, 13);
            this.existingDataLabel.TabIndex = 8;
            this.existingDataLabel.Text = "Existing data:";
            // 
            // existingDataComboBox
            // 
            this.existingDataComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.existingDataComboBox.FormattingEnabled = true;
            this.existingDataComboBox.Location = new System.Drawing.Point(444, 375);
            this.existingDataComboBox.Name = "existingDataComboBox";
            this.existingDataComboBox.Size = new System.Drawing.Size(121, 21);
            this.existingDataComboBox.TabIndex = 9;
            // 
            // onlySelectedCheckBox
            // 
            this.onlySelectedCheckBox.AutoSize = true;
            this.onlySelectedCheckBox.Location = new System.Drawing.Point(275, 377);
            this.onlySelectedCheckBox.Name = "onlySelectedCheckBox";
            this.onlySelectedCheckBox.Size = new System.Drawing.Size(92, 17);
            this.onlySelectedCheckBox.TabIndex = 10;
            this.onlySelectedCheckBox.Text = "Only Selected";
            this.onlySelectedCheckBox.UseVisualStyleBackColor = true;
            // 
            // PackageImportTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(738, 418);
            this.Controls.Add(this.onlySelectedCheckBox);
            this.Controls.Add(this.existingDataComboBox);
            this.Controls.Add(this.existingDataLabel);
            this.Controls.Add(this.dataTabControl);
            this.Controls.Add(this.importButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PackageImportTool";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Packages";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
