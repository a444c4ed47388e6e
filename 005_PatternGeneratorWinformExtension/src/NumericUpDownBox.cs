/*
 * Modal dialog that asks for one number through a NumericUpDown, with a label, OK and Cancel.
 * Pressing Enter anywhere in the form (KeyPreview is on) or clicking OK sets DialogResult to OK,
 * and the FormClosing handler then runs ValidateNumericValue; any exception it throws is shown in
 * a message box and cancels the close, keeping the dialog open. Cancel closes without validation.
 */
using System ;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Summary description for NumericUpDownBox.
	/// </summary>
	public class NumericUpDownBox : Form
	{
		#region Private Data Members ...
		/// <summary>
		/// Chooses the check in ValidateNumericValue; the constructor without a type leaves it at
		/// the enum's default value.
		/// </summary>
		AxGlobals.TypeDef type ;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.NumericUpDown numericUpDown;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null ;
		#endregion

		#region Constructors ...
		public NumericUpDownBox( string text , string labelText )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent() ;

			this.Text = text ;
			LabelText = labelText ;
		}

		public NumericUpDownBox(string text , string labelText, AxGlobals.TypeDef type, decimal min, decimal max)
		{
			InitializeComponent() ;

			this.Text = text ;
			LabelText = labelText ;
			this.type = type;
			// Minimum is set before Maximum, and NumericUpDown keeps Value inside the range it
			// ends up with, so the designer's starting Value of 1 may be moved.
			numericUpDown.Minimum = min;
			numericUpDown.Maximum = max;
		}
		#endregion

		#region Public Properties ...

		public string LabelText
		{ 
			set { label.Text = value ; } 
			get { return label.Text ; }
		}


		/// <summary>
		/// Setting a value outside Minimum..Maximum makes NumericUpDown throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public decimal NumericUpDown
		{ 
			set { numericUpDown.Value = value ; } 
			get { return numericUpDown.Value ; }
		}

		public string OkButtonText
		{ 
			set { okButton.Text = value ; } 
			get { return okButton.Text ; }
		}

		public string CancelButtonText
		{ 
			set { cancelButton.Text = value ; } 
			get { return cancelButton.Text ; }
		}

		#endregion

		#region Private Form Event Handlers ...
		private void NumericUpDownBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Return )	
			{
				this.DialogResult = DialogResult.OK ;
				Close();
			}
		}
		#endregion

		#region Protected Base Class Virtual Event Handlers ...
		protected void InputBox_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			try 
			{
				if ( DialogResult == DialogResult.OK ) 
				{
					ValidateNumericValue();
				}
			}
			catch ( System.InvalidOperationException ex ) 
			{
				MessageBox.Show( ex.Message ) ;
				e.Cancel = true ;
			}
			catch ( System.Exception ex )
			{
				MessageBox.Show( ex.Message + ex.StackTrace ) ;
				e.Cancel = true ;
			}
		}
		#endregion

		#region Protected Virtual Methods ...
		protected virtual void ValidateNumericValue() 
		{
			// The checks parse the decimal's text, so a fractional value such as 2.5 or one beyond
			// Int32 range fails and throws; types other than Int32 and UInt32 pass unchecked.
			switch(type) 
			{
				case AxGlobals.TypeDef.Int32:
					int intVal = 0;
					if( !int.TryParse(NumericUpDown.ToString(), out intVal) )
					{
						throw new System.InvalidOperationException( NortaZaStrings.strValueMustBeInt32 ) ;
					}
					break;
				case AxGlobals.TypeDef.UInt32:
					uint uintVal = 0;
					// A negative value such as -1 fails uint parsing and throws.
					if( !uint.TryParse(NumericUpDown.ToString(), out uintVal) )
					{
						throw new System.InvalidOperationException( NortaZaStrings.strValueMustBeUInt32 ) ;
					}
					break;
			}
			
		}
		#endregion

		#region Code Wizard ...

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) components.Dispose() ;
			base.Dispose( disposing ) ;
		}

		private void InitializeComponent()
		{
			this.label = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.numericUpDown = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.AutoSize = true;
			this.label.Location = new System.Drawing.Point(44, 30);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(33, 13);
			this.label.TabIndex = 0;
			this.label.Text = "Label";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(62, 78);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// cancelButton
			// 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(154, 78);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// numericUpDown
			// 
			this.numericUpDown.Location = new System.Drawing.Point(157, 28);
			this.numericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDown.Name = "numericUpDown";
			this.numericUpDown.Size = new System.Drawing.Size(72, 20);
			this.numericUpDown.TabIndex = 4;
			this.numericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// NumericUpDownBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(277, 120);
			this.Controls.Add(this.numericUpDown);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.label);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NumericUpDownBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "NumericUpDownBox";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InputBox_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDownBox_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}


}
