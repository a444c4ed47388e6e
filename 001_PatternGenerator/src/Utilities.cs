/*
 * Enables or shows menu and toolbar commands based on project state and on events published
 * through a shared aggregator. It also provides an installer that registers an event log source
 * and writes a chosen language into an appSettings config file. SetMenu and SetToolbar must be
 * called before SetEventAggregator, because the subscribed handlers index into both strips by item
 * name. Each branch of the installer's context check writes one entry to the event log.
 */
namespace PatternGenerator
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Configuration.Install;
    using System.Diagnostics;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    using PatternGeneratorEditor;
    using PatternFileManager;

    public class MenuManager
    {
        /// <summary>
        /// Every method looks up items in these strips by their key, so a renamed item makes the
        /// lookup return null and the assignment throw.
        /// </summary>
        private MenuStrip menu;
        private ToolStrip toolbar;
        private ControlsEventAggregator eventAggregator;

        public MenuManager()
        {
        }

        public void SetMenu(MenuStrip menu)
        {
            this.menu = menu;
        }

        public void SetToolbar(ToolStrip toolbar)
        {
            this.toolbar = toolbar;
        }

        public void SetEventAggregator(ControlsEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            // From here on, published clicks and editor changes reach the handlers below, which
            // use the menu and toolbar fields.
            this.eventAggregator.Subscribe<ProjectExplorerSingleClickEvent>(this.EnableSelectedNodeMenus);
            this.eventAggregator.Subscribe<SelectedEditorChangedEvent>(this.EnableSelectedEditorMenus);
        }

        /// <summary>
        /// Passing true means a project is open: close and save are enabled, new and open are
        /// disabled, and the project and edit menus and the add and delete buttons are shown.
        /// Passing false reverses every one of these settings.
        /// </summary>
        public void ProjectCommandsVisible(bool visible)
        {
            ((ToolStripMenuItem)menu.Items["fileToolStripMenuItem"]).DropDownItems["closeProjectToolStripMenuItem"].Enabled = visible;
            ((ToolStripMenuItem)menu.Items["fileToolStripMenuItem"]).DropDownItems["newProjectToolStripMenuItem"].Enabled = !visible;
            ((ToolStripMenuItem)menu.Items["fileToolStripMenuItem"]).DropDownItems["openProjectToolStripMenuItem"].Enabled = !visible;
            ((ToolStripMenuItem)menu.Items["fileToolStripMenuItem"]).DropDownItems["saveProjectToolStripMenuItem"].Enabled = visible;
            ((ToolStripMenuItem)menu.Items["fileToolStripMenuItem"]).DropDownItems["saveProjectAsToolStripMenuItem"].Enabled = visible;
            menu.Items["projectToolStripMenuItem"].Visible = visible;
            menu.Items["editToolStripMenuItem"].Visible = visible;
            toolbar.Items["addItemToolStripDropDownButton"].Visible = visible;
            toolbar.Items["deleteToolStripButton"].Visible = visible;
            toolbar.Items["openProjectToolStripButton"].Enabled = !visible;
            toolbar.Items["newProjectToolStripButton"].Enabled = !visible;
            toolbar.Items["saveProjectToolStripButton"].Enabled = visible;
        }

        /// <summary>
        /// Resets both delete commands to disabled, so each handler starts from the same state
        /// before it enables anything.
        /// </summary>
        public void DisableMenus()
        {
            ((ToolStripMenuItem)menu.Items["editToolStripMenuItem"]).DropDownItems["deleteToolStripMenuItem"].Enabled = false;
            
            toolbar.Items["deleteToolStripButton"].Enabled = false;
        }

        private void EnableSelectedNodeMenus(ProjectExplorerSingleClickEvent e)
        {
            this.DisableMenus();

            // Only pattern and tool file nodes can be deleted; any other node type leaves both
            // delete commands disabled by the reset above.
            if (e.Node.Type == Globals.ProjectExplorerNodeType.Pattern ||
                e.Node.Type == Globals.ProjectExplorerNodeType.ToolFile)
            {
                ((ToolStripMenuItem)menu.Items["editToolStripMenuItem"]).DropDownItems["deleteToolStripMenuItem"].Enabled = true;
                toolbar.Items["deleteToolStripButton"].Enabled = true;
            }
        }

        private void EnableSelectedEditorMenus(SelectedEditorChangedEvent e)
        {
            // Switching editors always clears the delete commands until the next click on a
            // deletable project explorer node.
            this.DisableMenus();
        }
    }

    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components = null;

        public Installer()
        {
            InitializeComponent();
        }

        private void WriteToEventLog()
        {
        }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // The base install runs first, before any event log or config work below.
            base.Install(stateSaver);

            string source = "PG";
            string eventLog = "Application";
            // The source is created only when it is missing, because creating an existing event
            // source raises an exception.
            if (!EventLog.SourceExists(source))
                EventLog.CreateEventSource(source, eventLog);

            if (Context != null)
            {
                // With no installer parameters, the language is not changed and only a log entry
                // is written.
                if (Context.Parameters.Count > 0)
                {
                    string selectedLanguage = Context.Parameters["Language"];
                    EventLog.WriteEntry("PalletSolver Installer", "Selected Language: " + selectedLanguage);
                    // The path is resolved under the roaming application data folder of the
                    // account that runs the installer.
                    string configFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Velronix\PalletSolver\PalletSolver.config");

                    // An empty or absent Language parameter leaves the file untouched; otherwise
                    // the file must already exist, since Load is not guarded.
                    if (!String.IsNullOrEmpty(selectedLanguage))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(configFilePath);
                        // Only an existing add element with key Language and a value attribute is
                        // rewritten; neither the element nor the attribute is created if absent.
                        XmlNode node = doc.SelectSingleNode(@"//appSettings/add[@key='Language']");
                        if (node != null)
                        {
                            if (node.Attributes["value"] != null)
                            {
                                node.Attributes["value"].Value = selectedLanguage;
                                doc.Save(configFilePath);

                                // Makes the next appSettings read in this process reload the
                                // section from disk rather than use the cached copy.
                                ConfigurationManager.RefreshSection("appSettings");
                            }
                        }
                    }
                }
                else
                {
                    EventLog.WriteEntry("PalletSolver Installer", "Context parameter count is 0.");
                }
            }
            else
            {
                EventLog.WriteEntry("PalletSolver Installer", "Context is null.");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit dispose, not when called from a
            // finalizer.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
