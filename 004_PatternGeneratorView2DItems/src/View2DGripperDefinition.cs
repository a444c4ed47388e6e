/*
 * A WinForms 2D view that shows one gripper from a loaded context and lets the user edit its grip
 * areas and sensors. Contextual menu commands add or remove rows in the pattern file data set
 * through the manager given to SetDataSetManager. Drag and resize overrides copy item positions
 * and sizes back into the matching GripAreaRow or SensorRow. For the four fork gripper types, the
 * manager recomputes the grip area and the view item is set back to the recomputed values; other
 * rows are committed with AcceptChanges. After each data change the context is invalidated so the
 * view redraws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using PatternGenerator.WinformExtensions;

using PatternGenerator.PatternFileManager;
using static PatternGenerator.PatternFileManager.Globals;

namespace PatternGenerator.View2DItems
{
    /// <summary>
    /// A class to manage and display gripper on windows.froms 2d view
    /// Derived class from View2D
    /// </summary>
    public class View2DGripperDefinition : View2D
    {
        /// <summary>
        /// Define items context from db information
        /// </summary>
        protected View2DContextGripperDefinition view2DContextGripperDefinition ;

        /// <summary>
        /// Reference to patern file manager
        /// </summary>
        protected PatternGenerator.PatternFileManager.PatternFileManager dataSetManager;

        /// <summary>
        /// Commands for the contextual menu
        /// </summary>
    
        protected ToolStripMenuItem addGripAreaCommandMenuItem;
        /// <summary>
        /// These menu items are created once in the constructor and reused on every menu build.
        /// GetContextualMenu decides which of them are added each time.
        /// </summary>
        protected ToolStripMenuItem removeGripAreaCommandMenuItem;
        protected ToolStripMenuItem addSensorCommandMenuItem;
        protected ToolStripMenuItem removeSensorCommandMenuItem;

    #region Constructor and operators
        /// <summary>
        /// Builds the four command items up front; Dispose releases them. The cursor position
        /// readout is turned off and the axes are shown for this view.
        /// </summary>
        public View2DGripperDefinition()
            : base()
        {
            // Stays null until LoadContextGripperDefinition runs; the menu and change handlers
            // test it before touching the gripper.
            view2DContextGripperDefinition = null;
            this.DisplayCursorPosition = false;
            this.DisplayAxis = true;
           
            addGripAreaCommandMenuItem =  new ToolStripMenuItem();
            addGripAreaCommandMenuItem.Text = View2DStrings.strAddGripArea;
            addGripAreaCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.GripArea; 
            // Every command is wired to MouseUp rather than Click, which is why the handlers take
            // MouseEventArgs.
            addGripAreaCommandMenuItem.MouseUp += OnCommandAddGripArea; 
                
            removeGripAreaCommandMenuItem = new ToolStripMenuItem();
            removeGripAreaCommandMenuItem.Text = View2DStrings.strRemoveGripArea;
            removeGripAreaCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.Delete;
            // The remove grip area and remove sensor commands share the same Delete image.
            removeGripAreaCommandMenuItem.MouseUp += OnCommandRemoveGripArea; 

            addSensorCommandMenuItem = new ToolStripMenuItem();
            addSensorCommandMenuItem.Text = View2DStrings.strAddSensor;
            addSensorCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.Sensor;
            addSensorCommandMenuItem.MouseUp += OnCommandAddSensor;
            
            removeSensorCommandMenuItem = new ToolStripMenuItem();
            removeSensorCommandMenuItem.Text = View2DStrings.strRemoveSensor;
            removeSensorCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.Delete;
            removeSensorCommandMenuItem.MouseUp += OnCommandRemoveSensor;           
           
        }


        /// <summary>
        /// Dispose operations
        /// </summary>
        /// <param name="disposing">disposing or not</param>
        protected override void Dispose(bool disposing)
        {
            // _disposed is read here but not set, and base.Dispose is called afterwards in every
            // case. The menu items are released only on the disposing path.
            if (!_disposed)
            {
                if (disposing)
                {
                    addGripAreaCommandMenuItem.Dispose();
                    removeGripAreaCommandMenuItem.Dispose();
                    addSensorCommandMenuItem.Dispose();
                    removeSensorCommandMenuItem.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    #endregion


        /// <summary>
        /// Set the reference to dataSetManager
        /// </summary>
        public void SetDataSetManager(PatternGenerator.PatternFileManager.PatternFileManager dataSetManager)
        {
            // Must be called before the menu or any change handler runs, since they read
            // dataSetManager.DataSet without a null check and would throw NullReferenceException.
            this.dataSetManager = dataSetManager;
        }

        /// <summary>
        /// Load a context for display
        /// </summary>
        /// <param name="view2DContext"></param>
        public void LoadContextGripperDefinition(View2DContextGripperDefinition view2DContext, bool adjustScaleToFitItems)
        {
            // The base class loads the context first, so AdjustScaleAndPositionToItems below works
            // on items that are already loaded. The typed reference is kept for the
            // gripper-specific lookups.
            base.LoadContext(view2DContext );
            view2DContextGripperDefinition = view2DContext;

            // adjust view to items
            if (view2DContextGripperDefinition.gripper != null)
            {
                if (adjustScaleToFitItems)
                {
                    // Only the gripper item goes into the list, so the fit is computed from the
                    // gripper alone and not from its grip areas or sensors. The ratio of 50 is
                    // interpreted by the base method.
                    double borderRatio = 50;
                    List<View2DItem> listOfItemsBorder = new List<View2DItem>();
                    listOfItemsBorder.Add(view2DContextGripperDefinition.gripper);
                    base.AdjustScaleAndPositionToItems(listOfItemsBorder, borderRatio);
                }
            }
        }


        /// <summary>
        /// The gripper is destroyed so clear content from 2D view
        /// </summary>
        public void UnLoadContextGripperZoningPick()
        {
            // Clears the base context and the typed reference, then invalidates the control so the
            // emptied view repaints.
            base.UnLoadContext();
            view2DContextGripperDefinition = null;
            control.Invalidate();
        }

        /// <summary>
        ///  Populate the contextual menu by elements pointing at parameter posOnScreen.
        /// </summary>
        /// <param name="toolStripItemCollection"></param>
        public override void GetContextualMenu(ToolStripItemCollection toolStripItemCollection)
        {
            // Gripper commands are offered only when both a data set and a context are loaded. The
            // base menu items are still added after this block in every case.
            if (dataSetManager.DataSet != null && view2DContextGripperDefinition != null)
            {
                // check for grip area
                bool bGripArea = false;
                bool bSensor = false;
                // _mouseDownRightHitItem is the item under the right click, and membership in the
                // two lists decides which remove commands appear. If the item is in neither list,
                // such as the gripper outline itself, or nothing was hit, only the add commands
                // are offered.
                if (_mouseDownRightHitItem != null)
                {
                    if (view2DContextGripperDefinition.gripper.listOfGripArea.Contains(_mouseDownRightHitItem))
                        bGripArea = true;
                    if (view2DContextGripperDefinition.gripper.listOfSensors.Contains(_mouseDownRightHitItem))
                        bSensor = true;
                }
           
                // The grip area commands depend on this row being found for gripperId. The add
                // sensor command does not use it and is always added inside this block.
                PatternGenerator.PatternFileManager.PalletizationDataSet.GripperRow gripperRow = 
                    dataSetManager.DataSet.Gripper.FindByGripperID(view2DContextGripperDefinition.gripperId);
     
                // add grip area command
                if (gripperRow != null)
                {
                    toolStripItemCollection.Add(addGripAreaCommandMenuItem);
                }

                // remove grip area command
                if (bGripArea && gripperRow != null)
                    toolStripItemCollection.Add(removeGripAreaCommandMenuItem);

                // add sensor command
                toolStripItemCollection.Add(addSensorCommandMenuItem);

                // remove sensor command
                if (bSensor)
                    toolStripItemCollection.Add(removeSensorCommandMenuItem);
            }

            // add base class contextual menu items after commands
            base.GetContextualMenu(toolStripItemCollection);
        }

    #region Protected virtual members

        protected override void OnControlResize(Object sender, EventArgs e)
        {
            // The pixel size is copied into the view so that painting, including the centred label
            // in PaintScreenOriented, uses the current width.
            this.NbPixelLeftToRight = control.Width;
            this.NbPixelTopBottom = control.Height;
            control.Invalidate();
        }   

        protected override void OnControlPaint(Object sender, PaintEventArgs e)
        {
            // This override and the mouse move override below only forward to the base class.
            base.OnControlPaint(sender, e);
        }

        protected override void OnControlMouseMove(object sender, MouseEventArgs e)
        {
            base.OnControlMouseMove(sender, e);
        }


        /// <summary>
        /// Overloaded to display information only for status bar (not zoom configuration here)
        /// </summary>
        /// <param name="graphics">Graphics</param>
        /// <param name="OrientationOnScreen">angle between 0 and 359</param>
        /// <param name="drawFont">font</param>
        /// <param name="drawBrush">brush</param>
        protected override void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
        {
            base.PaintScreenOriented(graphics, OrientationOnScreen, drawFont, drawBrush);
            
            // Display that the gripper is seen from bottom
            if (view2DContextGripperDefinition != null)
            {
                if (view2DContextGripperDefinition.gripper != null)
                {
                    // The label is drawn only while a gripper is loaded. It tells the user that
                    // the view shows the gripper from below.
                    String strGripperDisplayedFromButton = View2DStrings.strGripperDisplayedFromBottom;
                    SizeF sizeGripperDisplayedFromButton = graphics.MeasureString(strGripperDisplayedFromButton, drawFont);
                    // Centres the text horizontally and then shifts it 10 px to the right. For
                    // example, with an 800 px wide control and a 200 px wide string, left is 400 -
                    // 100 + 10 = 310.
                    float left = this.NbPixelLeftToRight / 2 - sizeGripperDisplayedFromButton.Width / 2f + 10;
                    // The label sits 30 px from the top, whatever the control size.
                    float top = 30;
                    graphics.DrawString(strGripperDisplayedFromButton, drawFont, drawBrush, left, top);
                }
            }
        }



        /// <summary>
        /// Save result of item position
        /// </summary>
        /// <param name="listOfItems">list of items modified</param>
        protected override void OnItemsPositionChanged(IEnumerable<View2DItem> listOfItems, bool bFromMouse = true)
        {
          
            // dirty : sens Y for gripper is inverted, position are from bottom, to avoid modify items we ovewrite position

            if (dataSetManager.DataSet != null && view2DContextGripperDefinition != null)
            {
                
                // Each changed item is first matched against the grip area list and then against
                // the sensor list. Items in neither list are not written to the data set, but they
                // are still passed to the base class at the end.
                foreach (View2DItem item in listOfItems)
                {
                     // during mouse move only display rounded values
                    if (bFromMouse)
                    {
                        // The item's position is adjusted before its coordinates are copied into
                        // the row. This happens only for mouse-driven changes.
                        UpdateItemPositionPrecision(item);
                    }
                    
                    if (view2DContextGripperDefinition.gripper.listOfGripArea.Contains(item))
                    {
                        // Items in listOfGripArea must carry a GripAreaRow in ObjectData. This
                        // cast is outside the try block, so another type would throw out of the
                        // handler.
                        PatternGenerator.PatternFileManager.PalletizationDataSet.GripAreaRow gripAreaRow = (PatternGenerator.PatternFileManager.PalletizationDataSet.GripAreaRow)item.ObjectData;
                        
                            gripAreaRow.CenterPositionX = item.CenterPositionX;
                            gripAreaRow.CenterPositionY = item.CenterPositionY;
                        
                        // update fork grip area if necessary to match fork with surface
                        try
                        {
                            PatternGenerator.PatternFileManager.PalletizationDataSet.GripperRow gripperRow = gripAreaRow.GripperRow;
                            if (gripperRow != null)
                            {
                                // The same four fork types are tested in OnItemsDimensionChanged;
                                // a new fork type has to be added in both places.
                                if (gripperRow.Type == (int)GripperType.ForkGripper || gripperRow.Type == (int)GripperType.ForkGripperSimple ||
                                    gripperRow.Type == (int)GripperType.ForkGripperBidirectionnalFixe || gripperRow.Type == (int)GripperType.ForkGripperMultiUnit)
                                {
                                    // The manager recomputes the grip area so that the fork
                                    // matches the surface. Only Y is then copied back to the item,
                                    // so the view shows the recomputed Y while X stays where it
                                    // was dragged.
                                    dataSetManager.UpdateForkGripperGripArea(gripperRow.GripperID);
                                    item.CenterPositionY = gripAreaRow.CenterPositionY;
                                }
                                else
                                {
                                    // For non-fork grippers, AcceptChanges commits the new centre
                                    // and marks the row as unchanged in the data set.
                                    gripAreaRow.AcceptChanges();
                                }
                            }

                            // force screen update
                            view2DContextGripperDefinition.Invalidate();
                        }
                        catch (Exception ex)
                        {
                            // The error is shown to the user and the loop goes on with the next
                            // item, so one failing row does not stop the others from being saved.
                            MessageBox.Show(ex.Message + ex.StackTrace);
                        }
                    }
                    else if (view2DContextGripperDefinition.gripper.listOfSensors.Contains(item))
                    {
                        // Sensors get no fork adjustment: the dragged centre is stored as it is
                        // and committed.
                        PatternGenerator.PatternFileManager.PalletizationDataSet.SensorRow sensorRow = (PatternGenerator.PatternFileManager.PalletizationDataSet.SensorRow)item.ObjectData;
                        sensorRow.CenterPositionX = item.CenterPositionX;
                        sensorRow.CenterPositionY = item.CenterPositionY;
                        try
                        {
                            sensorRow.AcceptChanges();

                            // force screen update
                            view2DContextGripperDefinition.Invalidate();
                        }
                        catch (Exception ex )
                        {
                            MessageBox.Show(ex.Message + ex.StackTrace);
                        }
                    }

                }
            }
          
            // Runs after the rows are updated, so the base class sees the data set already holding
            // the new positions.
            base.OnItemsPositionChanged(listOfItems,bFromMouse);
        }


        /// <summary>
        /// Save result of item position
        /// </summary>
        /// <param name="item">item</param>
        protected override void OnItemsDimensionChanged(View2DItem item)
        {
            // Here the base class runs before the rows are written, which is the opposite order
            // from OnItemsPositionChanged.
            base.OnItemsDimensionChanged( item);

            if (dataSetManager.DataSet != null && view2DContextGripperDefinition != null)
            {
                if (view2DContextGripperDefinition.gripper.listOfGripArea.Contains(item))
                {
                    PatternGenerator.PatternFileManager.PalletizationDataSet.GripAreaRow gripAreaRow = (PatternGenerator.PatternFileManager.PalletizationDataSet.GripAreaRow)item.ObjectData;
                    // Item Length maps to LX and Width maps to LY, for grip areas and sensors
                    // alike.
                    gripAreaRow.LX = item.Length;
                    gripAreaRow.LY = item.Width;
                    try
                    {
                        // update fork grip area if necessary to match fork with surface
                        PatternGenerator.PatternFileManager.PalletizationDataSet.GripperRow gripperRow = gripAreaRow.GripperRow;
                        if (gripperRow != null)
                        {
                            if (gripperRow.Type == (int)GripperType.ForkGripper  || gripperRow.Type == (int)GripperType.ForkGripperSimple ||
                                gripperRow.Type == (int)GripperType.ForkGripperBidirectionnalFixe  || gripperRow.Type == (int)GripperType.ForkGripperMultiUnit)
                            {
                                    dataSetManager.UpdateForkGripperGripArea(gripperRow.GripperID);
                                    // After the fork recomputation, the row sizes are written back
                                    // rounded to five decimals. For example, an LX of 120.0000001
                                    // becomes 120 on the item.
                                    item.Length = Math.Round(gripAreaRow.LX, 5);// dirty : because 2dview precision
                                    item.Width =  Math.Round(gripAreaRow.LY, 5);// dirty : because 2dview precision
                            }
                           else
                            {
                                gripAreaRow.AcceptChanges();
                            }
                        }

                        // The redraw runs for both branches and also when gripperRow is null.
                        view2DContextGripperDefinition.Invalidate();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message + ex.StackTrace);
                    }
                }
                else if (view2DContextGripperDefinition.gripper.listOfSensors.Contains(item))
                {
                    PatternGenerator.PatternFileManager.PalletizationDataSet.SensorRow sensorRow = (PatternGenerator.PatternFileManager.PalletizationDataSet.SensorRow)item.ObjectData;
                    // Sensor sizes are stored as the item reports them, with no recomputation or
                    // rounding.
                    sensorRow.LX = item.Length;
                    sensorRow.LY = item.Width;
                    try
                    {
                        sensorRow.AcceptChanges();

                        // force screen update
                        view2DContextGripperDefinition.Invalidate();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message + ex.StackTrace);
                    }
                }


            }
        }



    #endregion

    #region protected action member

        #region commands
        /// <summary>
        ///  Command : Add grip area to gripper
        /// </summary>
        protected virtual void OnCommandAddGripArea(object sender, MouseEventArgs args)
        {
            try
            {
                // The boolean result is not acted on; a false return, when no data set or context
                // is loaded, passes silently.
                if (CommandAddGripArea())
                {
                }
            }
            catch ( InvalidOperationException ex)
            {
                // An InvalidOperationException shows only its message, while any other exception
                // also shows its stack trace.
                MessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        ///  Command : Remove grip area to gripper
        /// </summary>
        protected virtual void OnCommandRemoveGripArea(object sender, MouseEventArgs args)
        {
            try
            {
                // Acts only when exactly one item is selected and that item is a grip area; in any
                // other case nothing happens. This uses the current selection, while the menu
                // entry is shown based on the right-clicked item.
                if (mouseDownSelectedItems != null)
                {
                    if (mouseDownSelectedItems.Count() == 1)
                    {
                        if (view2DContextGripperDefinition.gripper.listOfGripArea.Contains(mouseDownSelectedItems.ElementAt(0)))
                        {
                            if (CommandRemoveGripArea((PatternGenerator.PatternFileManager.PalletizationDataSet.GripAreaRow)mouseDownSelectedItems.ElementAt(0).ObjectData))
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }
        
        /// <summary>
        ///  Command : Add a sensor to gripper
        /// </summary>
        protected virtual void OnCommandAddSensor(object sender, MouseEventArgs args)
        {
            try
            {
                if (CommandAddSensor())
                {
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        ///  Command : Remove sensor to gripper
        /// </summary>
        protected virtual void OnCommandRemoveSensor(object sender, MouseEventArgs args)
        {
            try
            {
                // Unlike grip area removal, this uses the right-clicked item, which is the same
                // item GetContextualMenu checked when it added the command.
                if (_mouseDownRightHitItem != null && view2DContextGripperDefinition != null)
                {
                    if (view2DContextGripperDefinition.gripper.listOfSensors.Contains(_mouseDownRightHitItem))
                    {
                        if (CommandRemoveSensor((PatternGenerator.PatternFileManager.PalletizationDataSet.SensorRow)_mouseDownRightHitItem.ObjectData))
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        ///  Command : Add grip area to gripper
        /// If failed return false
        /// </summary>
        public bool CommandAddGripArea()
        {
            // Returns false without changing anything when either the data set or the context is
            // missing. Otherwise the manager creates the new grip area for the context's
            // gripperId.
            if (dataSetManager.DataSet != null && view2DContextGripperDefinition != null)
            {
                int gripperId = view2DContextGripperDefinition.gripperId;
                dataSetManager.AddNewGripArea(gripperId);
                view2DContextGripperDefinition.Invalidate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command : Remove grip area to gripper
        /// If failed return false
        /// </summary>
        /// <param name="gripAreaRow"></param>
        public bool CommandRemoveGripArea(PatternGenerator.PatternFileManager.PalletizationDataSet.GripAreaRow gripAreaRow)
        {
            bool bRes = false;
            if (dataSetManager.DataSet != null)
            {
                // Only a row that is present in the GripArea table is removed; any other row gives
                // false and leaves the view unchanged.
                if (dataSetManager.DataSet.GripArea.Contains(gripAreaRow))
                {
                    dataSetManager.DataSet.GripArea.RemoveGripAreaRow(gripAreaRow);
                    bRes = true;
                    // The redraw lets the view drop the removed grip area.
                    view2DContextGripperDefinition.Invalidate();
                }
            }
            return bRes;
        }

        /// <summary>
        /// Command : Add a sensor to gripper
        /// If failed return false
        /// </summary>
        public bool CommandAddSensor()
        {
            if (dataSetManager.DataSet != null && view2DContextGripperDefinition != null)
            {
                int gripperId = view2DContextGripperDefinition.gripperId;
                // The manager creates the sensor for the context's gripper in the same way
                // AddNewGripArea does for grip areas.
                dataSetManager.AddNewSensor(gripperId);
                view2DContextGripperDefinition.Invalidate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command : Remove sensor to gripper
        /// If failed return false
        /// </summary>
        public bool CommandRemoveSensor(PatternGenerator.PatternFileManager.PalletizationDataSet.SensorRow sensorRow)
        {
            bool bRes = false;
            if (dataSetManager.DataSet != null)
            {
                // Only a row that is present in the Sensor table is removed and gives true; any
                // other row gives false.
                if (dataSetManager.DataSet.Sensor.Contains(sensorRow))
                {
                    dataSetManager.DataSet.Sensor.RemoveSensorRow(sensorRow);
                    bRes = true;
                    view2DContextGripperDefinition.Invalidate();
                }
            }
            return bRes;
        }


        #endregion



    #endregion
    }
}
