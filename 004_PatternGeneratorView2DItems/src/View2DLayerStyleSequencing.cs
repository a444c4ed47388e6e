/*
 * Provides the 2D view used to sequence how the boxes of a layer style are picked by a gripper and
 * placed on a build station, one cycle at a time. A left click on a free box outline moves the
 * chosen gripper box onto it. Repeated clicks step through the gripper's boxes and rotations, and
 * a click on an enabled gripper drop zone commits the drop. When a cycle has no box left to place,
 * a new cycle is created. Both the loaded context and the pattern file helper must be set before
 * clicks have any effect, and placement and cycle changes go through the helper's command methods.
 * Painting adds status text, a gray overlay when drops are disabled, and a robot marker that is
 * pinned to the view edge when the robot lies off screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.View2DItems
{
	/// <summary>
	/// View that adds sequencing behaviour on top of View2D, working on one active sequencing
	/// context at a time.
	/// </summary>
	public class View2DLayerStyleSequencing : View2D
	{
		/// <summary>
		/// Active context; null when none is loaded, and most handlers below then do nothing.
		/// </summary>
		protected View2DContextLayerStyleSequencing view2DContextLayerStyleSequencing;
		/// <summary>
		/// Built once in the constructor and offered in the context menu only while a placement is
		/// selected.
		/// </summary>
		protected ToolStripMenuItem placementSetApproachVectorCommandMenuItem;
		
		protected List<View2DItemBoxSqueleton> listOfBoxSqueletonItems = null;

		/// <summary>
		/// Source of placements, cycles, validation and commands, set through SetPatternFileHelper;
		/// while it is null, clicks and the status overlays are ignored.
		/// </summary>
		protected PatternFileManager.PatternFileHelper patternFileHelper = null;

		/// <summary>
		/// Set while the automatic search replays the click, so the recursive OnControlMouseUp
		/// calls do not start a nested search.
		/// </summary>
		private bool bRunningSearch = false;
		/// <summary>
		/// Mouse arguments of the last click that landed on a usable box outline, kept so
		/// PerFormClickOnLastHitSkeleton can replay it; reset on every processed left click and
		/// when a new cycle starts.
		/// </summary>
		private MouseEventArgs lastHitItemSqueletonMouseEventArgs = null;
		/// <summary>
		/// True only for the click that follows the creation of a new cycle, so that click does not
		/// rotate the gripper; it is reset at the end of every mouse-up.
		/// </summary>
		private bool bNewCycleAdded = false;



		/// <summary>
		/// Hides the cursor readout, shows the axes and turns off rectangle selection, because
		/// items here are moved by clicks and not by selecting them.
		/// </summary>
		public View2DLayerStyleSequencing() : base()
		{
			view2DContextLayerStyleSequencing = null;
			this.DisplayCursorPosition = false;
			this.DisplayAxis = true;
			patternFileHelper = null;
			this.RectangleSelectionEnabled = false;
			placementSetApproachVectorCommandMenuItem = new ToolStripMenuItem();
			placementSetApproachVectorCommandMenuItem.Text = View2DStrings.strDefineApproachVector;
			placementSetApproachVectorCommandMenuItem.Image = Properties.Resources.ArrowAll;
			// Hooked to MouseUp rather than Click, so the command runs when a mouse button is
			// released over the menu item.
			placementSetApproachVectorCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandPlacementSetApproachVector);
		}

		public void SetPatternFileHelper(PatternFileManager.PatternFileHelper patternFileHelper)
		{
			this.patternFileHelper = patternFileHelper;
		}
		public View2DContextLayerStyleSequencing GetActiveContext()
		{
			return view2DContextLayerStyleSequencing;
		}

		/// <summary>
		/// No resources of its own are released; disposal is left to the base view.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The base context is loaded first, so the base view is ready before the typed reference
		/// is stored and the view is fitted to the items.
		/// </summary>
		public void LoadContextLayerStyleSequencing(View2DContextLayerStyleSequencing view2DContext, bool adjustScaleToFitItems)
		{
			base.LoadContext(view2DContext);
			
			view2DContextLayerStyleSequencing = view2DContext;
			
			if (view2DContextLayerStyleSequencing.listOfBuildStationItems != null)
			{
				if (adjustScaleToFitItems)
				{
					double aHundredPercent = 100.00;
					// Fits the view at 100 percent to the four build station items that start at
					// index PalletOverhangTop; GetRange needs at least four items from that index
					// on.
					this.AdjustScaleAndPositionToItems(view2DContextLayerStyleSequencing.listOfBuildStationItems.GetRange(BuildStationItems.PalletOverhangTop, 4), aHundredPercent);
				}
			}
		}
		/// <summary>
		/// Clears the typed context after the base unload and repaints, so nothing of the old
		/// context stays on screen.
		/// </summary>
		public void UnLoadContextLayerStyleSequencing()
		{
			base.UnLoadContext();
			
			view2DContextLayerStyleSequencing = null;

			this.control.Invalidate();
		}

		/// <summary>
		/// The approach vector item is added only when a context is loaded and its placementId is
		/// non-zero; the base menu entries follow it.
		/// </summary>
		public override void GetContextualMenu(ToolStripItemCollection toolStripItemCollection)
		{
			if (view2DContextLayerStyleSequencing != null)
			{
				if (view2DContextLayerStyleSequencing.placementId != 0)
				{
				    toolStripItemCollection.Add(this.placementSetApproachVectorCommandMenuItem);
				}
			}
			
			base.GetContextualMenu(toolStripItemCollection); // Parent method
		}

		protected override void OnControlPaint(object sender, PaintEventArgs e)
		{
			// Paint
			base.OnControlPaint(sender, e);
		}

		protected override void OnControlMouseMove(object sender, MouseEventArgs e)
		{
			base.OnControlMouseMove(sender, e);
		}
		/// <summary>
		/// Handles a click in three stages: commit a drop on a gripper zone, or find a free box
		/// outline under the cursor; move the chosen gripper box there, searching for a fit if no
		/// zone is enabled; then start a new cycle if the current one is full. The method calls
		/// itself during the search, so every stage must accept the same arguments repeatedly.
		/// </summary>
		protected override void OnControlMouseUp(object sender, MouseEventArgs e)
		{
			base.OnControlMouseUp(sender, e);
			
			// Raised when the current cycle has no box left; the new cycle is only created after
			// everything else, at the end of the method.
			bool bStartNewCycle = false;
			
			// Only left clicks on a loaded context with drops enabled are handled; the disabled
			// state matches the gray overlay painted in PaintScreenOriented.
			if (e.Button == MouseButtons.Left && this.view2DContextLayerStyleSequencing != null && this.view2DContextLayerStyleSequencing.EnableDrops) // To disable drag and drop at change page
			{
				if (this.view2DContextLayerStyleSequencing != null && this.patternFileHelper != null)
				{
					double worldX = 0;
					double worldY = 0;
					bool bHitGripper = false;
					
					// The click is converted to world coordinates once, and both the drop zone
					// test and the outline test use the same point.
					this.ScreenToWorldCoordinates(e.X, e.Y, ref worldX, ref worldY);
					View2DItem hitItemGripper = this.GetCursorHitItem(worldX, worldY);
					View2DItem hitItemSqueleton = null;
					
					// A hit on one of the gripper's drop zones counts even if the zone is
					// disabled, so such a click never falls through to the outline search.
					if (this.view2DContextLayerStyleSequencing.gripper != null && hitItemGripper != null)
					{
						if (this.view2DContextLayerStyleSequencing.gripper.listOfZoneDropItems.Contains(hitItemGripper))
						{
							bHitGripper = true;
							if (hitItemGripper.SelectionEnabled)
							{
								PatternFileManager.Placement placement = this.patternFileHelper.FindPlacement(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId, this.view2DContextLayerStyleSequencing.placementId);
								
								// A drop zone item carries its zone number as a boxed int in
								// ObjectData; the cast throws for any other value.
								int nGripperZone = (int)hitItemGripper.ObjectData;
								
								bool actionRunning = this.patternFileHelper.CommandCyclePlacementSetGripperZoneAction(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId, this.view2DContextLayerStyleSequencing.placementId, nGripperZone, 1);
								
								if (actionRunning)
								{
									// Boxes and outlines are refreshed after the drop, and the
									// zone is disabled so the same zone cannot be dropped twice.
									this.view2DContextLayerStyleSequencing.UpdateBoxesAndBoxSqueletons();
									
									hitItemGripper.SelectionEnabled = false;
									
									// If nothing is left to place, a new cycle is requested.
									// Otherwise bDroppedBox makes the next outline click add a new
									// placement first.
									if (this.patternFileHelper.GetCycleNumberOfBoxLeftToPlace(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId) == 0)
									{
										this.view2DContextLayerStyleSequencing.bDroppedBox = false;
										
										bStartNewCycle = true;
									}
									else
									{
										this.view2DContextLayerStyleSequencing.bDroppedBox = true;
									}
								}
							}
						}
					}
					{
						// The outline search runs only when the click missed every drop zone, and
						// only on the cycle's last placement while boxes remain to be placed.
						if (!bHitGripper)
						{
							PatternFileManager.Placement placement = this.patternFileHelper.FindPlacement(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId, this.view2DContextLayerStyleSequencing.placementId);
							
							if (placement != null)
							{
								bool bLastPlacement = this.patternFileHelper.IsLastPlacement(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId, this.view2DContextLayerStyleSequencing.placementId);
								
								if (bLastPlacement)
								{									
									int nbBoxesLeft = this.patternFileHelper.GetCycleNumberOfBoxLeftToPlace(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId);
									
									if (nbBoxesLeft > 0)
									{
										{
											foreach (View2DItem boxSqueletonView2DItem in this.view2DContextLayerStyleSequencing.listOfBoxSqueletonOnBuildStation)
											{
												// Takes the first box outline on the build station
												// that contains the click point.
												if (boxSqueletonView2DItem.IntersectWith(worldX, worldY, 1, 1, 0, 0, 0))
												{
													hitItemSqueleton = boxSqueletonView2DItem;
													
													foreach (View2DItemBox boxView2DItem in this.view2DContextLayerStyleSequencing.listOfBoxOnBuildStation)
													{
														// An outline already covered by a matching box is
														// not free, so the hit is discarded; the third
														// argument is true when product labels are
														// considered or the box's top and bottom overlaps
														// differ.
														if (Calcul.RectangularIsMatching(boxView2DItem.Rectangular, boxSqueletonView2DItem.Rectangular, this.patternFileHelper.patternInfo.ConsiderProductLabels == 1 || boxView2DItem.TopOverlap != boxView2DItem.BottomOverlap, 1))
														{
															hitItemSqueleton = null;
														}
													}
													
													// Stops at the first outline under the cursor, even
													// if it was discarded, so overlapping outlines
													// behind it are never tried.
													break;
												}
											}
										}
									}
								}
							}
						}
					}
					
					// Cleared on every handled click, so a replay only ever repeats a click that
					// found a free outline.
					lastHitItemSqueletonMouseEventArgs = null;
				
					if (hitItemSqueleton != null)
					{
						lastHitItemSqueletonMouseEventArgs = e;
						
						// A drop was committed on an earlier click: a new placement is added while
						// boxes remain, or a new cycle is requested, before this click moves
						// anything.
						if (this.view2DContextLayerStyleSequencing.bDroppedBox)
						{
							this.view2DContextLayerStyleSequencing.bDroppedBox = false;
							
							if (this.patternFileHelper.GetCycleNumberOfBoxLeftToPlace(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId) != 0)
							{
								int newPlacementId = 0;
								
								this.patternFileHelper.CommandCycleAddNewPlacement(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId, out newPlacementId);
							}
							else
							{
								bStartNewCycle = true;
							}
							
							this.view2DContextLayerStyleSequencing.Update();
						}
	
						int nbBoxOnGripperMinusBlank = this.view2DContextLayerStyleSequencing.listOfBoxOnGripper.Count;
						
						if (nbBoxOnGripperMinusBlank > 0)
						{
							// Clicking the same outline again advances to the next gripper box;
							// clicking a different outline keeps the current index and records the
							// new outline.
							if (this.view2DContextLayerStyleSequencing.lastHitItemSqueleton == hitItemSqueleton)
							{
								this.view2DContextLayerStyleSequencing.boxSelectedIndexOnGripper++;
							}
							else
							{
								this.view2DContextLayerStyleSequencing.lastHitItemSqueleton = hitItemSqueleton;
							}
							
							// Wraps the index, for example three boxes with index 2 on a repeat
							// click gives 3 % 3 = 0.
							this.view2DContextLayerStyleSequencing.boxSelectedIndexOnGripper %= nbBoxOnGripperMinusBlank;
							
							View2DItemBox view2DItemBoxPicked = (View2DItemBox)this.view2DContextLayerStyleSequencing.listOfBoxOnGripper[this.view2DContextLayerStyleSequencing.boxSelectedIndexOnGripper];
							
							// The gripper rotation only changes when the index wraps back to 0
							// after being non-zero, or on every click when the gripper holds a
							// single box, so all boxes are tried before a new rotation.
							if (this.view2DContextLayerStyleSequencing.boxSelectedIndexOnGripper == 0 && (this.view2DContextLayerStyleSequencing.lastBoxSelectedIndexOnGripper != 0 || nbBoxOnGripperMinusBlank == 1))
							{
								// When labels are considered and the picked box has a label
								// position with unequal top and bottom overlaps, the rotation is
								// forced back to 0 instead of cycling.
								if (this.patternFileHelper.patternInfo.ConsiderProductLabels == 0 || view2DItemBoxPicked.GetPackageLabelPosition() == 0 || view2DItemBoxPicked.TopOverlap == view2DItemBoxPicked.BottomOverlap)
								{
									if (bNewCycleAdded == false)
									{
										// Holds the absolute difference of LX and LY, for example
										// 400 and 399.95 give 0.05.
										double ratioLxLy = view2DItemBoxPicked.LX - view2DItemBoxPicked.LY;
										if (ratioLxLy < 0) ratioLxLy *= -1;
										
										
										// Nearly square boxes (difference under 0.1) step through
										// quarter turns 0, 1, 2, 3 and back to 0; other boxes
										// toggle between 0 and 2, and a value of 1 or 3 also
										// returns to 0.
										if (ratioLxLy < 0.1)
										{
											this.view2DContextLayerStyleSequencing.gripperIsFlipped += 1;
											this.view2DContextLayerStyleSequencing.gripperIsFlipped %= 4;
										}
										else
										{
											if (this.view2DContextLayerStyleSequencing.gripperIsFlipped != 0)
												this.view2DContextLayerStyleSequencing.gripperIsFlipped = 0;
											else
												this.view2DContextLayerStyleSequencing.gripperIsFlipped = 2;
										}
									}
								}
								else
								{
									this.view2DContextLayerStyleSequencing.gripperIsFlipped = 0;
								}
							}
							
							// Stored so the next click can tell whether the index has just wrapped
							// to 0.
							this.view2DContextLayerStyleSequencing.lastBoxSelectedIndexOnGripper = this.view2DContextLayerStyleSequencing.boxSelectedIndexOnGripper;
							
							// The other gripper boxes and the gripper are linked to the picked box
							// only around the position and orientation assignments below, and the
							// links are cleared right after, so no link outlives this click.
							view2DItemBoxPicked.ClearLinkedItems();
							
							foreach (View2DItemBox otherView2DItemBoxPicked in this.view2DContextLayerStyleSequencing.listOfBoxOnGripper)
							{
							    if (otherView2DItemBoxPicked == view2DItemBoxPicked)
							    	continue;
							    	
							    view2DItemBoxPicked.AddLinkedItem(otherView2DItemBoxPicked);
							}
							
							view2DItemBoxPicked.AddLinkedItem(this.view2DContextLayerStyleSequencing.gripper);

							view2DItemBoxPicked.CenterPositionX = hitItemSqueleton.CenterPositionX;
							view2DItemBoxPicked.CenterPositionY = hitItemSqueleton.CenterPositionY;
							// Rotation is the outline's orientation plus 90 degrees per flip, for
							// example outline 90 and gripperIsFlipped 2 give 270; the sum is not
							// wrapped to 360.
							view2DItemBoxPicked.Orientation = hitItemSqueleton.Orientation + (this.view2DContextLayerStyleSequencing.gripperIsFlipped * 90);
							
							view2DItemBoxPicked.ClearLinkedItems();
							
							// Reports the gripper as moved through the base view's handler after
							// its linked boxes were moved.
							base.OnItemPositionChanged(this.view2DContextLayerStyleSequencing.gripper);
							
							// Auto search for a (perfect) possible solution
							if (bRunningSearch == false)
							{
								this.view2DContextLayerStyleSequencing.UpdateBoxesAndBoxSqueletons();
	
								bool found = false;
			
								if (this.view2DContextLayerStyleSequencing.gripper.listOfZoneDropItems != null)
								{
									foreach (View2DItem aView2DItem in this.view2DContextLayerStyleSequencing.gripper.listOfZoneDropItems)
									{
										if (aView2DItem.SelectionEnabled)
										{
											found = true;
										}
									}
								}
								
								if (found == false)
								{
									bRunningSearch = true;

									int nCount = nbBoxOnGripperMinusBlank * 2;
									while (nCount > 0)
									{
										// This recursive call runs the whole handler again,
										// including its own reset of bNewCycleAdded at the end;
										// bRunningSearch keeps it from starting its own search.
										this.OnControlMouseUp(sender, e);
										nCount--;
			
										this.view2DContextLayerStyleSequencing.UpdateBoxesAndBoxSqueletons();
			
										if (this.view2DContextLayerStyleSequencing.gripper.listOfZoneDropItems != null)
										{
											foreach (View2DItem aView2DItem in this.view2DContextLayerStyleSequencing.gripper.listOfZoneDropItems)
											{
												if (aView2DItem.SelectionEnabled)
												{
													found = true;
													break;
												}
											}
										}

										if (found)
										{
											break;
										}
									}

									bRunningSearch = false;
								}
							}
						}
					}
				}
			}
			
			// Reset on every call, so the flag only protects the single click that follows the
			// creation of a cycle.
			bNewCycleAdded = false;
			
			if (bStartNewCycle == true)
			{
				int newCycleId = 0;
				
				// The new cycle uses the VirtualGripperIndex of the current cycle, and the replay
				// arguments are dropped because they belonged to the finished cycle.
				PatternFileManager.LayerBuildCycle nextCycle = this.patternFileHelper.FindCycle(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId);
				
				this.patternFileHelper.CommandAddNewCycle(this.view2DContextLayerStyleSequencing.layerStyleId, nextCycle.VirtualGripperIndex, ref newCycleId);
				
				this.lastHitItemSqueletonMouseEventArgs = null;
				
				bNewCycleAdded = true;
			}		
		}
		
		/// <summary>
		/// Replays the last click that found a free outline on the view's control; does nothing if
		/// no such click is recorded.
		/// </summary>
		public void PerFormClickOnLastHitSkeleton()
		{
			if (this.lastHitItemSqueletonMouseEventArgs != null)
			{
				OnControlMouseUp(this.control, this.lastHitItemSqueletonMouseEventArgs);
			}		
		}
		

		protected override void OnControlMouseDoubleClick(object sender, MouseEventArgs e)
		{
			base.OnControlMouseDoubleClick(sender, e);
		}

		/// <summary>
		/// Context menu handler that forwards to CommandPlacementSetApproachVector.
		/// </summary>
		private void OnCommandPlacementSetApproachVector(object sender, MouseEventArgs args)
		{
			this.CommandPlacementSetApproachVector();
		}
		/// <summary>
		/// Opens a dialog filled with the current placement's approach vector, truncated to int;
		/// only on OK is the new vector sent, and the context repaints only when the helper reports
		/// the action as running.
		/// </summary>
		public void CommandPlacementSetApproachVector()
		{
			if (this.patternFileHelper != null && this.view2DContextLayerStyleSequencing != null)
			{
				PatternFileManager.Placement placement = this.patternFileHelper.FindPlacement(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId, this.view2DContextLayerStyleSequencing.placementId);

				if (placement != null)
				{
					PlacementApproachVectorForm placementApproachVectorForm = new PlacementApproachVectorForm();

					placementApproachVectorForm.StartPosition = FormStartPosition.Manual;
					// Places the dialog so that its right edge sits two pixels right of the cursor
					// and its top is at the cursor.
					placementApproachVectorForm.SetBounds(Cursor.Position.X - placementApproachVectorForm.Width + 2, Cursor.Position.Y, placementApproachVectorForm.Width, placementApproachVectorForm.Height);
					placementApproachVectorForm.Text = string.Format(View2DStrings.strPlacementNum, this.view2DContextLayerStyleSequencing.placementId);
					placementApproachVectorForm.ApproachX = (int)placement.ApproachVector.X;
					placementApproachVectorForm.ApproachY = (int)placement.ApproachVector.Y;
					
					if (placementApproachVectorForm.ShowDialog() == DialogResult.OK)
					{
					    bool actionRunning = this.patternFileHelper.CommandCyclePlacementSetGripperApproach(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId, this.view2DContextLayerStyleSequencing.placementId, placementApproachVectorForm.ApproachX, placementApproachVectorForm.ApproachY);

						if (actionRunning)
						{
							this.view2DContextLayerStyleSequencing.Invalidate();
						}
					}
				}
			}
		}
		/// <summary>
		/// Sends a new drop height for the current placement; nothing happens without a helper, a
		/// context or an existing placement, and no repaint is requested.
		/// </summary>
		public void CommandPlacementSetDropHeight(int DropHeight)
		{
			if(patternFileHelper != null && view2DContextLayerStyleSequencing != null)
			{
				PatternFileManager.Placement placement = patternFileHelper.FindPlacement(view2DContextLayerStyleSequencing.layerStyleId, view2DContextLayerStyleSequencing.cycleId, view2DContextLayerStyleSequencing.placementId);
				if(placement != null)
				{
					bool actionRunning = patternFileHelper.CommandCyclePlacementSetDropHeight(view2DContextLayerStyleSequencing.layerStyleId, view2DContextLayerStyleSequencing.cycleId, view2DContextLayerStyleSequencing.placementId, DropHeight);
				}
			}
		}

		/// <summary>
		/// The robot item is placed and sized before the base world painting runs.
		/// </summary>
		protected override void PaintWorldOriented(Graphics graphics)
		{
			PaintRobotIcon();
			
			base.PaintWorldOriented(graphics);
		}

		/// <summary>
		/// Draws a centered header line with cycle and placement numbers at y = 34, then stacks one
		/// or two status lines below it, each offset by the height of the text.
		/// </summary>
		protected override void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
		{
			base.PaintScreenOriented(graphics, OrientationOnScreen, drawFont, drawBrush);
			
			bool bInvalidPick = false;
			
			if (this.view2DContextLayerStyleSequencing != null && this.patternFileHelper != null)
			{
				if (this.view2DContextLayerStyleSequencing.gripper != null)
				{
					string text = String.Format(View2DStrings.strCycleNumPlacementNum, this.view2DContextLayerStyleSequencing.cycleId, this.view2DContextLayerStyleSequencing.placementId);
					SizeF sizeOfString = graphics.MeasureString(text, drawFont);
					// Centers the text horizontally and shifts it 10 pixels right; for example,
					// with an 800 pixel wide view and 200 pixel wide text, x = 400 - 100 + 10 =
					// 310.
					float x = this.NbPixelLeftToRight / 2 - (sizeOfString.Width / 2) + 10;
					float y = 34;
			    		
			        graphics.DrawString(text, drawFont, drawBrush, x, y);
			        
			        // When the pick is invalid, only the invalid pick message follows. Otherwise a
			        // picking notice is added when nothing is placed yet, then either the
			        // placement error or the valid message.
			        PatternFileManager.ValidationResult validationResultPick = this.patternFileHelper.ValidatePick(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId);
			        
			        if (validationResultPick.Valid)
			        {
				        if (this.patternFileHelper.GetCycleNumberOfBoxPlaced(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId) == 0)
				        {
							text = View2DStrings.strCycleCurrentlyPicking;
							sizeOfString = graphics.MeasureString(text, drawFont);
							x = this.NbPixelLeftToRight / 2 - (sizeOfString.Width / 2) + 10;
							y += sizeOfString.Height;
				    		
				        	graphics.DrawString(text, drawFont, drawBrush, x, y);
				        }
				        
				        PatternFileManager.ValidationResult validationResultPlacement = this.patternFileHelper.ValidatePlacement(this.view2DContextLayerStyleSequencing.layerStyleId, this.view2DContextLayerStyleSequencing.cycleId, this.view2DContextLayerStyleSequencing.placementId);
				        
				        if (!validationResultPlacement.Valid)
				        {
							text = validationResultPlacement.Message;
							sizeOfString = graphics.MeasureString(text, drawFont);
							x = this.NbPixelLeftToRight / 2 - (sizeOfString.Width / 2) + 10;
							y += sizeOfString.Height;
				    		
				        	graphics.DrawString(text, drawFont, drawBrush, x, y);
				        }
				        else if (this.view2DContextLayerStyleSequencing.gripper.listOfZoneDropItems.Where(z => z.SelectionEnabled).Count() > 0)
				        {
							text = View2DStrings.strCyclePlacementIsValid;
							sizeOfString = graphics.MeasureString(text, drawFont);
							x = this.NbPixelLeftToRight / 2 - (sizeOfString.Width / 2) + 10;
							y += sizeOfString.Height;

				        	graphics.DrawString(text, drawFont, drawBrush, x, y);
				        }
			        }
			        else
			        {
						text = View2DStrings.strCyclePickIsInvalid;
						sizeOfString = graphics.MeasureString(text, drawFont);
						x = this.NbPixelLeftToRight / 2 - (sizeOfString.Width / 2) + 10;
						y += sizeOfString.Height;

			        	graphics.DrawString(text, drawFont, drawBrush, x, y);
			        }
				}
			}
			
			// When drops are disabled, a gray bitmap is stretched over the whole control to show
			// that clicks are ignored.
			if (this.control != null)
			{
				if (this.view2DContextLayerStyleSequencing != null && (!this.view2DContextLayerStyleSequencing.EnableDrops || bInvalidPick))
				{
					// To disable drag and drop at change page
					graphics.DrawImage(BitmapFactory.BaseBitmapGrayA48.Bitmap, 0, 0, this.control.Width, this.control.Height);
				}
			}
			
		}
		
		/// <summary>
		/// After the base handling, a moved gripper is written back to the current placement as a
		/// tool center point; other items are ignored, and nothing is written without a gripper
		/// row.
		/// </summary>
		protected override void OnItemsPositionChanged(IEnumerable<View2DItem> listOfItems, bool bFromMouse = true)
		{
			base.OnItemsPositionChanged(listOfItems, bFromMouse);
			
			if (this.patternFileHelper != null && this.view2DContextLayerStyleSequencing != null)
			{
				foreach (View2DItem view2DItem in listOfItems)
				{
					if (view2DItem == view2DContextLayerStyleSequencing.gripper)
					{
						if(patternFileHelper.GripperRow != null)
						{
							View2DItemGripper gripper = view2DContextLayerStyleSequencing.gripper;
							
							double centerGripperPositionX = view2DItem.CenterPositionX;
							double centerGripperPositionY = view2DItem.CenterPositionY;
							
							// The coordinates are passed by ref and hold the tool center point
							// after this call, converted from the gripper's center and
							// orientation.
							patternFileHelper.GetGripperTCPFromCenterCoord(patternFileHelper.GripperRow, ref centerGripperPositionX, ref centerGripperPositionY, (double)view2DItem.Orientation);
						
							bool bActionRunning = patternFileHelper.CommandCyclePlacementSetGripperPosition(view2DContextLayerStyleSequencing.layerStyleId, view2DContextLayerStyleSequencing.cycleId, view2DContextLayerStyleSequencing.placementId, centerGripperPositionX, centerGripperPositionY, view2DItem.Orientation);
						
							if (bActionRunning)
							{
								view2DContextLayerStyleSequencing.Invalidate();
							}
						}
					}
				}
			}			
		}
		
		/// <summary>
		/// Places the robot item for painting. A robot at (0, 0) gets zero size. A robot whose 200
		/// by 200 footprint is visible is drawn there at full size. Otherwise a small icon is
		/// pinned inside the nearest view edge or corner, with an arrow toward the robot.
		/// </summary>
		protected void PaintRobotIcon()
		{
			int maxPixels = this.NbPixelLeftToRight;
			int maxHeight = this.NbPixelTopBottom;
			
			if (this.view2DContextLayerStyleSequencing != null && this.patternFileHelper != null && this.patternFileHelper.buildStationInDataSet != null)
			{
				if (this.patternFileHelper.buildStationInDataSet.RobotPositionX != 0 || this.patternFileHelper.buildStationInDataSet.RobotPositionY != 0)
				{
					Rectangular centerRectangleScreenStatic = new Rectangular();
					
					centerRectangleScreenStatic.centerX = this.patternFileHelper.buildStationInDataSet.RobotPositionX;
					centerRectangleScreenStatic.centerY = this.patternFileHelper.buildStationInDataSet.RobotPositionY;
					centerRectangleScreenStatic.length = 200;
					centerRectangleScreenStatic.width = 200;
					
					centerRectangleScreenStatic.UpdateLXLY();
					
					// Converts the view's pixel extents to world units, for example 1000 pixels at
					// scale 0.5 give 2000.
					double maxPixelsToWorld = maxPixels / this.context.Scale;
					double maxHeightToWorld = maxHeight / this.context.Scale;
					
					this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionZ = ItemLevelZ.RobotTag;
					
					// The previous bitmap is disposed and replaced with a fresh clone on every
					// paint, so arrows from earlier paints do not pile up on the icon.
					this.view2DContextLayerStyleSequencing.robotView2DItem.Bitmap.Dispose();
					this.view2DContextLayerStyleSequencing.robotView2DItem.Bitmap = BitmapFactory.RobotIcon.Clone();
					
					// At 90 or 270 degrees the screen's width and height lie along the other world
					// axes, so the two extents are swapped in the visibility test and in the edge
					// clamps.
					if (context.Orientation == 90 || context.Orientation == 270)
					{
						if (!Calcul.Intersect2D(centerRectangleScreenStatic, context.CenterPositionX, context.CenterPositionY, maxHeightToWorld, maxPixelsToWorld, Precision.GetCurrentIntersectPrecision()))
						{
							int pressureZoneAngular_X = 0;
							int pressureZoneAngular_Y = 0;
							
							// The off-screen icon is square with a side of one twentieth of the
							// visible width, for example 2000 world units give 100.
							double lengthRect = maxPixelsToWorld / 20;
							double widthRect = maxPixelsToWorld / 20;

							this.view2DContextLayerStyleSequencing.robotView2DItem.Length = lengthRect;
							this.view2DContextLayerStyleSequencing.robotView2DItem.Width = widthRect;
							this.view2DContextLayerStyleSequencing.robotView2DItem.UpdateLXLY();

							if (this.patternFileHelper.buildStationInDataSet.RobotPositionX < context.CenterPositionX - maxHeightToWorld / 2)
							{
								// Pins the icon inside the left edge by half its size, for example
								// view center 0, extent 2000 and LX 100 give -1000 + 50 = -950.
								this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionX = context.CenterPositionX - maxHeightToWorld/ 2 + (this.view2DContextLayerStyleSequencing.robotView2DItem.LX / 2);
								pressureZoneAngular_X = -1;

								if (this.patternFileHelper.buildStationInDataSet.RobotPositionY < context.CenterPositionY - maxPixelsToWorld / 2)
								{
									pressureZoneAngular_Y = -1;
									this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = context.CenterPositionY - maxPixelsToWorld / 2 + (this.view2DContextLayerStyleSequencing.robotView2DItem.LY / 2);
								}
								else if (this.patternFileHelper.buildStationInDataSet.RobotPositionY >= context.CenterPositionY + maxPixelsToWorld / 2)
								{
									pressureZoneAngular_Y = 1;
									this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = context.CenterPositionY + maxPixelsToWorld / 2 - (this.view2DContextLayerStyleSequencing.robotView2DItem.LY / 2);
								}
							}
						
							// The direction pair, each -1, 0 or 1, selects the arrow bitmap; if
							// there is none for that pair, the icon is left without an arrow.
							ExtendedBitmap robotPressureIcon = BitmapFactory.GetApproachVector(pressureZoneAngular_X, pressureZoneAngular_Y);
							
							if (robotPressureIcon != null)
								this.view2DContextLayerStyleSequencing.robotView2DItem.Bitmap.Graphics.DrawImage(robotPressureIcon.Bitmap, 0, 0);
						}
						else
						{
							// The footprint is visible, so the robot is drawn at its real position
							// with the same 200 by 200 size used in the visibility test.
							this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionX = this.patternFileHelper.buildStationInDataSet.RobotPositionX;
							this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = this.patternFileHelper.buildStationInDataSet.RobotPositionY;
							this.view2DContextLayerStyleSequencing.robotView2DItem.Length = 200;
							this.view2DContextLayerStyleSequencing.robotView2DItem.Width = 200;
							this.view2DContextLayerStyleSequencing.robotView2DItem.UpdateLXLY();
						}
					}
					else
					{
						if (!Calcul.Intersect2D(centerRectangleScreenStatic, context.CenterPositionX, context.CenterPositionY, maxPixelsToWorld, maxHeightToWorld, Precision.GetCurrentIntersectPrecision()))
						{
							int pressureZoneAngular_X = 0;
							int pressureZoneAngular_Y = 0;
							
							double lengthRect = maxPixelsToWorld / 20;
							double widthRect = maxPixelsToWorld / 20;

							this.view2DContextLayerStyleSequencing.robotView2DItem.Length = lengthRect;
							this.view2DContextLayerStyleSequencing.robotView2DItem.Width = widthRect;

							this.view2DContextLayerStyleSequencing.robotView2DItem.UpdateLXLY();

							// Three horizontal cases (left of, right of, or within the visible
							// range), each split into the same three vertical cases; a coordinate
							// within range keeps the robot's real value and gives a direction of
							// 0.
							if (this.patternFileHelper.buildStationInDataSet.RobotPositionX < context.CenterPositionX - maxPixelsToWorld / 2)
							{
								this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionX = context.CenterPositionX - maxPixelsToWorld / 2 + (this.view2DContextLayerStyleSequencing.robotView2DItem.LX / 2);
								pressureZoneAngular_X = -1;
								
								if (this.patternFileHelper.buildStationInDataSet.RobotPositionY < context.CenterPositionY - maxHeightToWorld / 2)
								{
									pressureZoneAngular_Y = -1;
									this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = context.CenterPositionY - maxHeightToWorld / 2 + (this.view2DContextLayerStyleSequencing.robotView2DItem.LY / 2);
								}
								else if (this.patternFileHelper.buildStationInDataSet.RobotPositionY >= context.CenterPositionY + maxHeightToWorld / 2)
								{
									pressureZoneAngular_Y = 1;
									this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = context.CenterPositionY + maxHeightToWorld / 2 - (this.view2DContextLayerStyleSequencing.robotView2DItem.LY / 2);
								}
								else
								{
									this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = this.patternFileHelper.buildStationInDataSet.RobotPositionY;
								}
							}
							else if (this.patternFileHelper.buildStationInDataSet.RobotPositionX > context.CenterPositionX + maxPixelsToWorld / 2)
							{
								pressureZoneAngular_X = 1;
								this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionX = context.CenterPositionX + maxPixelsToWorld / 2 - (this.view2DContextLayerStyleSequencing.robotView2DItem.LX / 2);
								
								if (this.patternFileHelper.buildStationInDataSet.RobotPositionY < context.CenterPositionY - maxHeightToWorld / 2)
								{
									pressureZoneAngular_Y = -1;
									this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = context.CenterPositionY - maxHeightToWorld / 2 + (this.view2DContextLayerStyleSequencing.robotView2DItem.LY / 2);
								}
								else if (this.patternFileHelper.buildStationInDataSet.RobotPositionY > context.CenterPositionY + maxHeightToWorld / 2)
								{
									pressureZoneAngular_Y = 1;
									this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = context.CenterPositionY + maxHeightToWorld / 2 - (this.view2DContextLayerStyleSequencing.robotView2DItem.LY / 2);
								}
								else
								{
									this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = this.patternFileHelper.buildStationInDataSet.RobotPositionY;
								}
							}
							else
							{
								// The robot lies within the horizontal range, so only a vertical
								// arrow can result, or no arrow at all if it is within both
								// ranges.
								pressureZoneAngular_X = 0;
								this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionX = this.patternFileHelper.buildStationInDataSet.RobotPositionX;
								
								if (this.patternFileHelper.buildStationInDataSet.RobotPositionY < context.CenterPositionY - maxHeightToWorld / 2)
								{
									pressureZoneAngular_Y = -1;
									this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = context.CenterPositionY - maxHeightToWorld / 2 + (this.view2DContextLayerStyleSequencing.robotView2DItem.LY / 2);
								}
								else if (this.patternFileHelper.buildStationInDataSet.RobotPositionY >= context.CenterPositionY + maxHeightToWorld / 2)
								{
									pressureZoneAngular_Y = 1;
									this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = context.CenterPositionY + maxHeightToWorld / 2 - (this.view2DContextLayerStyleSequencing.robotView2DItem.LY / 2);
								}
								else
								{
									this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = this.patternFileHelper.buildStationInDataSet.RobotPositionY;
								}
							}
						
							ExtendedBitmap robotPressureIcon = BitmapFactory.GetApproachVector(pressureZoneAngular_X, pressureZoneAngular_Y);
							
							if (robotPressureIcon != null)
								this.view2DContextLayerStyleSequencing.robotView2DItem.Bitmap.Graphics.DrawImage(robotPressureIcon.Bitmap, 0, 0);
						}
						else
						{
							this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionX = this.patternFileHelper.buildStationInDataSet.RobotPositionX;
							this.view2DContextLayerStyleSequencing.robotView2DItem.CenterPositionY = this.patternFileHelper.buildStationInDataSet.RobotPositionY;
							this.view2DContextLayerStyleSequencing.robotView2DItem.Length = 200;
							this.view2DContextLayerStyleSequencing.robotView2DItem.Width = 200;
							this.view2DContextLayerStyleSequencing.robotView2DItem.UpdateLXLY();
						}
					}
				}
				else
				{
					// A robot position of (0, 0) is treated as no robot, and the item is shrunk to
					// zero size instead of being placed.
					this.view2DContextLayerStyleSequencing.robotView2DItem.Length = 0;
					this.view2DContextLayerStyleSequencing.robotView2DItem.Width = 0;
					this.view2DContextLayerStyleSequencing.robotView2DItem.UpdateLXLY();
				}
			}
		}
	
	}
}
