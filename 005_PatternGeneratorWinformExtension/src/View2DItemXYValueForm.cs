using System;
using System.Drawing;
using System.Windows.Forms;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// Dialog asking for an X and a Y value, used by View2D for moving, placing, resizing and
    /// gaps. Values and limits are in millimetres; the boxes show them multiplied by
    /// DisplayFactor (the current unit). In step mode only offset + k * interval is accepted: the
    /// value typed is taken to the nearest such step within the limits.
    /// </summary>
    public class View2DItemXYValueForm : Form
    {
        private Label titleLabel;
        private Label labelX;
        private Label labelY;
        private NumericUpDown numericUpDownX;
        private NumericUpDown numericUpDownY;
        private Button okButton;
        private Button cancelButton;
        private System.ComponentModel.IContainer components = null;

        private double valueX = 0;
        private double valueY = 0;
        private bool loaded = false;

        public View2DItemXYValueForm()
        {
            InitializeComponent();
            DisplayFactor = 1.0;
            XminValue = -3000;
            XmaxValue = 3000;
            YminValue = -3000;
            YmaxValue = 3000;
            okButton.Text = NortaZaStrings.strLabelButtonOK;
            cancelButton.Text = NortaZaStrings.strLabelButtonCancel;
        }

        #region Public Properties
        public double DisplayFactor { get; set; }
        public double XminValue { get; set; }
        public double XmaxValue { get; set; }
        public double YminValue { get; set; }
        public double YmaxValue { get; set; }
        public bool XStepMode { get; set; }
        public double XStepOffset { get; set; }
        public double XStepInterval { get; set; }
        public bool YStepMode { get; set; }
        public double YStepOffset { get; set; }
        public double YStepInterval { get; set; }

        public string LabelTitle
        {
            get { return titleLabel.Text; }
            // The title also becomes the window caption.
            set { titleLabel.Text = value; Text = value; }
        }

        public string LabelX
        {
            get { return labelX.Text; }
            set { labelX.Text = value; }
        }

        public string LabelY
        {
            get { return labelY.Text; }
            set { labelY.Text = value; }
        }

        public bool XValueDisabled
        {
            get { return !numericUpDownX.Enabled; }
            set { numericUpDownX.Enabled = !value; }
        }

        public bool YValueDisabled
        {
            get { return !numericUpDownY.Enabled; }
            set { numericUpDownY.Enabled = !value; }
        }

        /// <summary>
        /// In millimetres. After OK it holds the value accepted from the box.
        /// </summary>
        public double ValueX
        {
            get { return valueX; }
            set
            {
                valueX = value;
                if (loaded) ShowValue(numericUpDownX, valueX, XminValue, XmaxValue);
            }
        }

        public double ValueY
        {
            get { return valueY; }
            set
            {
                valueY = value;
                if (loaded) ShowValue(numericUpDownY, valueY, YminValue, YmaxValue);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The limits are widened to hold the current value, so that OK without an edit keeps it.
        /// </summary>
        private void ShowValue(NumericUpDown box, double value, double min, double max)
        {
            // One decimal in millimetres and three in any other unit.
            box.DecimalPlaces = (DisplayFactor == 1.0) ? 1 : 3;
            // Minimum and Maximum are set before Value, because NumericUpDown throws when Value is
            // outside its range.
            box.Minimum = (decimal)(Math.Min(min, value) * DisplayFactor);
            box.Maximum = (decimal)(Math.Max(max, value) * DisplayFactor);
            box.Value = (decimal)(value * DisplayFactor);
        }

        private double ReadValue(NumericUpDown box, double min, double max, bool stepMode, double stepOffset, double stepInterval)
        {
            // The box holds display units, so this goes back to millimetres. DisplayFactor must
            // not be zero.
            double value = (double)box.Value / DisplayFactor;
            if (stepMode)
            {
                if (stepInterval > 0)
                {
                    // Snaps to the nearest step. With offset 5 and interval 10, 37 gives 5 +
                    // round(3.2) * 10 = 35. An exact half goes to the even step count: 20 gives
                    // round(1.5) = 2, so 25.
                    value = stepOffset + Math.Round((value - stepOffset) / stepInterval) * stepInterval;
                    while (value > max && value - stepInterval >= min) value -= stepInterval;
                    while (value < min && value + stepInterval <= max) value += stepInterval;
                }
                else
                {
                    // With no positive interval, every typed value becomes the offset.
                    value = stepOffset;
                }
            }
            return value;
        }

        private void View2DItemXYValueForm_Load(object sender, EventArgs e)
        {
            ShowValue(numericUpDownX, valueX, XminValue, XmaxValue);
            ShowValue(numericUpDownY, valueY, YminValue, YmaxValue);
            // The arrows then move by exactly one step in the display unit.
            if (XStepMode && XStepInterval > 0) numericUpDownX.Increment = (decimal)(XStepInterval * DisplayFactor);
            if (YStepMode && YStepInterval > 0) numericUpDownY.Increment = (decimal)(YStepInterval * DisplayFactor);
            // Set last, so ValueX and ValueY set from now on update the boxes. Before this, the
            // setters only store the value and Load shows it with the final limits and factor.
            loaded = true;
        }

        private void View2DItemXYValueForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only OK reads the boxes. On Cancel, ValueX and ValueY keep what the caller set.
            if (DialogResult == DialogResult.OK)
            {
                valueX = ReadValue(numericUpDownX, XminValue, XmaxValue, XStepMode, XStepOffset, XStepInterval);
                valueY = ReadValue(numericUpDownY, YminValue, YmaxValue, YStepMode, YStepOffset, YStepInterval);
            }
        }
        #endregion

        #region Code Wizard
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.labelX = new System.Windows.Forms.Label();
            this.labelY = new System.Windows.Forms.Label();
            this.numericUpDownX = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownY = new System.Windows.Forms.NumericUpDown();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY)).BeginInit();
            this.SuspendLayout();
            //
            // titleLabel
            //
            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new System.Drawing.Point(12, 9);
            this.titleLabel.Name = "titleLabel";
            //
            // labelX
            //
            this.labelX.AutoSize = true;
            this.labelX.Location = new System.Drawing.Point(12, 38);
            this.labelX.Name = "labelX";
            this.labelX.Text = "X:";
            //
            // labelY
            //
            this.labelY.AutoSize = true;
            this.labelY.Location = new System.Drawing.Point(12, 66);
            this.labelY.Name = "labelY";
            this.labelY.Text = "Y:";
            //
            // numericUpDownX
            //
            this.numericUpDownX.Location = new System.Drawing.Point(100, 36);
            this.numericUpDownX.Name = "numericUpDownX";
            this.numericUpDownX.Size = new System.Drawing.Size(100, 20);
            this.numericUpDownX.TabIndex = 0;
            //
            // numericUpDownY
            //
            this.numericUpDownY.Location = new System.Drawing.Point(100, 64);
            this.numericUpDownY.Name = "numericUpDownY";
            this.numericUpDownY.Size = new System.Drawing.Size(100, 20);
            this.numericUpDownY.TabIndex = 1;
            //
            // okButton
            //
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(44, 98);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            //
            // cancelButton
            //
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(125, 98);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            //
            // View2DItemXYValueForm
            //
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(214, 133);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.labelX);
            this.Controls.Add(this.labelY);
            this.Controls.Add(this.numericUpDownX);
            this.Controls.Add(this.numericUpDownY);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "View2DItemXYValueForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.View2DItemXYValueForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View2DItemXYValueForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
