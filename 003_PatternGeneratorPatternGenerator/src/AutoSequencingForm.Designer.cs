namespace PatternGenerator.PatternGeneratorEditor
{
    partial class AutoSequencingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBoxPicks = new System.Windows.Forms.ListBox();
            this.buttonStartSearch = new System.Windows.Forms.Button();
            this.buttonResetSearch = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.buttonStopSearch = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonReloadStarting = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxPicks
            // 
            this.listBoxPicks.FormattingEnabled = true;
            this.listBoxPicks.Location = new System.Drawing.Point(6, 19);
            this.listBoxPicks.Name = "listBoxPicks";
            this.listBoxPicks.Size = new System.Drawing.Size(325, 342);
            this.listBoxPicks.TabIndex = 18;
            this.listBoxPicks.SelectedIndexChanged += new System.EventHandler(this.listBoxPicks_SelectedIndexChanged);
            // 
            // buttonStartSearch
            // 
            this.buttonStartSearch.Location = new System.Drawing.Point(6, 409);
            this.buttonStartSearch.Name = "buttonStartSearch";
            this.buttonStartSearch.Size = new System.Drawing.Size(82, 23);
            this.buttonStartSearch.TabIndex = 21;
            this.buttonStartSearch.Text = "Start Search";
            this.buttonStartSearch.UseVisualStyleBackColor = true;
            this.buttonStartSearch.Click += new System.EventHandler(this.buttonStartSearch_Click);
            // 
            // buttonResetSearch
            // 
            this.buttonResetSearch.Location = new System.Drawing.Point(238, 409);
            this.buttonResetSearch.Name = "buttonResetSearch";
            this.buttonResetSearch.Size = new System.Drawing.Size(94, 23);
            this.buttonResetSearch.TabIndex = 22;
            this.buttonResetSearch.Text = "Reset Search";
            this.buttonResetSearch.UseVisualStyleBackColor = true;
            this.buttonResetSearch.Click += new System.EventHandler(this.buttonResetSearch_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(7, 384);
            this.progressBar1.MarqueeAnimationSpeed = 10;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(325, 15);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 23;
            // 
            // buttonStopSearch
            // 
            this.buttonStopSearch.Location = new System.Drawing.Point(117, 409);
            this.buttonStopSearch.Name = "buttonStopSearch";
            this.buttonStopSearch.Size = new System.Drawing.Size(91, 23);
            this.buttonStopSearch.TabIndex = 25;
            this.buttonStopSearch.Text = "Stop Search";
            this.buttonStopSearch.UseVisualStyleBackColor = true;
            this.buttonStopSearch.Click += new System.EventHandler(this.buttonStopSearch_Click);
            // 
            // button4
            // 
            this.button4.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button4.Location = new System.Drawing.Point(241, 554);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(91, 27);
            this.button4.TabIndex = 26;
            this.button4.Text = "Close";
            this.button4.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(4, 368);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "Search Running ...";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.buttonStopSearch);
            this.groupBox2.Controls.Add(this.progressBar1);
            this.groupBox2.Controls.Add(this.buttonResetSearch);
            this.groupBox2.Controls.Add(this.buttonStartSearch);
            this.groupBox2.Controls.Add(this.listBoxPicks);
            this.groupBox2.Location = new System.Drawing.Point(3, 9);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(337, 437);
            this.groupBox2.TabIndex = 34;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Search";
            // 
            // buttonReloadStarting
            // 
            this.buttonReloadStarting.Location = new System.Drawing.Point(3, 19);
            this.buttonReloadStarting.Name = "buttonReloadStarting";
            this.buttonReloadStarting.Size = new System.Drawing.Size(329, 27);
            this.buttonReloadStarting.TabIndex = 36;
            this.buttonReloadStarting.Text = "Reload Search Starting Pattern Into LayerStyle";
            this.buttonReloadStarting.UseVisualStyleBackColor = true;
            this.buttonReloadStarting.Click += new System.EventHandler(this.buttonReloadStarting_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.buttonReloadStarting);
            this.groupBox1.Location = new System.Drawing.Point(3, 452);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(337, 96);
            this.groupBox1.TabIndex = 37;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Starting Pattern";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(3, 52);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(329, 27);
            this.button1.TabIndex = 37;
            this.button1.Text = "Create Search Starting Pattern From current LayerStyle";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // AutoSequencingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(343, 593);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button4);
            this.Name = "AutoSequencingForm";
            this.Text = "Automatic Sequencing";
            this.TopMost = true;
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ListBox listBoxPicks;
        private System.Windows.Forms.Button buttonStartSearch;
        private System.Windows.Forms.Button buttonResetSearch;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button buttonStopSearch;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonReloadStarting;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;


    }
}
