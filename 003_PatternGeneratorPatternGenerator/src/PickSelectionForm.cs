/*
 * Dialog that lists gripper pick table entries and reports the one the user chose. The caller
 * fills it with SetGripperPickTable, can localize it with SetGUIStrings, shows it, and reads
 * GripperPickTableEntry after it closes. While it is open, selection changes are passed on through
 * ListBoxPicksSelectedIndexChanged so the caller can react to them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    public class PickSelectionForm : Form
    {
        private ResourceManager resources;
        private CultureInfo culture;
        private List<GripperPickTableEntry> gripperPickTable;
        private System.Windows.Forms.ListBox listBoxPicks;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        /// <summary>
        /// Null until the form closes with an item selected. FormClosing sets it however the form
        /// is closed, so it can hold a value even after Cancel.
        /// </summary>
        public GripperPickTableEntry GripperPickTableEntry
        {
            get
            {
                return gripperPickTableEntry;
            }
        }
        private GripperPickTableEntry gripperPickTableEntry = null;

        public event EventHandler ListBoxPicksSelectedIndexChanged;

        private System.ComponentModel.IContainer components = null;


        public PickSelectionForm()
        {
            InitializeComponent();
        }

        public void SetGUIStrings(ResourceManager resources,
      CultureInfo culture)
        {
            this.resources = resources;
            this.culture = culture;

            Text = this.resources.GetString("PlaceSequencingEditor_PickSelection");

            okButton.Text = this.resources.GetString("PatternGenerator_OK");
            cancelButton.Text = this.resources.GetString("PatternGenerator_Cancel", this.culture);
        }

        /// <summary>
        /// Keeps the full list but shows only the entries that fit the limit; a limit of zero or
        /// less shows them all. Example: with nbMaxBoxInPick 2, entries of 1, 2 and 3 boxes show
        /// only the first two. The list box is cleared first, so repeated calls do not add
        /// duplicates.
        /// </summary>
        public void SetGripperPickTable(List<GripperPickTableEntry> gripperPickTable,
           int nbMaxBoxInPick)
        {
            this.gripperPickTable = gripperPickTable;

            listBoxPicks.Items.Clear();

            foreach (GripperPickTableEntry g in gripperPickTable)
            {
                if ((nbMaxBoxInPick <= 0) || (g.nbBox <= nbMaxBoxInPick))
                {
                    listBoxPicks.Items.Add(g);
                }
            }
        }


        /// <summary>
        /// Copies the list box selection into the property that callers read after closing. With
        /// nothing selected, the earlier value is kept.
        /// </summary>
        private void PickSelectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
            if (listBoxPicks.SelectedItem != null)
            {
                gripperPickTableEntry = (GripperPickTableEntry)listBoxPicks.SelectedItem;
            }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void listBoxPicks_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (listBoxPicks.SelectedItem != null)
            {
            }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only a double click on an item closes the form with OK. Empty space gives IndexFromPoint
        /// a negative index and is ignored. FormClosing then captures the item the clicks selected.
        /// </summary>
        private void listBoxPicks_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                int index = this.listBoxPicks.IndexFromPoint(e.Location);
            
            if (index >= 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Re-raises the list box event to outside subscribers, passing the list box as sender.
        /// </summary>
        private void listBoxPicks_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (ListBoxPicksSelectedIndexChanged != null)
            {
                    ListBoxPicksSelectedIndexChanged(sender, e);
            }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBoxPicks = new System.Windows.Forms.ListBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxPicks
            // 
            this.listBoxPicks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxPicks.FormattingEnabled = true;
            this.listBoxPicks.Location = new System.Drawing.Point(0, 0);
            this.listBoxPicks.Name = "listBoxPicks";
            this.listBoxPicks.Size = new System.Drawing.Size(509, 381);
            this.listBoxPicks.TabIndex = 15;
            this.listBoxPicks.SelectedIndexChanged += new System.EventHandler(this.listBoxPicks_SelectedIndexChanged);
            this.listBoxPicks.DoubleClick += new System.EventHandler(this.listBoxPicks_DoubleClick);
            this.listBoxPicks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxPicks_MouseDoubleClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(423, 390);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 17;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(342, 390);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 16;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // PickSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 425);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.listBoxPicks);
            this.Name = "PickSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select a Pick";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PickSelectionForm_FormClosing);
            this.ResumeLayout(false);

        }
    }
}
