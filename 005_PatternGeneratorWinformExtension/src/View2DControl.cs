using System;
using System.Drawing;
using System.Windows.Forms;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// Host of a View2D (View2D.AttachToControl). The control's own surface is the canvas: the
    /// view paints it and handles its mouse and key events. A bar at the top holds the zoom box
    /// and the button that locks the view position; the contextual menu is filled by the view
    /// on each right click.
    /// </summary>
    public class View2DControl : UserControl
    {
        public TextBox zoomTextBox;
        public CheckBox lockViewPositionButton;
        private Label zoomTextBoxLabel;
        private FlowLayoutPanel toolPanel;
        private ContextMenuStrip contextualMenu;
        private System.ComponentModel.IContainer components = null;

        public View2DControl()
        {
            InitializeComponent();
            // The canvas takes the keyboard itself: the bar's controls get focus only when
            // clicked, so arrow keys and shortcuts reach the view.
            SetStyle(ControlStyles.Selectable, true);
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public string ZoomTextBoxLabel
        {
            get { return zoomTextBoxLabel.Text; }
            set { zoomTextBoxLabel.Text = value; }
        }

        public ContextMenuStrip ContextualMenu
        {
            get { return contextualMenu; }
        }

        /// <summary>
        /// A click on the canvas gives it the keyboard.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused)
            {
                Focus();
            }
            base.OnMouseDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.zoomTextBoxLabel = new System.Windows.Forms.Label();
            this.zoomTextBox = new System.Windows.Forms.TextBox();
            this.lockViewPositionButton = new System.Windows.Forms.CheckBox();
            this.contextualMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // toolPanel
            //
            this.toolPanel.AutoSize = true;
            this.toolPanel.Controls.Add(this.zoomTextBoxLabel);
            this.toolPanel.Controls.Add(this.zoomTextBox);
            this.toolPanel.Controls.Add(this.lockViewPositionButton);
            this.toolPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolPanel.Name = "toolPanel";
            //
            // zoomTextBoxLabel
            //
            this.zoomTextBoxLabel.AutoSize = true;
            this.zoomTextBoxLabel.Margin = new System.Windows.Forms.Padding(3, 6, 0, 0);
            this.zoomTextBoxLabel.Name = "zoomTextBoxLabel";
            this.zoomTextBoxLabel.Text = "Scale :";
            //
            // zoomTextBox
            //
            this.zoomTextBox.Name = "zoomTextBox";
            this.zoomTextBox.Size = new System.Drawing.Size(60, 20);
            this.zoomTextBox.TabStop = false;
            this.zoomTextBox.Text = "100%";
            //
            // lockViewPositionButton
            //
            this.lockViewPositionButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.lockViewPositionButton.AutoSize = true;
            this.lockViewPositionButton.Name = "lockViewPositionButton";
            this.lockViewPositionButton.TabStop = false;
            this.lockViewPositionButton.Text = "Lock";
            //
            // contextualMenu
            //
            this.contextualMenu.Name = "contextualMenu";
            //
            // View2DControl
            //
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.toolPanel);
            this.Name = "View2DControl";
            this.Size = new System.Drawing.Size(400, 300);
            this.toolPanel.ResumeLayout(false);
            this.toolPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
