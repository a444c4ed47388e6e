/*
 * Hosts the main window. It reads per-user settings from an XML config file, sets the thread
 * cultures, and builds the menus, toolbar and the docked explorer and tool panels. It also wires a
 * ControlsEventAggregator, so the menu manager, project tree and editor can raise add, delete,
 * unlock, generate and change events that land in handlers here. Menu clicks and aggregator events
 * reach the same handlers, which call the PatternFileManager, ProjectExplorerTreeView and
 * PatternGeneratorEditor. Project state lives in projectConfig.OpenedProjectFile, which is empty
 * while no project is open, and in projectIsSaved. New, open, save, Save As, close, exit and form
 * closing all test these two before acting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using PatternGenerator.WinformExtensions.ControlExtenders;
using PatternGenerator.PatternFileManager;
using System.Globalization;
using System.Resources;
using System.Xml;
using PatternGenerator.View2DItems;
using PatternGenerator.WinformExtensions;
using System.Configuration;
using System.IO;
using PatternGenerator.PatternGeneratorEditor;

namespace PatternGenerator
{
    /// <summary>
    /// Main Form
    /// </summary>
    public class PatternGeneratorForm : Form
    {

        /// <summary>
        /// Localized string source, created in FinalizeComponenstInitialization after
        /// InitializeComponent has run. Until then it is null, so a GetString call made before that
        /// point throws a NullReferenceException. The constructor's DirectoryNotFoundException
        /// handler has to allow for this.
        /// </summary>
        ResourceManager resourceManager;
        /// <summary>
        /// Specific culture built by ChangeCulture from projectConfig.culture. It is passed with
        /// resourceManager to every GetString call here and handed to the tree view, editor, file
        /// manager and dialogs, so they all look up strings in the same language.
        /// </summary>
        CultureInfo culture;

        //------------------------------------------------------------------------
        // Inherited Classes
        //------------------------------------------------------------------------
        private DockExtender dockExtender;
        /// <summary>
        /// Receives the menu strip, toolbar and aggregator in FinalizeComponenstInitialization.
        /// ProjectCommandsVisible then shows the project commands while a project is open and hides
        /// them otherwise.
        /// </summary>
        private MenuManager menuManager;

        //------------------------------------------------------------------------
        // Class Variables
        //------------------------------------------------------------------------
        private ProjectConfiguration projectConfig;
        /// <summary>
        /// One shared publish/subscribe hub. This form subscribes its handlers, and the same
        /// instance goes to the menu manager, file manager, tree view and editor, so an event
        /// published by any of them reaches the handlers below.
        /// </summary>
        private ControlsEventAggregator eventAggregator;
        /// <summary>
        /// Owns the project's PalletizationDataSet. It is created once at startup and reused for
        /// every project: CreateNewProject gives it a fresh dataset, OpenProject loads one into it
        /// and CloseProject clears it.
        /// </summary>
        private PatternFileManager.PatternFileManager patternFileManager;
        /// <summary>
        /// Starts true, so closing the form before any project is opened asks nothing.
        /// ProjectChanged and DeleteItem set it to false. A successful save, an open or a close
        /// sets it back to true.
        /// </summary>
        private bool projectIsSaved = true;

        //------------------------------------------------------------------------
        // Strings GUI
        //------------------------------------------------------------------------
        String AskSecurityPasswordStr;
        /// <summary>
        /// Filled by SetGUIStrings. UnlockSecurity passes the title and prompt strings to its input
        /// box, so they must be set before any unlock event can arrive.
        /// </summary>
        String AskSecurityPasswordTitleStr;
        String InvalidSecurityCheckPasswordStr;

        //------------------------------------------------------------------------
        // Constructor
        //------------------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        public PatternGeneratorForm()
        {
            // The order of these calls matters. LoadConfig must fill projectConfig before
            // InitCulture reads its culture. InitializeComponent must create the controls before
            // FinalizeComponenstInitialization sets their texts and wires the aggregator.
            // InitializeDocking attaches the panels, labels and splitters that InitializeComponent
            // created.
            try
            {
                
                // Reads the XML config file. If the file or its folder is missing,
                // XmlDocument.Load throws, and the catch blocks below handle it before any control
                // exists.
                LoadConfig();

                // Sets both thread cultures before any control is created, so later formatting and
                // resource lookups on this thread follow the configured language.
                InitCulture();

                // Created before InitializeComponent so that it already exists when
                // FinalizeComponenstInitialization hands it the menu strip, toolbar and
                // aggregator.
                this.menuManager = new MenuManager();

                // Creates every control and sets its fixed English texts; SetGUIStrings replaces
                // most of those texts with localized ones in the next step.
                InitializeComponent();
                
                // Creates resourceManager. From this call on, localized messages can be fetched;
                // earlier steps cannot show them.
                this.FinalizeComponenstInitialization();

                // Must follow InitializeComponent, because it attaches panelLeft and panelBottom
                // with their title labels and splitters.
                this.InitializeDocking();

                this.InitializeApplicationComponents();
            }
            catch (System.IO.DirectoryNotFoundException ex)
            {
                // When the missing directory came from the config read, resourceManager is still
                // null and GetString throws. The inner catch then shows the plain message and
                // rethrows the exception from that attempt, so construction fails. When the
                // localized message can be shown, the exception is swallowed and construction
                // returns with only the steps that had already run.
                try
                {
                    // The localized prefix is joined directly to the exception text, with no
                    // separator added here.
                    string message = this.resourceManager.GetString("PatternGenerator_StartingApplicationError", this.culture);
                    MessageBox.Show(message + ex.Message);
                }
                catch (System.Exception)
                {
                    MessageBox.Show(ex.Message);
                    // Rethrows the exception caught by this inner block, not the outer
                    // DirectoryNotFoundException.
                    throw;
                }
            }
            catch (FileNotFoundException ex)
            {
                // A missing file, such as the config file itself, is shown to the user and then
                // construction is ended with a new exception.
                MessageBox.Show(ex.Message);
                // The new exception carries neither the message nor the original exception as
                // inner exception. The caller only learns that construction failed; the details
                // were shown in the message box just before.
                throw new System.Exception();
            }
            catch (System.Exception ex)
            {
                // Any other startup failure shows the message with the stack trace, then ends
                // construction the same way as a missing file.
                MessageBox.Show(ex.Message + ex.StackTrace);
                throw new System.Exception();

            }
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~PatternGeneratorForm()
        {
        }

        #region HandleMessageLoop
        //------------------------------------------------------------------------
        // Application Specific Functions
        //------------------------------------------------------------------------
        //*********************************************************************
        /// <summary>
        /// PatternGeneratorForm_Load.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event argument e.</param>
        //*********************************************************************
        private void PatternGeneratorForm_Load(object sender, EventArgs e)
        {
            // Initialize bitmap factory
            this.InitBitmapFactory();

            //set default size
            this.Size = Screen.PrimaryScreen.WorkingArea.Size;

            // Runs in Load, after construction has finished. A failed hardware key check here only
            // warns, and the form stays usable. SaveProject and GeneratePatternFile repeat the
            // check and refuse to continue when it fails.
            if (!patternGeneratorEditor.CheckHardwareKey())
            {
                // Both texts come from resources; a key missing from the resources gives null, and
                // MessageBox then shows an empty text.
                string message = resourceManager.GetString("PatternGenerator_HardKeyWarning", culture);
                string caption = resourceManager.GetString("PatternGenerator_ApplicationWarning", culture);
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //*********************************************************************
        /// <summary>
        /// LoadConfig. Create the project configuration instance and load the values from the configuration file 
        /// </summary>
        //*********************************************************************
        private void LoadConfig()
        {
            // Create new instance of ProjectConfiguration
            this.projectConfig = new ProjectConfiguration();

            // Needs projectConfig to exist already, because every read writes straight into its
            // fields. Fields whose key is absent keep the values ProjectConfiguration gave them.
            ReadConfigurationFile();
        }

        //*********************************************************************
        /// <summary>
        /// InitCulture
        /// </summary>
        //*********************************************************************
        private void InitCulture()
        {
            // projectConfig.culture is "en" or a code mapped from the Language key by
            // ReadConfigurationFile, so ChangeCulture always receives a code from that small set.
            ChangeCulture(this.projectConfig.culture);
        }

        //*********************************************************************
        /// <summary>
        /// InitUnits
        /// </summary>
        //*********************************************************************
        private void InitUnits()
        {
            // Sets the unit label texts before SetCurrentUnit so the chosen unit shows in the
            // current language. It runs at startup, after OpenProject copies NewUnits into Units,
            // and after the Options dialog is confirmed.
            Precision.StrUnitMillimeters =  resourceManager.GetString("Precision_Unitmm", culture);
            Precision.StrUnitInches = resourceManager.GetString("Precision_UnitInches", culture);

            // Only Units decides the display unit, not NewUnits. Inch selects imperial and any
            // other dimension unit selects metric.
            if (projectConfig.Units[Globals.Quantity.Dimensions] == Globals.Unit.Inch)
            {
                Precision.SetCurrentUnit(Precision.DisplayUnits.Imperial);
            }
            else
            {
                Precision.SetCurrentUnit(Precision.DisplayUnits.Metric);
            }
        }

        //*********************************************************************
        /// <summary>
        /// ChangeCulture.
        /// </summary>
        /// <param name="culture">Culture.</param>
        //*********************************************************************
        private void ChangeCulture(string culture)
        {
            // CreateSpecificCulture turns a neutral code into a specific culture, for example "de"
            // into de-DE, so it can serve as CurrentCulture for number and date formatting.
            this.culture = CultureInfo.CreateSpecificCulture(culture);

            // CurrentCulture drives parsing and formatting, and CurrentUICulture drives resource
            // fallback. Both are set on the UI thread, so later Convert and ToString calls without
            // an explicit culture use the configured language.
            System.Threading.Thread.CurrentThread.CurrentCulture = this.culture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = this.culture;
        }

        //*********************************************************************
        /// <summary>
        /// ReadConfigFile.
        /// </summary>
        //*********************************************************************
        private void ReadConfigurationFile()
        {   

            // The same fixed path under the user's roaming application data folder is built again
            // in WriteConfigurationFile, so reads and writes always hit one file.
            string configFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Velronix\\PalletSolver\\PalletSolver.config");

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // file.
            doc.XmlResolver = null;

            // Throws FileNotFoundException or DirectoryNotFoundException when the file or its
            // folder is absent, and XmlException when the content is malformed; the constructor's
            // catch blocks receive these.
            doc.Load(configFilePath);

            // Language  
            projectConfig.culture = "en";
            // The default is "en". Only the exact values German, Japanese, Spanish and Polish
            // change it. A missing node, a missing value attribute or any other text leaves "en".
            // For example, value "Spanish" gives "es", which ChangeCulture then turns into es-ES.
            XmlNode node = doc.SelectSingleNode("//appSettings/add[@key='Language']");
            if (node != null)
            {
                if (node.Attributes["value"] != null)
                {
                    // The match is case-sensitive, so "german" falls to the default and stays
                    // English.
                    switch (node.Attributes["value"].Value)
                    {
                        case "German":
                            projectConfig.culture = "de";
                            break;
                        case "Japanese":
                            projectConfig.culture = "ja";
                            break;
                        case "Spanish":
                            projectConfig.culture = "es";
                            break;
                        case "Polish":
                            projectConfig.culture = "pl";
                            break;
                        default:
                            break;
                    }
                }
            }

            // PatternsOutput.
            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='PatternsOutputDirectory']");
            // When the key or its value attribute is missing, the field keeps whatever
            // ProjectConfiguration set, because ReadConfigFileNode only assigns on a hit.
            ReadConfigFileNode(ref projectConfig.PatternsOutputDirectory, node);

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='Output3DViewFile']");
            if (node != null)
            {
                if (node.Attributes["value"] != null)
                {
                    // Convert.ToBoolean accepts "True" or "False" in any letter case, with
                    // surrounding spaces. Other text throws FormatException, which escapes
                    // ReadConfigurationFile and reaches the constructor's general catch. The same
                    // applies to the other boolean keys below.
                    projectConfig.Output3DViewFile = Convert.ToBoolean(node.Attributes["value"].Value);
                }
            }

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='Output2DViewFiles']");
            if (node != null)
            {
                if (node.Attributes["value"] != null)
                {
                    projectConfig.Output2DViewFiles = Convert.ToBoolean(node.Attributes["value"].Value);
                }
            }

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='CreateProjectAndCellSubdirectories']");
            if (node != null)
            {
                if (node.Attributes["value"] != null)
                {
                    projectConfig.CreateProjectAndCellSubdirectories =Convert.ToBoolean(node.Attributes["value"].Value);
                }
            }

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='RunPostProcessorAfterPatternGeneration']");
            if (node != null)
            {
                if (node.Attributes["value"] != null)
                {
                    projectConfig.RunPostProcessorAfterPatternGeneration = Convert.ToBoolean(node.Attributes["value"].Value);
                }
            }

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='PostProcessorFilePath']");
            // Read the same way as the output directory and written back under the same key by
            // WriteConfigurationFile.
            ReadConfigFileNode(ref projectConfig.PostProcessorFilePath, node);

            // Units
            node = doc.SelectSingleNode("//userSettings/units/add[@key='Dimensions']");
            if (node != null)
            {
                if (node.Attributes["value"] != null)
                {
                    // Any text other than exactly "Inch" gives Millimeter; for example, "inch" or
                    // "Feet" become Millimeter. Units and NewUnits both get the value at startup.
                    // Units drives the current display, and NewUnits is what gets written back and
                    // later copied into Units by OpenProject.
                    projectConfig.Units[Globals.Quantity.Dimensions] = node.Attributes["value"].Value == "Inch" ? Globals.Unit.Inch : Globals.Unit.Millimeter;
                    // Kept equal to Units at load, so until Options or OpenProject changes one of
                    // them, both dictionaries agree.
                    projectConfig.NewUnits[Globals.Quantity.Dimensions] = node.Attributes["value"].Value == "Inch" ? Globals.Unit.Inch : Globals.Unit.Millimeter;
                }
            }

            node = doc.SelectSingleNode("//userSettings/units/add[@key='Weight']");
            if (node != null)
            {
                if (node.Attributes["value"] != null)
                {
                    // Only the exact text "Pound" selects Pound; every other value, including
                    // "pound", selects Kilogram.
                    projectConfig.Units[Globals.Quantity.Weight] = node.Attributes["value"].Value == "Pound" ? Globals.Unit.Pound : Globals.Unit.Kilogram;
                    projectConfig.NewUnits[Globals.Quantity.Weight] = node.Attributes["value"].Value == "Pound" ? Globals.Unit.Pound : Globals.Unit.Kilogram;
                }
            }                       

            // PatternsOutput.

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='OutputImageWidth']");
            if (node != null)
            {
                if (node.Attributes["value"] != null)
                {
                    // This runs before InitCulture, so Convert.ToInt64 parses with the culture the
                    // thread had at startup, not the configured one. Non-numeric or empty text
                    // throws FormatException, which goes up to the constructor.
                    projectConfig.OutputImageWidth = (int)Convert.ToInt64(node.Attributes["value"].Value);
                }
            }

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='OutputImageHeight']");
            if (node != null)
            {
                if (node.Attributes["value"] != null)
                {
                    // Parsed the same way as the width; the pair is written back as plain integers
                    // by WriteConfigurationFile.
                    projectConfig.OutputImageHeight = (int)Convert.ToInt64(node.Attributes["value"].Value);
                }
            }

        }

        //*********************************************************************
        /// <summary>
        /// WriteConfigurationFile.
        /// </summary>
        //*********************************************************************
        private void WriteConfigurationFile()
        {
            // FilePath
            string configFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Velronix\\PalletSolver\\PalletSolver.config");

            // The file is loaded again from disk, and only value attributes that already exist are
            // changed. Keys absent from the file are never added, and everything else in it is
            // saved back as loaded.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            // A missing file or folder makes Load throw; the Options handler catches
            // DirectoryNotFoundException and shows a localized save error.
            doc.Load(configFilePath);

            XmlNode node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='PatternsOutputDirectory']");
            // WriteConfigFileNode does nothing when the key or its value attribute is missing, so
            // a partial config file is saved without error.
            WriteConfigFileNode(node, projectConfig.PatternsOutputDirectory);

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='Output3DViewFile']");
            // bool.ToString gives "True" or "False", which Convert.ToBoolean reads back on the
            // next start.
            WriteConfigFileNode(node, projectConfig.Output3DViewFile.ToString());

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='Output2DViewFiles']");
            WriteConfigFileNode(node, projectConfig.Output2DViewFiles.ToString());

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='CreateProjectAndCellSubdirectories']");
            WriteConfigFileNode(node, projectConfig.CreateProjectAndCellSubdirectories.ToString());

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='OutputImageWidth']");
            WriteConfigFileNode(node, projectConfig.OutputImageWidth.ToString());

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='OutputImageHeight']");
            WriteConfigFileNode(node, projectConfig.OutputImageHeight.ToString());

            node = doc.SelectSingleNode("//userSettings/units/add[@key='Dimensions']");
            // Written from NewUnits, not Units. Millimeter becomes "Millimeter" and every other
            // value becomes "Inch". The reader maps "Inch" back to Inch and anything else to
            // Millimeter, so the two round-trip.
            string tmpStr = projectConfig.NewUnits[Globals.Quantity.Dimensions] == Globals.Unit.Millimeter ? "Millimeter" : "Inch";
            WriteConfigFileNode(node, tmpStr);

            node = doc.SelectSingleNode("//userSettings/units/add[@key='Weight']");
            // Kilogram is written as "Kilogram" and anything else as "Pound", matching the reader,
            // which treats only "Pound" as pounds.
            tmpStr = projectConfig.NewUnits[Globals.Quantity.Weight] == Globals.Unit.Kilogram ? "Kilogram" : "Pound";
            WriteConfigFileNode(node, tmpStr);

            // Export Configuration
            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='RunPostProcessorAfterPatternGeneration']");
            // The Language key is never written here, so the culture in the file stays whatever it
            // was when read.
            WriteConfigFileNode(node, projectConfig.RunPostProcessorAfterPatternGeneration.ToString());

            node = doc.SelectSingleNode("//userSettings/patternsOutput/add[@key='PostProcessorFilePath']");
            WriteConfigFileNode(node, projectConfig.PostProcessorFilePath);
            
            // Overwrites the file at the same path it was loaded from.
            doc.Save(configFilePath);

            // Discards the cached copies of these sections, so the next ConfigurationManager read
            // of them goes back to the application's configuration file on disk.
            ConfigurationManager.RefreshSection("userSettings");
            ConfigurationManager.RefreshSection("databaseSettings");
            ConfigurationManager.RefreshSection("patternEditorSettings");   

        }

        //*********************************************************************
        /// <summary>
        /// WriteDataSetConfigurationFile.
        /// </summary>
        //*********************************************************************
        private void WriteDataSetConfigurationFile()
        {
           try
            {
            }
            catch (Exception)
            {
            }
        }

        //*********************************************************************
        /// <summary>
        /// ReadConfigFileNode.
        /// </summary>
        /// <param name="value">Config value.</param>
        /// <param name="node">Config file node paremeter.</param>
        //*********************************************************************
        private void ReadConfigFileNode(ref string value, XmlNode node)
        {
            // Assigns only when both the node and its value attribute exist. Passing the field by
            // ref lets the caller hand in a ProjectConfiguration field directly, and its current
            // value survives a miss.
            if (node != null)
            {
                if (node.Attributes["value"] != null)
                {
                    value = node.Attributes["value"].Value;
                }
            }
        }

        //*********************************************************************
        /// <summary>
        /// WriteConfigFileNode.
        /// </summary>
        /// <param name="value">Config value.</param>
        /// <param name="node">Config file node paremeter.</param>
        //*********************************************************************
        private void WriteConfigFileNode(XmlNode node, string value)
        {
            // A null node or a missing value attribute is skipped silently. Nothing is created, so
            // only keys already present in the file are updated.
            if (node != null)
            {
                if (node.Attributes["value"] != null)
                {
                    node.Attributes["value"].Value = value;
                }
            }
        }


        //*********************************************************************
        /// <summary>
        /// FinalizeComponenstInitialization.
        /// </summary>
        //*********************************************************************
        private void FinalizeComponenstInitialization()
        {
            // Base name and assembly locate this form's embedded string resources. GetString with
            // the stored culture then falls back toward the neutral resources, and returns null
            // for a key found in none of them.
            resourceManager = new ResourceManager("PatternGenerator.StringResources.Res", this.GetType().Assembly);
            // InitUnits reads two unit labels from resourceManager, so it must come after the line
            // above.
            this.InitUnits();

            // Replaces the English texts set by InitializeComponent with localized ones and fills
            // the password prompt strings.
            SetGUIStrings();
           
            // Add Controls
            this.eventAggregator = new ControlsEventAggregator();

            // Subscribers
            this.eventAggregator.Subscribe<AddNewPackageEvent>(this.AddNewPackage);
            // Each subscription links an event type to a handler in this form. Several of these
            // handlers are also called directly by menu clicks with a freshly built event, so the
            // result is the same whether the action starts in a menu or in another component.
            this.eventAggregator.Subscribe<AddNewGripperEvent>(this.AddNewGripper);
            this.eventAggregator.Subscribe<AddNewCellEvent>(this.AddNewCell);
            this.eventAggregator.Subscribe<AddNewPatternEvent>(this.AddNewPattern);
            this.eventAggregator.Subscribe<ImportCapePatternEvent>(this.ImportCapePattern);
            this.eventAggregator.Subscribe<ImportTopsPatternEvent>(this.ImportTopsPattern);
            // DeleteItem works on the tree's selected node and never reads its event argument, so
            // whoever publishes this event must first select the node to delete.
            this.eventAggregator.Subscribe<DeleteItemEvent>(this.DeleteItem);
            this.eventAggregator.Subscribe<UnlockItemEvent>(this.UnlockSecurity);
            this.eventAggregator.Subscribe<GeneratePatternEvent>(this.GeneratePatternFile);
            // Any component that publishes ProjectChangedEvent marks the project unsaved and stars
            // the window title through ProjectChanged.
            this.eventAggregator.Subscribe<ProjectChangedEvent>(this.ProjectChanged);


            // The menu manager gets the menu, toolbar and aggregator. Project commands start
            // hidden because no project is open at startup.
            this.menuManager.SetMenu(this.menuStrip);
            this.menuManager.SetToolbar(this.toolStrip);
            this.menuManager.SetEventAggregator(this.eventAggregator);
            // Hidden until CreateNewProject or OpenProject succeeds; CloseProject and a cancelled
            // open hide them again.
            this.menuManager.ProjectCommandsVisible(false);
            

            // Initializa PatternGenerator objects
            this.patternFileManager = new PatternFileManager.PatternFileManager();
            // Strings and aggregator are set here. The manager's DataSet is assigned or loaded
            // later, by CreateNewProject or OpenProject.
            this.patternFileManager.SetGUIStrings(resourceManager, this.culture);
            this.patternFileManager.SetEventAggregator(eventAggregator);

            // The tree needs strings before building nodes and the aggregator to publish its add,
            // delete and unlock requests.
            this.projectExplorerTreeView.Initialize(resourceManager, culture);
            this.projectExplorerTreeView.SetEventAggregator(eventAggregator);

            this.patternGeneratorEditor.SetGUIStrings(resourceManager, this.culture);
            this.patternGeneratorEditor.SetEventAggregator(eventAggregator);
            // SubscribreToEvents comes after SetEventAggregator, since it subscribes on the
            // aggregator that call provided.
            this.patternGeneratorEditor.SubscribreToEvents();
        }
        //*********************************************************************
        /// <summary>
        /// initializeDocking.
        /// </summary>
        //*********************************************************************
        private void InitializeDocking()
        {
            // The extender lets the attached panels float and dock on this form.
            this.dockExtender = new DockExtender(this);

            // Bottom Panel (Tools)
            IFloaty floaty = dockExtender.Attach(this.panelBottom, this.labelToolWindow, this.splitterBottom);
            // The panel may only dock back onto this form. After each docking, floaty_Docking
            // restores the z-order so the panel does not overlap the strips or editor.
            floaty.DockOnHostOnly = true;
            floaty.Docking += new EventHandler(this.floaty_Docking);
            // The Tag keeps the floaty so item_MouseUp can show this panel again from the View
            // menu item.
            toolsToolStripMenuItem.Tag = floaty;
            toolsToolStripMenuItem.MouseUp += new MouseEventHandler(item_MouseUp);

            // Left Panel (ProjectExplorer)
            floaty = dockExtender.Attach(this.panelLeft, this.ProjectExplorerLabel, this.splitterLeft);
            floaty.DockOnHostOnly = true;
            floaty.Docking += new EventHandler(this.floaty_Docking);
            this.explorerToolStripMenuItem.Tag = floaty;
            this.explorerToolStripMenuItem.MouseUp += new MouseEventHandler(item_MouseUp);

            // The bottom tool panel starts hidden. Its View menu item is also hidden in
            // InitializeComponent, so the menu offers no way to bring it back.
            dockExtender.Hide(this.panelBottom);
        }

        //*********************************************************************
        /// <summary>
        /// InitializeApplicationComponents.
        /// </summary>
        //*********************************************************************
        private void InitializeApplicationComponents()
        {
            Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
        }

        //*********************************************************************
        /// <summary>
        /// InitBitmapFactory.
        /// </summary>
        //*********************************************************************
        private void InitBitmapFactory()
        {
            try
            {
                // Loads bitmaps from the application resources for the configured culture. A
                // failure is only shown, and Load goes on to size the form and check the hardware
                // key.
                BitmapFactory.Initialize(PatternGenerator.Properties.Resources.Default, this.projectConfig.culture);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// SetGUIStrings.
        /// </summary>
        //*********************************************************************
        private void SetGUIStrings()
        {
            // Set Form Title
            this.Text = this.resourceManager.GetString("PatternGenerator_PalletSolver", this.culture);


            // File
            this.fileToolStripMenuItem.Text = this.resourceManager.GetString("PatternGeneratorForm_File", this.culture);
            // Each menu item and its toolbar twin read the same key, so both always show the same
            // text. A key missing from the resources yields null, and the item then shows no text.
            this.newProjectToolStripMenuItem.Text = this.resourceManager.GetString("PatternGeneratorForm_NewProject", this.culture);
            this.newProjectToolStripButton.Text = this.resourceManager.GetString("PatternGeneratorForm_NewProject", this.culture);
            this.openProjectToolStripMenuItem.Text = this.resourceManager.GetString("PatternGeneratorForm_OpenProject", this.culture);
            this.openProjectToolStripButton.Text = this.resourceManager.GetString("PatternGeneratorForm_OpenProject", this.culture);
            this.saveProjectToolStripMenuItem.Text = this.resourceManager.GetString("PatternGeneratorForm_SaveProject", this.culture);
            this.saveProjectToolStripButton.Text = this.resourceManager.GetString("PatternGeneratorForm_SaveProject", this.culture);
            this.saveProjectAsToolStripMenuItem.Text = this.resourceManager.GetString("PatternGeneratorForm_SaveProjectAs", this.culture);
            this.closeProjectToolStripMenuItem.Text = this.resourceManager.GetString("PatternGeneratorForm_CloseProject", this.culture);

            // Edit
            this.editToolStripMenuItem.Text = this.resourceManager.GetString("PatternGeneratorForm_Edit", this.culture);
            this.undoToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Undo", this.culture);
            this.redoToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Redo", this.culture);
            this.cutToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Cut", this.culture);
            this.copyToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Copy", this.culture);
            this.pasteToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Paste", this.culture);
            this.selectAllToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_SelectAll", this.culture);
            this.deleteToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Delete", this.culture);
            this.deleteToolStripButton.Text = this.resourceManager.GetString("PatternGenerator_Delete", this.culture);

            // View
            this.menuView.Text = this.resourceManager.GetString("PatternGeneratorForm_View", this.culture);
            this.explorerToolStripMenuItem.Text = this.resourceManager.GetString("PatternGeneratorForm_ProjectExplorer", this.culture);
            this.exitToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Exit", this.culture);
            this.projectToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Project", this.culture);

            // Project
            this.addToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_AddNew", this.culture);
            this.addItemToolStripDropDownButton.Text = this.resourceManager.GetString("PatternGenerator_AddNew", this.culture);
            this.packageToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Package", this.culture);
            this.addPackageToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_Package", this.culture);

            this.gripperToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Gripper", this.culture);
            this.suctionCupToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Vacuum", this.culture);
            this.fixedEdgeClampToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_ClampFixedEdge", this.culture);
            this.movingEdgeClampToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_ClampMovingEdge", this.culture);
            this.fixedForkToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_FixedFork", this.culture);
            this.retractableForkToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_RetractableFork", this.culture);
            this.variableStrokeForkToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_VariableStrokeFork", this.culture);

            this.addGripperToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_Gripper", this.culture);
            this.vacuumToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Vacuum", this.culture);
            this.clampFixedToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_ClampFixedEdge", this.culture);
            this.clampMovingEdgeToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_ClampMovingEdge", this.culture);
            this.fixedForkToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_FixedFork", this.culture);
            this.retractableForkToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_RetractableFork", this.culture);
            this.variableStrokeForkToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_VariableStrokeFork", this.culture);
	        // The toolbar drop-down's bag gripper item; its Project menu twin,
	        // bagGripperToolStripMenuItem, gets no localized text in this method.
	        this.BagGripperToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_BagGripper", this.culture);

            this.cellToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Cell", this.culture);
            this.addCellToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_Cell", this.culture);
            this.addPatternToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Pattern", this.culture);
            this.addPatternToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_Pattern", this.culture);

            this.boxToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Box", this.culture);
            this.addBoxToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_Box", this.culture);
            this.palletToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Pallet", this.culture);
            this.addPalletToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_Pallet", this.culture);
            this.slipsheetToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Slipsheet", this.culture);
            this.addSlipsheetToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_Slipsheet", this.culture);

            // Project imports
            this.importToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_Import", this.culture);
            this.exportToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGenerator_Export", this.culture);

            // Import and Export menus both list an XML database entry; they share one resource
            // key.
            this.xmlDatabaseToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_XmlDatabase", this.culture);            
            this.exportXmlDatabaseToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_XmlDatabase", this.culture);

            this.packagesToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Packages", this.culture);
            this.excelToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Excel", this.culture);
            this.csvToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_CSV", this.culture);

            this.patternToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Pattern", this.culture);
            this.capeCRFToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_CapeCRF", this.culture);
            this.topsToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Tops", this.culture);

            this.toolsToolStripMenuItem1.Text = this.resourceManager.GetString("PatternGeneratorForm_Tools", this.culture);
            this.optionsToolStripMenuItem.Text = this.resourceManager.GetString("PatternGeneratorForm_Options", this.culture);

            this.helpToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_Help", this.culture);
            this.userGuideToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_UserGuide", this.culture);
            this.aboutToolStripMenuItem.Text = this.resourceManager.GetString("PatternGenerator_AboutPalletSolver", this.culture);

            // Panel Left            	
            this.ProjectExplorerLabel.Text = this.resourceManager.GetString("PatternGeneratorForm_ProjectExplorer", this.culture);
            // TabPages[0] is the project tab that InitializeComponent adds; the explorer tab
            // control has only that page.
            this.explorerTabControl.TabPages[0].Text = this.resourceManager.GetString("PatternGenerator_Project", this.culture);

            // PasswordStrings
            this.AskSecurityPasswordStr = this.resourceManager.GetString("PatternGenerator_AskSecurityPassword", this.culture);
            // Read here once, while resourceManager and culture are set; UnlockSecurity uses the
            // title and prompt later.
            this.AskSecurityPasswordTitleStr = this.resourceManager.GetString("PatternGenerator_AskSecurityPasswordTitle", this.culture);
            this.InvalidSecurityCheckPasswordStr = this.resourceManager.GetString("PatternGenerator_InvalidSecurityCheckPasswordStr", this.culture);

            // Status bar
            this.toolStripStatusLabel.Text = string.Empty;

            // NortaZaStrings SetActiveCulture
            NortaZaStrings.SetActiveCulture(resourceManager, culture);
            // Both calls run last, after resourceManager and culture are final.
            View2DStrings.SetActiveCulture(resourceManager, culture);
        }
        #endregion        


        //*********************************************************************
        /// <summary>
        /// InitializeComponent.
        /// </summary>
        //*********************************************************************
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatternGeneratorForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveProjectAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuView = new System.Windows.Forms.ToolStripMenuItem();
            this.explorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.packageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.boxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.palletToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.slipsheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gripperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vacuumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clampFixedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clampMovingEdgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fixedForkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.retractableForkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.variableStrokeForkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bagGripperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cellToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addPatternToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.xmlDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.packagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.csvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.patternToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xMLPatternToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.capeCRFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportXmlDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.newProjectToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openProjectToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveProjectToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.addItemToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.addPackageToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addBoxToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.bagToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addPalletToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addSlipsheetToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addGripperToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.suctionCupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fixedEdgeClampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.movingEdgeClampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fixedForkToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.retractableForkToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.variableStrokeForkToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.BagGripperToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addCellToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addPatternToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelBottomInner = new System.Windows.Forms.Panel();
            this.toolsTabControl = new System.Windows.Forms.TabControl();
            this.logTabPage = new System.Windows.Forms.TabPage();
            this.logListBox = new System.Windows.Forms.ListBox();
            this.commandsTabPage = new System.Windows.Forms.TabPage();
            this.toolsCloseButton = new System.Windows.Forms.Button();
            this.labelToolWindow = new System.Windows.Forms.Label();
            this.splitterLeft = new System.Windows.Forms.Splitter();
            this.splitterBottom = new System.Windows.Forms.Splitter();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.projectExplorerCloseButton = new System.Windows.Forms.Button();
            this.panelLeftInner = new System.Windows.Forms.Panel();
            this.explorerTabControl = new System.Windows.Forms.TabControl();
            this.projectExplorerTabPage = new System.Windows.Forms.TabPage();
            this.projectExplorerTreeView = new PatternGenerator.PatternGeneratorEditor.ProjectExplorerTreeView();
            this.ProjectExplorerLabel = new System.Windows.Forms.Label();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.palletizationDataSet1 = new PatternGenerator.PatternFileManager.PalletizationDataSet();
            this.patternGeneratorEditor = new PatternGenerator.PatternGeneratorEditor.PatternGeneratorEditor();
            this.directoryEntry1 = new System.DirectoryServices.DirectoryEntry();
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelBottomInner.SuspendLayout();
            this.toolsTabControl.SuspendLayout();
            this.logTabPage.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.panelLeftInner.SuspendLayout();
            this.explorerTabControl.SuspendLayout();
            this.projectExplorerTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.palletizationDataSet1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.menuView,
            this.projectToolStripMenuItem,
            this.toolsToolStripMenuItem1,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1276, 24);
            this.menuStrip.TabIndex = 1;
            this.menuStrip.Text = "menuStrip";
            this.menuStrip.MouseEnter += new System.EventHandler(this.menuStrip_MouseEnter);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProjectToolStripMenuItem,
            this.openProjectToolStripMenuItem,
            this.saveProjectToolStripMenuItem,
            this.saveProjectAsToolStripMenuItem,
            this.closeProjectToolStripMenuItem,
            this.toolStripSeparator6,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newProjectToolStripMenuItem
            // 
            this.newProjectToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.NewProject;
            this.newProjectToolStripMenuItem.Name = "newProjectToolStripMenuItem";
            this.newProjectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newProjectToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.newProjectToolStripMenuItem.Text = "New Project";
            this.newProjectToolStripMenuItem.Click += new System.EventHandler(this.newProjectToolStripMenuItem_Click);
            // 
            // openProjectToolStripMenuItem
            // 
            this.openProjectToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.OpenProject;
            this.openProjectToolStripMenuItem.Name = "openProjectToolStripMenuItem";
            this.openProjectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openProjectToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.openProjectToolStripMenuItem.Text = "Open Project";
            this.openProjectToolStripMenuItem.Click += new System.EventHandler(this.openProjectToolStripMenuItem_Click);
            // 
            // saveProjectToolStripMenuItem
            // 
            this.saveProjectToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Save;
            this.saveProjectToolStripMenuItem.Name = "saveProjectToolStripMenuItem";
            this.saveProjectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveProjectToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.saveProjectToolStripMenuItem.Text = "Save Project";
            this.saveProjectToolStripMenuItem.Click += new System.EventHandler(this.saveProjectToolStripMenuItem_Click);
            // 
            // saveProjectAsToolStripMenuItem
            // 
            this.saveProjectAsToolStripMenuItem.Name = "saveProjectAsToolStripMenuItem";
            this.saveProjectAsToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.saveProjectAsToolStripMenuItem.Text = "Save Project As...";
            this.saveProjectAsToolStripMenuItem.Click += new System.EventHandler(this.saveProjectAsToolStripMenuItem_Click);
            // 
            // closeProjectToolStripMenuItem
            // 
            this.closeProjectToolStripMenuItem.Name = "closeProjectToolStripMenuItem";
            this.closeProjectToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.closeProjectToolStripMenuItem.Text = "Close Project";
            this.closeProjectToolStripMenuItem.Click += new System.EventHandler(this.closeProjectToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(183, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.selectAllToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.ShortcutKeyDisplayString = "&Del";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.undoToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.undoToolStripMenuItem.Text = "Undo";
            this.undoToolStripMenuItem.Visible = false;
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // redoToolStripMenuItem
            // 
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            this.redoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.redoToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.redoToolStripMenuItem.Text = "Redo";
            this.redoToolStripMenuItem.Visible = false;
            this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Visible = false;
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Copy;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Paste;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Delete;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeyDisplayString = "&Del     ";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.SelectAll;
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // menuView
            // 
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.explorerToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuView.Name = "menuView";
            this.menuView.Size = new System.Drawing.Size(44, 20);
            this.menuView.Text = "View";
            // 
            // explorerToolStripMenuItem
            // 
            this.explorerToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.ProjectExplorer;
            this.explorerToolStripMenuItem.Name = "explorerToolStripMenuItem";
            this.explorerToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.explorerToolStripMenuItem.Text = "Project Explorer";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.toolsToolStripMenuItem.Text = "&Tools";
            this.toolsToolStripMenuItem.Visible = false;
            // 
            // projectToolStripMenuItem
            // 
            this.projectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem1,
            this.importToolStripMenuItem1,
            this.exportToolStripMenuItem1});
            this.projectToolStripMenuItem.Name = "projectToolStripMenuItem";
            this.projectToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.projectToolStripMenuItem.Text = "Project";
            // 
            // addToolStripMenuItem1
            // 
            this.addToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.packageToolStripMenuItem,
            this.gripperToolStripMenuItem,
            this.cellToolStripMenuItem,
            this.addPatternToolStripMenuItem});
            this.addToolStripMenuItem1.Image = global::PatternGenerator.Properties.Resources.Add;
            this.addToolStripMenuItem1.Name = "addToolStripMenuItem1";
            this.addToolStripMenuItem1.Size = new System.Drawing.Size(123, 22);
            this.addToolStripMenuItem1.Text = "Add New";
            // 
            // packageToolStripMenuItem
            // 
            this.packageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.boxToolStripMenuItem,
            this.bagToolStripMenuItem,
            this.palletToolStripMenuItem,
            this.slipsheetToolStripMenuItem});
            this.packageToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Package;
            this.packageToolStripMenuItem.Name = "packageToolStripMenuItem";
            this.packageToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.packageToolStripMenuItem.Text = "Package";
            // 
            // boxToolStripMenuItem
            // 
            this.boxToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Box;
            this.boxToolStripMenuItem.Name = "boxToolStripMenuItem";
            this.boxToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.boxToolStripMenuItem.Text = "Box";
            this.boxToolStripMenuItem.Click += new System.EventHandler(this.addBoxToolStripMenuItem_Click);
            // 
            // bagToolStripMenuItem
            // 
            this.bagToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Bag;
            this.bagToolStripMenuItem.Name = "bagToolStripMenuItem";
            this.bagToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.bagToolStripMenuItem.Text = "Bag";
            this.bagToolStripMenuItem.Click += new System.EventHandler(this.addBagToolStripMenuItem_Click);
            // 
            // palletToolStripMenuItem
            // 
            this.palletToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Pallet;
            this.palletToolStripMenuItem.Name = "palletToolStripMenuItem";
            this.palletToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.palletToolStripMenuItem.Text = "Pallet";
            this.palletToolStripMenuItem.Click += new System.EventHandler(this.addPalletToolStripMenuItem_Click);
            // 
            // slipsheetToolStripMenuItem
            // 
            this.slipsheetToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Slipsheet;
            this.slipsheetToolStripMenuItem.Name = "slipsheetToolStripMenuItem";
            this.slipsheetToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.slipsheetToolStripMenuItem.Text = "Slipsheet";
            this.slipsheetToolStripMenuItem.Click += new System.EventHandler(this.addSlipsheetToolStripMenuItem_Click);
            // 
            // gripperToolStripMenuItem
            // 
            this.gripperToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vacuumToolStripMenuItem,
            this.clampFixedToolStripMenuItem,
            this.clampMovingEdgeToolStripMenuItem,
            this.fixedForkToolStripMenuItem,
            this.retractableForkToolStripMenuItem,
            this.variableStrokeForkToolStripMenuItem,
            this.bagGripperToolStripMenuItem});
            this.gripperToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Gripper;
            this.gripperToolStripMenuItem.Name = "gripperToolStripMenuItem";
            this.gripperToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.gripperToolStripMenuItem.Text = "Gripper";
            // 
            // vacuumToolStripMenuItem
            // 
            this.vacuumToolStripMenuItem.Name = "vacuumToolStripMenuItem";
            this.vacuumToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.vacuumToolStripMenuItem.Text = "Vacuum";
            this.vacuumToolStripMenuItem.Click += new System.EventHandler(this.vacuumToolStripMenuItem_Click);
            // 
            // clampFixedToolStripMenuItem
            // 
            this.clampFixedToolStripMenuItem.Name = "clampFixedToolStripMenuItem";
            this.clampFixedToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.clampFixedToolStripMenuItem.Text = "Clamp Fixed Edge";
            this.clampFixedToolStripMenuItem.Click += new System.EventHandler(this.clampFixedToolStripMenuItem_Click);
            // 
            // clampMovingEdgeToolStripMenuItem
            // 
            this.clampMovingEdgeToolStripMenuItem.Name = "clampMovingEdgeToolStripMenuItem";
            this.clampMovingEdgeToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.clampMovingEdgeToolStripMenuItem.Text = "Clamp Moving Edge";
            this.clampMovingEdgeToolStripMenuItem.Click += new System.EventHandler(this.clampMovingEdgeToolStripMenuItem_Click);
            // 
            // fixedForkToolStripMenuItem
            // 
            this.fixedForkToolStripMenuItem.Name = "fixedForkToolStripMenuItem";
            this.fixedForkToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.fixedForkToolStripMenuItem.Text = "Fixed Fork";
            this.fixedForkToolStripMenuItem.Click += new System.EventHandler(this.fixedForkToolStripMenuItem_Click);
            // 
            // retractableForkToolStripMenuItem
            // 
            this.retractableForkToolStripMenuItem.Name = "retractableForkToolStripMenuItem";
            this.retractableForkToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.retractableForkToolStripMenuItem.Text = "Retractable Fork";
            this.retractableForkToolStripMenuItem.Click += new System.EventHandler(this.retractableForkToolStripMenuItem_Click);
            // 
            // variableStrokeForkToolStripMenuItem
            // 
            this.variableStrokeForkToolStripMenuItem.Name = "variableStrokeForkToolStripMenuItem";
            this.variableStrokeForkToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.variableStrokeForkToolStripMenuItem.Text = "Variable Stroke Fork";
            this.variableStrokeForkToolStripMenuItem.Click += new System.EventHandler(this.variableStrokeForkToolStripMenuItem_Click);
            // 
            // bagGripperToolStripMenuItem
            // 
            this.bagGripperToolStripMenuItem.Name = "bagGripperToolStripMenuItem";
            this.bagGripperToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.bagGripperToolStripMenuItem.Text = "Bag Gripper";
            this.bagGripperToolStripMenuItem.Click += new System.EventHandler(this.bagGripperToolStripMenuItem_Click);
            // 
            // cellToolStripMenuItem
            // 
            this.cellToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Cell;
            this.cellToolStripMenuItem.Name = "cellToolStripMenuItem";
            this.cellToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.cellToolStripMenuItem.Text = "Cell";
            this.cellToolStripMenuItem.Click += new System.EventHandler(this.addCellToolStripMenuItem_Click);
            // 
            // addPatternToolStripMenuItem
            // 
            this.addPatternToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Pattern;
            this.addPatternToolStripMenuItem.Name = "addPatternToolStripMenuItem";
            this.addPatternToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.addPatternToolStripMenuItem.Text = "Pattern";
            this.addPatternToolStripMenuItem.Click += new System.EventHandler(this.addPatternToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem1
            // 
            this.importToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xmlDatabaseToolStripMenuItem,
            this.packagesToolStripMenuItem,
            this.patternToolStripMenuItem});
            this.importToolStripMenuItem1.Image = global::PatternGenerator.Properties.Resources.Import;
            this.importToolStripMenuItem1.Name = "importToolStripMenuItem1";
            this.importToolStripMenuItem1.Size = new System.Drawing.Size(123, 22);
            this.importToolStripMenuItem1.Text = "Import";
            // 
            // xmlDatabaseToolStripMenuItem
            // 
            this.xmlDatabaseToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Database;
            this.xmlDatabaseToolStripMenuItem.Name = "xmlDatabaseToolStripMenuItem";
            this.xmlDatabaseToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.xmlDatabaseToolStripMenuItem.Text = "XML Database";
            this.xmlDatabaseToolStripMenuItem.Click += new System.EventHandler(this.importXmlDatabaseToolStripMenuItem1_Click);
            // 
            // packagesToolStripMenuItem
            // 
            this.packagesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.excelToolStripMenuItem,
            this.csvToolStripMenuItem});
            this.packagesToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Package;
            this.packagesToolStripMenuItem.Name = "packagesToolStripMenuItem";
            this.packagesToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.packagesToolStripMenuItem.Text = "Packages";
            // 
            // excelToolStripMenuItem
            // 
            this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
            this.excelToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.excelToolStripMenuItem.Text = "Excel";
            this.excelToolStripMenuItem.Click += new System.EventHandler(this.excelToolStripMenuItem_Click);
            // 
            // csvToolStripMenuItem
            // 
            this.csvToolStripMenuItem.Name = "csvToolStripMenuItem";
            this.csvToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.csvToolStripMenuItem.Text = "CSV";
            this.csvToolStripMenuItem.Click += new System.EventHandler(this.csvToolStripMenuItem_Click);
            // 
            // patternToolStripMenuItem
            // 
            this.patternToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xMLPatternToolStripMenuItem,
            this.capeCRFToolStripMenuItem,
            this.topsToolStripMenuItem});
            this.patternToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Pattern;
            this.patternToolStripMenuItem.Name = "patternToolStripMenuItem";
            this.patternToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.patternToolStripMenuItem.Text = "Pattern";
            // 
            // xMLPatternToolStripMenuItem
            // 
            this.xMLPatternToolStripMenuItem.Name = "xMLPatternToolStripMenuItem";
            this.xMLPatternToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.xMLPatternToolStripMenuItem.Text = "XML Pattern";
            this.xMLPatternToolStripMenuItem.Visible = false;
            // 
            // capeCRFToolStripMenuItem
            // 
            this.capeCRFToolStripMenuItem.Name = "capeCRFToolStripMenuItem";
            this.capeCRFToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.capeCRFToolStripMenuItem.Text = "Cape (CRF)";
            this.capeCRFToolStripMenuItem.Click += new System.EventHandler(this.capeCRFToolStripMenuItem_Click);
            // 
            // topsToolStripMenuItem
            // 
            this.topsToolStripMenuItem.Name = "topsToolStripMenuItem";
            this.topsToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.topsToolStripMenuItem.Text = "Tops";
            this.topsToolStripMenuItem.Click += new System.EventHandler(this.topsToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem1
            // 
            this.exportToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportXmlDatabaseToolStripMenuItem});
            this.exportToolStripMenuItem1.Image = global::PatternGenerator.Properties.Resources.Export;
            this.exportToolStripMenuItem1.Name = "exportToolStripMenuItem1";
            this.exportToolStripMenuItem1.Size = new System.Drawing.Size(123, 22);
            this.exportToolStripMenuItem1.Text = "Export";
            // 
            // exportXmlDatabaseToolStripMenuItem
            // 
            this.exportXmlDatabaseToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Database;
            this.exportXmlDatabaseToolStripMenuItem.Name = "exportXmlDatabaseToolStripMenuItem";
            this.exportXmlDatabaseToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.exportXmlDatabaseToolStripMenuItem.Text = "XML Database";
            this.exportXmlDatabaseToolStripMenuItem.Click += new System.EventHandler(this.xMLDatabaseToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem1
            // 
            this.toolsToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem1.Name = "toolsToolStripMenuItem1";
            this.toolsToolStripMenuItem1.Size = new System.Drawing.Size(47, 20);
            this.toolsToolStripMenuItem1.Text = "Tools";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Options;
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.optionsToolStripMenuItem.Text = "Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userGuideToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // userGuideToolStripMenuItem
            // 
            this.userGuideToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Help;
            this.userGuideToolStripMenuItem.Name = "userGuideToolStripMenuItem";
            this.userGuideToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.userGuideToolStripMenuItem.Text = "&User Guide";
            this.userGuideToolStripMenuItem.Click += new System.EventHandler(this.userGuideToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::PatternGenerator.Properties.Resources.Info;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.aboutToolStripMenuItem.Text = "&About PalletSolver";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutOPGToolStripMenuItem_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProjectToolStripButton,
            this.openProjectToolStripButton,
            this.saveProjectToolStripButton,
            this.toolStripSeparator,
            this.addItemToolStripDropDownButton,
            this.deleteToolStripButton,
            this.toolStripSeparator1});
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1276, 25);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip";
            // 
            // newProjectToolStripButton
            // 
            this.newProjectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newProjectToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newProjectToolStripButton.Image")));
            this.newProjectToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newProjectToolStripButton.Name = "newProjectToolStripButton";
            this.newProjectToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.newProjectToolStripButton.Text = "&New";
            this.newProjectToolStripButton.Click += new System.EventHandler(this.newProjectToolStripMenuItem_Click);
            // 
            // openProjectToolStripButton
            // 
            this.openProjectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openProjectToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("openProjectToolStripButton.Image")));
            this.openProjectToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openProjectToolStripButton.Name = "openProjectToolStripButton";
            this.openProjectToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.openProjectToolStripButton.Text = "&Open";
            this.openProjectToolStripButton.Click += new System.EventHandler(this.openProjectToolStripMenuItem_Click);
            // 
            // saveProjectToolStripButton
            // 
            this.saveProjectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveProjectToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveProjectToolStripButton.Image")));
            this.saveProjectToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveProjectToolStripButton.Name = "saveProjectToolStripButton";
            this.saveProjectToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveProjectToolStripButton.Text = "&Save";
            this.saveProjectToolStripButton.Click += new System.EventHandler(this.saveProjectToolStripMenuItem_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // addItemToolStripDropDownButton
            // 
            this.addItemToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addItemToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addPackageToolStripMenuItem1,
            this.addGripperToolStripMenuItem1,
            this.addCellToolStripMenuItem1,
            this.addPatternToolStripMenuItem1});
            this.addItemToolStripDropDownButton.Image = global::PatternGenerator.Properties.Resources.Add;
            this.addItemToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addItemToolStripDropDownButton.Name = "addItemToolStripDropDownButton";
            this.addItemToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
            this.addItemToolStripDropDownButton.Text = "Add New";
            // 
            // addPackageToolStripMenuItem1
            // 
            this.addPackageToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addBoxToolStripMenuItem1,
            this.bagToolStripMenuItem1,
            this.addPalletToolStripMenuItem1,
            this.addSlipsheetToolStripMenuItem1});
            this.addPackageToolStripMenuItem1.Image = global::PatternGenerator.Properties.Resources.Package;
            this.addPackageToolStripMenuItem1.Name = "addPackageToolStripMenuItem1";
            this.addPackageToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.addPackageToolStripMenuItem1.Text = "Package";
            // 
            // addBoxToolStripMenuItem1
            // 
            this.addBoxToolStripMenuItem1.Image = global::PatternGenerator.Properties.Resources.Box;
            this.addBoxToolStripMenuItem1.Name = "addBoxToolStripMenuItem1";
            this.addBoxToolStripMenuItem1.Size = new System.Drawing.Size(121, 22);
            this.addBoxToolStripMenuItem1.Text = "Box";
            this.addBoxToolStripMenuItem1.Click += new System.EventHandler(this.addBoxToolStripMenuItem_Click);
            // 
            // bagToolStripMenuItem1
            // 
            this.bagToolStripMenuItem1.Image = global::PatternGenerator.Properties.Resources.Bag;
            this.bagToolStripMenuItem1.Name = "bagToolStripMenuItem1";
            this.bagToolStripMenuItem1.Size = new System.Drawing.Size(121, 22);
            this.bagToolStripMenuItem1.Text = "Bag";
            this.bagToolStripMenuItem1.Click += new System.EventHandler(this.addBagToolStripMenuItem_Click);
            // 
            // addPalletToolStripMenuItem1
            // 
            this.addPalletToolStripMenuItem1.Image = global::PatternGenerator.Properties.Resources.Pallet;
            this.addPalletToolStripMenuItem1.Name = "addPalletToolStripMenuItem1";
            this.addPalletToolStripMenuItem1.Size = new System.Drawing.Size(121, 22);
            this.addPalletToolStripMenuItem1.Text = "Pallet";
            this.addPalletToolStripMenuItem1.Click += new System.EventHandler(this.addPalletToolStripMenuItem_Click);
            // 
            // addSlipsheetToolStripMenuItem1
            // 
            this.addSlipsheetToolStripMenuItem1.Image = global::PatternGenerator.Properties.Resources.Slipsheet;
            this.addSlipsheetToolStripMenuItem1.Name = "addSlipsheetToolStripMenuItem1";
            this.addSlipsheetToolStripMenuItem1.Size = new System.Drawing.Size(121, 22);
            this.addSlipsheetToolStripMenuItem1.Text = "Slipsheet";
            this.addSlipsheetToolStripMenuItem1.Click += new System.EventHandler(this.addSlipsheetToolStripMenuItem_Click);
            // 
            // addGripperToolStripMenuItem1
            // 
            this.addGripperToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.suctionCupToolStripMenuItem,
            this.fixedEdgeClampToolStripMenuItem,
            this.movingEdgeClampToolStripMenuItem,
            this.fixedForkToolStripMenuItem1,
            this.retractableForkToolStripMenuItem1,
            this.variableStrokeForkToolStripMenuItem1,
            this.BagGripperToolStripMenuItem1});
            this.addGripperToolStripMenuItem1.Image = global::PatternGenerator.Properties.Resources.Gripper;
            this.addGripperToolStripMenuItem1.Name = "addGripperToolStripMenuItem1";
            this.addGripperToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.addGripperToolStripMenuItem1.Text = "Gripper";
            // 
            // suctionCupToolStripMenuItem
            // 
            this.suctionCupToolStripMenuItem.Name = "suctionCupToolStripMenuItem";
            this.suctionCupToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.suctionCupToolStripMenuItem.Text = "Vacuum";
            this.suctionCupToolStripMenuItem.Click += new System.EventHandler(this.suctionCupToolStripMenuItem_Click);
            // 
            // fixedEdgeClampToolStripMenuItem
            // 
            this.fixedEdgeClampToolStripMenuItem.Name = "fixedEdgeClampToolStripMenuItem";
            this.fixedEdgeClampToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.fixedEdgeClampToolStripMenuItem.Text = "Fixed Edge Clamp";
            this.fixedEdgeClampToolStripMenuItem.Click += new System.EventHandler(this.fixedEdgeClampToolStripMenuItem_Click);
            // 
            // movingEdgeClampToolStripMenuItem
            // 
            this.movingEdgeClampToolStripMenuItem.Name = "movingEdgeClampToolStripMenuItem";
            this.movingEdgeClampToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.movingEdgeClampToolStripMenuItem.Text = "Moving Edge Clamp";
            this.movingEdgeClampToolStripMenuItem.Click += new System.EventHandler(this.movingEdgeClampToolStripMenuItem_Click);
            // 
            // fixedForkToolStripMenuItem1
            // 
            this.fixedForkToolStripMenuItem1.Name = "fixedForkToolStripMenuItem1";
            this.fixedForkToolStripMenuItem1.Size = new System.Drawing.Size(182, 22);
            this.fixedForkToolStripMenuItem1.Text = "Fixed Fork";
            this.fixedForkToolStripMenuItem1.Click += new System.EventHandler(this.fixedForkToolStripMenuItem1_Click);
            // 
            // retractableForkToolStripMenuItem1
            // 
            this.retractableForkToolStripMenuItem1.Name = "retractableForkToolStripMenuItem1";
            this.retractableForkToolStripMenuItem1.Size = new System.Drawing.Size(182, 22);
            this.retractableForkToolStripMenuItem1.Text = "Retractable Fork";
            this.retractableForkToolStripMenuItem1.Click += new System.EventHandler(this.retractableForkToolStripMenuItem1_Click);
            // 
            // variableStrokeForkToolStripMenuItem1
            // 
            this.variableStrokeForkToolStripMenuItem1.Name = "variableStrokeForkToolStripMenuItem1";
            this.variableStrokeForkToolStripMenuItem1.Size = new System.Drawing.Size(182, 22);
            this.variableStrokeForkToolStripMenuItem1.Text = "Variable Stroke Fork";
            this.variableStrokeForkToolStripMenuItem1.Click += new System.EventHandler(this.variableStrokeForkToolStripMenuItem1_Click);
            // 
            // BagGripperToolStripMenuItem1
            // 
            this.BagGripperToolStripMenuItem1.Name = "BagGripperToolStripMenuItem1";
            this.BagGripperToolStripMenuItem1.Size = new System.Drawing.Size(182, 22);
            this.BagGripperToolStripMenuItem1.Text = "Bag Gripper";
            this.BagGripperToolStripMenuItem1.Click += new System.EventHandler(this.BagGripperToolStripMenuItem1_Click);
            // 
            // addCellToolStripMenuItem1
            // 
            this.addCellToolStripMenuItem1.Image = global::PatternGenerator.Properties.Resources.Cell;
            this.addCellToolStripMenuItem1.Name = "addCellToolStripMenuItem1";
            this.addCellToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.addCellToolStripMenuItem1.Text = "Cell";
            this.addCellToolStripMenuItem1.Click += new System.EventHandler(this.addCellToolStripMenuItem_Click);
            // 
            // addPatternToolStripMenuItem1
            // 
            this.addPatternToolStripMenuItem1.Image = global::PatternGenerator.Properties.Resources.Pattern;
            this.addPatternToolStripMenuItem1.Name = "addPatternToolStripMenuItem1";
            this.addPatternToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.addPatternToolStripMenuItem1.Text = "Pattern";
            this.addPatternToolStripMenuItem1.Click += new System.EventHandler(this.addPatternToolStripMenuItem_Click);
            // 
            // deleteToolStripButton
            // 
            this.deleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("deleteToolStripButton.Image")));
            this.deleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteToolStripButton.Name = "deleteToolStripButton";
            this.deleteToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.deleteToolStripButton.Text = "Delete";
            this.deleteToolStripButton.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator1.Visible = false;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 751);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1276, 22);
            this.statusStrip.TabIndex = 12;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(39, 17);
            this.toolStripStatusLabel.Text = "Status";
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.SystemColors.Control;
            this.panelBottom.Controls.Add(this.panelBottomInner);
            this.panelBottom.Controls.Add(this.toolsCloseButton);
            this.panelBottom.Controls.Add(this.labelToolWindow);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(250, 566);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(1026, 185);
            this.panelBottom.TabIndex = 17;
            // 
            // panelBottomInner
            // 
            this.panelBottomInner.AutoScroll = true;
            this.panelBottomInner.BackColor = System.Drawing.Color.Transparent;
            this.panelBottomInner.Controls.Add(this.toolsTabControl);
            this.panelBottomInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottomInner.Location = new System.Drawing.Point(0, 26);
            this.panelBottomInner.Name = "panelBottomInner";
            this.panelBottomInner.Size = new System.Drawing.Size(1026, 159);
            this.panelBottomInner.TabIndex = 19;
            // 
            // toolsTabControl
            // 
            this.toolsTabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.toolsTabControl.Controls.Add(this.logTabPage);
            this.toolsTabControl.Controls.Add(this.commandsTabPage);
            this.toolsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolsTabControl.Location = new System.Drawing.Point(0, 0);
            this.toolsTabControl.Name = "toolsTabControl";
            this.toolsTabControl.SelectedIndex = 0;
            this.toolsTabControl.Size = new System.Drawing.Size(1026, 159);
            this.toolsTabControl.TabIndex = 30;
            // 
            // logTabPage
            // 
            this.logTabPage.Controls.Add(this.logListBox);
            this.logTabPage.Location = new System.Drawing.Point(4, 4);
            this.logTabPage.Name = "logTabPage";
            this.logTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.logTabPage.Size = new System.Drawing.Size(1018, 133);
            this.logTabPage.TabIndex = 0;
            this.logTabPage.Text = "Log Information";
            this.logTabPage.UseVisualStyleBackColor = true;
            // 
            // logListBox
            // 
            this.logListBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.logListBox.FormattingEnabled = true;
            this.logListBox.Items.AddRange(new object[] {
            "Offline Pattern Generator V1.0.0.0",
            "Initializing components...",
            "PatternData Initialization completed.",
            "ProjectData Initialization completed.",
            "Ready for commands."});
            this.logListBox.Location = new System.Drawing.Point(3, 9);
            this.logListBox.Name = "logListBox";
            this.logListBox.Size = new System.Drawing.Size(1012, 121);
            this.logListBox.TabIndex = 0;
            // 
            // commandsTabPage
            // 
            this.commandsTabPage.Location = new System.Drawing.Point(4, 4);
            this.commandsTabPage.Name = "commandsTabPage";
            this.commandsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.commandsTabPage.Size = new System.Drawing.Size(1018, 133);
            this.commandsTabPage.TabIndex = 1;
            this.commandsTabPage.Text = "Commands";
            this.commandsTabPage.UseVisualStyleBackColor = true;
            // 
            // toolsCloseButton
            // 
            this.toolsCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolsCloseButton.BackColor = System.Drawing.SystemColors.Control;
            this.toolsCloseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolsCloseButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolsCloseButton.Location = new System.Drawing.Point(1001, 3);
            this.toolsCloseButton.Name = "toolsCloseButton";
            this.toolsCloseButton.Size = new System.Drawing.Size(16, 14);
            this.toolsCloseButton.TabIndex = 28;
            this.toolsCloseButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolsCloseButton.UseVisualStyleBackColor = false;
            this.toolsCloseButton.Click += new System.EventHandler(this.buttonBottomClose_Click);
            // 
            // labelToolWindow
            // 
            this.labelToolWindow.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.labelToolWindow.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelToolWindow.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelToolWindow.Location = new System.Drawing.Point(0, 0);
            this.labelToolWindow.Name = "labelToolWindow";
            this.labelToolWindow.Size = new System.Drawing.Size(1026, 26);
            this.labelToolWindow.TabIndex = 27;
            this.labelToolWindow.Text = "Tools";
            this.labelToolWindow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelToolWindow.VisibleChanged += new System.EventHandler(this.labelBottom_VisibleChanged);
            // 
            // splitterLeft
            // 
            this.splitterLeft.Location = new System.Drawing.Point(247, 49);
            this.splitterLeft.Name = "splitterLeft";
            this.splitterLeft.Size = new System.Drawing.Size(3, 702);
            this.splitterLeft.TabIndex = 19;
            this.splitterLeft.TabStop = false;
            // 
            // splitterBottom
            // 
            this.splitterBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterBottom.Location = new System.Drawing.Point(250, 563);
            this.splitterBottom.Name = "splitterBottom";
            this.splitterBottom.Size = new System.Drawing.Size(1026, 3);
            this.splitterBottom.TabIndex = 20;
            this.splitterBottom.TabStop = false;
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.SystemColors.Control;
            this.panelLeft.Controls.Add(this.projectExplorerCloseButton);
            this.panelLeft.Controls.Add(this.panelLeftInner);
            this.panelLeft.Controls.Add(this.ProjectExplorerLabel);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 49);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(247, 702);
            this.panelLeft.TabIndex = 18;
            // 
            // projectExplorerCloseButton
            // 
            this.projectExplorerCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.projectExplorerCloseButton.BackColor = System.Drawing.SystemColors.Control;
            this.projectExplorerCloseButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.projectExplorerCloseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.projectExplorerCloseButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.projectExplorerCloseButton.Image = global::PatternGenerator.Properties.Resources.ButtonX;
            this.projectExplorerCloseButton.Location = new System.Drawing.Point(227, 3);
            this.projectExplorerCloseButton.Margin = new System.Windows.Forms.Padding(0);
            this.projectExplorerCloseButton.Name = "projectExplorerCloseButton";
            this.projectExplorerCloseButton.Size = new System.Drawing.Size(16, 14);
            this.projectExplorerCloseButton.TabIndex = 22;
            this.projectExplorerCloseButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.projectExplorerCloseButton.UseVisualStyleBackColor = false;
            this.projectExplorerCloseButton.Click += new System.EventHandler(this.buttonLeftClose_Click);
            // 
            // panelLeftInner
            // 
            this.panelLeftInner.AutoScroll = true;
            this.panelLeftInner.BackColor = System.Drawing.Color.Transparent;
            this.panelLeftInner.Controls.Add(this.explorerTabControl);
            this.panelLeftInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLeftInner.Location = new System.Drawing.Point(0, 21);
            this.panelLeftInner.Name = "panelLeftInner";
            this.panelLeftInner.Size = new System.Drawing.Size(247, 681);
            this.panelLeftInner.TabIndex = 16;
            // 
            // explorerTabControl
            // 
            this.explorerTabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.explorerTabControl.Controls.Add(this.projectExplorerTabPage);
            this.explorerTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.explorerTabControl.Location = new System.Drawing.Point(0, 0);
            this.explorerTabControl.Name = "explorerTabControl";
            this.explorerTabControl.SelectedIndex = 0;
            this.explorerTabControl.Size = new System.Drawing.Size(247, 681);
            this.explorerTabControl.TabIndex = 23;
            // 
            // projectExplorerTabPage
            // 
            this.projectExplorerTabPage.Controls.Add(this.projectExplorerTreeView);
            this.projectExplorerTabPage.Location = new System.Drawing.Point(4, 4);
            this.projectExplorerTabPage.Name = "projectExplorerTabPage";
            this.projectExplorerTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.projectExplorerTabPage.Size = new System.Drawing.Size(239, 655);
            this.projectExplorerTabPage.TabIndex = 0;
            this.projectExplorerTabPage.Text = "Project";
            this.projectExplorerTabPage.UseVisualStyleBackColor = true;
            // 
            // projectExplorerTreeView
            // 
            this.projectExplorerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectExplorerTreeView.HotTracking = true;
            this.projectExplorerTreeView.Location = new System.Drawing.Point(3, 3);
            this.projectExplorerTreeView.Name = "projectExplorerTreeView";
            this.projectExplorerTreeView.Size = new System.Drawing.Size(233, 649);
            this.projectExplorerTreeView.TabIndex = 3;
            // 
            // ProjectExplorerLabel
            // 
            this.ProjectExplorerLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.ProjectExplorerLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ProjectExplorerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProjectExplorerLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ProjectExplorerLabel.Location = new System.Drawing.Point(0, 0);
            this.ProjectExplorerLabel.Name = "ProjectExplorerLabel";
            this.ProjectExplorerLabel.Size = new System.Drawing.Size(247, 21);
            this.ProjectExplorerLabel.TabIndex = 23;
            this.ProjectExplorerLabel.Text = "ProjectExplorer";
            this.ProjectExplorerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ProjectExplorerLabel.VisibleChanged += new System.EventHandler(this.labelLeft_VisibleChanged);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton3.Text = "toolStripButton3";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // palletizationDataSet1
            // 
            this.palletizationDataSet1.DataSetName = "PalletizationDataSet";
            this.palletizationDataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // patternGeneratorEditor
            // 
            this.patternGeneratorEditor.AutoScroll = true;
            this.patternGeneratorEditor.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.patternGeneratorEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.patternGeneratorEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.patternGeneratorEditor.Location = new System.Drawing.Point(250, 49);
            this.patternGeneratorEditor.Name = "patternGeneratorEditor";
            this.patternGeneratorEditor.PatternsDirectory = "";
            this.patternGeneratorEditor.Size = new System.Drawing.Size(1026, 514);
            this.patternGeneratorEditor.TabIndex = 21;
            // 
            // PatternGeneratorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1276, 773);
            this.Controls.Add(this.patternGeneratorEditor);
            this.Controls.Add(this.splitterBottom);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.splitterLeft);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.statusStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "PatternGeneratorForm";
            this.Text = "ff";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PatternGeneratorForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PatternGeneratorForm_FormClosed);
            this.Load += new System.EventHandler(this.PatternGeneratorForm_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelBottomInner.ResumeLayout(false);
            this.toolsTabControl.ResumeLayout(false);
            this.logTabPage.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.panelLeftInner.ResumeLayout(false);
            this.explorerTabControl.ResumeLayout(false);
            this.projectExplorerTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.palletizationDataSet1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        //------------------------------------------------------------------------
        // Class Messages Handling
        //------------------------------------------------------------------------

        //*********************************************************************
        /// <summary>
        /// floaty_Docking.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event argument e.</param>
        //*********************************************************************
        private void floaty_Docking(object sender, EventArgs e)
        {
            // ensure that we do not overlap any docked panel
            this.patternGeneratorEditor.BringToFront();
            // Docking lays out controls from the back of the z-order forward. Bringing the editor
            // to the front makes its Fill dock take only the space left over. Each SendToBack puts
            // a strip at the very back, so the status strip docks first, then the menu strip, then
            // the toolbar, which keeps the menu above the toolbar.
            this.toolStrip.SendToBack();
            this.menuStrip.SendToBack();
            this.statusStrip.SendToBack();
        }

        //*********************************************************************
        /// <summary>
        /// item_MouseUp.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">event argument.</param>
        //*********************************************************************
        private void item_MouseUp(object sender, MouseEventArgs e)
        {
            // Only menu items whose Tag was set in InitializeDocking carry a floaty; this handler
            // is wired only to those two items.
            ToolStripItem item = sender as ToolStripItem;
            // Attach returned an IFloaty, and the cast assumes that object is a Floaty.
            Floaty floaty = (item.Tag) as Floaty;
            floaty.Show();
        }

        //*********************************************************************
        /// <summary>
        /// buttonBottomClose_Click.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">event argument.</param>
        //*********************************************************************
        private void buttonBottomClose_Click(object sender, EventArgs e)
        {
            // Hides the panel through the extender instead of setting Visible, so the floaty can
            // show it again from the View menu.
            dockExtender.Hide(this.panelBottom);
        }

        //*********************************************************************
        /// <summary>
        /// buttonLeftClose_Click.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">event argument.</param>
        //*********************************************************************
        private void buttonLeftClose_Click(object sender, EventArgs e)
        {
            // Hides the left explorer panel; the Project Explorer menu item shows it again through
            // its floaty Tag.
            dockExtender.Hide(this.panelLeft);
        }

        //*********************************************************************
        /// <summary>
        /// labelLeft_VisibleChanged.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">event argument.</param>
        //*********************************************************************
        private void labelLeft_VisibleChanged(object sender, EventArgs e)
        {
            // Keeps the close button shown only while the panel's title label is visible;
            // labelBottom_VisibleChanged does the same for the tool panel.
            this.projectExplorerCloseButton.Visible = this.ProjectExplorerLabel.Visible;
        }

        //*********************************************************************
        /// <summary>
        /// labelBottom_VisibleChanged.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">event argument.</param>
        //*********************************************************************
        private void labelBottom_VisibleChanged(object sender, EventArgs e)
        {
            this.toolsCloseButton.Visible = this.labelToolWindow.Visible;
        }

        //*********************************************************************
        /// <summary>
        /// AddPatternsToTreeview
        /// </summary>
        //*********************************************************************
        private void AddPatternsToTreeview(string patternsPath)
        { 
            // Check if path exist
            if (!Directory.Exists(patternsPath))
            {                
                // A missing patterns folder only warns, and the loop below still runs. Every
                // pattern is then added with exists false, because File.Exists finds nothing.
                string message = resourceManager.GetString("PatternGenerator_PatternsPathError", culture);
                string caption = resourceManager.GetString("PatternGenerator_ApplicationWarning", culture);
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // One tree node per pattern row in the loaded dataset, with file ID, name and cell ID.
            foreach (PalletizationDataSet.PatternRow row in patternFileManager.DataSet.Pattern)
            {
                int patternID = row.PatternFileID;
                string name = row.Name;
                int cellID = row.CellID;

                // patternsPath ends with a backslash, so the ID is appended directly. For example,
                // pattern 12 under "D:\jobs\line1\" checks "D:\jobs\line1\12.xml".
                bool exists = File.Exists(patternsPath + patternID + ".xml");
                this.projectExplorerTreeView.AddPatternNode(patternID, name, cellID, exists);
            }

            // Expanded once, after all pattern nodes are in place.
            this.projectExplorerTreeView.patternsTreeNode.Expand();
        }

        //*********************************************************************
        /// <summary>
        /// CreateNewProject
        /// </summary>
        //*********************************************************************
        private void CreateNewProject()
        {
            try
            {                
                // A project can only be created while none is open. Otherwise the else branch
                // throws, and the catch below shows the localized message.
                if (this.projectConfig.OpenedProjectFile == string.Empty)
                {
                    // The resourceManager null check keeps a usable default name, "project", if
                    // strings were never loaded.
                    string projectName = resourceManager != null ? this.resourceManager.GetString("PatternGenerator_Project", this.culture) : "project";
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.FileName = projectName;
                    saveFileDialog.Filter = "XML files (*.xml)|*.xml";
                    // Cancelling the dialog leaves every field and control unchanged.
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The wait cursor is reset after the try/catch, on success and failure
                        // alike.
                        Cursor.Current = Cursors.WaitCursor;

                        // Create new PalletizationDataSet
                        this.patternFileManager.DataSet = new PalletizationDataSet();

                        // New GUID if it's new project
                        this.patternFileManager.DataSet.GenerateGUID();

                        // Set ProjectConfig in PatternFileManager
                        this.patternFileManager.SetProjectConfig(this.projectConfig);

                        // Set ProjectData in ProjectCreation, Grid and treeView
                        this.projectExplorerTreeView.CreateProjectTree();
                        // Tree and editor receive the manager only after its new dataset is in
                        // place, so both see the empty project.
                        this.projectExplorerTreeView.SetPatternFileManager(this.patternFileManager);
                        this.patternGeneratorEditor.SetPatternFileManager(this.patternFileManager);

                        // Set before WriteXml, which writes to this path. An exception after this
                        // line leaves it set, so later opens and creates see a project as open.
                        this.projectConfig.OpenedProjectFile = saveFileDialog.FileName;

                        // Set Default Project settings
                        this.patternFileManager.InitializeDefaultSettings();

                        // Set project configuration settings to dataset
                        this.patternFileManager.SetProjectInformationToProjectConfig(projectConfig);

                        // Write file of new project
                        this.patternFileManager.DataSet.WriteXml(this.projectConfig.OpenedProjectFile);

                        // Enable project commands
                        this.menuManager.ProjectCommandsVisible(true);

                        // Create new folder for the project
                        string directory = Path.GetDirectoryName(this.projectConfig.OpenedProjectFile);
                        // The patterns folder sits next to the project file and is named after it;
                        // for example, "D:\jobs\line1.xml" gives "D:\jobs\line1\". OpenProject and
                        // SaveProject derive the same path.
                        string projectFile = Path.GetFileNameWithoutExtension(this.projectConfig.OpenedProjectFile);
                        string newPath = directory + "\\" + projectFile + "\\";
                        if (!Directory.Exists(newPath))
                        {
                            // Created only when absent; an existing folder and its files are kept
                            // as they are.
                            Directory.CreateDirectory(newPath);
                        }

                        // The editor reads and writes pattern files in this folder.
                        this.patternGeneratorEditor.PatternsDirectory = newPath;

                        this.projectExplorerTreeView.SetProjectName(Path.GetFileNameWithoutExtension(saveFileDialog.FileName));
                        // The title is built as the localized application name, " - ", and the
                        // file name without extension; ProjectChanged may later append " *".
                        this.Text = this.resourceManager.GetString("PatternGenerator_PalletSolver", this.culture) + " - " + Path.GetFileNameWithoutExtension(saveFileDialog.FileName);
                    }
                }
                else
                {
                    string message = resourceManager.GetString("PatternGenerator_ProjectOpenedError", culture);
                    // Thrown only to reach the catch below, which shows the localized message.
                    throw new InvalidOperationException(message);
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including writing the XML or creating the folder, is shown as its
                // message only.
                MessageBox.Show(ex.Message);
            }
            // Reached after both success and failure, restoring the normal cursor.
            Cursor.Current = Cursors.Default;
        }

        public void WriteSingleTableToXml(string name)
        {
            // Writes only the named table to the open project file, replacing the whole file with
            // that table. A name not present in the dataset gives a null table and throws.
            this.patternFileManager.DataSet.Tables[name].WriteXml(this.projectConfig.OpenedProjectFile);
        }

        //*********************************************************************
        /// <summary>
        /// OpenProject
        /// </summary>
        //*********************************************************************
        private void OpenProject()
        {
            // Every failure to load clears OpenedProjectFile, so a failed open never leaves a
            // half-open project marked as open.
            try
            {
                // Opening is refused while a project is already open; the user must close it
                // first.
                if (this.projectConfig.OpenedProjectFile == string.Empty)
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.Filter = "XML files (*.xml)|*.xml";

                    // Passing this form as owner keeps the dialog modal to the main window.
                    if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        string filePath = openFileDialog.FileName;
                        string fileName = Path.GetFileNameWithoutExtension(filePath);
                        // The wait cursor stays on through loading and is reset after the catch
                        // blocks.
                        Cursor.Current = Cursors.WaitCursor;

                        // Set configuration information for setting to dataset
                        this.patternFileManager.SetProjectConfig(this.projectConfig);

                        // Load xml/dataset
                        this.patternFileManager.InitializeDataset(filePath, true);

                        // Set project information of project configuration
                        this.patternFileManager.SetProjectInformationToProjectConfig(this.projectConfig);

                        // Set current Path for handling the drawings
                        string patternsPath = Path.GetDirectoryName(filePath) + "\\" + fileName + "\\";
                        // The patterns folder is derived from the file path the same way as in
                        // CreateNewProject, for example "D:\jobs\line1.xml" gives
                        // "D:\jobs\line1\".
                        this.patternGeneratorEditor.PatternsDirectory = patternsPath;
                        // Must be set before CheckOldPatternsPath, which builds the older patterns
                        // location from this file's folder.
                        this.projectConfig.OpenedProjectFile = filePath;

                        // Check if current project uses old patterns path and replace it for the new one
                        this.CheckOldPatternsPath(patternsPath);

                        // Sets the projectcreation to WorkingData.
                        this.projectExplorerTreeView.CreateProjectTree();
                        // The tree is rebuilt and given the manager before the pattern nodes are
                        // added to it.
                        this.projectExplorerTreeView.SetPatternFileManager(this.patternFileManager);

                        // Add patterns to treeview
                        this.AddPatternsToTreeview(patternsPath);

                        // Sets the new projectdata to Basic Editor
                        this.patternGeneratorEditor.SetPatternFileManager(this.patternFileManager);

                        // Set Unit.
                        projectConfig.Units = projectConfig.NewUnits.ToDictionary(e => e.Key, e => e.Value);
                        // The line above copies NewUnits into a fresh Units dictionary, so later
                        // edits to NewUnits do not touch Units. InitUnits then applies it, so
                        // opening a project switches the display to the units held in NewUnits.
                        this.InitUnits();

                        // The title shows the opened file name without extension and no star,
                        // matching projectIsSaved set to true below.
                        this.Text = this.resourceManager.GetString("PatternGenerator_PalletSolver", this.culture) + " - " + fileName;
                        this.projectExplorerTreeView.SetProjectName(Path.GetFileNameWithoutExtension(filePath));

                        // Menu Manager
                        this.menuManager.ProjectCommandsVisible(true);

                        // A freshly loaded project counts as saved until ProjectChanged or
                        // DeleteItem says otherwise.
                        this.projectIsSaved = true;

                    }
                    else
                    {
                        // A cancelled dialog leaves no project open, so project commands stay
                        // hidden.
                        this.menuManager.ProjectCommandsVisible(false);
                    }

                }
                else
                {
                    // The open project stays open.
                    string message = resourceManager.GetString("PatternGenerator_ProjectOpenedError", culture);
                    // The open project stays as it is; only the message is shown.
                    MessageBox.Show(message);
                }
            }
            catch (XmlException ex)
            {
                // The localized invalid-format text is joined directly to the parser's message.
                this.projectConfig.OpenedProjectFile = string.Empty;
                string message = resourceManager.GetString("PatternGenerator_InvalidFileFormat", culture);
                MessageBox.Show(message + ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                this.projectConfig.OpenedProjectFile = string.Empty;
                MessageBox.Show(ex.Message);
            }
            catch (InvalidDataException ex)
            {
                this.projectConfig.OpenedProjectFile = string.Empty;
                MessageBox.Show(ex.Message);
            }
            catch (IOException ex)
            {
                this.projectConfig.OpenedProjectFile = string.Empty;
                MessageBox.Show(ex.Message);
            }
            catch (System.Exception)
            {
                this.projectConfig.OpenedProjectFile = string.Empty;
                // For unexpected failures, only the localized invalid-format text is shown; the
                // exception's own message is not.
                string message = resourceManager.GetString("PatternGenerator_InvalidFileFormat", culture);
                MessageBox.Show(message, "Error");
            }

            // Runs after every branch, including cancel and each catch.
            Cursor.Current = Cursors.Default;
        }

        private void CheckOldPatternsPath(string patternsPath)
        {
            // Runs only when the project's patterns folder does not exist yet, which is the case
            // for projects kept in the older layout. It creates the folder and then moves files
            // over from the older location.
            if (!Directory.Exists(patternsPath))
            {
                Directory.CreateDirectory(patternsPath);

                string patternPath = "Patterns";
                // The older location is a Patterns folder beside the project file, with a
                // subfolder named by the dataset's GUID. For a project at "D:\jobs\line1.xml" with
                // GUID g, that is "D:\jobs\Patterns\g\".
                string newPath = Path.GetDirectoryName(this.projectConfig.OpenedProjectFile) + "\\" + patternPath + "\\" + patternFileManager.GetGUID() + "\\";
                
                if (Directory.Exists(newPath))
                {
                    // Only top-level files are copied; any subfolders of the older location are
                    // not.
                    string[] files = Directory.GetFiles(newPath);
                    foreach (string s in files)
                    {
                        string fileName = Path.GetFileName(s);
                        string destFile = System.IO.Path.Combine(patternsPath, fileName);
                        // Existing files with the same name in the new folder are overwritten.
                        System.IO.File.Copy(s, destFile, true);
                    }

                    // GetDirectoryName on a path ending in a backslash drops only that backslash.
                    // "D:\jobs\Patterns\g\" gives "D:\jobs\Patterns\g", so the renamed folder
                    // becomes "D:\jobs\Patterns\g.old".
                    var rootDirectory = Path.GetDirectoryName(newPath);
                    string obsoletePatternsPath = rootDirectory + ".old";
                    // Renames the older folder instead of deleting it. If "g.old" already exists,
                    // Move throws IOException, and OpenProject's IOException handler clears
                    // OpenedProjectFile.
                    Directory.Move(newPath, obsoletePatternsPath);
                }
            }
        }

        //*********************************************************************
        /// <summary>
        /// SaveProject
        /// </summary>
        //*********************************************************************
        private bool SaveProject(string projectPath, bool bSaveAs = false, string OldProjectPath = null)
        {
            // Returns false when the hardware key check fails, when Save As hits an existing
            // folder, or on any exception. It returns true after a full save, and also when
            // projectPath is empty, in which case nothing is written.
            try
            {
                // The check comes before anything is written, so a failed key check leaves the
                // files on disk untouched.
                if (!this.patternGeneratorEditor.CheckHardwareKey())
                {
                    string message = resourceManager.GetString("PatternGenerator_HardKeyError", culture);
                    MessageBox.Show(message);
                    return false;
                }

                // An empty path means no project is open. The method skips all writing but still
                // returns true, so Save with nothing open is a silent no-op.
                if (projectPath != string.Empty)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    string directory = Path.GetDirectoryName(projectPath);
                    string projectFile = Path.GetFileNameWithoutExtension(projectPath);
                    // The patterns folder is derived from the target file, for example
                    // "D:\jobs\b.xml" gives "D:\jobs\b\".
                    string newPath = directory + "\\" + projectFile + "\\";

                    if (!Directory.Exists(newPath))
                    {
                        Directory.CreateDirectory(newPath);
                    }
                    else
                    {
                        // For a plain save, an existing folder is expected. Save As refuses a
                        // target whose folder already exists and returns false before the dataset
                        // is written.
                        if (bSaveAs)
                        {
                            string message = resourceManager.GetString("PatternGenerator_ProjectFolderAlreadyExistsPleaseChooseAnotherName", culture);
                            MessageBox.Show(message);
                            return false;
                        }
                    }

                    // save this project configuration to DatasSet
                    this.patternFileManager.SetProjectConfigToDataSet();

                    // SetProjectConfigToDataSet on the previous line puts the current settings
                    // into the dataset, so the file written here includes them.
                    this.patternFileManager.DataSet.WriteXml(projectPath);

                    if (bSaveAs)
                    {
                        // Save As derives the old patterns folder from OldProjectPath the same
                        // way, so the caller must pass the previous project path.
                        string oldDirectory = Path.GetDirectoryName(OldProjectPath);
                        string oldProjectFile = Path.GetFileNameWithoutExtension(OldProjectPath);
                        string oldPatternsPath = oldDirectory + "\\" + oldProjectFile + "\\";

                        // Copy old patterns to the new location
                        if (Directory.Exists(oldPatternsPath))
                        {
                            // Top-level pattern files are copied from the old folder into the new
                            // one, overwriting any with the same name; the old folder is left in
                            // place.
                            string[] files = Directory.GetFiles(oldPatternsPath);
                            foreach (string s in files)
                            {
                                System.IO.File.Copy(s, System.IO.Path.Combine(newPath, Path.GetFileName(s)), true);
                            }
                        }
                    }

                    // The editor is switched to the new folder before UpdatePatternsData and
                    // SaveAllPatternFiles, so open pattern files are written there and not into
                    // the old folder.
                    this.patternGeneratorEditor.PatternsDirectory = newPath;

                    this.patternGeneratorEditor.UpdatePatternsData();

                    // Writes every pattern file the editor holds into PatternsDirectory.
                    this.patternGeneratorEditor.SaveAllPatternFiles();

                    // Reset only after the dataset and all pattern files were written without an
                    // exception.
                    this.projectIsSaved = true;

                    // Rebuilding the title drops the " *" that ProjectChanged appended.
                    this.Text = this.resourceManager.GetString("PatternGenerator_PalletSolver", this.culture) + " - " + Path.GetFileNameWithoutExtension(projectPath);

                    this.patternGeneratorEditor.SetPatternEditorsAsSaved();

                    // ProjectChanged clears this status text on the next change.
                    this.toolStripStatusLabel.Text = resourceManager.GetString("PatternGenerator_ProjectSaved", culture);

                }
                Cursor.Current = Cursors.Default;
                // Also reached with an empty path, where nothing was saved.
                return true;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                Cursor.Current = Cursors.Default;
                // Any write failure shows the message, restores the cursor and returns false, so
                // callers keep the form and project open.
                return false;
            }
        }

        //*********************************************************************
        /// <summary>
        /// newProjectToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void newProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CreateNewProject();
        }

        //*********************************************************************
        /// <summary>
        /// openProjectToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void openProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OpenProject();
        }

        //*********************************************************************
        /// <summary>
        /// saveProjectToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void saveProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Validate raises validation on the control that is losing focus, so a pending edit is
            // committed before the dataset is written.
            this.Validate();

            // The return value is ignored here; failures were already shown inside SaveProject.
            this.SaveProject(this.projectConfig.OpenedProjectFile);
        }

        //*********************************************************************
        /// <summary>
        /// saveProjectAsToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void saveProjectAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // With no project open, Save As behaves like New Project.
                if (this.projectConfig.OpenedProjectFile != string.Empty)
                {
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Filter = "XML files (*.xml)|*.xml";
                    // Suggests the current file name in the dialog.
                    sfd.FileName = Path.GetFileName(this.projectConfig.OpenedProjectFile);

                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        // The current project is first saved in place, then written to the new
                        // path with its pattern files copied from the old folder.
                        // OpenedProjectFile switches only when both saves succeed. For example,
                        // "D:\jobs\a.xml" to "D:\jobs\b.xml" saves a, writes b.xml, and copies
                        // "D:\jobs\a\" into "D:\jobs\b\".
                        string saveAsFileName = sfd.FileName;

                        // Save project
                        if (SaveProject(this.projectConfig.OpenedProjectFile))
                        {
                            // Save As
                            if (SaveProject(saveAsFileName, true, this.projectConfig.OpenedProjectFile))
                            {
                                // From here on, Save, Close and Exit act on the new file; the old
                                // project file and folder remain on disk.
                                this.projectConfig.OpenedProjectFile = saveAsFileName;
                            }
                        }
                    }
                }
                else
                {
                    // CreateNewProject only proceeds because OpenedProjectFile is empty in this
                    // branch.
                    this.CreateNewProject();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        //*********************************************************************
        /// <summary>
        /// closeProjectToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void closeProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // With no project open, the command does nothing.
                if (this.projectConfig.OpenedProjectFile != string.Empty)
                {
                    if (!this.projectIsSaved)
                    {
                        string msg = resourceManager.GetString("PatternGenerator_SaveProjectQuestion", culture);
                        string caption = resourceManager.GetString("PatternGeneratorForm_CloseProject", culture);

                        // Yes closes only when the save succeeds. No closes and discards the
                        // changes. Cancel leaves the project open.
                        DialogResult result = MessageBox.Show(msg, caption, MessageBoxButtons.YesNoCancel);

                        if (result == DialogResult.Yes)
                        {
                            if (SaveProject(this.projectConfig.OpenedProjectFile))
                            {
                                this.CloseProject();
                            }
                        }
                        else if (result == DialogResult.No)
                        {
                            // Closes without saving; CloseProject then marks the state as saved.
                            this.CloseProject();
                        }
                    }
                    else
                    {
                        this.CloseProject();
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Clears the tree, editor and file manager, then resets the open file, the project
        /// commands and the title to the state they have at startup.
        /// </summary>
        private void CloseProject()
        {
            // Clears the views before the data they show, then the data in the file manager.
            this.projectExplorerTreeView.Clear();
            this.patternGeneratorEditor.Clear();
            this.patternFileManager.Clear();
            // Whatever was unsaved is given up, so a project made next starts as saved.
            this.projectIsSaved = true;
            // Once empty, New and Open are allowed again, and Close, Exit and FormClosing no
            // longer ask to save.
            this.projectConfig.OpenedProjectFile = string.Empty;
            this.menuManager.ProjectCommandsVisible(false);
            // The title goes back to the bare application name, with no file name and no star.
            this.Text = this.resourceManager.GetString("PatternGenerator_PalletSolver", this.culture);
        }

        //*********************************************************************
        /// <summary>
        /// exitToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // With no open project, or a saved one, Close is called at once and FormClosing
                // has nothing to ask.
                if (this.projectConfig.OpenedProjectFile != string.Empty)
                {
                    if (!this.projectIsSaved)
                    {
                        string msg = resourceManager.GetString("PatternGenerator_SaveProjectQuestion", culture);
                        string caption = resourceManager.GetString("PatternGeneratorForm_CloseProject", culture);

                        DialogResult result = MessageBox.Show(msg, caption, MessageBoxButtons.YesNoCancel);

                        if (result == DialogResult.Yes)
                        {
                            // A failed save keeps the form open. After a successful save,
                            // projectIsSaved is true, so FormClosing does not ask again.
                            if (SaveProject(this.projectConfig.OpenedProjectFile))
                            {
                                this.Close();
                            }
                        }
                        else if (result == DialogResult.No)
                        {
                            // The changes are given up, so FormClosing must not ask again.
                            this.projectIsSaved = true;
                            this.Close();
                        }
                    }
                    else
                    {
                        this.Close();
                    }
                }
                else
                {
                    // With no project open, the form closes directly.
                    this.Close();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// PatternGeneratorForm_FormClosing
        /// </summary>
        //*********************************************************************
        private void PatternGeneratorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The prompt appears only when a project is open and has unsaved changes.
                if (this.projectConfig.OpenedProjectFile != string.Empty)
                {
                    if (!this.projectIsSaved)
                    {
                        // Only a user-initiated close asks the question; other close reasons
                        // handled below never show a dialog.
                        if (e.CloseReason == CloseReason.UserClosing)
                        {
                            string msg = resourceManager.GetString("PatternGenerator_SaveProjectQuestion", culture);
                            string caption = resourceManager.GetString("PatternGenerator_Exit", culture);

                            // Answering No sets neither flag, so the close goes ahead and the
                            // changes are discarded.
                            DialogResult result = MessageBox.Show(msg, caption, MessageBoxButtons.YesNoCancel);

                            if (result == DialogResult.Yes)
                            {                                
                                // Yes saves and then calls Close again while already closing. If
                                // the save fails, the form stays open, as Close Project and Exit do.
                                if (SaveProject(this.projectConfig.OpenedProjectFile))
                                {
                                    this.Close();
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                            }
                            else if (result == DialogResult.Cancel)
                            {
                                e.Cancel = true;
                            }
                        }
                        else if (e.CloseReason == CloseReason.WindowsShutDown)
                        {
                            // At Windows shutdown, the project is saved without a prompt and the
                            // close continues whatever the result. Other close reasons, such as an
                            // application exit call, close without saving.
                            this.SaveProject(this.projectConfig.OpenedProjectFile);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }        

        //*********************************************************************
        /// <summary>
        /// Handle Message Methods used by the toolstrip buttons/menues
        /// </summary>
        //*********************************************************************
        //*********************************************************************
        /// <summary>
        /// deleteToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts only when the focused control implements IPatternGeneratorCommandHandler. The
            // tree view goes through DeleteItem, with its cell check and confirmation; any other
            // handler deletes in its own way.
            if (this.ActiveControl is IPatternGeneratorCommandHandler)
            {
                // The tree view is handled here, not through its own OnCommandDelete, so deletions
                // from it always update the dataset and close matching editor tabs.
                if (this.ActiveControl == this.projectExplorerTreeView)
                {
                    this.DeleteItem(null);
                }
                else
                {
                    ((IPatternGeneratorCommandHandler)this.ActiveControl).OnCommandDelete();
                }
            }
        }

        //*********************************************************************
        /// <summary>
        /// addBoxToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void addBoxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A ConstraintException raised by the dataset while adding the row is shown with
                // the localized PackageProductIDNotDefined text. Other errors show their own
                // message.
                AddNewPackageEvent addNewPackageEvent = new AddNewPackageEvent(Globals.PackageType.Box);
                this.AddNewPackage(addNewPackageEvent);
            }
            catch (ConstraintException)
            {
                // Only box and bag additions map ConstraintException to this text; pallet and
                // slipsheet show the raw message.
                string message = resourceManager.GetString("PatternGenerator_PackageProductIDNotDefined", culture);
                MessageBox.Show(message);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// addPalletToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void addPalletToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewPackageEvent addNewPackageEvent = new AddNewPackageEvent(Globals.PackageType.Pallet);
                // Same path as a box, with the pallet package type.
                this.AddNewPackage(addNewPackageEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// addSlipsheetToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void addSlipsheetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewPackageEvent addNewPackageEvent = new AddNewPackageEvent(Globals.PackageType.Slipsheet);
                this.AddNewPackage(addNewPackageEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// vacuumToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void vacuumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Each gripper menu item only builds an AddNewGripperEvent with its GripperType
                // and calls AddNewGripper, the same handler the aggregator calls for
                // AddNewGripperEvent.
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.Vacuum);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        //*********************************************************************
        /// <summary>
        /// clampFixedToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void clampFixedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.ClampFixed);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// clampMovingEdgeToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void clampMovingEdgeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.ClampMovingEdge);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// fixedForkToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void fixedForkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.FixedFork);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// retractableForkToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void retractableForkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.RetractableFork);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// variableStrokeForkToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void variableStrokeForkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.VariableStrokeFork);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// bagGripperToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void bagGripperToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.BagGripper);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// fixedForkToolStripMenuItem1_Click.
        /// </summary>
        //*********************************************************************
        private void fixedForkToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Toolbar drop-down twin of fixedForkToolStripMenuItem_Click, with the same
                // gripper type.
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.FixedFork);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// retractableForkToolStripMenuItem1_Click.
        /// </summary>
        //*********************************************************************
        private void retractableForkToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.RetractableFork);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// variableStrokeForkToolStripMenuItem1_Click.
        /// </summary>
        //*********************************************************************
        private void variableStrokeForkToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.VariableStrokeFork);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// BagGripperToolStripMenuItem1_Click.
        /// </summary>
        //*********************************************************************
        private void BagGripperToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Toolbar drop-down twin of bagGripperToolStripMenuItem_Click, with the same
                // gripper type.
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.BagGripper);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //--------------------------------------------
        // Event trigered actions
        //--------------------------------------------
        //*********************************************************************
        /// <summary>
        /// AddNewPackage.
        /// </summary>
        //*********************************************************************
        private void AddNewPackage(AddNewPackageEvent e)
        {            
            // A null event is ignored, so nothing is added.
            if (e != null)
            {
                // Adds a new package row of the given type to the dataset held by the file
                // manager.
                this.patternFileManager.AddNewPackage(e.Type);

                // If the package editor is already filtered to this type, it is reopened with its
                // current filter. Otherwise the filter is reset to None, so the new package is
                // listed. For example, with a Pallet filter, adding a Box switches to None.
                if (this.patternGeneratorEditor.PackageEditorFilterType == e.Type)
                {
                    this.patternGeneratorEditor.ShowPackagesEditor(0);
                }
                else
                {
                    // PackageType.None as the filter lets the editor list packages of every type.
                    this.patternGeneratorEditor.ShowPackagesEditor(Globals.PackageType.None, 0);
                }
            }
        }

        //*********************************************************************
        /// <summary>
        /// addCellToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void addCellToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // AddNewCell never reads its event, so null is enough here.
                this.AddNewCell(null);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// AddNewCell.
        /// </summary>
        //*********************************************************************
        private void AddNewCell(AddNewCellEvent e)
        {
            try
            {
                // Check if the requirements are set
                this.patternFileManager.CheckNewCellRequirements();

                // CheckNewCellRequirements on the previous line runs before any dialog. If it
                // throws InvalidOperationException, that message is shown below and no dialog
                // opens.
                NewCellForm newCell = new NewCellForm(patternFileManager);
                newCell.SetGUIStrings(this.resourceManager, this.culture);
                // NewCell mode, as opposed to any other mode the dialog supports.
                newCell.SetMode(NewCellForm.GUIMode.NewCell);
                if (newCell.ShowDialog() == DialogResult.OK)
                {
                    // int.Parse turns the typed cell ID into a number. Text such as "12a" throws
                    // FormatException, and the handler then reopens the dialog. A number beyond
                    // the int range throws OverflowException, which is not caught here and goes to
                    // the caller.
                    int cellID = int.Parse(newCell.CellID);

                    // A duplicate cell ID makes the dataset throw ConstraintException, which is
                    // reported with the CellIDExists text.
                    this.patternFileManager.AddNewCell(cellID, newCell.CellName, newCell.GripperID, newCell.InfeedStationsNumber, newCell.BuildStationsNumber, newCell.PalletDispensersNumber, newCell.SlipsheetDispensersNumber);

                    // The tree node is added only after the dataset accepted the cell, so tree and
                    // data stay in step.
                    this.projectExplorerTreeView.AddNewCellNode(cellID, newCell.CellName, true);
                }
            }
            catch (ConstraintException)
            {
                // No retry on a duplicate ID; the user starts the command again.
                string message = resourceManager.GetString("PatternGenerator_CellIDExists", culture);
                MessageBox.Show(message);
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (FormatException fEx)
            {
                MessageBox.Show(fEx.Message);
                // After a parse error, the method calls itself again, rerunning the requirements
                // check and the dialog. This repeats until the entry parses or the dialog is
                // cancelled.
                this.AddNewCell(e);
            }

        }

        //*********************************************************************
        /// <summary>
        /// addPatternToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void addPatternToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Built with 0 as its only argument, the same constructor the import paths call
                // with a cell ID.
                AddNewPatternEvent addNewPatternEvent = new AddNewPatternEvent(0);
                this.AddNewPattern(addNewPatternEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// AddNewPattern.
        /// </summary>
        //*********************************************************************
        private void AddNewPattern(AddNewPatternEvent e)
        {
            try
            {
                // A null event is ignored.
                if (e != null)
                {
                    PatternFileHelper newPattern = null;

                    // Add new pattern
                    if (e.CopyFromPatternFileID == 0)
                    {
                        // CopyFromPatternFileID 0 creates a blank pattern for the cell. Any other
                        // value copies the pattern stored under that file ID.
                        newPattern = this.patternGeneratorEditor.CreateNewPattern(e.CellID);
                    }
                    else
                    {
                        // Copy pattern from file
                        newPattern = this.patternGeneratorEditor.CreateNewPatternFrom(e.CellID, e.CopyFromPatternFileID);
                    }

                    // The tree node takes the file ID, name and cell ID the editor assigned to the
                    // new pattern, so the tree matches the created file.
                    this.projectExplorerTreeView.AddNewPatternNode(newPattern.patternInfo.PatternFileID, newPattern.patternInfo.PatternName, newPattern.patternInfo.CellID);
                }
            }            
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// ImportCapePattern.
        /// </summary>
        //*********************************************************************
        private void ImportCapePattern(ImportCapePatternEvent e)
        {
            try
            {
                // Calls the int overload with the event's cell ID; the click handlers call that
                // overload directly with 0.
                this.ImportCapePattern(e.CellID);
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// ImportTopsPattern.
        /// </summary>
        //*********************************************************************
        private void ImportTopsPattern(ImportTopsPatternEvent e)
        {
            try
            {
                // Same as ImportCapePattern, through the ImportTopsPattern overload that takes an
                // int.
                this.ImportTopsPattern(e.CellID);
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }


        //*********************************************************************
        /// <summary>
        /// ImportPatternFromCape.
        /// </summary>
        //*********************************************************************
        private void ImportPatternFromCape(AddNewPatternEvent e, CapeCrfFile capeFile)
        {
            try
            {
                // The editor builds the pattern from the parsed file. Only
                // InvalidOperationException is handled here; anything else goes to the caller's
                // catch.
                PatternFileHelper newPattern = this.patternGeneratorEditor.ImportCapePattern(e.CellID, capeFile);

                // A null result adds no tree node and shows no message.
                if(newPattern != null)
                {
                    this.projectExplorerTreeView.AddNewPatternNode(newPattern.patternInfo.PatternFileID, newPattern.patternInfo.PatternName, newPattern.patternInfo.CellID);
                }
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// ImportPatternFromTops.
        /// </summary>
        //*********************************************************************
        private void ImportPatternFromTops(AddNewPatternEvent e, TopsFile topsFile)
        {
            try
            {
                // The same flow as the Cape import, with the parsed Tops file.
                PatternFileHelper newPattern = this.patternGeneratorEditor.ImportTopsPattern(e.CellID, topsFile);

                if (newPattern != null)
                {
                    this.projectExplorerTreeView.AddNewPatternNode(newPattern.patternInfo.PatternFileID, newPattern.patternInfo.PatternName, newPattern.patternInfo.CellID);
                }
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// DeleteItem.
        /// </summary>
        //*********************************************************************
        private void DeleteItem(DeleteItemEvent e)
        {
            try
            {
                // Acts on the tree's current selection, not on the event, which may be null when
                // called from the Delete command.
                ProjectExplorerNodeInfo projectExplorerNodeInfo = this.projectExplorerTreeView.SelectedNodeInfo;

                int ID = projectExplorerNodeInfo.ID;

                // Check if Cell is used in patterns
                if (projectExplorerNodeInfo.Type == Globals.ProjectExplorerNodeType.Cell)
                {
                    // A cell still used by any pattern is refused before the confirmation is
                    // shown.
                    if (this.patternFileManager.CellIsUsedInPatterns(ID))
                    {
                        string message = resourceManager.GetString("PatternGenerator_DeleteCellError", culture);
                        MessageBox.Show(message);
                        return;
                    }
                }

                string msg = resourceManager.GetString("PatternGenerator_DeleteItemConfirmation", culture);
                string caption = resourceManager.GetString("PatternGenerator_Delete", culture);

                // The prompt is the localized text followed by the item's name and " ?".
                DialogResult dlr = MessageBox.Show(msg + projectExplorerNodeInfo.Name + " ?", caption, MessageBoxButtons.YesNo);

                if (dlr == DialogResult.Yes)
                {
                    // Delete reference in dataset
                    if (projectExplorerNodeInfo.Type == Globals.ProjectExplorerNodeType.Cell)
                    {
                        // Cells are removed through the file manager, and patterns through the
                        // editor, which receives the name and the ID.
                        this.patternFileManager.DeleteCell(ID);
                    }
                    else if (projectExplorerNodeInfo.Type == Globals.ProjectExplorerNodeType.Pattern)
                    {
                        this.patternGeneratorEditor.DeletePattern(projectExplorerNodeInfo.Name, ID);
                    }

                    // Delete node from tree
                    this.projectExplorerTreeView.DeleteSelectedNode();

                    // Close open tabs that may be deleted
                    this.patternGeneratorEditor.CloseControl(ID, projectExplorerNodeInfo.Type);

                    // Sets the flag directly; the title is not starred and the status label is not
                    // cleared, as ProjectChanged would do.
                    this.projectIsSaved = false;
                }
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// UnlockSecurity
        /// </summary>
        //*********************************************************************
        private void UnlockSecurity(UnlockItemEvent e)
        {
            try
            {
                ProjectExplorerNodeInfo projectExplorerNodeInfo = this.projectExplorerTreeView.SelectedNodeInfo;
                int patternFileID = projectExplorerNodeInfo.ID;

                // change the label for the Input box
                InputBox inputBox = new InputBox(AskSecurityPasswordTitleStr, AskSecurityPasswordStr, true, new Point(42, 60), new Size(350, 190));
                // The entry is limited to 50 characters.
                inputBox.InputMaxLength = 50;
                inputBox.StartPosition = FormStartPosition.CenterScreen;

                // Cancel leaves Authenticated as it was before this attempt.
                if (inputBox.ShowDialog() == DialogResult.OK)
                {
                    // The entry is hashed before comparing, because the stored password is its
                    // hash.
                    string encryptedInput = Globals.ShaHash(inputBox.InputText);


                    // Equals is an ordinal, case-sensitive comparison, so the hash must match the
                    // stored text exactly.
                    if (encryptedInput.Equals(this.patternFileManager.ProjectConfig.SecurityCheckPassword))
                    {
                        this.patternFileManager.ProjectConfig.Authenticated = true;
                    }
                    else
                    {
                        // A wrong entry clears Authenticated even if an earlier entry had set it.
                        this.patternFileManager.ProjectConfig.Authenticated = false;

                        string msg = resourceManager.GetString("PatternGenerator_InvalidSecurityCheckPasswordStr", culture);
                        string caption = resourceManager.GetString("PatternGenerator_AskSecurityPasswordTitle", culture);

                        MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // After the error message, the prompt opens again. This repeats until a
                        // matching password is entered or the dialog is cancelled, and a cancel
                        // then leaves Authenticated false.
                        this.UnlockSecurity(e);
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void GeneratePatternFile(GeneratePatternEvent e)
        {
            try
            {
                // Holds the editor's return value.
                string csvg;
                // Check if hardware key is ok.
                if (!this.patternGeneratorEditor.CheckHardwareKey())
                {
                    string message = resourceManager.GetString("PatternGenerator_HardKeyError", culture);
                    // Thrown so that a failed key check and generation errors are both reported by
                    // the single catch below.
                    throw new InvalidOperationException(message);
                }

                // The returned string is not used further here. Generating writes no project file,
                // so the project keeps its unsaved state.
                csvg = this.patternGeneratorEditor.GeneratePatternFile(e.PatternFileID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
 
        private void ProjectChanged(ProjectChangedEvent e)
        {
            // Any change published by another component marks the project unsaved, so Close, Exit
            // and FormClosing will ask.
            this.projectIsSaved = false;

            // The star is added only once. "App - line1" becomes "App - line1 *", and later
            // changes see '*' as the last character and leave the title alone. Last throws on an
            // empty title, so the title must be non-empty here.
            if (this.Text.Last() != '*')
            {
                this.Text = this.Text + " *";
            }

            // Clears the project-saved status left by SaveProject.
            this.toolStripStatusLabel.Text = string.Empty;
        }

        //*********************************************************************
        /// <summary>
        /// aboutOPGToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void aboutOPGToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                AboutForm aboutForm = new AboutForm();
                aboutForm.SetResourceManager(this.resourceManager, this.culture);

                // The About dialog shows the hardware key information as reported by the editor.
                aboutForm.HardwareKeyID = patternGeneratorEditor.GetHardwareKeyInfo();

                aboutForm.ShowDialog();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// undoToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void undoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Undo goes to the focused control only if it implements
                // IPatternGeneratorCommandHandler; otherwise nothing happens. Redo, cut, copy,
                // paste and select all below follow the same rule.
                if (this.ActiveControl is IPatternGeneratorCommandHandler)
                {
                    ((IPatternGeneratorCommandHandler)this.ActiveControl).OnCommandUndo();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// redoToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void redoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.ActiveControl is IPatternGeneratorCommandHandler)
                {
                    ((IPatternGeneratorCommandHandler)this.ActiveControl).OnCommandRedo();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// cutToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ActiveControl is IPatternGeneratorCommandHandler)
                {
                    ((IPatternGeneratorCommandHandler)this.ActiveControl).OnCommandCut();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// copyToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ActiveControl is IPatternGeneratorCommandHandler)
                {
                    ((IPatternGeneratorCommandHandler)this.ActiveControl).OnCommandCopy();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// pasteToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ActiveControl is IPatternGeneratorCommandHandler)
                {
                    ((IPatternGeneratorCommandHandler)this.ActiveControl).OnCommandPaste();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// selectAllToolStripMenuItem_Click
        /// </summary>
        //*********************************************************************
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ActiveControl is IPatternGeneratorCommandHandler)
                {
                    ((IPatternGeneratorCommandHandler)this.ActiveControl).OnCommandSelectAll();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }      

        //*********************************************************************
        /// <summary>
        /// Option ToolStrip method
        /// </summary>
        //*********************************************************************
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A new dialog is created each time and receives the current culture and
                // configuration before it is shown.
                OptionsForm optionsForm = new OptionsForm();

                // Set culture and ProjectConfig
                optionsForm.SetResourceManager(this.resourceManager, this.culture);
                // The dialog is handed the live projectConfig object.
                optionsForm.SetProjectConfig(this.projectConfig);

                // On OK, the dialog's returned configuration replaces projectConfig, and
                // everything after this uses it, including OpenedProjectFile. The file manager
                // gets the new object only when a project is open. The editor is then refreshed,
                // the settings are put into the dataset, and the config file is written.
                if (optionsForm.ShowDialog() == DialogResult.OK)
                {
                    // Get updates to return to the project                    
                    this.projectConfig = optionsForm.GetProjectConfig();

                    // Init Units.
                    this.InitUnits();

                    // update opened project
                    if (this.projectConfig.OpenedProjectFile != string.Empty)
                    {
                        // Only an open project needs the new configuration pushed into the file
                        // manager and the editor repainted.
                        this.patternFileManager.SetProjectConfig(this.projectConfig);
                        // Repaints the editor so values shown in the old units are redrawn.
                        this.patternGeneratorEditor.Refresh();
                    }

                    // Refresh Data
                    this.patternGeneratorEditor.RefreshSelectedEditor();

                    // update ProjectSettings for Dataset
                    this.patternFileManager.SetProjectConfigToDataSet();

                    // Write changes to PalletSolver.config                   
                    this.WriteConfigurationFile();
                }
            }
            catch (System.IO.DirectoryNotFoundException ex)
            {
                // A missing config folder means the new settings are already in memory but were
                // not saved to disk.
                string message = this.resourceManager.GetString("PatternGeneratorForm_SaveConfigurationError", this.culture);
                MessageBox.Show(message + ex.Message);
            }
            catch (System.Exception ex)
            {
                // Any other failure, including a missing config file, shows the message and the
                // stack trace.
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// ActivateProjectNode.
        /// </summary>
        /// <param name="OpenedProjectFile">Whether a project has been opened or not.</param>
        //*********************************************************************
        private void ActivateProjectNode(bool OpenedProjectFile)
        {
        }


        /// <summary>
        /// Toolbar drop-down twin of vacuumToolStripMenuItem_Click. Unlike that handler, it adds
        /// the stack trace to the message.
        /// </summary>
        private void suctionCupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.Vacuum);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Toolbar twin of clampFixedToolStripMenuItem_Click, with the same ClampFixed gripper
        /// type.
        /// </summary>
        private void fixedEdgeClampToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.ClampFixed);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Toolbar twin of clampMovingEdgeToolStripMenuItem_Click, with the same ClampMovingEdge
        /// gripper type.
        /// </summary>
        private void movingEdgeClampToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddNewGripperEvent addNewGripperEvent = new AddNewGripperEvent(Globals.GripperType.ClampMovingEdge);
                this.AddNewGripper(addNewGripperEvent);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// AddNewGripper.
        /// </summary>
        //*********************************************************************
        private void AddNewGripper(AddNewGripperEvent e)
        {
            try
            {
                // A null event is ignored. Otherwise the dialog asks for an ID and name, and the
                // type comes from the event.
                if (e != null)
                {
                    NewGripperForm newGripper = new NewGripperForm();
                    newGripper.SetGUIStrings(this.resourceManager, this.culture);

                    if (newGripper.ShowDialog() == DialogResult.OK)
                    {
                        // Non-numeric ID text throws FormatException. It is shown below, and
                        // unlike AddNewCell the dialog is not reopened.
                        int gripperID = int.Parse(newGripper.GripperID);

                        // A duplicate gripper ID makes the dataset throw ConstraintException.
                        this.patternFileManager.AddNewGripper(gripperID, e.Type, newGripper.GripperName);
                        // Shows the grippers editor unfiltered, so the new gripper is listed
                        // whatever its type.
                        this.patternGeneratorEditor.ShowGrippersEditor(Globals.GripperType.None);
                    }
                }
            }
            catch (ConstraintException)
            {
                string resource = resourceManager.GetString("PatternGenerator_AlreadyExists", culture);
                // The AlreadyExists text is a format string whose placeholder is filled with the
                // localized gripper ID label.
                string message = string.Format(resource, resourceManager.GetString("GripperEditor_GripperID", culture));
                MessageBox.Show(message);
            }
            catch (System.InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (FormatException ex)
            {
                // The parse error is shown and no gripper is added.
                MessageBox.Show(ex.Message);
            }
        }

        //*********************************************************************
        /// <summary>
        /// importXmlDatabaseToolStripMenuItem1_Click.
        /// </summary>
        //*********************************************************************
        private void importXmlDatabaseToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Import runs first. The result dialog is shown only when ImportXmlDatabase
                // returns true.
                if (this.patternFileManager != null)
                {
                    DatabaseImportExportTool dbImportExportTool = new DatabaseImportExportTool();
                    dbImportExportTool.SetResourceManager(this.resourceManager, this.culture);

                    // The tool gets the tree view as well, so it can add imported items to the
                    // tree.
                    if (dbImportExportTool.ImportXmlDatabase(this.patternFileManager, this.projectExplorerTreeView))
                    {
                        dbImportExportTool.ShowDialog();
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// xMLDatabaseToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void xMLDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.patternFileManager != null)
                {
                    // Export is refused with a localized message when the dataset holds no data.
                    if (this.patternFileManager.ContainsData())
                    {
                        DatabaseImportExportTool dbImportExportTool = new DatabaseImportExportTool();
                        dbImportExportTool.SetResourceManager(this.resourceManager, this.culture);
                        dbImportExportTool.ExportXmlDatabase(patternFileManager);
                        dbImportExportTool.ShowDialog();
                    }
                    else
                    {
                        // Nothing is exported and no dialog opens.
                        string message = resourceManager.GetString("PatternGenerator_EmptyDatabaseError", culture);
                        MessageBox.Show(message);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// capeCRFToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void capeCRFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Cell ID 0 is passed when importing from the menu; the aggregator path passes the
                // event's cell ID instead.
                this.ImportCapePattern(0);
            }
            catch (InvalidDataException ex)
            {
                // Parser format errors surface as InvalidDataException and are shown without a
                // stack trace.
                MessageBox.Show(ex.Message);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// ImportCapePattern
        /// </summary>
        //*********************************************************************
        private void ImportCapePattern(int cellID)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // The dialog offers two filters, .crf files and .txt files.
            ofd.Filter = "CAPE CRF files (*.crf)|*.crf|Text files (*.txt)|*.txt";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                CapeParser parser = new CapeParser();
                parser.SetGUIStrings(this.resourceManager, this.culture);

                // Parsing errors are not caught here; they go to the menu handler or
                // ImportCapePattern(ImportCapePatternEvent).
                CapeCrfFile capeFile = parser.ParseCapeCrfFile(ofd.FileName);

                AddNewPatternEvent addNewPatternEvent = new AddNewPatternEvent(cellID);

                // The event only carries the cell ID into ImportPatternFromCape.
                this.ImportPatternFromCape(addNewPatternEvent, capeFile);
            }
        }

        //*********************************************************************
        /// <summary>
        /// topsToolStripMenuItem_Click.
        /// </summary>
        //*********************************************************************
        private void topsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Tops import from the menu also uses cell ID 0.
                this.ImportTopsPattern(0);
            }
            catch (InvalidDataException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //*********************************************************************
        /// <summary>
        /// ImportTopsPattern
        /// </summary>
        //*********************************************************************
        private void ImportTopsPattern(int cellID)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // Only .txt files are offered.
            ofd.Filter = "Text files (*.txt)|*.txt";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                TopsParser parser = new TopsParser();
                parser.SetGUIStrings(this.resourceManager, this.culture);

                // As with the Cape parser, exceptions propagate to the caller's catch blocks.
                TopsFile topsFile = parser.ParseTopsFile(ofd.FileName);

                AddNewPatternEvent addNewPatternEvent = new AddNewPatternEvent(cellID);

                this.ImportPatternFromTops(addNewPatternEvent, topsFile);
            }
        }

        //*********************************************************************
        /// <summary>
        /// PatternGeneratorForm_FormClosed.
        /// </summary>
        //*********************************************************************
        private void PatternGeneratorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // GetText returns an empty string when the clipboard holds no text, so StartsWith
                // works without a null check.
                string clipboardText = Clipboard.GetText();

                // Only clipboard text that begins with this fixed marker is cleared on exit; text
                // from other sources is left alone.
                if (clipboardText.StartsWith("<E600A959-B587-4261-AD47-A1CA191166C7>"))
                {
                    Clipboard.Clear();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void menuStrip_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Runs when the pointer enters the menu strip, before a menu opens. A keyboard
                // shortcut pressed without the pointer ever entering uses the enabled states from
                // the last refresh, or the initial all-enabled state.
                if (this.ActiveControl is IPatternGeneratorCommandHandler)
                {
                    IPatternGeneratorCommandHandler handler = (IPatternGeneratorCommandHandler)this.ActiveControl;
                    // Each item's enabled state comes from the matching Can query on the focused
                    // handler.
                    undoToolStripMenuItem.Enabled = handler.CanUndo();
                    redoToolStripMenuItem.Enabled = handler.CanRedo();
                    cutToolStripMenuItem.Enabled = handler.CanCut();
                    copyToolStripMenuItem.Enabled = handler.CanCopy();
                    pasteToolStripMenuItem.Enabled = handler.CanPaste();
                    deleteToolStripMenuItem.Enabled = handler.CanDelete();
                    selectAllToolStripMenuItem.Enabled = handler.CanSelectAll();
                }
                else
                {
                    // Without a command handler in focus, every edit item is disabled, including
                    // Delete.
                    undoToolStripMenuItem.Enabled = false;
                    redoToolStripMenuItem.Enabled = false;
                    cutToolStripMenuItem.Enabled = false;
                    copyToolStripMenuItem.Enabled = false;
                    pasteToolStripMenuItem.Enabled = false;
                    deleteToolStripMenuItem.Enabled = false;
                    selectAllToolStripMenuItem.Enabled = false;
                }

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A new importer gets the strings and the file manager, and then runs its own
                // Excel import flow.
                PackageImport packageImport = new PackageImport();
                packageImport.SetResourceManager(resourceManager, this.culture);
                packageImport.SetDataManager(this.patternFileManager);
                // Any failure from the import is shown with its stack trace.
                packageImport.ImportFromExcel();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void csvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                PackageImport packageImport = new PackageImport();
                packageImport.SetResourceManager(resourceManager, this.culture);
                packageImport.SetDataManager(this.patternFileManager);
                // Same setup as the Excel import, with the CSV reader.
                packageImport.ImportFromCSV();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void userGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {                
                // The relative path is resolved against the process's current directory, not
                // necessarily the executable's folder.
                System.Diagnostics.Process.Start(".\\UserGuide\\PalletSolverUserGuide.pdf");
            }
            catch(System.Exception ex)
            {
                // A missing or unopenable guide shows its error with the window title as caption.
                MessageBox.Show(ex.Message, this.Text);               
            }
        }

        private void addBagToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same flow as addBoxToolStripMenuItem_Click, with the bag package type, including
                // the ConstraintException message.
                AddNewPackageEvent addNewPackageEvent = new AddNewPackageEvent(Globals.PackageType.Bag);
                this.AddNewPackage(addNewPackageEvent);
            }
            catch (ConstraintException)
            {
                string message = resourceManager.GetString("PatternGenerator_PackageProductIDNotDefined", culture);
                MessageBox.Show(message);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true and it exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal releases the form's child controls in any case.
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripMenuItem menuView;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Panel panelBottomInner;
        private System.Windows.Forms.Splitter splitterLeft;
        private System.Windows.Forms.Splitter splitterBottom;
        private System.Windows.Forms.Button toolsCloseButton;
        private System.Windows.Forms.Label labelToolWindow;
        private System.Windows.Forms.TabControl toolsTabControl;
        private System.Windows.Forms.TabPage commandsTabPage;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelLeftInner;
        private System.Windows.Forms.Label ProjectExplorerLabel;
        private System.Windows.Forms.ToolStripMenuItem openProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveProjectAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem explorerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.TabControl explorerTabControl;
        private System.Windows.Forms.TabPage projectExplorerTabPage;
        /// <summary>
        /// Project tree; this form fills it on create and open and reads its selected node for
        /// delete and unlock.
        /// </summary>
        private PatternGenerator.PatternGeneratorEditor.ProjectExplorerTreeView projectExplorerTreeView;
        private System.Windows.Forms.ToolStripMenuItem projectToolStripMenuItem;
        private PatternGenerator.PatternFileManager.PalletizationDataSet palletizationDataSet1;
        private System.Windows.Forms.TabPage logTabPage;
        private System.Windows.Forms.ListBox logListBox;
        /// <summary>
        /// Central editor; most project handlers route through it, including the hardware key
        /// checks, pattern creation and import, and saving.
        /// </summary>
        private PatternGenerator.PatternGeneratorEditor.PatternGeneratorEditor patternGeneratorEditor;
        private System.Windows.Forms.ToolStripButton newProjectToolStripButton;
        private System.Windows.Forms.ToolStripButton openProjectToolStripButton;
        private System.Windows.Forms.ToolStripButton saveProjectToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton addItemToolStripDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem addPackageToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addBoxToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addPalletToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addSlipsheetToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addGripperToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addCellToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addPatternToolStripMenuItem1;
        private System.Windows.Forms.ToolStripButton deleteToolStripButton;
        private System.Windows.Forms.Button projectExplorerCloseButton;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem suctionCupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fixedEdgeClampToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem movingEdgeClampToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem packageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem boxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem palletToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem slipsheetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gripperToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vacuumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clampFixedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clampMovingEdgeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cellToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addPatternToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem xmlDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem packagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem patternToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem xMLPatternToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem capeCRFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem topsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exportXmlDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem excelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem csvToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripMenuItem userGuideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fixedForkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem retractableForkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem variableStrokeForkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fixedForkToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem retractableForkToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem BagGripperToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem variableStrokeForkToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem bagGripperToolStripMenuItem;
        private System.DirectoryServices.DirectoryEntry directoryEntry1;
        private System.Windows.Forms.ToolStripMenuItem bagToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bagToolStripMenuItem1;
    }
}
