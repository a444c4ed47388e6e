/*
 * Tab control that paints its own headers with gradients and, when enabled, a small close box near
 * the right edge of each header. OnDrawItem paints every header in full, while OnMouseMove and
 * OnMouseLeave redraw only the close boxes straight onto the screen to show and clear a hover
 * highlight. A press on the selected tab's close box can ask for confirmation and then raises
 * OnClose with that tab's index; the control itself does not remove the page. ConfirmOnTabClose
 * and CloseButtonEnabled are read each time these handlers run.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PatternGenerator.WinformExtensions
{
	public class CustomTabControl : TabControl
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// When true, OnMouseDown shows a Yes/No message box before raising OnClose, and answering
		/// No stops the close.
		/// </summary>
		private bool confirmOnClose = false;
		/// <summary>
		/// Gates close-box drawing, hover feedback and close detection; when false only gradients
		/// and text are painted.
		/// </summary>
		private bool closeButtonEnabled = false;

		public delegate void OnHeaderCloseDelegate(object sender, CloseEventArgs e);
		/// <summary>
		/// Raised from OnMouseDown with the index of the tab whose close box was pressed; handlers
		/// decide what closing means.
		/// </summary>
		public event OnHeaderCloseDelegate OnClose ;

		public CustomTabControl()
			: base()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			this.TabStop = false;
		}


		public bool ConfirmOnTabClose
		{
			set 
			{
				this.confirmOnClose = value;
			}
			get 
			{
				return this.confirmOnClose;
			}
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		public bool CloseButtonEnabled
		{
			set 
			{
				this.closeButtonEnabled = value;
			}
			
			get
			{
				return this.closeButtonEnabled;
			}
		}


		/// <summary>
		/// Owner drawing is what makes the framework call OnDrawItem; double buffering keeps that
		/// painting from flickering.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			this.TabStop = false;
			this.DrawMode = TabDrawMode.OwnerDrawFixed;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// Each call repaints all headers rather than only e.Index, so the whole strip is
			// redrawn whichever item triggered the paint.
			if ((RectangleF)e.Bounds != RectangleF.Empty)
			{
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				RectangleF tabTextArea = RectangleF.Empty;
				

				for (int i = 0 ; i < this.TabCount ; i++)
				{
					if(this.SelectedIndex != i)
					{
						//Gradient
						tabTextArea = (RectangleF)this.GetTabRect(i);

						GraphicsPath path = new GraphicsPath();
						path.AddRectangle(tabTextArea);

						using(LinearGradientBrush gBrush = new LinearGradientBrush(tabTextArea,SystemColors.Control,SystemColors.ControlLight,LinearGradientMode.Vertical))
						{
							// The arrays assigned below replace the constructor's count; Colors
							// and Positions must have the same length, and GDI+ requires positions
							// to start at 0 and end at 1.
							ColorBlend cBlend = new ColorBlend(3);
							cBlend.Colors = new Color[] 
														{ 
															SystemColors.ControlLightLight, 
															SystemColors.ControlLightLight, 
															SystemColors.ControlLight,
															SystemColors.ControlDark
														};
							cBlend.Positions = new float[] {0.0F, 0.3F, 0.8f, 1.0F};
			    
							gBrush.InterpolationColors = cBlend;
							e.Graphics.FillPath(gBrush, path);

							using(Pen p = new Pen(SystemColors.ActiveBorder))
							{
								e.Graphics.DrawPath(p, path);
							}

							
							// The close box is a square of side Height-5 whose left edge sits 16
							// pixels in from the tab's right edge, at a fixed y of 4 in control
							// coordinates. For a tab at X=0, Width=100, Height=20 it covers x
							// 84..99 and y 4..19, and the cross runs from (87,7) to (94,14) and
							// from (87,14) to (94,7).
							if(this.closeButtonEnabled)
							{
								// All four stops share one color, so the box on an unselected tab
								// is a flat ActiveBorder fill.
								cBlend.Colors = new Color[] 
															{ 
																SystemColors.ActiveBorder, 
																SystemColors.ActiveBorder, 
																SystemColors.ActiveBorder,
																SystemColors.ActiveBorder
															};

								cBlend.Positions = new float[] { 0.0f, 0.4f, 0.5f, 1.0f };
								
								gBrush.InterpolationColors = cBlend;
								
								e.Graphics.FillRectangle(gBrush,tabTextArea.X + tabTextArea.Width - 16,4, tabTextArea.Height-5,tabTextArea.Height-5);
								e.Graphics.DrawRectangle(Pens.White, tabTextArea.X + tabTextArea.Width - 16, 4,tabTextArea.Height-5, tabTextArea.Height-5);
								
								using(Pen p = new Pen(Color.White, 2.0f))
								{
									e.Graphics.DrawLine(p, tabTextArea.X + tabTextArea.Width - 13, 7, tabTextArea.X + tabTextArea.Width - 6, 14);
									e.Graphics.DrawLine(p, tabTextArea.X + tabTextArea.Width - 13, 14, tabTextArea.X + tabTextArea.Width - 6, 7);
								}
							}

							path.Dispose();
						}

					}
					else
					{
						
						//Gradient
						tabTextArea = (RectangleF)this.GetTabRect(i);

						GraphicsPath path = new GraphicsPath();
						path.AddRectangle(tabTextArea);
						// The brush is plain white and fills the header before any blend is set,
						// so the selected tab's background is flat white with a dark gray outline.
						using(LinearGradientBrush gBrush = new LinearGradientBrush(tabTextArea,Color.White,Color.White,LinearGradientMode.Vertical))
						{
							
							e.Graphics.FillPath(gBrush, path);

							ColorBlend cBlend = new ColorBlend(3);
							cBlend.Colors = new Color[] 
							{ 
								SystemColors.ControlLightLight, 
								Color.FromArgb(255,SystemColors.Control), 
								SystemColors.ControlLight,
								SystemColors.Control
							};
							cBlend.Positions = new float[] {0.0F, 0.4F, 0.5f, 1.0F};
			    
							gBrush.InterpolationColors = cBlend;
							
							using(Pen p = new Pen(Color.DarkGray))
							{
								e.Graphics.DrawPath(p, path);
							}

							if(this.closeButtonEnabled)
							{

								// With the positions 0, 0.4, 0.5, 1 set above, equal colors on
								// each side give the selected tab's close box a lighter upper and
								// darker lower red band that change sharply near mid-height.
								cBlend.Colors = new Color[] 
								{ 
									Color.FromArgb(255,231,164,152),
									Color.FromArgb(255,231,164,152), 
									Color.FromArgb(255,197,98,79),
									Color.FromArgb(255,197,98,79)
								};
				
								gBrush.InterpolationColors = cBlend;
				
								e.Graphics.FillRectangle(gBrush,tabTextArea.X + tabTextArea.Width - 16,4, tabTextArea.Height-5,tabTextArea.Height-5);
								e.Graphics.DrawRectangle(Pens.White, tabTextArea.X + tabTextArea.Width - 16, 4,tabTextArea.Height-5, tabTextArea.Height-5);
				
								using(Pen p = new Pen(Color.White, 2.0f))
								{
									e.Graphics.DrawLine(p, tabTextArea.X + tabTextArea.Width - 13, 7, tabTextArea.X + tabTextArea.Width - 6, 14);
									e.Graphics.DrawLine(p, tabTextArea.X + tabTextArea.Width - 13, 14, tabTextArea.X + tabTextArea.Width - 6, 7);
								}
							}
							path.Dispose();
						}

					}
					

					// Header text is drawn last, over the gradient, in the page's own ForeColor,
					// offset 4 right and 2 down from the tab's top-left corner.
					string tabHeader = this.TabPages[i].Text;
					
					SolidBrush tabBrush = new SolidBrush(this.TabPages[i].ForeColor);
				
					e.Graphics.DrawString(tabHeader, this.Font, tabBrush,new PointF(tabTextArea.Location.X + 4,tabTextArea.Location.Y + 2));
					
				}
			
				
			}
		}

		 
		/// <summary>
		/// Redraws every close box in its resting color when the pointer leaves the control,
		/// clearing any hover highlight left by OnMouseMove; nothing is drawn when
		/// CloseButtonEnabled is false.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			// Drawing through CreateGraphics bypasses OnDrawItem and is not kept, so the next full
			// repaint draws over it.
			Graphics g = this.CreateGraphics();
			g.SmoothingMode = SmoothingMode.AntiAlias;

			RectangleF tabTextArea = RectangleF.Empty;
			for (int i = 0 ; i < this.TabCount ; i++)
			{
				
				if(this.SelectedIndex != i)
				{
					tabTextArea = (RectangleF)this.GetTabRect(i);
					if(this.closeButtonEnabled)
					{
						
						GraphicsPath path = new GraphicsPath();
						path.AddRectangle(tabTextArea);

						using(LinearGradientBrush gBrush = new LinearGradientBrush(tabTextArea,SystemColors.Control,SystemColors.ControlLight,LinearGradientMode.Vertical))
						{
							ColorBlend cBlend = new ColorBlend(3);
							cBlend.Colors = new Color[] 
							{ 
								SystemColors.ActiveBorder, 
								SystemColors.ActiveBorder, 
								SystemColors.ActiveBorder,
								SystemColors.ActiveBorder
							};

							cBlend.Positions = new float[] { 0.0f, 0.4f, 0.5f, 1.0f };
								
							gBrush.InterpolationColors = cBlend;
								
							g.FillRectangle(gBrush,tabTextArea.X + tabTextArea.Width - 16,4, tabTextArea.Height-5,tabTextArea.Height-5);
							g.DrawRectangle(Pens.White, tabTextArea.X + tabTextArea.Width - 16, 4,tabTextArea.Height-5, tabTextArea.Height-5);
								
							using(Pen p = new Pen(Color.White, 2.0f))
							{
								g.DrawLine(p, tabTextArea.X + tabTextArea.Width - 13, 7, tabTextArea.X + tabTextArea.Width - 6, 14);
								g.DrawLine(p, tabTextArea.X + tabTextArea.Width - 13, 14, tabTextArea.X + tabTextArea.Width - 6, 7);
							}
							
						}
						path.Dispose();

					}

				}
				else
				{

					tabTextArea = (RectangleF)this.GetTabRect(i);
					if(this.closeButtonEnabled)
					{
						
						GraphicsPath path = new GraphicsPath();
						path.AddRectangle(tabTextArea);

						using(LinearGradientBrush gBrush = new LinearGradientBrush(tabTextArea,SystemColors.Window,SystemColors.Window,LinearGradientMode.Vertical))
						{
							ColorBlend cBlend = new ColorBlend(3);
							cBlend.Positions = new float[] { 0.0f, 0.4f, 0.5f, 1.0f };
							cBlend.Colors = new Color[] 
												{ 
													Color.FromArgb(255,231,164,152),
													Color.FromArgb(255,231,164,152),
													Color.FromArgb(255,197,98,79), 
													Color.FromArgb(255,197,98,79)
												};
				
							gBrush.InterpolationColors = cBlend;
				
							g.FillRectangle(gBrush,tabTextArea.X + tabTextArea.Width - 16,4, tabTextArea.Height-5,tabTextArea.Height-5);
							g.DrawRectangle(Pens.White, tabTextArea.X + tabTextArea.Width - 16, 4,tabTextArea.Height-5, tabTextArea.Height-5);
				
							using(Pen p = new Pen(Color.White, 2.0f))
							{
								g.DrawLine(p, tabTextArea.X + tabTextArea.Width - 13, 7, tabTextArea.X + tabTextArea.Width - 6, 14);
								g.DrawLine(p, tabTextArea.X + tabTextArea.Width - 13, 14, tabTextArea.X + tabTextArea.Width - 6, 7);
							}
							
						}
						path.Dispose();

					}

				}
				
			}
			g.Dispose();
		}


		/// <summary>
		/// Skipped in design mode. Each tab's close box under the pointer gets a brighter red; a
		/// box not under it is reset to its resting color only on unselected tabs, so the selected
		/// tab's box keeps whatever was last drawn until OnMouseLeave or a repaint.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(!this.DesignMode)
			{
				Graphics g = this.CreateGraphics();
				g.SmoothingMode = SmoothingMode.AntiAlias;

				for (int i = 0 ; i < this.TabCount ; i++)
				{
					RectangleF clsBtnArea = (RectangleF)this.GetTabRect(i);
					// Same square as OnDrawItem: a tab at X=50, Width=80, Height=20 gives a 15x15
					// box at (114,4), and the cross's X+3..X+10 equals the header's
					// X+Width-13..X+Width-6.
					clsBtnArea = new RectangleF(clsBtnArea.X + clsBtnArea.Width - 16, 4, clsBtnArea.Height-5, clsBtnArea.Height - 5);
					if(this.closeButtonEnabled)
					{
						Point p = new Point(e.X, e.Y);
						if(clsBtnArea.Contains(p))
						{
							using(LinearGradientBrush gBrush = new LinearGradientBrush(clsBtnArea,SystemColors.Control,SystemColors.ControlLight,LinearGradientMode.Vertical))
							{
								ColorBlend cBlend = new ColorBlend(3);
								cBlend.Colors = new Color[] 
													{ 
														Color.FromArgb(255,252,193,183), 
														Color.FromArgb(255,252,193,183), 
														Color.FromArgb(255,210,35,2),
														Color.FromArgb(255,210,35,2)
													};
								cBlend.Positions = new float[] { 0.0f, 0.4f, 0.5f, 1.0f };
								
								gBrush.InterpolationColors = cBlend;
								
						        g.FillRectangle(gBrush, clsBtnArea);
								g.DrawRectangle(Pens.White, clsBtnArea.X, 4, clsBtnArea.Height, clsBtnArea.Height);
								
								using(Pen pg = new Pen(Color.White, 2.0f))
								{
									g.DrawLine(pg, clsBtnArea.X + 3, 7, clsBtnArea.X + 10, 14);
									g.DrawLine(pg, clsBtnArea.X + 3, 14, clsBtnArea.X + 10, 7);
								}
							}
						}
						else
						{
							if(this.SelectedIndex != i)
							{
								using(LinearGradientBrush gBrush = new LinearGradientBrush(clsBtnArea,SystemColors.Window,SystemColors.Window,LinearGradientMode.Vertical))
								{
									ColorBlend cBlend = new ColorBlend(3);
									cBlend.Colors = new Color[] 
													{ 
													SystemColors.ActiveBorder, 
													SystemColors.ActiveBorder, 
													SystemColors.ActiveBorder,
													SystemColors.ActiveBorder
													};
									cBlend.Positions = new float[] { 0.0f, 0.4f, 0.5f, 1.0f };
								
									gBrush.InterpolationColors = cBlend;
								
									g.FillRectangle(gBrush, clsBtnArea);
									g.DrawRectangle(Pens.White, clsBtnArea.X, 4, clsBtnArea.Height, clsBtnArea.Height);
								
									using(Pen pg = new Pen(Color.White, 2.0f))
									{
										g.DrawLine(pg, clsBtnArea.X + 3, 7, clsBtnArea.X + 10, 14);
										g.DrawLine(pg, clsBtnArea.X + 3, 14, clsBtnArea.X + 10, 7);
									}
								}
							}
						}
					}
				}
				g.Dispose();
			}

		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The base selects the clicked tab first (Mono's TabControl does it in its MouseDown
			// handler), so the close box below is that of the tab now selected.
			base.OnMouseDown(e);
			if(!this.DesignMode)
			{
				// SelectedIndex is -1 when there are no pages; returning here keeps -1 away from
				// GetTabRect and TabPages.
				if(this.SelectedIndex < 0)
					return;

				RectangleF clsBtnArea = (RectangleF)this.GetTabRect(this.SelectedIndex);

				clsBtnArea = new RectangleF(clsBtnArea.X + clsBtnArea.Width - 16, 4, clsBtnArea.Height-5, clsBtnArea.Height - 5);
				if(closeButtonEnabled)
				{
					Point p = new Point(e.X, e.Y);
					if(clsBtnArea.Contains(p))
					{
						if(this.confirmOnClose)
						{
							// The confirmation text formats the page's Name, not its header Text,
							// into the resource string.
							string msg = String.Format(NortaZaStrings.strCloseTabConfirmation,TabPages[SelectedIndex].Name);
							if(MessageBox.Show( msg, NortaZaStrings.strConfirmClose, MessageBoxButtons.YesNo)==DialogResult.No)
								return;
						}
						if(this.OnClose != null)
						{
							this.OnClose(this, new CloseEventArgs(this.SelectedIndex));
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Event data for OnClose holding the index of the tab whose close box was pressed; the
	/// constructor always replaces the -1 field default.
	/// </summary>
	public class CloseEventArgs : EventArgs
	{
		private int nTabIndex=-1;
		public CloseEventArgs(int nTabIndex)
		{
			this.nTabIndex = nTabIndex;
		}

		public int TabIndex
		{
			get
			{
				return this.nTabIndex;
			}

			set
			{
				this.nTabIndex = value;
			}
		}

	}


}
