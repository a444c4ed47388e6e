/*
 * Dialog for choosing a placement approach vector from a 3 by 3 grid of buttons, one for each (x,
 * y) pair with both values in -1, 0 and 1. The caller sets ApproachX and ApproachY before showing
 * it, and the Load handler focuses the matching button. Clicking a button writes its pair to the
 * two properties and closes the dialog with DialogResult.OK, after which the caller reads the
 * chosen pair. Each button shows an image from BitmapFactory.GetApproachVector for its pair.
 */
using PatternGenerator.WinformExtensions;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PatternGenerator.View2DItems
{
    public class PlacementApproachVectorForm : Form
    {
        #region Privates Attributes
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Each button's Text shows the pair it sets, for example button1M1 shows "(1,-1)".
        /// </summary>
        private Button button00;
        private Button button0M1;
        private Button button01;
        private Button button1M1;
        private Button button10;
        private Button button11;
        private Button buttonM1M1;
        private Button buttonM10;
        private Button buttonM11;
        #endregion

        public PlacementApproachVectorForm()
        {
            // Initialize the form components
            InitializeComponent();

            // Set the correct vector orientation image on every button
            buttonM1M1.Image = BitmapFactory.GetApproachVector(-1, -1).Bitmap;
            buttonM10.Image = BitmapFactory.GetApproachVector(-1, 0).Bitmap;
            buttonM11.Image = BitmapFactory.GetApproachVector(-1, 1).Bitmap;

            button0M1.Image = BitmapFactory.GetApproachVector(0, -1).Bitmap;
            button00.Image = BitmapFactory.GetApproachVector(0, 0).Bitmap;
            button01.Image = BitmapFactory.GetApproachVector(0, 1).Bitmap;

            button1M1.Image = BitmapFactory.GetApproachVector(1, -1).Bitmap;
            button10.Image = BitmapFactory.GetApproachVector(1, 0).Bitmap;
            button11.Image = BitmapFactory.GetApproachVector(1, 1).Bitmap;

        }

        /// <summary>
        /// Serves as both input for the initial selection and output after a click. Values outside
        /// -1 to 1 leave every button unselected on load.
        /// </summary>
        public int ApproachX { get; set; }

        public int ApproachY { get; set; }

        #region FormEvents
        /// <summary>
        /// If the pair matches none of the nine combinations, no button gets the initial selection.
        /// </summary>
        private void PlacementApproachVectorForm_Load(object sender, EventArgs e)
        {
            // Select the button in the list corresponding with the parameters passed to the form
            if (ApproachX == 0 && ApproachY == 0)
            {
                this.button00.Select();
            }
            else if (ApproachX == 0 && ApproachY == 1)
            {
                this.button01.Select();
            }
            else if (ApproachX == 1 && ApproachY==1)
            {
                this.button11.Select();
            }
            else if (ApproachX == 1 && ApproachY==0)
            {
                this.button10.Select();
            }
            else if (ApproachX == 1 && ApproachY ==-1)
            {
                this.button1M1.Select();
            }
            else if (ApproachX == 0 && ApproachY ==-1)
            {
                this.button0M1.Select();
            }
            else if (ApproachX == -1 && ApproachY == -1)
            {
                this.buttonM1M1.Select();
            }
            else if (ApproachX == -1 && ApproachY == 0)
            {
                this.buttonM10.Select();
            }
            else if (ApproachX == -1 && ApproachY ==1)
            {
                this.buttonM11.Select();
            }
        }

        /// <summary>
        /// Every click handler only writes its pair. Closing the dialog comes from the button's
        /// DialogResult, so the values are set by the time ShowDialog returns.
        /// </summary>
        private void button00_Click(object sender, EventArgs e)
        {
            this.ApproachX = 0;
            this.ApproachY = 0;
        }
        private void button11_Click(object sender, EventArgs e)
        {
            this.ApproachX = 1;
            this.ApproachY = 1;
        }

        private void button10_Click(object sender, EventArgs e)
        {
            this.ApproachX = 1;
            this.ApproachY = 0;
        }

        private void button1M1_Click(object sender, EventArgs e)
        {
            this.ApproachX = 1;
            this.ApproachY = -1;
        }

        private void button01_Click(object sender, EventArgs e)
        {
            this.ApproachX = 0;
            this.ApproachY = 1;
        }

        private void button0M1_Click(object sender, EventArgs e)
        {
            this.ApproachX = 0;
            this.ApproachY = -1;
        }

        private void buttonM11_Click(object sender, EventArgs e)
        {
            this.ApproachX = -1;
            this.ApproachY = 1;
        }

        private void buttonM10_Click(object sender, EventArgs e)
        {
            this.ApproachX = -1;
            this.ApproachY = 0;
        }

        private void buttonM1M1_Click(object sender, EventArgs e)
        {
            this.ApproachX = -1;
            this.ApproachY = -1;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so only the base disposal has work to
            // do here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// x picks the column from left to right (0, 72, 144) and y picks the row with +1 at the
        /// top (0, 72, 144 for y = 1, 0, -1). For example, (1,-1) sits at (144,144), the bottom
        /// right.
        /// </summary>
        private void InitializeComponent()
        {
            this.button00 = new System.Windows.Forms.Button();
            this.button0M1 = new System.Windows.Forms.Button();
            this.button01 = new System.Windows.Forms.Button();
            this.button1M1 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.buttonM1M1 = new System.Windows.Forms.Button();
            this.buttonM10 = new System.Windows.Forms.Button();
            this.buttonM11 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button00
            // 
            this.button00.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button00.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button00.Location = new System.Drawing.Point(72, 72);
            this.button00.Name = "button00";
            this.button00.Size = new System.Drawing.Size(66, 66);
            this.button00.TabIndex = 8;
            this.button00.Text = "(0,0)";
            this.button00.UseVisualStyleBackColor = true;
            this.button00.Click += new System.EventHandler(this.button00_Click);
            // 
            // button0M1
            // 
            this.button0M1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button0M1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button0M1.Location = new System.Drawing.Point(72, 144);
            this.button0M1.Name = "button0M1";
            this.button0M1.Size = new System.Drawing.Size(66, 66);
            this.button0M1.TabIndex = 9;
            this.button0M1.Text = "(0,-1)";
            this.button0M1.UseVisualStyleBackColor = true;
            this.button0M1.Click += new System.EventHandler(this.button0M1_Click);
            // 
            // button01
            // 
            this.button01.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button01.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button01.Location = new System.Drawing.Point(72, 0);
            this.button01.Name = "button01";
            this.button01.Size = new System.Drawing.Size(66, 66);
            this.button01.TabIndex = 10;
            this.button01.Text = "(0,1)";
            this.button01.UseVisualStyleBackColor = true;
            this.button01.Click += new System.EventHandler(this.button01_Click);
            // 
            // button1M1
            // 
            this.button1M1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1M1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1M1.Location = new System.Drawing.Point(144, 144);
            this.button1M1.Name = "button1M1";
            this.button1M1.Size = new System.Drawing.Size(66, 66);
            this.button1M1.TabIndex = 11;
            this.button1M1.Text = "(1,-1)";
            this.button1M1.UseVisualStyleBackColor = true;
            this.button1M1.Click += new System.EventHandler(this.button1M1_Click);
            // 
            // button10
            // 
            this.button10.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button10.Location = new System.Drawing.Point(144, 72);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(66, 66);
            this.button10.TabIndex = 12;
            this.button10.Text = "(1,0)";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // button11
            // 
            this.button11.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button11.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button11.Location = new System.Drawing.Point(144, 0);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(66, 66);
            this.button11.TabIndex = 13;
            this.button11.Text = "(1,1)";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // buttonM1M1
            // 
            this.buttonM1M1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonM1M1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonM1M1.Location = new System.Drawing.Point(0, 144);
            this.buttonM1M1.Name = "buttonM1M1";
            this.buttonM1M1.Size = new System.Drawing.Size(66, 66);
            this.buttonM1M1.TabIndex = 14;
            this.buttonM1M1.Text = "(-1,-1)";
            this.buttonM1M1.UseVisualStyleBackColor = true;
            this.buttonM1M1.Click += new System.EventHandler(this.buttonM1M1_Click);
            // 
            // buttonM10
            // 
            this.buttonM10.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonM10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonM10.Location = new System.Drawing.Point(0, 72);
            this.buttonM10.Name = "buttonM10";
            this.buttonM10.Size = new System.Drawing.Size(66, 66);
            this.buttonM10.TabIndex = 15;
            this.buttonM10.Text = "(-1,0)";
            this.buttonM10.UseVisualStyleBackColor = true;
            this.buttonM10.Click += new System.EventHandler(this.buttonM10_Click);
            // 
            // buttonM11
            // 
            this.buttonM11.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonM11.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonM11.Location = new System.Drawing.Point(0, 0);
            this.buttonM11.Name = "buttonM11";
            this.buttonM11.Size = new System.Drawing.Size(66, 66);
            this.buttonM11.TabIndex = 16;
            this.buttonM11.Text = "(-1,1)";
            this.buttonM11.UseVisualStyleBackColor = true;
            this.buttonM11.Click += new System.EventHandler(this.buttonM11_Click);
            // 
            // PlacementApproachVectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(211, 210);
            this.Controls.Add(this.buttonM11);
            this.Controls.Add(this.buttonM10);
            this.Controls.Add(this.buttonM1M1);
            this.Controls.Add(this.button11);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.button1M1);
            this.Controls.Add(this.button01);
            this.Controls.Add(this.button0M1);
            this.Controls.Add(this.button00);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlacementApproachVectorForm";
            this.Opacity = 0.9D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.PlacementApproachVectorForm_Load);
            this.ResumeLayout(false);

        }
    }
}
