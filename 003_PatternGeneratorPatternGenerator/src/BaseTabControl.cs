/*
 * Hosts editor controls as pages of a CustomTabControl, one page per CommandHandlerControl. Each
 * page's Name equals the control's Name and its Tag holds the control, so name lookups can recover
 * it. Changing the selected page runs SelectedControlChanged, which looks the control up by page
 * name, asks the virtual GetControlType for its type, and records it as SelectedControl while
 * publishing a SelectedEditorChangedEvent through eventAggregator. Undo, redo, clipboard, delete
 * and select-all commands and their Can queries are forwarded to the control in the selected
 * page's Tag. Closing a header removes the page through the virtual CloseTab.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using PatternGenerator.WinformExtensions;
namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// The virtual GetControlType and CloseTab are where derived classes change behaviour; by
    /// default every control reports EditorControlType.None and closing only removes the page.
    /// </summary>
    public class BaseTabControl : CommandHandlerControl
    {
        /// <summary>
        /// Set by SetGUIStrings and null until then; nothing in this class reads it beyond that.
        /// </summary>
        protected ResourceManager resourceManager = null;
        protected CultureInfo culture = null;
        /// <summary>
        /// Written only by SetSelectedControl and exposed through SelectedControl.
        /// </summary>
        protected CommandHandlerControl selectedControl = null;
        /// <summary>
        /// Created in InitializeComponent; holds one page per hosted control, with close buttons
        /// disabled initially.
        /// </summary>
        protected CustomTabControl tabControl;
        private System.ComponentModel.IContainer components = null;

        public BaseTabControl()
        {
            // Creates the tab control and hooks its close and selection-changed events to the
            // handlers in this class.
            InitializeComponent();
        }
        #region Properties
        protected CustomTabControl TabControl
        {
            get { return tabControl; }
        }
        #endregion Properties

        #region Methods
        #region protected and public Methods
        /// <summary>
        /// Only stores the manager and culture; the base implementation is not called and no
        /// strings are applied here.
        /// </summary>
        public override void SetGUIStrings(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;
        }
        /// <summary>
        /// A TabControl's pages are its child controls, so the key check on Controls matches a page
        /// whose Name equals controlName. The control is read back from the page's Tag set by
        /// AddControl. Returns null when no page has that name.
        /// </summary>
        public CommandHandlerControl FindControlByName(string controlName)
        {
            if (tabControl.Controls.ContainsKey(controlName))
            {
                return (CommandHandlerControl)tabControl.TabPages[controlName].Tag;
            }
            else
                return null;

        }
        public bool SetSelectedControlByName(string controlName)
        {
            // Returns false and leaves the selection unchanged when no page has the name;
            // otherwise the page becomes selected, which goes through the selection-changed
            // handler and updates SelectedControl.
            bool ret = tabControl.Controls.ContainsKey(controlName);
            if (ret)
            {
                tabControl.SelectedTab = tabControl.TabPages[controlName];
            }
            return ret;
        }
        public void SetSelectedControlByIndex(int tabIndex)
        {
            // Ignored when there are no pages.
            if (tabControl.Controls.Count > 0)
            {
                tabControl.SelectedIndex = tabIndex;
            }
        }
        /// <summary>
        /// Renames the given page, or the selected one when none is given.
        /// </summary>
        public void SetSelectedControlName(string newName, bool controlSaved, TabPage page = null)
        {
            // Name and Text are both reset, so later lookups by name find the page under newName.
            TabPage tab = page ?? this.tabControl.SelectedTab;
            if (tab != null)
            {
                tab.Name = newName;
                tab.Text = newName;
                // The unsaved marker is added only when close buttons are enabled. With newName
                // "Pattern" and controlSaved false, the text becomes "Pattern*" followed by ten
                // spaces; with controlSaved true it is "Pattern" followed by ten spaces. Without
                // close buttons the text is just the name, so unsaved state is not shown.
                if (tabControl.CloseButtonEnabled)
                {
                    if (!controlSaved)
                    {
                        tab.Text += "*";
                    }
                    tab.Text += "          ";
                }
                // The headers are owner-drawn, so this repaints them to show the new text at once.
                tabControl.Invalidate();
            }
        }
        /// <summary>
        /// Always returns true. The control fills its page and the page takes the control's Name,
        /// while Tag keeps the control for FindControlByName and the command forwarding. Header
        /// text gets two trailing spaces, plus six more when close buttons are enabled.
        /// </summary>
        public bool AddControl(CommandHandlerControl control)
        {
            control.Dock = DockStyle.Fill;
            TabPage tabpage = new TabPage();
            tabpage.Name = control.Name;
            tabpage.Text = control.Name + "  ";
            if (tabControl.CloseButtonEnabled) tabpage.Text += "      ";
            
            tabpage.Tag = control;
            tabpage.Controls.Add(control);
            tabControl.Controls.Add(tabpage);
            // Selects the new page by name; if an earlier page already has that name, the string
            // indexer returns that earlier page, so it is the one selected.
            tabControl.SelectedTab = tabControl.TabPages[control.Name];
            return true;
        }
        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Pages with an empty Name are skipped, so they never become the selected control.
                if (tabControl.SelectedTab != null)
                {
                    if (tabControl.SelectedTab.Name != String.Empty)
                    {
                        SelectedControlChanged();
                    }
                }
            }
            catch (System.Exception exc)
            {
                // Any exception from the selection chain, including publishing the event, is shown
                // in a message box with its stack trace instead of propagating out of the event
                // handler.
                MessageBox.Show(exc.Message + exc.StackTrace);
            }
        }
        protected virtual void SelectedControlChanged()
        {
            // Page names come from control names through AddControl or SetSelectedControlName, so
            // the name lookup resolves the hosted control; when no page matches, SelectedControl
            // stays unchanged.
            if (tabControl.SelectedTab != null)
            {
                CommandHandlerControl control;
                control = FindControlByName(tabControl.SelectedTab.Name);
                if (control != null)
                {
                    Globals.EditorControlType controlType = GetControlType(control);
                    SetSelectedControl(control, controlType);
                }
            }
        }
        /// <summary>
        /// Default reports None for every control; the value returned here is carried in the
        /// published SelectedEditorChangedEvent.
        /// </summary>
        public virtual Globals.EditorControlType GetControlType(CommandHandlerControl control)
        {
            return Globals.EditorControlType.None;
        }
        public CommandHandlerControl SelectedControl
        {
            get
            {
                return selectedControl;
            }
        }
        protected void SetSelectedControl(CommandHandlerControl control, Globals.EditorControlType type)
        {
            // The field is updated before the event is published.
            selectedControl = control;
            SelectedEditorChangedEvent selectedEditorChanged = new SelectedEditorChangedEvent(type);
            eventAggregator.Publish(selectedEditorChanged);
        }

        #endregion protected and public Methods
        #region General TabControl methods
        private void TabControl_OnClose(object sender, CloseEventArgs e)
        {
            // Passes the index carried by the close event to the virtual CloseTab.
            CloseTab(e.TabIndex);
        }
        public virtual void CloseTab(int index)
        {
            // The hosted control leaves with its page, since it sits in the page's Controls;
            // removing a control from a collection does not dispose it.
            this.tabControl.Controls.Remove(tabControl.TabPages[index]);
        }
        #endregion General TabControl methods
        #region Implementing CommandHandlerControl
        public override void OnCommandUndo()
        {
            // The base handler runs first, then the command goes to the control stored in the
            // selected page's Tag. Nothing is forwarded when no page is selected or the page has
            // no Tag. The other command overrides below follow the same order.
            base.OnCommandUndo();
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    commandHandler.OnCommandUndo();
                }
            }
        }
        public override void OnCommandRedo()
        {
            base.OnCommandRedo();
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    commandHandler.OnCommandRedo();
                }
            }
        }
        public override void OnCommandCut()
        {
            base.OnCommandCut();
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    commandHandler.OnCommandCut();
                }
            }
        }
        public override void OnCommandCopy()
        {
            base.OnCommandCopy();
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    commandHandler.OnCommandCopy();
                }
            }
        }
        public override void OnCommandPaste()
        {
            base.OnCommandPaste();
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    commandHandler.OnCommandPaste();
                }
            }
        }
        public override void OnCommandDelete()
        {
            base.OnCommandDelete();
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    commandHandler.OnCommandDelete();
                }
            }
        }
        public override void OnCommandSelectAll()
        {
            base.OnCommandSelectAll();
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    commandHandler.OnCommandSelectAll();
                }
            }
        }

        public override bool CanUndo()
        {
            // Answers for the selected page's control, and false when no page is selected or it
            // has no Tag; the base CanUndo is not consulted. The other Can queries below follow
            // this pattern.
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    return commandHandler.CanUndo();
                }
            }
            return false;
        }
        public override bool CanRedo()
        {
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    return commandHandler.CanRedo();
                }
            }
            return false;
        }
        public override bool CanCut()
        {
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    return commandHandler.CanCut();
                }
            }
            return false;
        }
        public override bool CanCopy()
        {
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    return commandHandler.CanCopy();
                }
            }
            return false;
        }
        public override bool CanPaste()
        {
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    return commandHandler.CanPaste();
                }
            }
            return false;
        }
        public override bool CanDelete()
        {
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    return commandHandler.CanDelete();
                }
            }
            return false;
        }
        public override bool CanSelectAll()
        {
            if (tabControl.SelectedTab != null)
            {
                if (tabControl.SelectedTab.Tag != null)
                {
                    CommandHandlerControl commandHandler = tabControl.SelectedTab.Tag as CommandHandlerControl;
                    return commandHandler.CanSelectAll();
                }
            }
            return false;
        }
        #endregion Implementing CommandHandlerControl

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, if one exists, before the base class disposes the
            // rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Methods

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new CustomTabControl();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.CloseButtonEnabled = false;
            this.tabControl.ConfirmOnTabClose = true;
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(406, 267);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabStop = false;
            this.tabControl.OnClose += new CustomTabControl.OnHeaderCloseDelegate(this.TabControl_OnClose);
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
            // 
            // BaseTabControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tabControl);
            this.Name = "BaseTabControl";
            this.Size = new System.Drawing.Size(406, 267);
            this.Load += new System.EventHandler(this.BaseUserControl_Load);
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Wired to Load in InitializeComponent and has an empty body, so loading runs nothing
        /// extra.
        /// </summary>
        private void BaseUserControl_Load(object sender, EventArgs e)
        {
        }
    }
}
