/*
 * Backs an options dialog that edits a ProjectConfiguration through a tree of pages: selecting a
 * tree node hides every control on the right-hand panel, then places and shows the controls of
 * that page. The caller is expected to call SetResourceManager first, since it localizes texts and
 * the resources feed the combo boxes filled later, and then SetProjectConfig, which copies the
 * configuration into the controls, records whether a project file is open and fills the unit combo
 * boxes. Project-only fields are loaded and written back only when a project is open. Unit choices
 * go into newUnits, a copy of currentUnits, and the max build height and weight are shown in the
 * chosen units but stored in millimetres and kilograms. The OK button's Click handler runs the
 * validators, any failing one sets DialogResult to None so the dialog stays open, and
 * GetProjectConfig then writes the controls back into the same configuration object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.WinformExtensions;
using System.Resources;
using System.Globalization;
using System.Text.RegularExpressions;
using System.IO;

namespace PatternGenerator
{
    public partial class OptionsForm : Form
    {
        /// <summary>
        /// Supplies the localized texts; set by SetResourceManager and read by the unit, data type,
        /// security and validation code, so it must be set before SetProjectConfig, page selection
        /// or OK.
        /// </summary>
        private ResourceManager resourceManager;
        private CultureInfo culture;
        /// <summary>
        /// The configuration passed to SetProjectConfig; GetProjectConfig writes into and returns
        /// this same object, and the max build validators and the security handlers also change it
        /// while the dialog is open.
        /// </summary>
        private ProjectConfiguration projectConfig;
        /// <summary>
        /// The units the configuration had when SetUnits was called; CheckUnitChange compares them
        /// with newUnits.
        /// </summary>
        private Dictionary<Globals.Quantity, Globals.Unit> currentUnits;
        //set by Options Form controls
        Dictionary<Globals.Quantity, Globals.Unit> newUnits;
        /// <summary>
        /// Maps the culture-neutral ID type keys, which are what the configuration stores, to their
        /// localized display names; both ID type combo boxes bind to it.
        /// </summary>
        private Dictionary<string, string> idTypes;
        private Dictionary<string, string> userDefinedDataType;

        /// <summary>
        /// True when the configuration names an opened project file; it decides whether the Project
        /// pages stay in the tree and whether project-only settings are loaded and written back.
        /// </summary>
        private bool projectOpened;
        /// <summary>
        /// Set only by CheckUnitChange, when OK is pressed with units that differ from
        /// currentUnits; the caller reads it through UnitsChanged.
        /// </summary>
        private bool unitsChanged;
        /// <summary>
        /// The max build height as displayed, in the currently selected dimension unit, not
        /// necessarily in millimetres.
        /// </summary>
        private double maxBuildHeightValue;
        /// <summary>
        /// The max build weight as displayed, in the currently selected weight unit, not
        /// necessarily in kilograms.
        /// </summary>
        private double maxBuildWeightValue;
        
        /// <summary>
        /// Localized message template whose {0} and {1} receive the lower and upper limits in the
        /// Validating handler.
        /// </summary>
        private string msgMaxBuildHeightMinMax;
        private string msgMaxBuildWeightMinMax;
        /// <summary>
        /// Message shown when the height text does not parse as a number.
        /// </summary>
        private string msgMaxBuildHeightFloat;
        private string msgMaxBuildWeightFloat;


        /// <summary>
        /// Creates the designer controls and the state that the later Set calls fill in.
        /// </summary>
        public OptionsForm()
        {
            InitializeComponent();

            // The keys are the stable values later used as ValueMember; the empty display names
            // are replaced in SetResourceManager.
            idTypes = new Dictionary<string, string>();
            idTypes.Add("Alphanumeric", string.Empty);
            idTypes.Add("Numeric", string.Empty);
            // Starts empty, so any newUnits lookup before SetUnits, for example selecting the
            // Pallet Build Editor page, throws KeyNotFoundException.
            newUnits = new Dictionary<Globals.Quantity, Globals.Unit>();

            projectOpened = false;
            unitsChanged = false;
        }

        /// <summary>
        /// Stores the resources and culture and replaces the designer texts; it also fills the ID
        /// type display names and the max build messages used later, so it belongs before
        /// SetProjectConfig.
        /// </summary>
        public void SetResourceManager(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;
            
            this.Text =  this.resourceManager.GetString("OptionsForm_Options", this.culture);

            // Nodes are looked up by their designer Name keys; if this runs after the Project node
            // has been removed, Nodes["ProjectNode"] returns null and these lines throw.
            optionsTreeView.Nodes["ApplicationNode"].Text = this.resourceManager.GetString("OptionsForm_Application", this.culture);
            optionsTreeView.Nodes["ApplicationNode"].Nodes["PatternsOutputNode"].Text = this.resourceManager.GetString("OptionsForm_PatternsOutput", this.culture);
            optionsTreeView.Nodes["ApplicationNode"].Nodes["UnitsNode"].Text = this.resourceManager.GetString("OptionsForm_Units", this.culture);
            optionsTreeView.Nodes["ProjectNode"].Text = this.resourceManager.GetString("PatternGenerator_Project", this.culture);
            optionsTreeView.Nodes["ProjectNode"].Nodes["DataTypesNode"].Text = this.resourceManager.GetString("OptionsForm_DataTypes", this.culture);
            optionsTreeView.Nodes["ProjectNode"].Nodes["PalletBuildEditorNode"].Text = this.resourceManager.GetString("PatternGenerator_PalletBuildEditor", this.culture);
            optionsTreeView.Nodes["ProjectNode"].Nodes["SecurityCheckNode"].Text = this.resourceManager.GetString("PatternGenerator_AskSecurityPasswordTitle", this.culture);
            optionsTreeView.Nodes["ProjectNode"].Nodes["UserDefinedDataNode"].Text = this.resourceManager.GetString("OptionsForm_UserDefinedData", this.culture);

            patternsOutputLabel.Text = this.resourceManager.GetString("OptionsForm_PatternsOutputDirectory", this.culture);
            output3DViewFileCheckBox.Text = this.resourceManager.GetString("OptionsForm_Output3DViewFile", this.culture);
            output2DViewFilesCheckBox.Text = this.resourceManager.GetString("OptionsForm_Output2DViewFiles", this.culture);
            
            dimensionsLabel.Text = this.resourceManager.GetString("OptionsForm_Dimensions", this.culture);
            weightLabel.Text = this.resourceManager.GetString("OptionsForm_Weight", this.culture);
            
            productIDTypeLabel.Text = this.resourceManager.GetString("OptionsForm_ProductIDType", this.culture);
            patternIDTypeLabel.Text = this.resourceManager.GetString("OptionsForm_PatternIDType", this.culture);
            noteLabel.Text =  this.resourceManager.GetString("OptionsForm_AlphanumericNote", this.culture);

            //Security Check
            SecurityCheckCheckBox.Text = this.resourceManager.GetString("OptionsForm_SecurityCheck", this.culture);
            SecurityCheckPasswordLabel.Text = this.resourceManager.GetString("OptionsForm_SecurityCheckPassword", this.culture);
            SecurityCheckPasswordReconfirmationLabel.Text = this.resourceManager.GetString("OptionsForm_SecurityCheckPasswordConfirm", this.culture);

            // These label texts are rebuilt with a unit suffix each time the Pallet Build Editor
            // page is selected.
            maxBuildHeightLabel.Text = this.resourceManager.GetString("PalletBuildEditor_MaximumBuildHeight", this.culture);
            maxBuildWeightLabel.Text = this.resourceManager.GetString("PalletBuildEditor_MaximumBuildWeight", this.culture);

            okButton.Text = this.resourceManager.GetString("PatternGenerator_OK", this.culture);
            cancelButton.Text = this.resourceManager.GetString("PatternGenerator_Cancel", this.culture);

            // Only the display values change; the keys stay the culture-neutral identifiers
            // returned by ProductIDType and PatternIDType.
            idTypes["Alphanumeric"] = this.resourceManager.GetString("OptionsForm_Alphanumeric", this.culture);
            idTypes["Numeric"] = this.resourceManager.GetString("OptionsForm_Numeric", this.culture);

            msgMaxBuildHeightMinMax = this.resourceManager.GetString("PalletBuildEditor_MsgMaxBuildHeightMinMax", culture);
            msgMaxBuildWeightMinMax = this.resourceManager.GetString("PalletBuildEditor_MsgMaxBuildWeightMinMax", culture);
            msgMaxBuildHeightFloat = this.resourceManager.GetString("PalletBuildEditor_MsgMaxBuildHeightFloat", culture);
            msgMaxBuildWeightFloat = this.resourceManager.GetString("PalletBuildEditor_MsgMaxBuildWeightFloat", culture);

            OutputImageWidthLabel.Text = this.resourceManager.GetString("PalletBuildEditor_OutputImageWidth", this.culture);
            OutputImageHeightLabel.Text = this.resourceManager.GetString("PalletBuildEditor_OutputImageHeight", this.culture);

            CreateProjectAndCellsSubdirCheckBox.Text = this.resourceManager.GetString("OptionsForm_CreateProjectAndCellSubdirectories",this.culture);

            // The four user data rows share the same name and type captions; only each row's title
            // differs.
            UserDefinedData1Label.Text = this.resourceManager.GetString("OptionsForm_UserDefinedData_title_1", this.culture);
            UserDefinedDataName1Label.Text = this.resourceManager.GetString("OptionsForm_UserDefinedData_name", this.culture);
            UserDefinedDataType1Label.Text = this.resourceManager.GetString("OptionsForm_UserDefinedData_type", this.culture);

            UserDefinedData2Label.Text = this.resourceManager.GetString("OptionsForm_UserDefinedData_title_2", this.culture);
            UserDefinedDataName2Label.Text = this.resourceManager.GetString("OptionsForm_UserDefinedData_name", this.culture);
            UserDefinedDataType2Label.Text = this.resourceManager.GetString("OptionsForm_UserDefinedData_type", this.culture);

            UserDefinedData3Label.Text = this.resourceManager.GetString("OptionsForm_UserDefinedData_title_3", this.culture);
            UserDefinedDataName3Label.Text = this.resourceManager.GetString("OptionsForm_UserDefinedData_name", this.culture);
            UserDefinedDataType3Label.Text = this.resourceManager.GetString("OptionsForm_UserDefinedData_type", this.culture);

            UserDefinedData4Label.Text = this.resourceManager.GetString("OptionsForm_UserDefinedData_title_4", this.culture);
            UserDefinedDataName4Label.Text = this.resourceManager.GetString("OptionsForm_UserDefinedData_name", this.culture);
            UserDefinedDataType4Label.Text = this.resourceManager.GetString("OptionsForm_UserDefinedData_type", this.culture);


            // Any exception from this lookup is ignored and the checkbox keeps its designer text.
            try
            {
                RunPostProcessorAfterPatternGeneratorCheckBox.Text = this.resourceManager.GetString("OptionsForm_RunPostProcessorAfterPatternGeneration", this.culture);
            }
            catch (Exception)
            {}

        }

        /// <summary>
        /// Switches pages: every direct child of optionPanel is hidden, then the case for the
        /// selected node moves its controls to page positions, which override the designer
        /// locations, and shows them. The Application and Project parent nodes fall to default and
        /// leave the panel blank.
        /// </summary>
        private void optionsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (optionsTreeView.SelectedNode != null)
            {
                // Only direct children are hidden; the user data controls sit inside
                // UserDefinedValuePanel, so hiding that panel hides them as well.
                foreach (Control con in optionPanel.Controls)
                {
                    con.Visible = false;
                }

                switch (optionsTreeView.SelectedNode.Name)
                {
                    case "PatternsOutputNode":
                            patternsOutputLabel.Location = new Point(3, 1);
                            patternsOutputLabel.Visible = true;

                            patternsOutputTextBox.Location = new Point(6, 25);
                            patternsOutputTextBox.Visible = true;

                            selectFolderButton.Location = new Point(455, 25);
                            selectFolderButton.Visible = true;

                            CreateProjectAndCellsSubdirCheckBox.Location = new Point(6, 69);
                            CreateProjectAndCellsSubdirCheckBox.Visible = true;

                            RunPostProcessorAfterPatternGeneratorCheckBox.Location = new Point(6, 101);
                            RunPostProcessorAfterPatternGeneratorCheckBox.Visible = true;

                            PostProcessorPathTextBox.Location = new Point(25, 133);
                            PostProcessorPathTextBox.Size = new Size(420, 20);
                            // Disabled first, then SetPostProcessorTextBox below enables it again
                            // when the run checkbox is ticked, so the path box follows the
                            // checkbox each time the page is shown.
                            PostProcessorPathTextBox.Enabled = false;
                            PostProcessorPathTextBox.Visible = true;

                            selectPostProcessorFileButton.Location = new Point(455, 133);
                            selectPostProcessorFileButton.Visible = true;

                            output3DViewFileCheckBox.Visible = true;
                            output3DViewFileCheckBox.Location = new Point(6, 165);
                            output2DViewFilesCheckBox.Visible = true;
                            output2DViewFilesCheckBox.Location = new Point(6, 197);

                            OutputImageWidthLabel.Visible = true;
                            OutputImageWidthLabel.Location = new Point(6, 229);

                            outputImageWidthNumericUpDown.Visible = true;
                            outputImageWidthNumericUpDown.Location = new Point(168, 229);

                            OutputImageHeightLabel.Visible = true;
                            OutputImageHeightLabel.Location = new Point(6, 261);

                            outputImageHeightNumericUpDown.Visible = true;
                            outputImageHeightNumericUpDown.Location = new Point(168, 261);

                            SetPostProcessorTextBox();

                            break;
                    case "UnitsNode":
                            dimensionsLabel.Location = new Point(3, 1);
                            dimensionsLabel.Visible = true;

                            dimensionsComboBox.Location = new Point(6, 20);
                            dimensionsComboBox.Visible = true;

                            weightLabel.Location = new Point(3, 70);
                            weightLabel.Visible = true;

                            weightComboBox.Location = new Point(6, 90);
                            weightComboBox.Visible = true;

                            break;
                    case "DataTypesNode":
                            productIDTypeLabel.Location = new Point(3, 1);
                            productIDTypeLabel.Visible = true;

                            productIDTypeComboBox.Location = new Point(6, 20);
                            productIDTypeComboBox.Visible = true;

                            patternIDTypeLabel.Location = new Point(3, 70);
                            patternIDTypeLabel.Visible = true;
                            
                            patternIDTypeComboBox.Location = new Point(6, 90);
                            patternIDTypeComboBox.Visible = true;

                            noteLabel.Location = new Point(3, 140);
                            noteLabel.Visible = true;

                            break;

                    case "UserDefinedDataNode":

                            // The nested panel must be shown itself because the loop above hid it,
                            // and its children start hidden from the designer until set here.
                            UserDefinedValuePanel.Visible = true;

                            UserDefinedData1Label.Visible = true;
                            UserDefinedDataName1TextBox.Visible = true;
                            UserDefinedDataName1Label.Visible = true;
                            UserDefinedDataType1Label.Visible = true;
                            UserDefinedDataType1ComboBox.Visible = true;

                            UserDefinedData2Label.Visible = true;
                            UserDefinedDataName2TextBox.Visible = true;
                            UserDefinedDataName2Label.Visible = true;
                            UserDefinedDataType2Label.Visible = true;
                            UserDefinedDataType2ComboBox.Visible = true; 


                            UserDefinedData3Label.Visible = true;
                            UserDefinedDataName3TextBox.Visible = true;
                            UserDefinedDataName3Label.Visible = true;
                            UserDefinedDataType3Label.Visible = true;
                            UserDefinedDataType3ComboBox.Visible = true;

                            UserDefinedData4Label.Visible = true;
                            UserDefinedDataName4TextBox.Visible = true;
                            UserDefinedDataName4Label.Visible = true;
                            UserDefinedDataType4Label.Visible = true;
                            UserDefinedDataType4ComboBox.Visible = true;

                            // Moved to the panel's corner so the rows start at the top of the page
                            // instead of the designer offset.
                            UserDefinedValuePanel.Location = new Point(0, 0);

                        break;
                    case "PalletBuildEditorNode":
                            maxBuildHeightLabel.Location = new Point(3, 1);
                            maxBuildHeightLabel.Visible = true;

                            maxBuildHeightTextBox.Location = new Point(6, 20);
                            maxBuildHeightTextBox.Visible = true;

                            maxBuildWeightLabel.Location = new Point(3, 70);
                            maxBuildWeightLabel.Visible = true;

                            maxBuildWeightTextBox.Location = new Point(6, 90);
                            maxBuildWeightTextBox.Visible = true;

                            // The suffix comes from newUnits, so a unit picked on the Units page
                            // before OK already shows here.
                            string maxBuildHeightUnits = string.Empty;
                            if (newUnits[Globals.Quantity.Dimensions] == Globals.Unit.Millimeter)
                            {
                                maxBuildHeightUnits = resourceManager.GetString("PatternGenerator_Millimeter", culture);
                            }
                            else
                            {
                                maxBuildHeightUnits = resourceManager.GetString("PatternGenerator_Inch", culture);
                            }

                            string maxBuildWeightUnits = string.Empty;
                            if (newUnits[Globals.Quantity.Weight] == Globals.Unit.Kilogram)
                            {
                                maxBuildWeightUnits = resourceManager.GetString("PatternGenerator_Kilogram", culture);
                            }
                            else
                            {
                                maxBuildWeightUnits = resourceManager.GetString("PatternGenerator_Pound", culture);
                            }

                            // With Inch selected, for example, the label reads the localized
                            // maximum height text, then the localized inch text, then a colon.
                            maxBuildHeightLabel.Text = resourceManager.GetString("PalletBuildEditor_MaximumBuildHeight", culture) + maxBuildHeightUnits + ":";
                            maxBuildWeightLabel.Text = resourceManager.GetString("PalletBuildEditor_MaximumBuildWeight", culture) + maxBuildWeightUnits + ":";

                            // Reloads both text boxes from the stored millimetre and kilogram
                            // values, converted to the selected units.
                            SetMaxBuildValues();

                            break;
                    case "SecurityCheckNode":
                             SecurityCheckCheckBox.Location = new Point(3, 1);
                            SecurityCheckCheckBox.Visible = true;
                            SecurityCheckPasswordLabel.Location = new Point(3, 30);
                            SecurityCheckPasswordLabel.Visible = true;
                            SecurityCheckPasswordTextBox.Location = new Point(3, 50);
                            SecurityCheckPasswordTextBox.Visible = true;
                            // Starts disabled; SetSecurityTextBox clears the text when no check is
                            // stored, and the checkbox handler enables the box when the check is
                            // newly switched on.
                            SecurityCheckPasswordTextBox.Enabled = false;

                            SecurityCheckPasswordReconfirmationLabel.Location = new Point(3, 80);
                            // The reconfirmation row starts hidden and is shown only by
                            // SecurityCheckCheckBox_CheckedChanged when the check is switched on.
                            SecurityCheckPasswordReconfirmationLabel.Visible = false;
                            SecurityCheckPasswordReconfirmationTextBox.Location = new Point(3, 100);
                            SecurityCheckPasswordReconfirmationTextBox.Visible = false;
                            SecurityCheckPasswordReconfirmationTextBox.Enabled = false;
                            SetSecurityTextBox();


                        // These controls are inside the nested panel, which the loop above has
                        // already hidden; their own Visible flags are cleared here too.
                        UserDefinedData1Label.Visible = false;
                        UserDefinedDataName1TextBox.Visible = false;
                        UserDefinedDataName1Label.Visible = false;
                        UserDefinedDataType1Label.Visible = false;
                        UserDefinedDataType1ComboBox.Visible = false;

                        UserDefinedData2Label.Visible = false;
                        UserDefinedDataName2TextBox.Visible = false;
                        UserDefinedDataName2Label.Visible = false;
                        UserDefinedDataType2Label.Visible = false;
                        UserDefinedDataType2ComboBox.Visible = false;


                        UserDefinedData3Label.Visible = false;
                        UserDefinedDataName3TextBox.Visible = false;
                        UserDefinedDataName3Label.Visible = false;
                        UserDefinedDataType3Label.Visible = false;
                        UserDefinedDataType3ComboBox.Visible = false;

                        UserDefinedData4Label.Visible = false;
                        UserDefinedDataName4TextBox.Visible = false;
                        UserDefinedDataName4Label.Visible = false;
                        UserDefinedDataType4Label.Visible = false;
                        UserDefinedDataType4ComboBox.Visible = false;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Copies control values back into the configuration received by SetProjectConfig and
        /// returns that same object, so SetProjectConfig must have run first.
        /// </summary>
        public ProjectConfiguration GetProjectConfig()
        {
            projectConfig.PatternsOutputDirectory = PatternsOutputDirectory;
            projectConfig.Output3DViewFile = Output3DViewFile;
            projectConfig.Output2DViewFiles = Output2DViewFiles;
            projectConfig.CreateProjectAndCellSubdirectories = CreateProjectAndCellSubdirectories;
            projectConfig.RunPostProcessorAfterPatternGeneration = RunPostProcessorAfterPatternGeneration;
            projectConfig.PostProcessorFilePath = PostProcessorFilePath;
            // The up-down controls range from 0 to 5000 with no decimal places, so the decimal
            // prints as a whole number such as 800, which int.Parse accepts.
            projectConfig.OutputImageWidth = int.Parse(outputImageWidthNumericUpDown.Value.ToString());
            projectConfig.OutputImageHeight = int.Parse(outputImageHeightNumericUpDown.Value.ToString());

            // Without an open project the chosen units become the active units at once; with one,
            // Units keeps its value, only NewUnits carries the choice, and CheckUnitChange has
            // shown the units message at OK.
            if (!projectOpened)
            {
                projectConfig.Units = NewUnits;
            }

            projectConfig.NewUnits = NewUnits;

            if (projectOpened)
            {
                // Authenticated is the inverse of the checkbox, so a project without a security
                // check counts as authenticated.
                projectConfig.Authenticated = !SecurityCheck;
                projectConfig.SecurityCheckPassword = SecurityCheckPassword;
                projectConfig.SecurityCheck = SecurityCheck;

                // ProductIDType and PatternIDType return the key, for example Numeric, not its
                // localized text.
                projectConfig.ProductIDType = ProductIDType;
                projectConfig.PatternIDType = PatternIDType;
                // Writes maxBuildHeightValue back in millimetres, converting when inches are
                // selected.
                SetProjectConfigMaxBuildHeight();

                SetProjectConfigMaxBuildWeight();

                projectConfig.UserDefinedValueName1 = UserDefinedDataName1;
                projectConfig.UserDefinedValueName2 = UserDefinedDataName2;
                projectConfig.UserDefinedValueName3 = UserDefinedDataName3;
                projectConfig.UserDefinedValueName4 = UserDefinedDataName4;

                // The combo box text is in the UI culture, so it is mapped to the English resource
                // text before Globals.UserDefinedDataTypeUnitFromString parses it.
                projectConfig.UserDefinedValueType1 = Globals.UserDefinedDataTypeUnitFromString(ConvertUserDefinedDataTypeToCultureEn(UserDefinedDataType1));
                projectConfig.UserDefinedValueType2 = Globals.UserDefinedDataTypeUnitFromString(ConvertUserDefinedDataTypeToCultureEn(UserDefinedDataType2));
                projectConfig.UserDefinedValueType3 = Globals.UserDefinedDataTypeUnitFromString(ConvertUserDefinedDataTypeToCultureEn(UserDefinedDataType3));
                projectConfig.UserDefinedValueType4 = Globals.UserDefinedDataTypeUnitFromString(ConvertUserDefinedDataTypeToCultureEn(UserDefinedDataType4));
            }

            return projectConfig;
        }

        /// <summary>
        /// Removes the Project node, and with it all its pages, when Enable is false; true leaves
        /// the tree as it is.
        /// </summary>
        private void SetEnableProjectNodeColor(bool Enable)
        {
            if (Enable == false)
            {
                // The null check lets repeated calls pass once the node is gone.
                if (optionsTreeView.Nodes["ProjectNode"] != null)
                {
                    optionsTreeView.Nodes["ProjectNode"].Remove();
                }
            }
        }



        /// <summary>
        /// Converts the displayed height back to millimetres by dividing by inches per millimetre
        /// (1/25.4). Example: 39.370 in / 0.0393700787 = 999.998 mm, so the three-decimal display
        /// can shift the stored value slightly.
        /// </summary>
        private void SetProjectConfigMaxBuildHeight()
        {
            if (newUnits[Globals.Quantity.Dimensions] == Globals.Unit.Millimeter)
            {
                projectConfig.MaxBuildHeight = maxBuildHeightValue;
            }
            else if (newUnits[Globals.Quantity.Dimensions] == Globals.Unit.Inch)
            {
                projectConfig.MaxBuildHeight = maxBuildHeightValue / 0.03937007874015748;
            }
        }

        /// <summary>
        /// Converts the displayed weight back to kilograms by dividing by pounds per kilogram.
        /// Example: 22.046 lb / 2.2046225 gives about 9.9999 kg.
        /// </summary>
        private void SetProjectConfigMaxBuildWeight()
        {
            if (newUnits[Globals.Quantity.Weight] == Globals.Unit.Kilogram)
            {
                projectConfig.MaxBuildWeight = maxBuildWeightValue;
            }
            else if (newUnits[Globals.Quantity.Weight] == Globals.Unit.Pound)
            {
                projectConfig.MaxBuildWeight = maxBuildWeightValue / 2.204622507095337;
            }
        }

        /// <summary>
        /// Loads a configuration into the controls and keeps a reference to it for
        /// GetProjectConfig. It needs SetResourceManager first, since SetUnits fills the unit combo
        /// boxes from resources, and OutputImageWidth and OutputImageHeight must lie in 0 to 5000
        /// or setting the up-down Value throws.
        /// </summary>
        public void SetProjectConfig(ProjectConfiguration projectConfig)
        {
            this.projectConfig = projectConfig;
            PatternsOutputDirectory = projectConfig.PatternsOutputDirectory;
            Output3DViewFile = projectConfig.Output3DViewFile;
            Output2DViewFiles = projectConfig.Output2DViewFiles;
            CreateProjectAndCellSubdirectories = projectConfig.CreateProjectAndCellSubdirectories;
            RunPostProcessorAfterPatternGeneration = projectConfig.RunPostProcessorAfterPatternGeneration;
            PostProcessorFilePath = projectConfig.PostProcessorFilePath;
            outputImageWidthNumericUpDown.Value = this.projectConfig.OutputImageWidth;
            outputImageHeightNumericUpDown.Value = this.projectConfig.OutputImageHeight;
            
            // An empty OpenedProjectFile means no project is open; any other value, null included,
            // counts as open.
            ProjectOpened = ((string)projectConfig.OpenedProjectFile == string.Empty) ? false : true;
            // Must follow storing this.projectConfig: selecting units in the combo boxes raises
            // their SelectedIndexChanged handlers, which read projectConfig to refresh the max
            // build boxes.
            SetUnits(projectConfig.NewUnits);

            if (ProjectOpened)
            {
                SetMaxBuildValues();
                SecurityCheck = projectConfig.SecurityCheck;
                // Authentication starts granted only when no security check is stored.
                this.projectConfig.Authenticated = !projectConfig.SecurityCheck;
                // The password box receives the stored value, which the checkbox handler compares
                // with a hash when the check is switched off.
                SecurityCheckPassword = projectConfig.SecurityCheckPassword;

                // Replaces the designer's fixed English items with localized ones, so the Text
                // setters below can select by localized text.
                SetupUserDefinedDataComboBox(UserDefinedDataType1ComboBox);
                SetupUserDefinedDataComboBox(UserDefinedDataType2ComboBox);
                SetupUserDefinedDataComboBox(UserDefinedDataType3ComboBox);
                SetupUserDefinedDataComboBox(UserDefinedDataType4ComboBox);
                // Rebinds both ID type combo boxes, then selects the stored keys.
                SetIDTypes(projectConfig.ProductIDType, projectConfig.PatternIDType);

                UserDefinedDataName1 = this.projectConfig.UserDefinedValueName1;
                UserDefinedDataName2 = this.projectConfig.UserDefinedValueName2;
                UserDefinedDataName3 = this.projectConfig.UserDefinedValueName3;
                UserDefinedDataName4 = this.projectConfig.UserDefinedValueName4;

                // Stored types are English names; they are mapped to the current culture's text so
                // that setting Text on the drop-down list selects the matching item.
                UserDefinedDataType1 = ConvertUserDefinedDataTypeFromCultureEn(this.projectConfig.UserDefinedValueType1.ToString());
                UserDefinedDataType2 = ConvertUserDefinedDataTypeFromCultureEn(this.projectConfig.UserDefinedValueType2.ToString());
                UserDefinedDataType3 = ConvertUserDefinedDataTypeFromCultureEn(this.projectConfig.UserDefinedValueType3.ToString());
                UserDefinedDataType4 = ConvertUserDefinedDataTypeFromCultureEn(this.projectConfig.UserDefinedValueType4.ToString());
            }
        }

        /// <summary>
        /// Shows the stored millimetre height in the selected unit with three decimals. Example:
        /// 2000 mm with Inch selected gives 2000 × 0.0393700787 = 78.740. A unit other than these
        /// two leaves field and text unchanged.
        /// </summary>
        private void SetMaxBuildHeightValue()
        {
            if (newUnits[Globals.Quantity.Dimensions] == Globals.Unit.Millimeter)
            {
                maxBuildHeightValue = projectConfig.MaxBuildHeight;
                maxBuildHeightTextBox.Text = maxBuildHeightValue.ToString("0.000");
            }
            else if (newUnits[Globals.Quantity.Dimensions] == Globals.Unit.Inch)
            {
                maxBuildHeightValue = projectConfig.MaxBuildHeight * 0.03937007874015748;
                maxBuildHeightTextBox.Text = maxBuildHeightValue.ToString("0.000");
            }
        }

        /// <summary>
        /// Shows the stored kilogram weight in the selected unit. Example: 100 kg with Pound
        /// selected gives 100 × 2.2046225 = 220.462.
        /// </summary>
        private void SetMaxBuildWeightValue()
        {
            if (newUnits[Globals.Quantity.Weight] == Globals.Unit.Kilogram)
            {
                maxBuildWeightValue = projectConfig.MaxBuildWeight;
                maxBuildWeightTextBox.Text = maxBuildWeightValue.ToString("0.000");
            }
            else if (newUnits[Globals.Quantity.Weight] == Globals.Unit.Pound)
            {
                maxBuildWeightValue = projectConfig.MaxBuildWeight * 2.204622507095337; 
                maxBuildWeightTextBox.Text = maxBuildWeightValue.ToString("0.000");
            }
        }

        /// <summary>
        /// With a stored check both boxes stay disabled and keep their text; without one both are
        /// emptied so a new password must be typed.
        /// </summary>
        private void SetSecurityTextBox()
        {
            if (projectConfig.SecurityCheck)
            {
                SecurityCheckPasswordTextBox.Enabled = false;
                SecurityCheckPasswordReconfirmationTextBox.Enabled = false;
            }
            else
            {
                SecurityCheckPasswordTextBox.Text = "";
                SecurityCheckPasswordReconfirmationTextBox.Text = "";
            }
        }

        /// <summary>
        /// Ties the Enabled state of the path box and browse button to the run checkbox; called
        /// when the page is shown and whenever the checkbox changes.
        /// </summary>
        private void SetPostProcessorTextBox()
        {
            if (RunPostProcessorAfterPatternGeneratorCheckBox.Checked)
            {
                PostProcessorPathTextBox.Enabled = true;
                selectPostProcessorFileButton.Enabled = true;
            }
            else
            {
                PostProcessorPathTextBox.Enabled = false;
                selectPostProcessorFileButton.Enabled = false;
            }
        }

        /// <summary>
        /// Refreshes both max build text boxes and fields from projectConfig in the selected units.
        /// </summary>
        public void SetMaxBuildValues()
        {
            SetMaxBuildHeightValue();
            SetMaxBuildWeightValue();
        }

        #region Form Get/Set methods
        public bool ProjectOpened
        {
            get { return projectOpened; }
            set { projectOpened = value; }
        }

        /// <summary>
        /// Read-only; the field is set only by CheckUnitChange.
        /// </summary>
        public bool UnitsChanged
        {
            get { return unitsChanged; }
        }

        /// <summary>
        /// These properties read and write the controls directly, so what a caller sets is what the
        /// pages display and what GetProjectConfig later reads.
        /// </summary>
        public string PatternsOutputDirectory
        {
            get { return patternsOutputTextBox.Text; }
            set { patternsOutputTextBox.Text = value; }
        }

        public bool Output3DViewFile
        {
            get { return output3DViewFileCheckBox.Checked; }
            set { output3DViewFileCheckBox.Checked = value; }
        }

        public bool Output2DViewFiles
        {
            get { return output2DViewFilesCheckBox.Checked; }
            set { output2DViewFilesCheckBox.Checked = value; }
        }

        public bool CreateProjectAndCellSubdirectories
        {
            get { return CreateProjectAndCellsSubdirCheckBox.Checked; }
            set { CreateProjectAndCellsSubdirCheckBox.Checked = value; }
        }

        public bool RunPostProcessorAfterPatternGeneration
        {
            get { return RunPostProcessorAfterPatternGeneratorCheckBox.Checked; }
            set { RunPostProcessorAfterPatternGeneratorCheckBox.Checked = value; }
        }

        public string PostProcessorFilePath
        {
            get { return PostProcessorPathTextBox.Text; }
            set { PostProcessorPathTextBox.Text = value; }
        }

        /// <summary>
        /// The dictionary passed to SetUnits, not a copy of it.
        /// </summary>
        public Dictionary<Globals.Quantity, Globals.Unit> CurrentUnits
        {
            get { return currentUnits; }
        }

        /// <summary>
        /// The edited copy; the unit combo box handlers change its entries in place.
        /// </summary>
        public Dictionary<Globals.Quantity, Globals.Unit> NewUnits
        {
            get { return newUnits; }
        }

        public Dictionary<string, string> UserDefinedDataType
        {
            get { return userDefinedDataType; }
        }

        /// <summary>
        /// Keeps the caller's dictionary as currentUnits and builds newUnits with ToDictionary, so
        /// combo box edits leave currentUnits unchanged and CheckUnitChange can compare the two.
        /// </summary>
        public void SetUnits(Dictionary<Globals.Quantity, Globals.Unit> units)
        {
            currentUnits = units;
            newUnits = currentUnits.ToDictionary(e => e.Key, e => e.Value);
            // Setting the selected indexes there raises the combo box handlers, which write the
            // same units into newUnits and refresh the max build boxes.
            SetUnitsComboBox();
        }

        public void UnitsEnabled(bool enabled)
        {
            if (enabled)
            {
                dimensionsComboBox.Enabled = true;
                weightComboBox.Enabled = true;
            }
            else
            {
                dimensionsComboBox.Enabled = false;
                weightComboBox.Enabled = false;
            }
        }

        public void SetIDTypeComboBox()
        {
            // DataSource is cleared first because Items cannot be modified while a data source is
            // set; a new BindingSource over idTypes then lists its key-value pairs.
            productIDTypeComboBox.DataSource = null;
            productIDTypeComboBox.Items.Clear();
            productIDTypeComboBox.DataSource = new BindingSource(idTypes, null);
            // With ValueMember Key, SelectedValue is the culture-neutral key while the list shows
            // the localized Value.
            productIDTypeComboBox.ValueMember = "Key";
            productIDTypeComboBox.DisplayMember = "Value";
            
            patternIDTypeComboBox.DataSource = null;
            patternIDTypeComboBox.Items.Clear();
            patternIDTypeComboBox.DataSource = new BindingSource(idTypes, null);
            patternIDTypeComboBox.ValueMember = "Key";
            patternIDTypeComboBox.DisplayMember = "Value";


        }

        /// <summary>
        /// Adds three items in fixed order, None, Integer, Boolean;
        /// UserDefinedDataTypeComboBox_SelectedValueChanged treats index 0 as None.
        /// </summary>
        public void SetupUserDefinedDataComboBox(ComboBox cbx)
        {
            cbx.Items.Clear();
            cbx.Items.Add(resourceManager.GetString("OptionsForm_UserDefinedData_Type_None", culture));
            cbx.Items.Add(resourceManager.GetString("OptionsForm_UserDefinedData_Type_Integer", culture));
            cbx.Items.Add(resourceManager.GetString("OptionsForm_UserDefinedData_Type_Boolean", culture));
        }

        /// <summary>
        /// Index 0 is millimetre and 1 inch, and for weight kilogram and pound, matching the index
        /// mapping in the SelectedIndexChanged handlers; any unit other than millimetre or kilogram
        /// selects index 1.
        /// </summary>
        public void SetUnitsComboBox()
        {
            dimensionsComboBox.Items.Clear();
            dimensionsComboBox.Items.Add(resourceManager.GetString("OptionsForm_Millimeter", culture));
            dimensionsComboBox.Items.Add(resourceManager.GetString("OptionsForm_Inch", culture));

            if (currentUnits[Globals.Quantity.Dimensions] == Globals.Unit.Millimeter)
            {
                dimensionsComboBox.SelectedIndex = 0;
            }
            else
            {
                dimensionsComboBox.SelectedIndex = 1;
            }

            weightComboBox.Items.Clear();
            weightComboBox.Items.Add(resourceManager.GetString("OptionsForm_Kilogram", culture));
            weightComboBox.Items.Add(resourceManager.GetString("OptionsForm_Pound", culture));

            if (currentUnits[Globals.Quantity.Weight] == Globals.Unit.Kilogram)
            {
                weightComboBox.SelectedIndex = 0;
            }
            else
            {
                weightComboBox.SelectedIndex = 1;
            }           
        }

        public string ProductIDType
        {
            // Returns the Key of the selected pair; with nothing selected SelectedValue is null
            // and ToString throws.
            get { return productIDTypeComboBox.SelectedValue.ToString(); }
            set { productIDTypeComboBox.SelectedValue = value; }
        }

        public string PatternIDType
        {
            get { return patternIDTypeComboBox.SelectedValue.ToString(); }
            set { patternIDTypeComboBox.SelectedValue = value; }
        }

        /// <summary>
        /// Rebinding comes first so the setters select keys in the freshly bound list.
        /// </summary>
        public void SetIDTypes(string productIDType, string patternIDType)
        {
            SetIDTypeComboBox();
            ProductIDType = productIDType;
            PatternIDType = patternIDType;
        }

        public bool SecurityCheck
        {
            get { return SecurityCheckCheckBox.Checked; }
            set { SecurityCheckCheckBox.Checked = value; }
        }

        public string SecurityCheckPassword
        {
            get { return SecurityCheckPasswordTextBox.Text; }
            set { SecurityCheckPasswordTextBox.Text = value; }
        }

        public string SecurityCheckPasswordReconfirmation
        {
            get { return SecurityCheckPasswordReconfirmationTextBox.Text; }
            set { SecurityCheckPasswordReconfirmationTextBox.Text = value; }
        }

        public string UserDefinedDataName1
        {
            get { return UserDefinedDataName1TextBox.Text; }
            set { UserDefinedDataName1TextBox.Text = value; }
        }

        public string UserDefinedDataName2
        {
            get { return UserDefinedDataName2TextBox.Text; }
            set { UserDefinedDataName2TextBox.Text = value; }
        }

        public string UserDefinedDataName3
        {
            get { return UserDefinedDataName3TextBox.Text; }
            set { UserDefinedDataName3TextBox.Text = value; }
        }

        public string UserDefinedDataName4
        {
            get { return UserDefinedDataName4TextBox.Text; }
            set { UserDefinedDataName4TextBox.Text = value; }
        }

        public string UserDefinedDataType1
        {
            get { return UserDefinedDataType1ComboBox.Text; }
            set { UserDefinedDataType1ComboBox.Text = value; }
        }

        public string UserDefinedDataType2
        {
            get { return UserDefinedDataType2ComboBox.Text; }
            set { UserDefinedDataType2ComboBox.Text = value; }
        }

        public string UserDefinedDataType3
        {
            get { return UserDefinedDataType3ComboBox.Text; }
            set { UserDefinedDataType3ComboBox.Text = value; }
        }

        public string UserDefinedDataType4
        {
            get { return UserDefinedDataType4ComboBox.Text; }
            set { UserDefinedDataType4ComboBox.Text = value; }
        }

        #endregion

        /// <summary>
        /// Starts the folder browser at the entered path when there is one, and replaces the text
        /// only when the user confirms.
        /// </summary>
        private void SelectFolderButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            if (patternsOutputTextBox.Text != string.Empty)
                folderBrowserDialog.SelectedPath = patternsOutputTextBox.Text;

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                patternsOutputTextBox.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// The OK button's DialogResult is already OK when Click runs, so each validator that sets
        /// DialogResult to None keeps the form open. All validators run, so one click can show
        /// several messages; the units check runs only with an open project and never blocks
        /// closing.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            ValidatePatternsOutputDirectory();
            ValidateSecurityCheckPassword();
            ValidatePostProcessorFilePath();
            ValidateUserDefinedValues();

            if (projectOpened)
            {
                CheckUnitChange();
            }
        }

        /// <summary>
        /// An empty directory is accepted; a non-empty path that is not an existing directory keeps
        /// the dialog open with a message.
        /// </summary>
        private void ValidatePatternsOutputDirectory()
        {
            if (!string.IsNullOrEmpty(patternsOutputTextBox.Text))
            {
                if (!Directory.Exists(patternsOutputTextBox.Text))
                {
                    DialogResult = DialogResult.None;
                    
                    string errMsg = resourceManager.GetString("OptionsForm_InvalidOuputDirectory", culture);
                    MessageBox.Show(errMsg);
                }
            }
        }

        /// <summary>
        /// Checks only when the run checkbox is ticked: a path that is not an existing file keeps
        /// the dialog open with a message, and an empty path shows a separate message.
        /// </summary>
        private void ValidatePostProcessorFilePath()
        {
            if (RunPostProcessorAfterPatternGeneration)
            {
                if (!string.IsNullOrEmpty(PostProcessorPathTextBox.Text))
                {
                    if (!File.Exists(PostProcessorPathTextBox.Text))
                    {
                        DialogResult = DialogResult.None;

                        string errMsg = resourceManager.GetString("OptionsForm_InvalidPostProcessorFilePath", culture);
                        MessageBox.Show(errMsg);
                    }
                }
                else
                {
                    string errMsg = resourceManager.GetString("PatternGenerator_PostProcessorEmptyFilePath", culture);
                    MessageBox.Show(errMsg);
                }
            }
        }

        /// <summary>
        /// Applies only when the project had no check and the box is now ticked: an empty password
        /// and then a reconfirmation that differs each keep the dialog open. The else-if chain
        /// shows only the first failing rule's message.
        /// </summary>
        private void ValidateSecurityCheckPassword()
        {
            if (projectConfig.SecurityCheck == false && SecurityCheckCheckBox.Checked == true && string.IsNullOrEmpty(SecurityCheckPasswordTextBox.Text))
            {
                DialogResult = DialogResult.None;

                string warnMsg = resourceManager.GetString("OptionsForm_InvalidPassword", culture);
                MessageBox.Show(warnMsg);
            }
            else if (projectConfig.SecurityCheck == false && SecurityCheckCheckBox.Checked == true && SecurityCheckPasswordTextBox.Text.Equals(SecurityCheckPasswordReconfirmationTextBox.Text) == false)
            {
                DialogResult = DialogResult.None;

                string warnMsg = resourceManager.GetString("OptionsForm_InvalidSecurityCheckPasswordMatch", culture);
                MessageBox.Show(warnMsg);
            }
            else if (SecurityCheckCheckBox.Checked)
            {
                // The check is switched on only from a checked box; an unchecked one leaves it off.
                projectConfig.SecurityCheck = true;
            }
        }

        /// <summary>
        /// Maps a UI-culture type name to its English resource text for Globals to parse. Both
        /// sides are trimmed, and text matching none of the three gives the literal None; the
        /// checks are not exclusive, so if two localized texts were equal the later one would win.
        /// </summary>
        public string ConvertUserDefinedDataTypeToCultureEn(string Value)
        {             
            string res = "None";
            Value = Value.Trim();
            string strCultureEnNone = resourceManager.GetString("OptionsForm_UserDefinedData_Type_None", new CultureInfo("en")).Trim();
            string strCultureEnInteger = resourceManager.GetString("OptionsForm_UserDefinedData_Type_Integer", new CultureInfo("en")).Trim();
            string strCultureEnBoolean = resourceManager.GetString("OptionsForm_UserDefinedData_Type_Boolean", new CultureInfo("en")).Trim();

            if (Value == resourceManager.GetString("OptionsForm_UserDefinedData_Type_None", culture).Trim()) res = strCultureEnNone;
            if (Value == resourceManager.GetString("OptionsForm_UserDefinedData_Type_Integer", culture).Trim()) res = strCultureEnInteger; 
            if (Value == resourceManager.GetString("OptionsForm_UserDefinedData_Type_Boolean", culture).Trim()) res = strCultureEnBoolean;
            
            return res;
        }

        /// <summary>
        /// Reverse mapping for loading: an English type name becomes the current culture's text,
        /// and anything unmatched becomes the localized None.
        /// </summary>
        public string ConvertUserDefinedDataTypeFromCultureEn(string Value)
        {
            Value = Value.Trim();
            string strCultureCurrentNone = resourceManager.GetString("OptionsForm_UserDefinedData_Type_None", culture).Trim();
            string strCultureCurrentInteger = resourceManager.GetString("OptionsForm_UserDefinedData_Type_Integer", culture).Trim();
            string strCultureCurrentBoolean = resourceManager.GetString("OptionsForm_UserDefinedData_Type_Boolean", culture).Trim();

            string res = strCultureCurrentNone;
            if (Value == resourceManager.GetString("OptionsForm_UserDefinedData_Type_None", new CultureInfo("en")).Trim()) res = strCultureCurrentNone;
            if (Value == resourceManager.GetString("OptionsForm_UserDefinedData_Type_Integer", new CultureInfo("en")).Trim()) res = strCultureCurrentInteger;
            if (Value == resourceManager.GetString("OptionsForm_UserDefinedData_Type_Boolean", new CultureInfo("en")).Trim()) res = strCultureCurrentBoolean;

            return res;
        }

        /// <summary>
        /// Checks the four user data rows in turn; each failing row shows its own message and keeps
        /// the dialog open.
        /// </summary>
        private void ValidateUserDefinedValues()
        {
            ValidateUserDefinedData(UserDefinedDataName1TextBox.Text, Globals.UserDefinedDataTypeUnitFromString(ConvertUserDefinedDataTypeToCultureEn(UserDefinedDataType1ComboBox.Text)), UserDefinedData1Label.Text);
            ValidateUserDefinedData(UserDefinedDataName2TextBox.Text, Globals.UserDefinedDataTypeUnitFromString(ConvertUserDefinedDataTypeToCultureEn(UserDefinedDataType2ComboBox.Text)), UserDefinedData2Label.Text);
            ValidateUserDefinedData(UserDefinedDataName3TextBox.Text, Globals.UserDefinedDataTypeUnitFromString(ConvertUserDefinedDataTypeToCultureEn(UserDefinedDataType3ComboBox.Text)), UserDefinedData3Label.Text);
            ValidateUserDefinedData(UserDefinedDataName4TextBox.Text, Globals.UserDefinedDataTypeUnitFromString(ConvertUserDefinedDataTypeToCultureEn(UserDefinedDataType4ComboBox.Text)), UserDefinedData4Label.Text);
        }

        /// <summary>
        /// Type None skips the check. An empty name, or one with other characters, with any other
        /// type shows a message and keeps the dialog open.
        /// </summary>
        private void ValidateUserDefinedData(string EnteredValue, Globals.UserDefinedDataType DataType, string FieldLabel)
        {
            if (DataType == Globals.UserDefinedDataType.None)
                return;

            if (string.IsNullOrEmpty(EnteredValue))
            {
                DialogResult = DialogResult.None;
                // The row title loses trailing spaces and colons for the message, so a title such
                // as "User Data 1 :" becomes "User Data 1".
                string errMsg = string.Format(resourceManager.GetString("OptionsForm_UserDefinedData_CannotBeEmpty",culture), FieldLabel.TrimEnd(' ', ':'));
                MessageBox.Show(errMsg);
            }
            else
            {
                Regex regEx;
                // Accepts only the letters A to Z in either case, digits, space and the characters
                // -!%&()_ over the whole string. Example: "Lot_No (1)" passes while "Lot#1" fails.
                regEx = regEx = new Regex(@"^[a-zA-Z0-9\-!%&()_ ]*$");


                if (!regEx.IsMatch(EnteredValue))
                {
                    DialogResult = DialogResult.None;
                    string errMsg = resourceManager.GetString("OptionsForm_UserDefinedData_InvalidDataType", culture);
                    MessageBox.Show(errMsg);
                }
            }
        }

        /// <summary>
        /// Compares edited with original units; a difference sets unitsChanged and shows an
        /// information message but leaves DialogResult alone, so the dialog still closes.
        /// </summary>
        private void CheckUnitChange()
        {
            if (newUnits[Globals.Quantity.Dimensions] != currentUnits[Globals.Quantity.Dimensions] ||
                newUnits[Globals.Quantity.Weight] != currentUnits[Globals.Quantity.Weight])
            {
                unitsChanged = true;
                string message = resourceManager.GetString("OptionsForm_ChangeUnitsRequirement", culture);
                string title = resourceManager.GetString("PatternGenerator_ApplicationInfo", culture);
                MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Skips calls made while no item is selected. Index 0 maps to millimetre and 1 to inch,
        /// then the height box is recomputed from the stored millimetre value, so switching units
        /// converts the display rather than reinterpreting the typed number.
        /// </summary>
        private void dimensionsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dimensionsComboBox.SelectedItem != null)
            {
                if (dimensionsComboBox.SelectedIndex == 0)
                {
                    newUnits[Globals.Quantity.Dimensions] = Globals.Unit.Millimeter;
                }
                else if (dimensionsComboBox.SelectedIndex == 1)
                {
                    newUnits[Globals.Quantity.Dimensions] = Globals.Unit.Inch;
                }

                SetMaxBuildHeightValue();
            }
        }

        /// <summary>
        /// Same as the dimensions handler for weight: index 0 is kilogram, 1 is pound, and the
        /// weight box is recomputed from the stored kilogram value.
        /// </summary>
        private void weightComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (weightComboBox.SelectedItem != null)
            {
                if (weightComboBox.SelectedIndex == 0)
                {
                    newUnits[Globals.Quantity.Weight] = Globals.Unit.Kilogram;
                }
                else if (weightComboBox.SelectedIndex == 1)
                {
                    newUnits[Globals.Quantity.Weight] = Globals.Unit.Pound;
                }

                SetMaxBuildWeightValue();
            }
        }

        /// <summary>
        /// Runs when the height box loses focus. Empty text becomes 0 without touching
        /// maxBuildHeightValue; text that does not parse in the current culture shows a message,
        /// reverts the last edit and keeps focus.
        /// </summary>
        private void maxBuildHeightTextBox_Validating(object sender, CancelEventArgs e)
        {
            
            if (string.IsNullOrEmpty(maxBuildHeightTextBox.Text))
            {
                
                maxBuildHeightTextBox.Text = "0";
            }
            else
            {
                double maxBuildHeight;
                
                if(!Double.TryParse(maxBuildHeightTextBox.Text, out maxBuildHeight))
                {
                    MessageBox.Show(msgMaxBuildHeightFloat);
                    maxBuildHeightTextBox.Undo();
                    e.Cancel = true;
                    return;
                }
                // Limits are 0 to 10000 mm; with Inch selected they are converted and rounded to
                // three decimals, giving 0 to 393.701.
                double min = 0;
                double max = 10000;

                
                if (newUnits[Globals.Quantity.Dimensions] == Globals.Unit.Inch)
                {
                    min = Math.Round(min * 0.03937007874015748, 3);
                    max = Math.Round(max * 0.03937007874015748, 3);
                }

                // An out-of-range value shows the limits through the template, for example 0 and
                // 393.701, reverts the edit and cancels.
                if (maxBuildHeight < min || maxBuildHeight > max)
                {
                    string msg = string.Format(msgMaxBuildHeightMinMax, min, max);
                    MessageBox.Show(msg);
                    maxBuildHeightTextBox.Undo();
                    e.Cancel = true;
                }

                maxBuildHeightValue = maxBuildHeight;
                // The display is rounded to three decimals, so 12.3456 shows as 12.346, while the
                // field keeps the unrounded value.
                maxBuildHeightTextBox.Text = Math.Round(maxBuildHeight, 3).ToString("0.000");

                // Only an accepted value is written to projectConfig, converted to millimetres.
                if (!e.Cancel)
                {
                    SetProjectConfigMaxBuildHeight();
                }
            }
        }
        
        /// <summary>
        /// Weight counterpart of the height handler, wrapped so any exception is shown with its
        /// stack trace instead of leaving the event.
        /// </summary>
        private void maxBuildWeightTextBox_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(maxBuildWeightTextBox.Text))
                {
                    maxBuildWeightTextBox.Text = "0";
                }
                else
                {
                    double maxBuildWeight;
                    
                      if(!Double.TryParse(maxBuildWeightTextBox.Text, out maxBuildWeight))
                    {
                        MessageBox.Show(msgMaxBuildWeightFloat);
                        maxBuildWeightTextBox.Undo();
                        e.Cancel = true;
                        return;
                    }
                    
                    // Limits are 0 to 10000 kg; with Pound selected they become 0 to 22046.225.
                    double min = 0;
                    double max = 10000;

                    if (newUnits[Globals.Quantity.Weight] == Globals.Unit.Pound)
                    {
                        min = Math.Round(min * 2.204622507095337, 3);
                        max = Math.Round(max * 2.204622507095337, 3);
                    }

                    if (maxBuildWeight < min || maxBuildWeight > max)
                    {
                        string msg = string.Format(msgMaxBuildWeightMinMax, min, max);
                        MessageBox.Show(msg);
                        maxBuildWeightTextBox.Undo();
                        e.Cancel = true;
                    }

                    maxBuildWeightValue = maxBuildWeight;
                    maxBuildWeightTextBox.Text = Math.Round(maxBuildWeight, 3).ToString("0.000");

                    if (!e.Cancel)
                    {
                        SetProjectConfigMaxBuildWeight();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void cancelButton_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Behaves by the stored check. With one, unticking asks for the password in an InputBox
        /// and compares its Globals.ShaHash with the password box text: a match clears the check
        /// and the password fields, a mismatch or cancel restores the tick. Without one, ticking
        /// enables the password box and shows the reconfirmation row that
        /// ValidateSecurityCheckPassword compares.
        /// </summary>
        private void SecurityCheckCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (projectConfig.SecurityCheck == true)
            {
                if (SecurityCheckCheckBox.Checked == false)
                {
                    string Message = resourceManager.GetString("PatternGenerator_AskSecurityPassword", culture);
                    string Title = resourceManager.GetString("PatternGenerator_AskSecurityPasswordTitle", culture);
                    InputBox inputBox = new InputBox(Title, Message, true, new Point(42, 60), new Size(350, 190));
                    inputBox.InputMaxLength = 50;
                    inputBox.StartPosition = FormStartPosition.CenterScreen;

                    if (inputBox.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string ShaHash = Globals.ShaHash(inputBox.InputText);

                        // The stored password text is the hash, so the entered value's hash is
                        // compared with it.
                        if (ShaHash.Equals(SecurityCheckPasswordTextBox.Text))
                        {
                            // The stored flag is cleared here at once, not in GetProjectConfig.
                            projectConfig.SecurityCheck = false;
                            SecurityCheckPasswordTextBox.Text = "";
                            SecurityCheckPasswordTextBox.Enabled = false;
                            SecurityCheckCheckBox.Checked = false;

                            SecurityCheckPasswordReconfirmationLabel.Visible = false;
                            SecurityCheckPasswordReconfirmationTextBox.Text = "";
                            SecurityCheckPasswordReconfirmationTextBox.Visible = false;
                        }
                        else
                        {
                            string msgDescription = resourceManager.GetString("PatternGenerator_InvalidSecurityCheckPasswordStr", culture);
                            string msgCaption = resourceManager.GetString("PatternGenerator_AskSecurityPasswordTitle", culture);

                            MessageBox.Show(msgDescription, msgCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            SecurityCheckPasswordTextBox.Enabled = false;

                            SecurityCheckPasswordReconfirmationLabel.Visible = false;
                            SecurityCheckPasswordReconfirmationTextBox.Visible = false;

                            // The handler is detached while the tick is restored; otherwise
                            // setting Checked would raise this handler again and reopen the
                            // password prompt.
                            SecurityCheckCheckBox.CheckedChanged -= SecurityCheckCheckBox_CheckedChanged;
                            SecurityCheckCheckBox.Checked = true;
                            SecurityCheckCheckBox.CheckedChanged += SecurityCheckCheckBox_CheckedChanged;
                        }
                    }
                    else
                    {
                        SecurityCheckPasswordReconfirmationLabel.Visible = false;
                        SecurityCheckPasswordReconfirmationTextBox.Visible = false;

                        // Same restore as above when the prompt is cancelled.
                        SecurityCheckCheckBox.CheckedChanged -= SecurityCheckCheckBox_CheckedChanged;
                        SecurityCheckCheckBox.Checked = true;
                        SecurityCheckCheckBox.CheckedChanged += SecurityCheckCheckBox_CheckedChanged;
                    }
                }
            }
            else
            {
                if (SecurityCheckCheckBox.Checked == true)
                {
                    SecurityCheckPasswordTextBox.Enabled = true;
                    SecurityCheckPasswordReconfirmationLabel.Visible = true;
                    SecurityCheckPasswordReconfirmationTextBox.Enabled = true;
                    SecurityCheckPasswordReconfirmationTextBox.Visible = true;
                }
            }
        }

        /// <summary>
        /// Choosing index 0, the None item, empties the matching name box, which the None rule of
        /// ValidateUserDefinedData then leaves unchecked. The sender is compared by reference to
        /// pick the row.
        /// </summary>
        private void UserDefinedDataTypeComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (((ComboBox)sender).SelectedIndex == 0)
            {
                string blank = "";
                if ((ComboBox)sender == UserDefinedDataType1ComboBox)
                {
                    UserDefinedDataName1TextBox.Text = blank;
                }
                else if ((ComboBox)sender == UserDefinedDataType2ComboBox)
                {
                    UserDefinedDataName2TextBox.Text = blank;
                }
                else if ((ComboBox)sender == UserDefinedDataType3ComboBox)
                {
                    UserDefinedDataName3TextBox.Text = blank;
                }
                else if ((ComboBox)sender == UserDefinedDataType4ComboBox)
                {
                    UserDefinedDataName4TextBox.Text = blank;
                }
            }
        }

        private void optionsTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {

        }

        private void OptionsForm_Activated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shown is raised once, on first display, so projectOpened must already be set through
        /// SetProjectConfig or ProjectOpened; without an open project the Project node is removed
        /// here.
        /// </summary>
        private void OptionsForm_Shown(object sender, EventArgs e)
        {
            SetEnableProjectNodeColor(projectOpened);
        }

        /// <summary>
        /// Lets the user pick the post-processor, with .exe files as the first filter and the
        /// current path as a starting point; the text changes only when the user confirms.
        /// </summary>
        private void selectPostProcessorFileButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Post-Processor";
            openFileDialog.Filter = "exe files (*.exe)|*.exe|All files (*.*)|*.*";
            openFileDialog.Multiselect = false;

            if (PostProcessorPathTextBox.Text != string.Empty)
                openFileDialog.FileName = PostProcessorPathTextBox.Text;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                PostProcessorPathTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Keeps the path box and browse button in step with the checkbox.
        /// </summary>
        private void RunPostProcessorAfterPatternGeneratorCheckBox_CheckedChanged_1(object sender, EventArgs e)
        {
            SetPostProcessorTextBox();
        }

    }
}
