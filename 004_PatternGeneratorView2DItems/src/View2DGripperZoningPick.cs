/*
 * Shows and edits one pick cycle of a palletizing pattern in the 2D view: the infeed station, the
 * gripper and the boxes the gripper picks. The typed context supplies the layer style id and cycle
 * id, and the PatternFileHelper makes every data change for them. Feed and remove box commands,
 * from the menu or the Insert and Delete keys, call the helper and then repaint. Pick selection,
 * row and gripper rotation commands only raise events for a subscriber to act on. Painting
 * positions the robot icon in the world pass, then writes cycle text and the pick validation in
 * the screen pass. Call SetPatternFileHelper and LoadContextGripperZoningPick first, because every
 * command and most painting check both for null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using PatternGenerator.PatternFileManager;
using PatternGenerator.WinformExtensions;
using System.Collections.Generic;
using System.Linq;

namespace PatternGenerator.View2DItems
{

    /************************************************
     *              2DControl_Gripper_Zoning_Pick   *
     ************************************************/
    public class View2DGripperZoningPick : View2D
    {
        #region member
        /// <summary>
        /// Typed view of the loaded context. It is null until LoadContextGripperZoningPick and is
        /// set back to null by UnLoadContextGripperZoningPick, so most methods check it together
        /// with patternFileHelper.
        /// </summary>
        protected View2DContextGripperZoningPick view2DContextGripperZoningPick;

        /// <summary>
        /// The menu items are built once in the constructor, added again each time the contextual
        /// menu is built, and disposed in Dispose.
        /// </summary>
        protected ToolStripMenuItem feedBoxCommandMenuItem;
        protected ToolStripMenuItem removeBoxCommandMenuItem;
        protected ToolStripMenuItem pickSelectionCommandMenuItem;
        protected ToolStripMenuItem addRowCommandMenuItem;
        protected ToolStripMenuItem removeRowCommandMenuItem;
        protected ToolStripMenuItem rotateRowBoxesCommandMenuItem;
        protected ToolStripMenuItem rotateGripperCommandMenuItem;

        /// <summary>
        /// Result of the latest pick validation. It starts valid with an empty message and is
        /// overwritten by ValidatePick and by every screen-oriented paint.
        /// </summary>
        protected ValidationResult lastPickResult;
        #endregion

        #region events
        /// <summary>
        /// Raised by the matching menu handlers with this view as sender and the menu item's mouse
        /// arguments. The view changes no data for these commands, so the subscriber must do it.
        /// </summary>
        public event MouseEventHandler PickSelectionEvent;
        public event MouseEventHandler RotateGripperEvent;

        public event MouseEventHandler AddRowEvent;
        public event MouseEventHandler RemoveRowEvent;
        public event MouseEventHandler RotateRowEvent;
        #endregion


        #region PatternFileHelper = null;
        /// <summary>
        /// Back end for reading and editing the cycle. While it is null, the contextual menu gets
        /// none of this view's entries, no cycle text is painted, and every Command method returns
        /// false.
        /// </summary>
        protected PatternFileHelper patternFileHelper = null;

        #endregion

        #region ctor
        public View2DGripperZoningPick()
            : base()
        {
            this.view2DContextGripperZoningPick = null;

            // Cursor coordinates and rectangle selection are off and the axis is shown.
            this.DisplayCursorPosition = false;
            this.DisplayAxis = true;
            this.RectangleSelectionEnabled = false;

            this.patternFileHelper = null;

            // Each command is attached to MouseUp, not Click, so it runs when the mouse button is
            // released over the item and receives MouseEventArgs to pass on.
            this. feedBoxCommandMenuItem = new ToolStripMenuItem();
            this.feedBoxCommandMenuItem.Text = View2DStrings.strFeedBox;
            this.feedBoxCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.AddBox;
            this.feedBoxCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandFeedBox);


            this.removeBoxCommandMenuItem = new ToolStripMenuItem();
            this.removeBoxCommandMenuItem.Text = View2DStrings.strRemoveBox;
            this.removeBoxCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.RemoveBox;
            this.removeBoxCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandRemoveBox);

            this.pickSelectionCommandMenuItem = new ToolStripMenuItem();
            this.pickSelectionCommandMenuItem.Text = View2DStrings.strPickSelections;
            this.pickSelectionCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.Pick;
            this.pickSelectionCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandPickSelection);

            this.addRowCommandMenuItem = new ToolStripMenuItem();
            this.addRowCommandMenuItem.Text = View2DStrings.strAddRow;
            this.addRowCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.AddRow;
            this.addRowCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandAddRow);

            this.removeRowCommandMenuItem = new ToolStripMenuItem();
            this.removeRowCommandMenuItem.Text = View2DStrings.strRemoveRow;
            this.removeRowCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.RemoveRow;
            this.removeRowCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandRemoveRow);

            this.rotateRowBoxesCommandMenuItem = new ToolStripMenuItem();
            this.rotateRowBoxesCommandMenuItem.Text = View2DStrings.strRotateRowBoxes;
            this.rotateRowBoxesCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.RotateRow;
            this.rotateRowBoxesCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandRotateRow);

            this.rotateGripperCommandMenuItem = new ToolStripMenuItem();
            this.rotateGripperCommandMenuItem.Text = View2DStrings.strRotateGripperOnInfeed;
            this.rotateGripperCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.RotateGripper;
            this.rotateGripperCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandRotateGripperOnInfeed);

            // Starts as valid so that nothing reads a null result before the first validation.
            this.lastPickResult = new ValidationResult(true, String.Empty);

        }

        /// <summary>
        /// Can be called at any time. Passing null turns the helper-based commands and overlays off
        /// again.
        /// </summary>
        public void SetPatternFileHelper(PatternFileHelper patternFileHelper)
        {
            this.patternFileHelper = patternFileHelper;
        }
        #endregion


        public View2DContextGripperZoningPick GetActiveContext()
        {
            return this.view2DContextGripperZoningPick;
        }

        /// <summary>
        /// The menu items are disposed only on a managed dispose and only while the _disposed flag
        /// is still false. The base Dispose is always called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    this.feedBoxCommandMenuItem.Dispose();
                    this.removeBoxCommandMenuItem.Dispose();
                    this.pickSelectionCommandMenuItem.Dispose();
                    this.addRowCommandMenuItem.Dispose();
                    this.removeRowCommandMenuItem.Dispose();
                    this.rotateRowBoxesCommandMenuItem.Dispose();
                    this.rotateGripperCommandMenuItem.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region LoadUnLoadContext
        /// <summary>
        /// The base context is loaded before the typed field is stored. When fitting is asked for,
        /// the margin is 5% of the infeed conveyor length: a conveyor of length 4000 gives a margin
        /// of 200 around the fitted items.
        /// </summary>
        public void LoadContextGripperZoningPick(View2DContextGripperZoningPick view2DContext, bool adjustScaleToFitItems)
        {
            this.LoadContext(view2DContext);
            this.view2DContextGripperZoningPick = view2DContext;
            if (view2DContextGripperZoningPick.listOfInfeedStationItems != null)
            {
                if (adjustScaleToFitItems == true)
                {


                    double marginDistance = view2DContextGripperZoningPick.listOfInfeedStationItems[InfeedStationItems.InfeedConveyor].Length* 0.05;

                    this.AdjustScaleAndPositionToItems(view2DContextGripperZoningPick.listOfInfeedStationItems,marginDistance);
                }
            }
        }
        /// <summary>
        /// Clears the base and typed context and then invalidates the control, so the next paint
        /// shows no cycle text and no robot icon.
        /// </summary>
        public void UnLoadContextGripperZoningPick()
        {

            this.UnLoadContext();
            this.view2DContextGripperZoningPick = null;
            this.control.Invalidate();
        }
        #endregion

        #region Set CommandStatus: span of control
        /// <summary>
        /// These setters only enable or disable items. A disabled item is still added to the menu
        /// but cannot be clicked.
        /// </summary>
        public void SetCommandRotateGripperStatus(bool bEnable)
        {
            this.rotateGripperCommandMenuItem.Enabled = bEnable;
        }

        public void SetCommandFeedBoxStatus(bool bEnable)
        {
            this.feedBoxCommandMenuItem.Enabled = bEnable;
        }

        public void SetCommandRemoveBoxStatus(bool bEnable)
        {
            this.removeBoxCommandMenuItem.Enabled = bEnable;
        }

        public void SetCommandPickSelectionStatus(bool bEnable)
        {
            this.pickSelectionCommandMenuItem.Enabled = bEnable;
        }

        public void SetCommandAddRowStatus(bool bEnable)
        {
            this.addRowCommandMenuItem.Enabled = bEnable;
        }

        public void SetCommandRemoveRowStatus(bool bEnable)
        {
            this.removeRowCommandMenuItem.Enabled = bEnable;
        }

        public void SetCommandRotateRowStatus(bool bEnable)
        {
            this.rotateRowBoxesCommandMenuItem.Enabled = bEnable;
        }

        /// <summary>
        /// Returns an invalid result without calling the helper when no helper is set. Otherwise it
        /// validates the current layer style and cycle, and caches the result in lastPickResult.
        /// </summary>
        public ValidationResult ValidatePick()
        {
            if (this.patternFileHelper == null) return new ValidationResult(false, "Invalid PatternFileHelper");

            this.lastPickResult = this.patternFileHelper.ValidatePick(this.view2DContextGripperZoningPick.layerStyleId, this.view2DContextGripperZoningPick.cycleId);
            return lastPickResult;

        }
        #endregion

        #region override
        /// <summary>
        /// The items keep this order: pick and rotate gripper, the three row commands, then feed
        /// and remove box. Base entries are always appended after them, with or without a helper.
        /// </summary>
        public override void GetContextualMenu(ToolStripItemCollection toolStripItemCollection)
        {
            if (this.patternFileHelper != null)
            {
                toolStripItemCollection.Add(this.pickSelectionCommandMenuItem);
                toolStripItemCollection.Add(this.rotateGripperCommandMenuItem);
                toolStripItemCollection.Add(this.addRowCommandMenuItem);
                toolStripItemCollection.Add(this.removeRowCommandMenuItem);
                toolStripItemCollection.Add(this.rotateRowBoxesCommandMenuItem);

                toolStripItemCollection.Add(this.feedBoxCommandMenuItem);
                toolStripItemCollection.Add(this.removeBoxCommandMenuItem);

            }
            base.GetContextualMenu(toolStripItemCollection);
        }


        /// <summary>
        /// Pass-through overrides that add no behaviour to the base.
        /// </summary>
        protected override void OnControlPaint(object sender, PaintEventArgs e)
        {

            base.OnControlPaint(sender, e);
        }

        protected override void OnControlMouseMove(object sender, MouseEventArgs e)
        {

            base.OnControlMouseMove(sender, e);
        }

        /// <summary>
        /// Places the robot icon before the base paints the world items, so the base draws the
        /// icon's updated position and bitmap in the same frame.
        /// </summary>
        protected override void PaintWorldOriented(Graphics graphics)
        {
            this.PaintRobotIcon();
            base.PaintWorldOriented(graphics);
        }


        /// <summary>
        /// The base draws first, then the text lines are stacked downward from y = 34, each one
        /// lower by the height of the line before it.
        /// </summary>
        protected override void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
        {
            base.PaintScreenOriented(graphics, OrientationOnScreen, drawFont, drawBrush);

            bool displayPickAsgrayed = false;
            if ((this.view2DContextGripperZoningPick != null)
                && (this.patternFileHelper != null))
            {

                // Each line is centred at half the view width plus 10 pixels. A view 800 pixels
                // wide and text 200 wide give x = 400 - 100 + 10 = 310.
                string str = String.Format(View2DStrings.strCycleNum, this.view2DContextGripperZoningPick.cycleId);
                SizeF sizeString1 = graphics.MeasureString(str, drawFont);
                float x1 = (this.NbPixelLeftToRight / 2 - sizeString1.Width / 2.0f + 10);
                float y1 = 34;
                graphics.DrawString(str, drawFont, drawBrush, x1, y1);

                // If no box of this cycle has been placed yet, a "currently picking" line is
                // added. Otherwise the whole view is later covered with a gray overlay.
                int numBoxPlaced = this.patternFileHelper.GetCycleNumberOfBoxPlaced(view2DContextGripperZoningPick.layerStyleId, this.view2DContextGripperZoningPick.cycleId);
                if (numBoxPlaced == 0)
                {
                    str = View2DStrings.strCycleCurrentlyPicking;
                    sizeString1 = graphics.MeasureString(str, drawFont);
                    x1 = (this.NbPixelLeftToRight / 2 - sizeString1.Width / 2.0f + 10);
                    y1 += sizeString1.Height;
                    graphics.DrawString(str, drawFont, drawBrush, x1, y1);
                }
                else
                {
                    displayPickAsgrayed = true;
                }
                // Validation runs again on every repaint, so the message shown and lastPickResult
                // always match the data at paint time.
                this.lastPickResult = this.patternFileHelper.ValidatePick(this.view2DContextGripperZoningPick.layerStyleId, this.view2DContextGripperZoningPick.cycleId);

                if (lastPickResult.Valid == false)
                {
                    str = this.lastPickResult.Message;
                    sizeString1 = graphics.MeasureString(str, drawFont);
                    x1 = (this.NbPixelLeftToRight / 2 - sizeString1.Width / 2.0f + 10);
                    y1 += sizeString1.Height;
                    graphics.DrawString(str, drawFont, drawBrush, x1, y1);
                }
                else
                {
                    str = View2DStrings.strCyclePickIsValid;
                    sizeString1 = graphics.MeasureString(str, drawFont);
                    x1 = (this.NbPixelLeftToRight / 2 - sizeString1.Width / 2.0f + 10);
                    y1 += sizeString1.Height;
                    graphics.DrawString(str, drawFont, drawBrush, x1, y1);
                }
            }

            // The overlay is drawn last and stretched over the whole control, so it also covers
            // the text drawn above.
            if (this.control != null)
            {
                if (displayPickAsgrayed == true)
                {
                    graphics.DrawImage(BitmapFactory.BaseBitmapGrayA48.Bitmap, 0, 0, control.Width, control.Height);
                }
            }
        }

        /// <summary>
        /// The base handles the key first. Insert feeds a box and Delete removes one, and the
        /// control is repainted only when the helper reports a change.
        /// </summary>
        protected override void OnControlKeyDown(object sender, KeyEventArgs e)
        {
            base.OnControlKeyDown(sender, e);
            if (this.context != null)
            {

                if (e.KeyValue == (int)Keys.Insert)
                {
                    if (this.CommandFeedBox() == true)
                    {
                        this.control.Invalidate();
                    }
                }
                else if (e.KeyValue == (int)Keys.Delete)
                {
                    if (this.CommandRemoveBox() == true)
                    {
                        this.control.Invalidate();
                    }
                }
            }
        }
        protected override void OnControlKeyUp(object sender, KeyEventArgs e)
        {
            base.OnControlKeyUp(sender, e);
            if (this.context != null)
            {

            }
        }
        
        /// <summary>
        /// For a single item moved by the mouse, its position is first snapped to the current
        /// precision. The base handler always runs last, including when no helper or context is
        /// loaded.
        /// </summary>
        protected override void OnItemsPositionChanged(IEnumerable<View2DItem> listOfItems, bool bFromMouse = true)
        {
            if ((this.patternFileHelper != null)
                && (this.view2DContextGripperZoningPick != null))
            {
                if ((bFromMouse == true) && (listOfItems.Count() == 1))
                {
                    this.UpdateItemPositionPrecision(listOfItems.ElementAt(0));
                }

                foreach (View2DItem item in listOfItems)
                {

                    // Reference comparison, so only the context's own gripper item writes back a
                    // pick position.
                    if (item == this.view2DContextGripperZoningPick.gripper)
                    {

                        // Without a gripper row, the center cannot be converted to a TCP, so the
                        // move is not stored.
                        if (this.patternFileHelper.GripperRow != null)
                        {
                            View2DItemGripper gripperItem = this.view2DContextGripperZoningPick.gripper;

                            double itemRefPoinCenterX = item.CenterPositionX;
                            double itemRefPoinCenterY = item.CenterPositionY;

                            double XoffsetT1toWobj = 0;
                            double YoffsetT1toWobj = 0;
                            // The infeed alignment offset is subtracted before the TCP conversion.
                            // A center of (1000, 500) with an offset of (50, -20) becomes (950,
                            // 520), and only then is it converted using the gripper row and the
                            // item orientation.
                            this.patternFileHelper.GetInfeedAlignmentOffset(ref XoffsetT1toWobj, ref YoffsetT1toWobj, this.view2DContextGripperZoningPick.layerStyleId, this.view2DContextGripperZoningPick.cycleId);

                            itemRefPoinCenterX -= XoffsetT1toWobj;
                            itemRefPoinCenterY -= YoffsetT1toWobj;


                            this.patternFileHelper.GetGripperTCPFromCenterCoord(this.patternFileHelper.GripperRow, ref itemRefPoinCenterX, ref itemRefPoinCenterY, item.Orientation);

                            // Stores the converted position and orientation in the cycle, and
                            // repaints only when the helper reports a change.
                            bool changedPosition = this.patternFileHelper.CommandCycleSetPickGripperPosition(this.view2DContextGripperZoningPick.layerStyleId, this.view2DContextGripperZoningPick.cycleId, itemRefPoinCenterX, itemRefPoinCenterY, item.Orientation);

                            if (changedPosition == true)
                            {
                                this.control.Invalidate();
                            }
                        }
                    }
                }
            }
            base.OnItemsPositionChanged(listOfItems, bFromMouse);
        }

        #endregion


        #region commands
        /// <summary>
        /// Exceptions are caught and shown with their stack trace in a message box, so they do not
        /// leave the menu's mouse event.
        /// </summary>
        protected virtual void OnCommandFeedBox(Object sender, MouseEventArgs args)
        {
            try
            {
                if (this.CommandFeedBox() == true)
                {
                    this.control.Invalidate();
                }

            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message + excep.StackTrace);
            }
        }
        protected virtual void OnCommandRemoveBox(Object sender, MouseEventArgs args)
        {
            try
            {
                if (this.CommandRemoveBox() == true)
                {
                    this.control.Invalidate();
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message + excep.StackTrace);
            }
        }
        /// <summary>
        /// The event is raised only when it has subscribers. An exception thrown by a subscriber is
        /// caught and shown the same way as in the box handlers.
        /// </summary>
        protected void OnCommandPickSelection(Object sender, MouseEventArgs args)
        {
            try
            {
               if (this.PickSelectionEvent != null)
               {
                    this.PickSelectionEvent(this, args);
               }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message + excep.StackTrace);
            }
        }
        protected void OnCommandAddRow(Object sender, MouseEventArgs args)
        {
            try
            {
                if (this.AddRowEvent != null)
                {
                    this.AddRowEvent(this, args);
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message + excep.StackTrace);
            }
        }
        protected void OnCommandRemoveRow(Object sender, MouseEventArgs args)
        {
            try
            {
                if (this.RemoveRowEvent != null)
                {
                    this.RemoveRowEvent(this, args);
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message + excep.StackTrace);
            }
        }
        protected void OnCommandRotateRow(Object sender, MouseEventArgs args)
        {
            try
            {
                if (this.RotateRowEvent != null)
                {
                    this.RotateRowEvent(this, args);
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message + excep.StackTrace);
            }
        }
        protected void OnCommandRotateGripperOnInfeed(Object sender, MouseEventArgs args)
        {
            try
            {
                if (this.RotateGripperEvent != null)
                {
                    this.RotateGripperEvent(this, args);
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message + excep.StackTrace);
            }
           
        }


        #endregion

        #region commands : implementation
        /// <summary>
        /// Returns the helper's result, or false when no helper or context is loaded. Item
        /// references are left as they are, because adding a box removes nothing.
        /// </summary>
        public bool CommandFeedBox()
        {
            bool changed = false;
            if ((this.patternFileHelper != null)
                && (this.view2DContextGripperZoningPick != null))
            {
                changed = this.patternFileHelper.CommandCycleAddPackage(this.view2DContextGripperZoningPick.layerStyleId, this.view2DContextGripperZoningPick.cycleId);
            }

            return changed;

        }
        /// <summary>
        /// After a successful removal the base's local item references are cleared, so none of them
        /// points at an item for the removed package.
        /// </summary>
        public bool CommandRemoveBox()
        {
            bool removed = false;
            if ((this.patternFileHelper != null)
                && (this.view2DContextGripperZoningPick != null))
            {
                removed = this.patternFileHelper.CommandCycleRemovePackage(this.view2DContextGripperZoningPick.layerStyleId, this.view2DContextGripperZoningPick.cycleId);
                if (removed == true)
                {
                    base.ClearItemLocalReferences();
                }

            }
            return removed;
        }
        /// <summary>
        /// Adds a row through the helper for the current cycle, and returns false when no helper or
        /// context is loaded.
        /// </summary>
        public bool CommandFeedRow()
        {
            bool added = false;
            if ((this.patternFileHelper != null)
                && (this.view2DContextGripperZoningPick != null))
            {
                added = this.patternFileHelper.CommandCycleAddRow(this.view2DContextGripperZoningPick.layerStyleId, this.view2DContextGripperZoningPick.cycleId);

            }
            return added;
        }
        /// <summary>
        /// Removing a row also removes packages, so local item references are cleared on success,
        /// as in CommandRemoveBox.
        /// </summary>
        public bool CommandRemoveRow()
        {
            bool removed = false;
            if ((this.patternFileHelper != null)
                && (this.view2DContextGripperZoningPick != null))
            {
                removed = this.patternFileHelper.CommandCycleRemoveRow(this.view2DContextGripperZoningPick.layerStyleId, this.view2DContextGripperZoningPick.cycleId);
                if (removed == true)
                {
                    base.ClearItemLocalReferences();
                }

            }
            return removed;
        }
        /// <summary>
        /// Rotates the packages of the last row. On success, references are cleared because the
        /// items for those packages may be replaced.
        /// </summary>
        public bool CommandRotateRow()
        {
            bool rotated = false;
            if ((this.patternFileHelper != null)
                && (this.view2DContextGripperZoningPick != null))
            {
                rotated = this.patternFileHelper.CommandCycleRotatePackagesOfLastRow(this.view2DContextGripperZoningPick.layerStyleId, this.view2DContextGripperZoningPick.cycleId);
                if (rotated == true)
                {
                    base.ClearItemLocalReferences();
                }

            }
            return rotated;
        }
       
        /// <summary>
        /// Places the robot icon for the station's robot position. If the 200 x 200 square around
        /// the robot overlaps the visible area, the icon is drawn 200 x 200 at the real position.
        /// If not, it is shrunk and pinned inside the view edge on the robot's side, with an
        /// approach-vector image drawn on it. A position of exactly (0, 0) counts as no robot, and
        /// the icon gets size zero.
        /// </summary>
        protected void PaintRobotIcon()
        {
            int worldToScreenLengthX = this.NbPixelLeftToRight;
            int worldToScreenLengthY = this.NbPixelTopBottom;


            if ((this.view2DContextGripperZoningPick != null)
                &&(this.patternFileHelper != null)
                &&(this.patternFileHelper.infeedStationInDataSet != null))
            {
                if ((this.patternFileHelper.infeedStationInDataSet.RobotPositionX != 0)
                    || (this.patternFileHelper.infeedStationInDataSet.RobotPositionY != 0))
                {


                    // A 200 x 200 square centred on the robot, used only for the visibility test.
                    Rectangular visualzoom = new Rectangular();
                    visualzoom.centerX = this.patternFileHelper.infeedStationInDataSet.RobotPositionX;
                    visualzoom.centerY = this.patternFileHelper.infeedStationInDataSet.RobotPositionY;
                    visualzoom.length = 200;
                    visualzoom.width = 200;
                    visualzoom.UpdateLXLY();

                    // Visible world size = pixels / scale. For example, 800 pixels at scale 0.5
                    // gives 1600 world units.
                    double lengthWorld = worldToScreenLengthX / this.context.Scale;
                    double widthWorld = worldToScreenLengthY / this.context.Scale;
                    this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionZ = ItemLevelZ.RobotTag;

       
                    // The previous bitmap is disposed and the icon is cloned again on every paint.
                    // The arrow is drawn onto this clone, so it never collects on the shared icon.
                    this.view2DContextGripperZoningPick.robotView2DItem.Bitmap.Dispose();
                    this.view2DContextGripperZoningPick.robotView2DItem.Bitmap = BitmapFactory.RobotIcon.Clone();

                    // At 90 or 270 degrees the screen axes are swapped, so width and length are
                    // swapped in the visibility test.
                    if ((this.context.Orientation == 90)
                        || (this.context.Orientation == 270))
                    {
                        if (!Calcul.Intersect2D(
                            visualzoom,
                            this.context.CenterPositionX,
                            this.context.CenterPositionY,
                            widthWorld,
                            lengthWorld,
                            Precision.GetCurrentIntersectPrecision(),
                            0,
                            0,
                            0,
                            0,
                            0,
                            0))
                        { 

                            // hoseSideX and hoseSideY are -1, 0 or 1 and give the direction of the
                            // robot from the view. They select the approach-vector image.
                            int hoseSideX = 0;
                            int hoseSideY = 0;
                            // Both sides use lengthWorld, so the icon is square. A visible length
                            // of 1500 gives an icon 100 units wide.
                            double itemIconLength = lengthWorld / 15;
                            double itemIconWidth = lengthWorld / 15;
                            this.view2DContextGripperZoningPick.robotView2DItem.Length = itemIconLength;
                            this.view2DContextGripperZoningPick.robotView2DItem.Width = itemIconWidth;
                            this.view2DContextGripperZoningPick.robotView2DItem.UpdateLXLY();
                            // A robot left of the view puts the icon just inside the left edge:
                            // its center is the edge plus half the icon's LX. Y is clamped the
                            // same way only when the robot is above or below the view.
                            if (this.patternFileHelper.infeedStationInDataSet.RobotPositionX < this.context.CenterPositionX - widthWorld / 2)
                            {
                                this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionX = (this.context.CenterPositionX - widthWorld / 2)
                                    + (this.view2DContextGripperZoningPick.robotView2DItem.LX / 2);
                                hoseSideX = -1;

                                if (this.patternFileHelper.infeedStationInDataSet.RobotPositionY < this.context.CenterPositionY - lengthWorld / 2)
                                {
                                    hoseSideY = -1;
                                    this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = (this.context.CenterPositionY - lengthWorld / 2)
                                        + (this.view2DContextGripperZoningPick.robotView2DItem.LY / 2);
                                }
                                else if (this.patternFileHelper.infeedStationInDataSet.RobotPositionY >= this.context.CenterPositionY + lengthWorld / 2)
                                {
                                    hoseSideY = 1;
                                    this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = (this.context.CenterPositionY +  lengthWorld / 2)
                                    - (this.view2DContextGripperZoningPick.robotView2DItem.LY / 2);
                                }
                            }
                        

                            // The arrow image is drawn at (0, 0) onto the icon's own bitmap. When
                            // no image exists for a side combination, the icon is left plain.
                            ExtendedBitmap bitmapApproachVector = BitmapFactory.GetApproachVector(hoseSideX, hoseSideY);
                            if (bitmapApproachVector != null)
                            {
                                this.view2DContextGripperZoningPick.robotView2DItem.Bitmap.Graphics.DrawImage(bitmapApproachVector.Bitmap, 0, 0);
                            }
                        }
                        else
                        {
                            // The robot area overlaps the view, so the icon shows at the real
                            // position and size with no arrow.
                            this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionX = this.patternFileHelper.infeedStationInDataSet.RobotPositionX;
                            this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = this.patternFileHelper.infeedStationInDataSet.RobotPositionY;
                            this.view2DContextGripperZoningPick.robotView2DItem.Length = 200;
                            this.view2DContextGripperZoningPick.robotView2DItem.Width = 200;
                            this.view2DContextGripperZoningPick.robotView2DItem.UpdateLXLY();
                           
                        }
                    }
                    else
                    {
                        if (!Calcul.Intersect2D(
                           visualzoom,
                           this.context.CenterPositionX,
                           this.context.CenterPositionY,
                           lengthWorld,
                           widthWorld,
                           Precision.GetCurrentIntersectPrecision(),
                           0,
                           0,
                           0,
                           0,
                           0,
                           0))
                        { 

                        int hoseSideX = 0;
                        int hoseSideY = 0;
                        double itemIconLength = lengthWorld / 15;
                        double itemIconWidth = lengthWorld / 15;
                        this.view2DContextGripperZoningPick.robotView2DItem.Length = itemIconLength;
                        this.view2DContextGripperZoningPick.robotView2DItem.Width = itemIconWidth;
                        this.view2DContextGripperZoningPick.robotView2DItem.UpdateLXLY();
                        // X is split into three cases: left of the view, right of it, or within
                        // it. Y is split the same way. With view center X 0, lengthWorld 2000 and
                        // a robot at -3000, an icon 133 wide gets center -1000 + 66.5 = -933.5 and
                        // hoseSideX -1.
                        if (this.patternFileHelper.infeedStationInDataSet.RobotPositionX < this.context.CenterPositionX - lengthWorld / 2)
                        {
                            this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionX = (this.context.CenterPositionX - lengthWorld / 2)
                                + (this.view2DContextGripperZoningPick.robotView2DItem.LX / 2);
                            hoseSideX = -1;

                            if (this.patternFileHelper.infeedStationInDataSet.RobotPositionY < this.context.CenterPositionY - widthWorld / 2)
                            {
                                hoseSideY = -1;
                                this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = (this.context.CenterPositionY - widthWorld / 2)
                                    + (this.view2DContextGripperZoningPick.robotView2DItem.LY / 2);
                            }
                            else if (this.patternFileHelper.infeedStationInDataSet.RobotPositionY >= this.context.CenterPositionY + widthWorld/2 )
                            {
                                hoseSideY = 1;
                                this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = (this.context.CenterPositionY + widthWorld / 2)
                                - (this.view2DContextGripperZoningPick.robotView2DItem.LY / 2);
                            }
                            else
                            {
                                // A robot within the view's vertical range keeps its own Y, and
                                // hoseSideY stays 0.
                                this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = this.patternFileHelper.infeedStationInDataSet.RobotPositionY;
                            }
                        }
                        else if(this.patternFileHelper.infeedStationInDataSet.RobotPositionX > this.context.CenterPositionX + lengthWorld /2)
                        {
                              hoseSideX = 1;
                              this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionX = (this.context.CenterPositionX + lengthWorld / 2)
                              - (this.view2DContextGripperZoningPick.robotView2DItem.LX / 2);
                              if (this.patternFileHelper.infeedStationInDataSet.RobotPositionY < this.context.CenterPositionY - widthWorld / 2)
                              {
                                  hoseSideY = -1;
                                  this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = (this.context.CenterPositionY - widthWorld / 2)
                                      + (this.view2DContextGripperZoningPick.robotView2DItem.LY / 2);
                              }
                              else if (this.patternFileHelper.infeedStationInDataSet.RobotPositionY >= this.context.CenterPositionY + widthWorld / 2)
                              {
                                  hoseSideY = 1;
                                  this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = (this.context.CenterPositionY + widthWorld / 2)
                                  - (this.view2DContextGripperZoningPick.robotView2DItem.LY / 2);
                              }
                              else
                              {
                                  this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = this.patternFileHelper.infeedStationInDataSet.RobotPositionY;
                              }

                        }
                        else
                        {
                            // The robot is within the horizontal range, so its X is kept and only
                            // Y decides the arrow direction.
                            hoseSideX = 0;
                            this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionX = this.patternFileHelper.infeedStationInDataSet.RobotPositionX;
                            if (this.patternFileHelper.infeedStationInDataSet.RobotPositionY < this.context.CenterPositionY - widthWorld / 2)
                            {
                                hoseSideY = -1;
                                this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = (this.context.CenterPositionY - widthWorld / 2)
                                    + (this.view2DContextGripperZoningPick.robotView2DItem.LY / 2);
                            }

                            else if (this.patternFileHelper.infeedStationInDataSet.RobotPositionY >= this.context.CenterPositionY + widthWorld / 2)
                            {
                                hoseSideY = 1;
                                this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = (this.context.CenterPositionY + widthWorld / 2)
                                - (this.view2DContextGripperZoningPick.robotView2DItem.LY / 2);
                            }
                            else
                            {
                                this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = this.patternFileHelper.infeedStationInDataSet.RobotPositionY;
                            }
                        }
                        ExtendedBitmap bitmapApproachVector = BitmapFactory.GetApproachVector(hoseSideX, hoseSideY);
                        if (bitmapApproachVector != null)
                        {
                            this.view2DContextGripperZoningPick.robotView2DItem.Bitmap.Graphics.DrawImage(bitmapApproachVector.Bitmap, 0, 0);
                        }
                        }
                        else
                        {
                            this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionX = this.patternFileHelper.infeedStationInDataSet.RobotPositionX;
                            this.view2DContextGripperZoningPick.robotView2DItem.CenterPositionY = this.patternFileHelper.infeedStationInDataSet.RobotPositionY;
                            this.view2DContextGripperZoningPick.robotView2DItem.Length = 200;
                            this.view2DContextGripperZoningPick.robotView2DItem.Width = 200;
                            this.view2DContextGripperZoningPick.robotView2DItem.UpdateLXLY();

                        }

                    }
                }
                else
                {
                    // Zero length and width leave the robot item with no size when the station
                    // gives no robot position.
                    this.view2DContextGripperZoningPick.robotView2DItem.Length = 0;
                    this.view2DContextGripperZoningPick.robotView2DItem.Width = 0;
                    this.view2DContextGripperZoningPick.robotView2DItem.UpdateLXLY();
                }
            }
        }
        #endregion


    }
}
