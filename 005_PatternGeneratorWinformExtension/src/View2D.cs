using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

namespace PatternGenerator.WinformExtensions
{
    public class View2D:IDisposable
    {
        protected View2DControl control;

        protected bool _disposed = false;
        protected Font _drawFont;
        protected Font itemDrawFont;
        protected Brush _drawBrush;
        protected List<View2DItem> _listOfItemVisible;

        protected View2DContext context = null;
        protected View2DItem _mouseDownLeftHitItem = null;
        protected View2DItem _mouseDownRightHitItem = null;
        protected IEnumerable<View2DItem> mouseDownSelectedItems = null;
        protected IEnumerable<View2DItem> movingItems = null;
        protected View2DItem _mouseOnTopItem = null;

        protected View2DItem _lastLeftMouseUpHitItem = null;
        protected View2DItem _lastRightMouseUpHitItem = null;

        //--[record last cursor actual position (not screen position but real world position in mm or inches)]--
        protected double _worldCursorPosX = 0;
        protected double _worldCursorPosY = 0;//
        protected double _movingSnapPosX = 0;
        protected double _movingSnapPosY = 0;
        //--[record last cursor screen position]--
        protected int _screenCursorPositionX = 0;
        protected int _screenCursorPositionY = 0;
        //--[record last left mouse down screen position]--
        protected int _screenMouseLeftDownX = 0;
        protected int _screenMouseLeftDownY = 0;
        //--[record last right mouse down screen position]--
        protected int _screenMouseRightDownX = 0;
        protected int _screenMouseRightDownY = 0;
        //--[record current selection rectangular window area on screen]--
        protected int _screenSelectionRectTopLeftX = 0;
        protected int _screenSelectionRectTopLeftY = 0;
        protected int _screenSelectionRectCenterX = 0;
        protected int _screenSelectionRectCenterY = 0;
        protected int _screenSelectionRectWidth = 0;
        protected int _screenSelectionRectHeight = 0;
        //--[record current selection rectangular window area, in reality in mm or inches]--
        protected double _worldSelectionRectTopLeftX = 0;
        protected double _worldSelectionRectTopLeftY = 0;
        protected double _worldSelectionRectCenterX = 0;
        protected double _worldSelectionRectCenterY = 0;
        protected double _worldSelectionRectWidth = 0;
        protected double _worldSelectionRectHeight = 0;
        //--[record if some mouse button is down or not]--
        protected bool _bRefreshCursorOnly = false;
        protected bool _leftMouseButtonIsDown = false;
        protected bool _rightMouseButtonIsDown = false;
        protected int _mouseMovedLeftButtonDown = 0;
        protected int _mouseMovedRightButtonDown = 0;
        protected double mousetravelX = 0;
        protected double mousetravelY = 0;
        //--[record keyboard touch state]--
        protected bool keyCTRLDown = false;
        protected bool keySDown = false;
        //--[snapshot]--
        protected bool takeSnapshot = false;
        protected ExtendedBitmap snapshot = null;
        //--[Windows controls]--
        protected ToolStripMenuItem _ViewRotateCWCommandMenuItem = null;
        protected ToolStripMenuItem itemResizeCommandMenuItem = null;
        protected ToolStripMenuItem _ItemRotateCWCommandMenuItem = null;
        protected ToolStripMenuItem _ItemSetPositionCommandMenuItem = null;
        protected ToolStripMenuItem _ItemMoveCommandMenuItem = null;
        protected ToolStripMenuItem _ItemAlignTopCommandMenuItem = null;
        protected ToolStripMenuItem _ItemAlignBottomCommandMenuItem = null;
        protected ToolStripMenuItem _ItemAlignLeftCommandMenuItem = null;
        protected ToolStripMenuItem _ItemAlignRightCommandMenuItem = null;
        protected ToolStripMenuItem _ItemSetGapXCommandMenuItem = null;
        protected ToolStripMenuItem _ItemSetGapYCommandMenuItem = null;

        private View2DItemForm view2DItemForm = new View2DItemForm();
        //--[public variables]--
        public int NbPixelLeftToRight { get; set; }
        public int NbPixelTopBottom { get; set; }
        public bool ZoomEnabled { get; set; }
        public bool ViewPositionLocked { get; set; }
        public bool RectangleSelectionEnabled { get; set; }
        public bool AutomaticMultipleSelectionEnabled { get; set; }
        public bool DisplayCursorPosition { get; set; }
        public bool DisplayAxis { get; set; }
        public bool MoveEnabled { get; set; }
        public bool RotateEnabled90CW { get; set; }
        public int ShowBounds { get; set; }
        public string LeftToRightAxisName { get; set; }
        public string BottomToTopAxisName { get; set; }
        public int SnapMode { get; set; }
        public int DropHeight { get; set; }
        public bool ItemGapEnabled { get; set; }
        public View2DContext View2DContext { get { return context; } }

        public View2D()
        {
            control = null;
            
            NbPixelLeftToRight = 10;
            NbPixelTopBottom = 10;
    
            _drawFont = new Font("Arial", 14.0f, FontStyle.Bold);
            itemDrawFont = new Font("Arial", 14.0f, FontStyle.Bold);
            _drawBrush = Brushes.Black;

            _listOfItemVisible = new List<View2DItem>();

            //--[mouse var]--
            ZoomEnabled = true;
            MoveEnabled = true;
            ItemGapEnabled = false;
            _mouseDownLeftHitItem = null;
            _mouseDownRightHitItem = null;
            mouseDownSelectedItems = null;
            _mouseOnTopItem = null;
            _worldCursorPosX = 0;
            _worldCursorPosY = 0;
            _screenCursorPositionX = 0;
            _screenCursorPositionY = 0;

            _screenMouseLeftDownX = 0;
            _screenMouseLeftDownY = 0;
            _screenMouseRightDownX = 0;
            _screenMouseRightDownY = 0;

            _screenSelectionRectTopLeftX = 0;
            _screenSelectionRectTopLeftY = 0;
            _screenSelectionRectCenterX = 0;
            _screenSelectionRectCenterY = 0;
            _screenSelectionRectWidth = 0;
            _screenSelectionRectHeight = 0;

            _worldSelectionRectTopLeftX = 0;
            _worldSelectionRectTopLeftY = 0;
            _worldSelectionRectCenterX = 0;
            _worldSelectionRectCenterY = 0;
            _worldSelectionRectWidth = 0;
            _worldSelectionRectHeight = 0;
            
            _leftMouseButtonIsDown = false;
            _rightMouseButtonIsDown = false;
            _mouseMovedLeftButtonDown = 0;
            _mouseMovedRightButtonDown = 0;

            //--[keyboard var]--
            keyCTRLDown = false;
            keySDown = false;

            MoveEnabled = true;
            RotateEnabled90CW = false;
            RectangleSelectionEnabled = true;
            AutomaticMultipleSelectionEnabled = false;

            DisplayCursorPosition = false;
            DisplayAxis = false;

            SnapMode = View2DItemSnapMode.Active;

            ViewPositionLocked = false;

            LeftToRightAxisName = NortaZaStrings.strXAxis;
            BottomToTopAxisName = NortaZaStrings.strYAxis;

            //--[mouse right button contextual menu]--
            itemResizeCommandMenuItem = new ToolStripMenuItem();
            itemResizeCommandMenuItem.Text = NortaZaStrings.strResize;
            itemResizeCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandItemResize);

            _ItemMoveCommandMenuItem = new ToolStripMenuItem();
            _ItemMoveCommandMenuItem.Text = NortaZaStrings.strMoveItems;
            _ItemMoveCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandItemMove);

            _ItemRotateCWCommandMenuItem = new ToolStripMenuItem();
            _ItemRotateCWCommandMenuItem.Text = NortaZaStrings.strRotateItems;
            _ItemRotateCWCommandMenuItem.Image = Properties.Resources.RotateBox;
            _ItemRotateCWCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandItemRotateCW);

            _ItemSetPositionCommandMenuItem = new ToolStripMenuItem();
            _ItemSetPositionCommandMenuItem.Text = NortaZaStrings.strSetItemPosition;
            _ItemSetPositionCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandItemSetPosition);

            _ItemSetGapXCommandMenuItem = new ToolStripMenuItem();
            _ItemSetGapXCommandMenuItem.Text = NortaZaStrings.strSetItemGapX;
            _ItemSetGapXCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandItemSetGapX);

            _ItemSetGapYCommandMenuItem = new ToolStripMenuItem();
            _ItemSetGapYCommandMenuItem.Text = NortaZaStrings.strSetItemGapY;
            _ItemSetGapYCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandItemSetGapY);

            _ItemAlignTopCommandMenuItem = new ToolStripMenuItem();
            _ItemAlignTopCommandMenuItem.Text = NortaZaStrings.strAlignItemTop;
            _ItemAlignTopCommandMenuItem.Image = Properties.Resources.AlignTop;
            _ItemAlignTopCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandItemAlignTop);

            _ItemAlignBottomCommandMenuItem = new ToolStripMenuItem();
            _ItemAlignBottomCommandMenuItem.Text = NortaZaStrings.strAlignItemBottom;
            _ItemAlignBottomCommandMenuItem.Image = Properties.Resources.AlignBottom;
            _ItemAlignBottomCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandItemAlignBottom);

            _ItemAlignLeftCommandMenuItem = new ToolStripMenuItem();
            _ItemAlignLeftCommandMenuItem.Text = NortaZaStrings.strAlignItemLeft;
            _ItemAlignLeftCommandMenuItem.Image = Properties.Resources.AlignLeft;
            _ItemAlignLeftCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandItemAlignLeft);

            _ItemAlignRightCommandMenuItem = new ToolStripMenuItem();
            _ItemAlignRightCommandMenuItem.Text = NortaZaStrings.strAlignItemRight;
            _ItemAlignRightCommandMenuItem.Image = Properties.Resources.AlignRight;
            _ItemAlignRightCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandItemAlignRight);

            _ViewRotateCWCommandMenuItem = new ToolStripMenuItem();
            _ViewRotateCWCommandMenuItem.Text = NortaZaStrings.strRotateView;
            _ViewRotateCWCommandMenuItem.MouseUp += new MouseEventHandler(OnCommandViewRotate90CW);
        }

        ~View2D()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _drawFont.Dispose();
                    itemDrawFont.Dispose();
                    DetachFromControl();
                    _ViewRotateCWCommandMenuItem.Dispose();
                    itemResizeCommandMenuItem.Dispose();
                    _ItemRotateCWCommandMenuItem.Dispose();
                    _ItemMoveCommandMenuItem.Dispose();
                    _ItemSetPositionCommandMenuItem.Dispose();
                    _ItemSetGapXCommandMenuItem.Dispose();
                    _ItemSetGapYCommandMenuItem.Dispose();
                    _ItemAlignTopCommandMenuItem.Dispose();
                    _ItemAlignBottomCommandMenuItem.Dispose();
                    _ItemAlignLeftCommandMenuItem.Dispose();
                    _ItemAlignRightCommandMenuItem.Dispose();
                    //--[flush the snapshot image if needed]--
                    if (snapshot != null)
                    {
                        snapshot.Dispose();
                    }
                }
                _disposed = true;
            }
        }
        //------------------------------------------------------------
        //
        // Attach
        //
        //------------------------------------------------------------
        public virtual void AttachToControl(View2DControl control)
        {
            if (this.control != null)
            {
                DetachFromControl();
            }
            this.control = control;
            control.ZoomTextBoxLabel = NortaZaStrings.strLabelScale;
            control.Resize += new EventHandler(OnControlResize);
            control.Paint += new PaintEventHandler(OnControlPaint);
            control.MouseMove += new MouseEventHandler(OnControlMouseMove);
            control.MouseWheel += new MouseEventHandler(OnControlMouseWheel);
            control.MouseDown += new MouseEventHandler(OnControlMouseDown);
            control.MouseUp += new MouseEventHandler(OnControlMouseUp);
            control.MouseDoubleClick += new MouseEventHandler(OnControlMouseDoubleClick);
            control.PreviewKeyDown += new PreviewKeyDownEventHandler(OnControlPreviewKeyDown);
            control.KeyDown += new KeyEventHandler(OnControlKeyDown);
            control.KeyUp += new KeyEventHandler(OnControlKeyUp);
            control.zoomTextBox.Validating += new System.ComponentModel.CancelEventHandler(OnControlZoomTextBox_Validating);
            control.zoomTextBox.KeyUp += new KeyEventHandler(OnControlZoomTextBox_KeyUp);
            control.lockViewPositionButton.Click += new System.EventHandler(OnControlLockViewPositionButton_Click);
            // if client rectangle size changed, update view port ratio and size value
            NbPixelLeftToRight = control.Width;
            NbPixelTopBottom = control.Height;
        }
        public virtual void DetachFromControl()
        {
            if (control != null && _disposed == false)
            {
                if (!control.zoomTextBox.IsDisposed)
                {
                    control.zoomTextBox.Validating -= new System.ComponentModel.CancelEventHandler(OnControlZoomTextBox_Validating);
                    control.zoomTextBox.KeyUp -= new KeyEventHandler(OnControlZoomTextBox_KeyUp);
                }
                if (!control.lockViewPositionButton.IsDisposed)
                {
                    control.lockViewPositionButton.Click -= new System.EventHandler(OnControlLockViewPositionButton_Click);
                }

                control.Resize -= new EventHandler(OnControlResize);
                control.Paint -= new PaintEventHandler(OnControlPaint);
                control.MouseMove -= new MouseEventHandler(OnControlMouseMove);
                control.MouseWheel -= new MouseEventHandler(OnControlMouseWheel);
                control.MouseDown -= new MouseEventHandler(OnControlMouseDown);
                control.MouseUp -= new MouseEventHandler(OnControlMouseUp);
                control.MouseDoubleClick -= new MouseEventHandler(OnControlMouseDoubleClick);
                control.PreviewKeyDown -= new PreviewKeyDownEventHandler(OnControlPreviewKeyDown);
                control.KeyDown -= new KeyEventHandler(OnControlKeyDown);
                control.KeyUp -= new KeyEventHandler(OnControlKeyUp);
            }
            control = null;
        }
        //------------------------------------------------------------
        //
        // Context
        //
        //------------------------------------------------------------
        public void LoadContext(View2DContext view2DContext)
        {
            context = view2DContext;
            if (context.NeedUpdate())
            {
                context.Update();
            }
            if (control != null)
            {
                control.zoomTextBox.Text = (context.Scale * 100).ToString("F0") + "%";
                control.Invalidate();
            }
        }
        public void LoadContext(View2DContext view2DContext, bool adjustScaleToFitItems, double border)
        {
            LoadContext(view2DContext);
            if (view2DContext.listOfItems != null && adjustScaleToFitItems == true)
            {
                AdjustScaleAndPositionToItems(view2DContext.listOfItems, border);
            }
        }
        public void UnLoadContext()
        {
            context = null;
            if (control != null)
            {
                control.Invalidate();
            }
        }
        //--[invalidate the view2D window]--
        public void InvalidateControl()
        {
            if (control != null)
            {
                control.Invalidate();
            }
        }
        private void ReloadContext()
        {
            if (context != null)
            {
                LoadContext(context);
            }
        }
        //------------------------------------------------------------
        //
        // paint
        //
        //------------------------------------------------------------
        public void Paint(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
        {
            PaintWorldOriented(graphics);
            PaintScreenOriented(graphics, OrientationOnScreen, drawFont, drawBrush);
            MakeSnapshotIfNeeded(graphics);
        }
        //--[paint view content, that will be orientend according to context, surface item, zoom, ...]--
        protected virtual void PaintWorldOriented(Graphics graphics)
        {
            int viewportWidth = NbPixelLeftToRight;
            int viewportHeight = NbPixelTopBottom;

            _listOfItemVisible.Clear();

            if (context != null)
            {
                context.UpdateItemCollisions();
                double zoneWidth = (double)viewportWidth / context.Scale;
                double zoneHeight = (double)viewportHeight / context.Scale;
                //--[get all item which are included in the zone]--
                if (context.Orientation == 90 || context.Orientation == 270)
                {
                    int count = 0;
                    foreach (View2DItem item in context.listOfItems)
                    {
                        if (item.IntersectWith(context.CenterPositionX, context.CenterPositionY, zoneHeight, zoneWidth, 0, 0, 0))
                            _listOfItemVisible.Add(item);
                        count++;
                    }
                }
                else
                {
                    foreach (View2DItem item in context.listOfItems)
                    {
                        if (item.IntersectWith(context.CenterPositionX, context.CenterPositionY, zoneWidth, zoneHeight, 0, 0, 0))
                            _listOfItemVisible.Add(item);
                    }
                }
                //--[sort them according to their priority]--
                _listOfItemVisible.Sort();
                //--[display each of them]--
                int screenX = 0;
                int screenY = 0;
                int screenW = 0;
                int screenH = 0;
                double screenTranslateX = 0;
                double screenTranslateY = 0;
                double screenRotationAngle = 0;
                //--[items Selected are up]--
                IEnumerable<View2DItem> selecteds = _listOfItemVisible.Where((it) => it.IsSelected);
                if (selecteds.Count() > 0)
                {
                    List<View2DItem> toReplaceOnTop = selecteds.ToList();
                    foreach (View2DItem item in toReplaceOnTop)
                    {
                        _listOfItemVisible.Remove(item);
                        _listOfItemVisible.Add(item);
                    }
                }
                //--[if no item is selected but the cursor is on top of an item sets it up (so it's possible to drag item)]--
                if (_mouseOnTopItem != null)
                {
                    if (_mouseOnTopItem.SelectionEnabled)
                    {
                        if (_listOfItemVisible.Contains(_mouseOnTopItem))
                        {
                            _listOfItemVisible.Remove(_mouseOnTopItem);
                            _listOfItemVisible.Add(_mouseOnTopItem);
                        }
                    }
                }
                     //--[paint view content itself]--
                foreach (View2DItem item in _listOfItemVisible)
                {
                    //--[If item size (including scale) is acceptable to be displayed, we display it]--
                    int itemW = (int)(item.LX * context.Scale);
                    int itemH = (int)(item.LY * context.Scale);
                    if (itemW > 1 && itemH > 1)
                    {
                        int screenOrientation = (context.Orientation + item.Orientation) % 360;
                        //--[performance improvment : prepare each item geometry according to graphics parameters (scale, world orientation), then just paint it...]--
                        WorldToScreenCoordinates(item.CenterPositionX, item.CenterPositionY, ref screenX, ref screenY);
                        if (screenOrientation == 0)
                        {
                            screenTranslateX = screenX - (item.Length * context.Scale / 2.0);
                            screenTranslateY = screenY - (item.Width * context.Scale / 2.0);
                            screenW = screenX - (int)(item.Length * context.Scale / 2.0);
                            screenH = screenY - (int)(item.Width * context.Scale / 2.0);
                            screenRotationAngle = 0.0;
                        }
                        else if (screenOrientation == 90)
                        {
                            screenTranslateX = screenX - (item.Width * context.Scale / 2.0);
                            screenTranslateY = screenY + (item.Length * context.Scale / 2.0);
                            screenW = screenX - (int)(item.Width * context.Scale / 2.0);
                            screenH = screenY - (int)(item.Length * context.Scale / 2.0);
                            screenRotationAngle = 270.0;
                        }
                        else if (screenOrientation == 180)
                        {
                            screenTranslateX = screenX + (item.Length * context.Scale / 2.0);
                            screenTranslateY = screenY + (item.Width * context.Scale / 2.0);
                            screenW = screenX - (int)(item.Length * context.Scale / 2.0);
                            screenH = screenY - (int)(item.Width * context.Scale / 2.0);
                            screenRotationAngle = 180.0;
                        }
                        else if (screenOrientation == 270)
                        {
                            screenTranslateX = screenX + (item.Width * context.Scale / 2.0);
                            screenTranslateY = screenY - (item.Length * context.Scale / 2.0);
                            screenW = screenX - (int)(item.Width * context.Scale / 2.0);
                            screenH = screenY - (int)(item.Length * context.Scale / 2.0);
                            screenRotationAngle = 90.0;
                        }
                        //--[paint item in world orientation]--
                        graphics.ResetTransform();
                        graphics.TranslateTransform((float)screenTranslateX, (float)screenTranslateY);
                        graphics.RotateTransform((float)screenRotationAngle);
                        graphics.ScaleTransform((float)context.Scale, (float)context.Scale);
                        item.PaintWorldOriented(graphics);
                        //--[paint item text element in screen orientation]--
                        graphics.ResetTransform();
                        graphics.TranslateTransform((float)screenW, (float)screenH);
                        graphics.ScaleTransform((float)context.Scale, (float)context.Scale);
                        float itemTextHeight = (float)item.Width;
                        float factor = 0.15862069f;
                        float itemTextFontSize = itemTextHeight * factor;
                        if (itemTextFontSize < 6) itemTextFontSize = 6;
                        if (itemTextFontSize > 20) itemTextFontSize = 20;
                        if (itemTextFontSize != itemDrawFont.Size)
                        {
                            itemDrawFont.Dispose();
                            itemDrawFont = new Font("Arial", itemTextFontSize, FontStyle.Bold);
                        }
                        item.PaintScreenOriented(graphics, screenOrientation, itemDrawFont, _drawBrush);
                    }
                }
                graphics.ResetTransform();
            }
        }
        //--[paint additional overlay elements that will be oriented according to the artwork]--
        protected virtual void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
        {
            int viewportWidth = NbPixelLeftToRight;
            int viewportHeight = NbPixelTopBottom;
            //--[if context is not correctly set we can't display coordinates]--
            if (context != null)
            {
                //--[draw screen selection rectangle]--
                if (_screenSelectionRectWidth > 0 && _screenSelectionRectHeight > 0)
                {
                    graphics.DrawRectangle(Pens.Black, _screenSelectionRectTopLeftX, _screenSelectionRectTopLeftY, _screenSelectionRectWidth, _screenSelectionRectHeight);
                }
                //--[check for hit items]--
                View2DItem hitItem = GetCursorHitItem(_worldCursorPosX, _worldCursorPosY);
                if (hitItem != null)
                {
                    if (hitItem.DisplayStatusInformation == true)
                    {
                        List<string> lines = new List<string>();
                        hitItem.GetStatusInformation(lines);
                        int nbLines = lines.Count;
                        int Y = viewportHeight - ((int)_drawFont.Height + 2) * nbLines;
                        //--[get the longest string pixel width ]--
                        int X = int.MaxValue;
                        foreach (string line in lines)
                        {
                            int x = viewportWidth - (int)graphics.MeasureString(line, _drawFont).Width;
                            if (x < X)
                                X = x;
                        }
                        int Yoffset = 0;
                        foreach (string line in lines)
                        {
                            graphics.DrawString(line, _drawFont, _drawBrush, X, Y + ((int)_drawFont.Height + 2) * Yoffset++);
                        }
                    }
                }
                //--[draw cursor items position]--
                if (DisplayCursorPosition == true)
                {
                    //--[check if a group is moving, to prevent display group value over individual item]--
                    bool bashowCursor = true;
                    if (movingItems != null)
                    {
                        if (movingItems.Count() >= 1)
                            bashowCursor = false;
                    }
                    if (bashowCursor == true)
                    {
                        string text = null;
                        text = "(x:" + Precision.FormatValue(_worldCursorPosX, true) + ",y:" + Precision.FormatValue(_worldCursorPosY, true) + ")";
                        //--[for mouse moving, if we know the current mouse size, display cursor position under (to avoid putting under the mouse itself)]--
                        int heightMouse = 0;
                        if (Cursor.Current != null)
                        {
                            heightMouse = Cursor.Current.Size.Height;
                        }
                        graphics.DrawString(text, _drawFont, _drawBrush, _screenCursorPositionX, _screenCursorPositionY + heightMouse);
                    }
                }
                //--[update display axis direction x and y according to the current orientation]--
                if (DisplayAxis == true)
                {
                    //--[drawing axis]--
                    float arrowMargin = 5;
                    float lineWidth = 4.0f;
                    float lineLength = 12.0f;
                    float axisLength = 20.0f;
                    float arrowMiddleOffset = (lineLength - lineWidth) / 2;
                    float axisPixelMaxSize = viewportHeight / (float)(5.0 + 1.0);
                    //--[draw axis name]--
                    float textWidthLeftToRight = graphics.MeasureString(LeftToRightAxisName, _drawFont).Width;
                    float textHeightLeftToRight = graphics.MeasureString(LeftToRightAxisName, _drawFont).Height;
                    float textWidthBottomToTop = graphics.MeasureString(BottomToTopAxisName, _drawFont).Width;
                    float textHeightBottomToTop = graphics.MeasureString(BottomToTopAxisName, _drawFont).Height;
                    float arrowLeftToRightTopLeftX = 0;
                    float arrowLeftToRightTopLeftY = 0;
                    float arrowBottomToTopTopLeftX = 0;
                    float arrowBottomToTopTopLeftY = 0;
                    DrawingTools.ArrowDirection arrowLeftToRightDirection;
                    DrawingTools.ArrowDirection arrowBottomToTopDirection;
                    float textLeftToRightX = 0;
                    float textLeftToRightY = 0;
                    float textBottomToTopX = 0;
                    float textBottomToTopY = 0;
                    //-[left to right]-
                    if (context.Orientation == 0)
                    {
                        //-[left to right]-
                        arrowLeftToRightTopLeftX = arrowMargin;
                        arrowLeftToRightTopLeftY = viewportHeight - arrowMargin - lineLength; // last arg is the size of the arrow head
                        textLeftToRightX = arrowLeftToRightTopLeftX + axisPixelMaxSize + axisLength; // 20 pixels after the end of the arrow
                        textLeftToRightY = arrowLeftToRightTopLeftY + (lineLength - textHeightLeftToRight) / 2;
                        arrowLeftToRightDirection = DrawingTools.ArrowDirection.Right;
                        //-[bottom to top]-
                        arrowBottomToTopTopLeftX = arrowMargin;
                        arrowBottomToTopTopLeftY = viewportHeight - arrowMargin - axisPixelMaxSize - axisLength; // last arg is the size of the arrow head
                        textBottomToTopX = arrowBottomToTopTopLeftX + (lineLength - textWidthBottomToTop) / 2;
                        textBottomToTopY = arrowBottomToTopTopLeftY - textHeightBottomToTop; // minus the height of the text
                        arrowBottomToTopDirection = DrawingTools.ArrowDirection.Top;
                    }
                    else if (context.Orientation == 90)
                    {
                        //-[left to right]-
                        arrowLeftToRightTopLeftX = viewportWidth - arrowMargin - lineLength;
                        arrowLeftToRightTopLeftY = viewportHeight - arrowMargin - axisPixelMaxSize - axisLength; // last arg is the size of the arrow head
                        textLeftToRightX = arrowLeftToRightTopLeftX + (lineLength - textWidthLeftToRight) / 2;
                        textLeftToRightY = arrowLeftToRightTopLeftY - textHeightLeftToRight; // minus the height of the text
                        arrowLeftToRightDirection = DrawingTools.ArrowDirection.Top;
                        //-[bottom to top]-
                        arrowBottomToTopTopLeftX = viewportWidth - arrowMargin - axisPixelMaxSize - axisLength;
                        arrowBottomToTopTopLeftY = viewportHeight - arrowMargin - lineLength; // last arg is the size of the arrow head
                        textBottomToTopX = arrowBottomToTopTopLeftX - textWidthBottomToTop;
                        textBottomToTopY = arrowBottomToTopTopLeftY + (lineLength - textHeightBottomToTop) / 2;
                        arrowBottomToTopDirection = DrawingTools.ArrowDirection.Left;
                    }
                    else if (context.Orientation == 180)
                    {
                        //-[left to right]-
                        arrowLeftToRightTopLeftX = viewportWidth - arrowMargin - axisPixelMaxSize - axisLength;
                        arrowLeftToRightTopLeftY = arrowMargin;
                        textLeftToRightX = arrowLeftToRightTopLeftX - textWidthLeftToRight;
                        textLeftToRightY = arrowLeftToRightTopLeftY + (lineLength - textHeightLeftToRight) / 2;
                        arrowLeftToRightDirection = DrawingTools.ArrowDirection.Left;
                        //-[bottom to top]-
                        arrowBottomToTopTopLeftX = viewportWidth - arrowMargin - lineLength;
                        arrowBottomToTopTopLeftY = arrowMargin;
                        textBottomToTopX = arrowBottomToTopTopLeftX + (lineLength - textWidthBottomToTop) / 2;
                        textBottomToTopY = arrowBottomToTopTopLeftY + axisPixelMaxSize + axisLength;
                        arrowBottomToTopDirection = DrawingTools.ArrowDirection.Bottom;
                    }
                    else
                    {
                        //-[left to right]-
                        arrowLeftToRightTopLeftX = arrowMargin;
                        arrowLeftToRightTopLeftY = arrowMargin;
                        textLeftToRightX = arrowLeftToRightTopLeftX + (lineLength - textWidthLeftToRight) / 2;
                        textLeftToRightY = arrowLeftToRightTopLeftY + axisPixelMaxSize + axisLength;
                        arrowLeftToRightDirection = DrawingTools.ArrowDirection.Bottom;
                        //-[bottom to top]-
                        arrowBottomToTopTopLeftX = arrowMargin;
                        arrowBottomToTopTopLeftY = arrowMargin;
                        textBottomToTopX = arrowBottomToTopTopLeftX + axisPixelMaxSize + axisLength;
                        textBottomToTopY = arrowBottomToTopTopLeftY + (lineLength - textHeightBottomToTop) / 2;
                        arrowBottomToTopDirection = DrawingTools.ArrowDirection.Right;
                    }
                    DrawingTools.DrawArrow(
                        graphics, Brushes.Black, arrowLeftToRightDirection,
                        arrowLeftToRightTopLeftX, arrowLeftToRightTopLeftY, lineWidth, axisPixelMaxSize,
                        lineLength, axisLength);

                    DrawingTools.DrawArrow(
                       graphics, Brushes.Black, arrowBottomToTopDirection,
                       arrowBottomToTopTopLeftX, arrowBottomToTopTopLeftY, lineWidth, axisPixelMaxSize,
                       lineLength, axisLength);

                    graphics.DrawString(LeftToRightAxisName, _drawFont, _drawBrush, textLeftToRightX, textLeftToRightY);
                    graphics.DrawString(BottomToTopAxisName, _drawFont, _drawBrush, textBottomToTopX, textBottomToTopY);

               }
                Coord3D p = new Coord3D();
                foreach (View2DItem item in context.listOfItems)
                {

                    int screenX = 0;
                    int screenY = 0;
                    for (int i = 0; i < 32; i++)
                    {
                        if (item.HighlightedBoundaryPoints[i] == true)
                        {
                            item.GetBoundaryPointAbsoluteCoordinates(ref p, i);
                            WorldToScreenCoordinates(p.x, p.y, ref screenX, ref screenY);
                            Rectangle rect = new Rectangle(screenX - 15, screenY - 15, 30, 30);
                            graphics.DrawEllipse(item.BoundsPen, rect);
                        }
                    }
                }
            }
        }

        private void DisplaySnapShot(Graphics graphics)
        {
            if (snapshot != null)
            {
                graphics.DrawImage(snapshot.Bitmap, 0, 0);
            }
        }
        private void MakeSnapshotIfNeeded(Graphics graphics)
        {
            if (takeSnapshot == true)
            {
                takeSnapshot = false;
                if (control != null)
                {
                    CleatSnapshot();
                    //--[create a bitmap 32bit]--
                    Bitmap sourceBitmap = new Bitmap(control.Width, control.Height);
                    //--[draw the control on it]--
                    control.DrawToBitmap(sourceBitmap, new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height));
                    //--[assign it to snapshot]--
                    snapshot = new ExtendedBitmap(sourceBitmap);
                }
            }
        }
        public void TakeSnapshot()
        {
            if (context != null)
            { 
                takeSnapshot = true;
                //--[force redraw]--
                if (control != null)
                { 
                    control.Invalidate();
                    control.Update();
                }
            }
        }
        public void CleatSnapshot()
        {
            if (snapshot != null)
            {
                snapshot.Dispose();
                snapshot = null;
            }
        }

        //------------------------------------------------------------
        //
        // UI events
        //
        //------------------------------------------------------------

        public virtual void GetContextualMenu(ToolStripItemCollection toolStripItemCollection)
        { 
            IEnumerable<View2DItem> itemSelectionEnumList = null;
            if (context != null)
            {
                itemSelectionEnumList = context.listOfItems.Where((toFilter) => toFilter.IsSelected);
            }
            if (itemSelectionEnumList != null)
            { 
                //--[items contextual menu]--
                if (itemSelectionEnumList.Count() > 0)
                {
                    IEnumerable<View2DItem> itemRotateEnumList;
                    IEnumerable<View2DItem> itemMoveEnumList;
                    //--[rotate]--
                    itemRotateEnumList = itemSelectionEnumList.Where((toFilter) => toFilter.RotateEnabled180 == true);
                    if (itemRotateEnumList.Count() > 0)
                    {
                        //--[rotate 180 on one the set of items ]--
                        toolStripItemCollection.Add(_ItemRotateCWCommandMenuItem);
                    }
                    else
                    {
                        //--[rotate 90 on each of them ]--
                        itemRotateEnumList = itemSelectionEnumList.Where((toFilter) => toFilter.RotateEnabled90CW == true);
                        if (itemRotateEnumList.Count() > 0)
                        {
                            toolStripItemCollection.Add(_ItemRotateCWCommandMenuItem);
                        }
                    }
                    //--[move and align]--
                    itemMoveEnumList = itemSelectionEnumList.Where((toFilter) => toFilter.MoveEnabled == true);
                    if (itemMoveEnumList.Count() > 0)
                    {
                        toolStripItemCollection.Add(_ItemMoveCommandMenuItem);
                        toolStripItemCollection.Add(_ItemSetPositionCommandMenuItem);
                        if (ItemGapEnabled == true)
                        {
                            toolStripItemCollection.Add(_ItemSetGapXCommandMenuItem);
                            toolStripItemCollection.Add(_ItemSetGapYCommandMenuItem);
                        }
                        if (itemMoveEnumList.Count() > 1)
                        {
                            toolStripItemCollection.Add(_ItemAlignTopCommandMenuItem);
                            toolStripItemCollection.Add(_ItemAlignBottomCommandMenuItem);
                            toolStripItemCollection.Add(_ItemAlignLeftCommandMenuItem);
                            toolStripItemCollection.Add(_ItemAlignRightCommandMenuItem);
                        }
                    }
                    //--[resize]--
                    if (_mouseDownRightHitItem !=null)
                    {
                        if (_mouseDownRightHitItem.ResizeEnabled == true)
                        {
                            toolStripItemCollection.Add(itemResizeCommandMenuItem);
                        }
                    }
                }
            }
            //--[if view is rotate90]--
            if (RotateEnabled90CW == true)
            {
                toolStripItemCollection.Add(_ViewRotateCWCommandMenuItem);
            }
        }

        // if client rectangle is changed, update the client view port size value
        protected virtual void OnControlResize(object sender, EventArgs e)
        {
            // if client rectangle size changed, update view port ratio and size value
            NbPixelLeftToRight = control.Width;
            NbPixelTopBottom = control.Height;
            control.Invalidate();
        }
        protected virtual void OnControlPaint(object sender, PaintEventArgs e)
        {
            if (context != null)
            {
                if (context.NeedUpdate())
                {
                    context.Update();
                }
            }
            Paint(e.Graphics, 0, _drawFont, _drawBrush);
        }
        protected void WorldToScreenCoordinates(double worldX, double worldY, ref int screenX, ref int screenY)
        {
            if (context == null)
            {
                throw new System.NullReferenceException("[View2D]context must be set before using WorldToScreenCoordinates()");
            }
            double old_screenX = NbPixelLeftToRight / 2.0;
            double old_screenY = NbPixelTopBottom / 2.0;
            double old_dx = (context.CenterPositionX - worldX) * context.Scale;
            double old_dy = (context.CenterPositionY - worldY) * context.Scale;

            if (context.Orientation == 0)
            {
                screenX = (int)(old_screenX - old_dx);
                screenY = (int)(old_screenY + old_dy);
            }
            else if (context.Orientation == 90)
            {
                screenX = (int)(old_screenX + old_dy);
                screenY = (int)(old_screenY + old_dx);
            }
            else if (context.Orientation == 180)
            {
                screenX = (int)(old_screenX + old_dx);
                screenY = (int)(old_screenY - old_dy);
            }
            else if (context.Orientation == 270)
            {
                screenX = (int)(old_screenX - old_dy);
                screenY = (int)(old_screenY - old_dx);
            }
        }
        protected void ScreenToWorldCoordinates(int screenX, int screenY, ref double worldX, ref double worldY)
        {
            if (context == null)
            {
                throw new System.NullReferenceException("[View2D] context must be set before using WorldToScreenCoordinates()");
            }
            double old_screenX = NbPixelLeftToRight / 2.0;
            double old_screenY = NbPixelTopBottom / 2.0;
            double old_dx = (old_screenX - screenX) / context.Scale;
            double old_dy = (old_screenY - screenY) / context.Scale;

            if (context.Orientation == 0)
            {
                worldX = context.CenterPositionX - old_dx;
                worldY = context.CenterPositionY + old_dy;
            }
            else if (context.Orientation == 90)
            {
                worldX = context.CenterPositionX + old_dy;
                worldY = context.CenterPositionY + old_dx;
            }
            else if (context.Orientation == 180)
            {
                worldX = context.CenterPositionX + old_dx;
                worldY = context.CenterPositionY - old_dy;
            }
            else if (context.Orientation == 270)
            {
                worldX = context.CenterPositionX - old_dy;
                worldY = context.CenterPositionY - old_dx;
            }
            worldX = Precision. Round(worldX, Precision.GetPrecisionDigits());
            worldY = Precision.Round(worldY, Precision.GetPrecisionDigits());
            Calcul.UpdatePositionValuePrecision(ref worldX, ref worldY);
        }
        protected virtual void UpdateCursorPosition(int screenX, int screenY)
        {
            _screenCursorPositionX = screenX;
            _screenCursorPositionY = screenY;
            ScreenToWorldCoordinates(screenX, screenY, ref _worldCursorPosX, ref _worldCursorPosY);
        }
        protected virtual void OnControlMouseWheel(object sender, MouseEventArgs e)
        {
            if (context != null)
            {
                //--[update zoom if mouse wheel clicked]--
                if (ZoomEnabled == true)
                {
                    if (e.Delta != 0)
                    {
                        double factor = 0;
                        //-[un-zoom]
                        if (e.Delta < 0)
                        {
                            factor = context.Scale /(e.Delta / -100.0);
                        }
                        //-[zoom]
                        else if (e.Delta > 0)
                        {
                            factor = context.Scale * (e.Delta / 100.0);
                        }
                        if (factor < 0.0001)
                        {
                            factor = 0.0001;
                        }
                        else if (factor > 5000)
                        {
                            factor = 5000;
                        }
                        context.Scale = factor;
                        if (control != null)
                        {
                            control.zoomTextBox.Text = (context.Scale * 100).ToString("F0") + "%";
                        }
                    }
                }
                //--[update cursor position]--
                UpdateCursorPosition(e.X, e.Y);
                UpdateMouseOnTopItem();
                control.Invalidate();
            }
        }
        //-[mouse left button down]--
        protected void ResetSelectionRect()
        {
            _screenSelectionRectTopLeftX = 0;
            _screenSelectionRectTopLeftY = 0;
            _screenSelectionRectWidth = 0;
            _screenSelectionRectHeight = 0;
            _worldSelectionRectCenterX = 0;
            _worldSelectionRectCenterY = 0;
            _worldSelectionRectWidth = 0;
            _worldSelectionRectHeight = 0;
        }
     
        //-[look for item under the cursor]--
        protected View2DItem GetCursorHitItem(double cursorPosX, double cursorPosY)
        {
            View2DItem hitItem = null;
            if (context != null)
            {
                foreach (View2DItem item in context.listOfItems)
                {
                    if (item.IntersectWith(cursorPosX, cursorPosY, 1, 1, 0, 0, 0))
                    {
                        if (hitItem == null)
                        {
                            hitItem = item;
                        }
                        else if (item.CenterPositionZ > hitItem.CenterPositionZ)
                        {
                            hitItem = item;
                        }
                    }
                }
            }
            return hitItem;
        }
        protected virtual void OnControlMouseDown(object sender, MouseEventArgs e)
        {
            if (context != null)
            {
                View2DItem targetHitItem = null;
                //--[update cursor position]--
                UpdateCursorPosition(e.X, e.Y);
                //--[make a list of selected items before mouse down, so we can know if user is selecting again].
                mouseDownSelectedItems = context.listOfItems.Where((View2DItem) => View2DItem.IsSelected);

                if (e.Button == MouseButtons.Left)
                {
                    mousetravelX = 0.0;
                    mousetravelY = 0.0;
                    _leftMouseButtonIsDown = true;
                    _screenMouseLeftDownX = e.X;
                    _screenMouseLeftDownY = e.Y;
                    _mouseDownLeftHitItem = GetCursorHitItem(_worldCursorPosX, _worldCursorPosY);
                    targetHitItem = _mouseDownLeftHitItem;

                }
                else if (e.Button == MouseButtons.Right)
                {
                    _rightMouseButtonIsDown = true;
                    _screenMouseRightDownX = e.X;
                    _screenMouseRightDownY = e.Y;
                    _mouseDownRightHitItem = GetCursorHitItem(_worldCursorPosX, _worldCursorPosY);
                    targetHitItem = _mouseDownRightHitItem;
                }
                //--[if automatic multi-selection is off and missing key STRG]--
                if (keyCTRLDown == false && AutomaticMultipleSelectionEnabled == false)
                {
                    //--[if user clicked on an empty area, reset selection]--
                    if (targetHitItem == null)
                    {
                        foreach (View2DItem item in mouseDownSelectedItems)
                        {
                            item.IsSelected = false;
                        }
                    }
                    //--[if user clicked on an item which is not among selected items, remove former selection and update new selection]--
                    else
                    {
                        if (mouseDownSelectedItems.Contains(targetHitItem) == false)
                        {
                            foreach (View2DItem item in mouseDownSelectedItems)
                            {
                                item.IsSelected = false;
                            }
                            if (targetHitItem.SelectionEnabled == true)
                            {
                                targetHitItem.IsSelected = true;
                            }
                        }
                    }
                    mouseDownSelectedItems = context.listOfItems.Where((View2DItem) => View2DItem.IsSelected == true);
                }
                UpdateMouseOnTopItem();
            }
        }

        //--[mouse move]--
        protected virtual void OnControlMouseMove(object sender, MouseEventArgs e)
        {
            if (context != null)
            {
                double worldDX = Precision.Round((double)(_screenCursorPositionX - e.X) / context.Scale, Precision.GetPrecisionDigits());
                double worldDY = Precision.Round((double)(e.Y - _screenCursorPositionY) / context.Scale, Precision.GetPrecisionDigits());
                //--[update cursor position]--
                UpdateCursorPosition(e.X, e.Y);
                //--[if left button is down]--
                if (_leftMouseButtonIsDown == true)
                {
                    _mouseMovedLeftButtonDown++;
                    //--[first check if some items are in moving state (we are already dragging some of then)]--
                    if (context.listOfItems != null)
                    {
                        movingItems = context.listOfItems.Where((View2DItem) => View2DItem.IsMoving);
                    }
                    else
                    {
                        movingItems = null;
                    }
                    if (movingItems != null && movingItems.Count() >= 1)
                    {
                        mousetravelX += worldDX;
                        mousetravelY += worldDY;
                        double worldDXE = mousetravelX;
                        double worldDYE = mousetravelY;

                        foreach (View2DItem item in movingItems)
                        {
                            if (context.Orientation == 0)
                            {
                                if (item.MoveEnabledX == true)
                                    item.CenterPositionX -= worldDXE;
                                if (item.MoveEnabledY == true)
                                    item.CenterPositionY -= worldDYE;
                            }
                            else if (context.Orientation == 90)
                            {
                                if (item.MoveEnabledX == true)
                                    item.CenterPositionX -= worldDYE;
                                if (item.MoveEnabledY == true)
                                    item.CenterPositionY += worldDXE;
                            }
                            else if (context.Orientation == 180)
                            {
                                if (item.MoveEnabledX == true)
                                    item.CenterPositionX += worldDXE;
                                if (item.MoveEnabledY == true)
                                    item.CenterPositionY += worldDYE;
                            }
                            else if (context.Orientation == 270)
                            {
                                if (item.MoveEnabledX == true)
                                    item.CenterPositionX += worldDYE;
                                if (item.MoveEnabledY == true)
                                    item.CenterPositionY -= worldDXE;
                            }

                        }
                        mousetravelX -= worldDXE;
                        mousetravelY -= worldDYE;
                    }
                    else if (_mouseDownLeftHitItem != null && _mouseDownLeftHitItem.SelectionEnabled == true)
                    {
                        if (_mouseDownLeftHitItem.IsMoving == false || _mouseDownLeftHitItem.MoveEnabled == false)
                        {
                            _mouseDownLeftHitItem.IsMoving = _mouseDownLeftHitItem.MoveEnabled;
                            //--[also move all selected items]--
                            if (mouseDownSelectedItems != null)
                            {
                                foreach (View2DItem item in mouseDownSelectedItems)
                                {
                                    if (item.MoveEnabled == true)
                                    {
                                        item.IsMoving = true;
                                    }
                                }
                                movingItems = context.listOfItems.Where((View2DItem) => View2DItem.IsMoving);
                            }
                        }
                    }
                    //--[left mouse button is pressed on a location without any item, on so doing update a rectangle window selection]--
                    else if (((keyCTRLDown == false && ViewPositionLocked == true) || (keyCTRLDown == true && ViewPositionLocked == false)) && RectangleSelectionEnabled == true)
                    {
                        int topLeftX = 0;
                        int topLeftY = 0;
                        int dx = _screenCursorPositionX - _screenMouseLeftDownX;
                        int dy = _screenCursorPositionY - _screenMouseLeftDownY;
                        if (dx >= 0 && dy >= 0)
                        {
                            topLeftX = _screenMouseLeftDownX;
                            topLeftY = _screenMouseLeftDownY;
                        }
                        else if (dx <= 0 && dy <= 0)
                        {
                            dx *= -1;
                            dy *= -1;
                            topLeftX = _screenCursorPositionX;
                            topLeftY = _screenCursorPositionY;
                        }
                        else if (dx <= 0 && dy >= 0)
                        {
                            dx *= -1;
                            topLeftX = _screenCursorPositionX;
                            topLeftY = _screenMouseLeftDownY;
                        }
                        else if (dx >= 0 && dy <= 0)
                        {
                            dy *= -1;
                            topLeftX = _screenMouseLeftDownX;
                            topLeftY = _screenCursorPositionY;
                        }
                        if (dx == 0)
                            dx = 1;
                        if (dy == 0)
                            dy = 1;
                        _screenSelectionRectTopLeftX = topLeftX;
                        _screenSelectionRectTopLeftY = topLeftY;
                        _screenSelectionRectCenterX = topLeftX + dx / 2;
                        _screenSelectionRectCenterY = topLeftY + dy / 2;
                        _screenSelectionRectWidth = dx;
                        _screenSelectionRectHeight = dy;

                        ScreenToWorldCoordinates(_screenSelectionRectTopLeftX, _screenSelectionRectTopLeftY, ref _worldSelectionRectTopLeftX, ref _worldSelectionRectTopLeftY);
                        ScreenToWorldCoordinates(_screenSelectionRectCenterX, _screenSelectionRectCenterY, ref _worldSelectionRectCenterX, ref _worldSelectionRectCenterY);

                        if (context.Orientation == 0)
                        {
                            _worldSelectionRectWidth = (_worldSelectionRectCenterX - _worldSelectionRectTopLeftX) * 2.0;
                            _worldSelectionRectHeight = (_worldSelectionRectTopLeftY - _worldSelectionRectCenterY) * 2.0;
                        }
                        else if (context.Orientation == 90)
                        {
                            _worldSelectionRectWidth = (_worldSelectionRectTopLeftX - _worldSelectionRectCenterX) * 2.0;
                            _worldSelectionRectHeight = (_worldSelectionRectTopLeftY - _worldSelectionRectCenterY) * 2.0;
                        }
                        else if (context.Orientation == 180)
                        {
                            _worldSelectionRectWidth = (_worldSelectionRectTopLeftX - _worldSelectionRectCenterX) * 2.0;
                            _worldSelectionRectHeight = (_worldSelectionRectCenterY - _worldSelectionRectTopLeftY) * 2.0;
                        }
                        else if (context.Orientation == 270)
                        {
                            _worldSelectionRectWidth = (_worldSelectionRectCenterX - _worldSelectionRectTopLeftX) * 2.0;
                            _worldSelectionRectHeight = (_worldSelectionRectCenterY - _worldSelectionRectTopLeftY) * 2.0;
                        }
                        //--[foreach items check if is include in the selection rectangle, update its hit state accordingly]--
                        foreach (View2DItem item in context.listOfItems)
                        {
                            if (item.SelectionEnabled == true && item.IntersectWith(_worldSelectionRectCenterX, _worldSelectionRectCenterY, _worldSelectionRectWidth, _worldSelectionRectHeight, 0, 0, 0))
                            {
                                item.IsSelected = true;
                            }
                            else
                            {
                                item.IsSelected = false;
                            }
                        }
                    }
                    //--[left mouse button is pressed and no item is selected outside CTRL key is pressed, on so doing update coordinate paper]--
                    else if ((RectangleSelectionEnabled == false || (keyCTRLDown == false && ViewPositionLocked == false) || (keyCTRLDown == true && ViewPositionLocked == true)) && MoveEnabled == true)
                    {
                        if (context.Orientation == 0)
                        {
                            context.CenterPositionX += worldDX;
                            context.CenterPositionY += worldDY;
                        }
                        else if (context.Orientation == 90)
                        {
                            context.CenterPositionX += worldDY;
                            context.CenterPositionY -= worldDX;
                        }
                        else if (context.Orientation == 180)
                        {
                            context.CenterPositionX -= worldDX;
                            context.CenterPositionY -= worldDY;
                        }
                        else if (context.Orientation == 270)
                        {
                            context.CenterPositionX -= worldDY;
                            context.CenterPositionY += worldDX;
                        }
                    }
                    UpdateCursorPosition(e.X, e.Y);
                }
                //--[if right button is down]--
                if (_rightMouseButtonIsDown == true)
                {
                    _mouseMovedRightButtonDown++;
                }
                UpdateMouseOnTopItem();
                if (movingItems != null)
                {
                    HandleSnapBoundaryPointHighLights(movingItems, context.listOfItems);
                }
                control.Invalidate();
            }
        }
        //-[mouse left button up]--
        protected virtual void OnControlMouseUp(object sender, MouseEventArgs e)
        {
            mousetravelX = 0.0;
            mousetravelY = 0.0;
            Boolean bRightButtonIsFinished = false;
            if (context != null)
            {
                _lastLeftMouseUpHitItem = null;
                _lastRightMouseUpHitItem = null;

                ScreenToWorldCoordinates(e.X, e.Y, ref _worldCursorPosX, ref _worldCursorPosY);

                View2DItem hitItem = GetCursorHitItem(_worldCursorPosX, _worldCursorPosY);
                if (e.Button == MouseButtons.Left)
                {
                    _leftMouseButtonIsDown = false;
                    _lastLeftMouseUpHitItem = hitItem;
                }
                else if (e.Button == MouseButtons.Right)
                {
                    _rightMouseButtonIsDown = false;
                    _lastRightMouseUpHitItem = hitItem;
                    bRightButtonIsFinished = true;
                }
                //--[if some items were moving, they are not moving anymore]--
                if (movingItems != null && movingItems.Count() > 0)
                {
#if DEBUG
                    System.Diagnostics.Debug.WriteLine("Moving item count :  " + movingItems.Count());
#endif
                    //--[do snapping on moving groups]--
                    IEnumerable<View2DItem> itemMovingEnumList = movingItems;
                    movingItems = null;
                    if (SnapMode != View2DItemSnapMode.Inactive)
                    {
                        if ((SnapMode == View2DItemSnapMode.Spread || keySDown == true) && itemMovingEnumList.Count() > 1)
                            HandleSpreadSnap(itemMovingEnumList, context.listOfItems, SnapMode);
                        else
                        {
                            for (int i = 0; i < 1; i++)
                                 HandleSnap1(itemMovingEnumList, context.listOfItems, SnapMode);
                        }
                    }
                    OnItemsPositionChanged(itemMovingEnumList, true);
                    //-- [reset moving state]--
                    foreach (View2DItem item in itemMovingEnumList)
                    {
                        item.IsMoving = false;
                    }
                    UpdateMouseOnTopItem();
                }
                else if (bRightButtonIsFinished == false)
                {
                    //--[if CTRL is down or automatic Multiple Selection option is on when user simply click on an view2D element, we toggle its selection state (on/off)]--
                    if (keyCTRLDown == true || AutomaticMultipleSelectionEnabled == true)
                    {
                        if (hitItem != null)
                        {
                            if ((_mouseMovedLeftButtonDown < 2) && (_mouseMovedRightButtonDown < 2))
                            {
                                if (hitItem.SelectionEnabled == true)
                                    hitItem.IsSelected = !hitItem.IsSelected;
                            }
                        }
                    }
                    else
                    {
                        //--[if clicked on empty area, and not drag selectionned performed, remove every items flagElement to false]--
                        if (hitItem == null)
                        {
                            if (_worldSelectionRectWidth == 0)
                            {
                                //-- [reset all items selection state]--
                                foreach (View2DItem item in context.listOfItems)
                                {
                                    item.IsSelected = false;
                                }
                            }
                        }
                        //--[click on an item, without CTRL, we reset every item flagElement value to false, then change the flagElement for the hit item to true]--
                        else
                        {
                            if ((_mouseMovedLeftButtonDown < 2) && (_mouseMovedRightButtonDown < 2))
                            {
                                //-- [reset all items selection state]--
                                foreach (View2DItem item in context.listOfItems)
                                {
                                    item.IsSelected = false;
                                }
                                if (hitItem.SelectionEnabled == true)
                                    hitItem.IsSelected = true;
                            }
                        }
                    }
                }
                _mouseMovedLeftButtonDown = 0;
                _mouseMovedRightButtonDown = 0;
                //--[if right button is finish trigger optional context menu]--
                if ((control != null) & bRightButtonIsFinished)
                {
                    control.ContextualMenu.Items.Clear();
                    if (_mouseDownRightHitItem != null)
                    {
                        //--[check if context of hit items offer some menu items]--
                        _mouseDownRightHitItem.GetContextualMenu(control.ContextualMenu.Items);
                    }
                    //--[check if automatic menu items (rotate, move, align are available]--
                    GetContextualMenu(control.ContextualMenu.Items);
                    //--[show contextual menu]--
                    Point point = control.PointToScreen(e.Location);
                    control.ContextualMenu.Show(point);
                }
            }
            ResetSelectionRect();
        }
        private void DisplaySelectedItemForm()
        {
            if (context != null)
            {
                IEnumerable<View2DItem> itemSelectionEnumList = null;
                itemSelectionEnumList = context.listOfItems.Where((it) => it.IsSelected == true);
                if (itemSelectionEnumList.Count() != 0)
                {
                    double rectangleCenterX = 0;
                    double rectangleCenterY = 0;
                    double rectangleLengthX = 0;
                    double rectangleLengthY = 0;
                    FindRectangleSurroundingItems(itemSelectionEnumList, ref rectangleCenterX, ref rectangleCenterY, ref rectangleLengthX, ref rectangleLengthY);

                    int screenX = 0;
                    int screenY = 0;
                    WorldToScreenCoordinates(rectangleCenterX, rectangleCenterY, ref screenX, ref screenY);

                    screenX -= (int)(rectangleLengthX * context.Scale);
                    screenY -= (int)(rectangleLengthY * context.Scale);
                    screenX += Cursor.Position.X - _screenCursorPositionX;
                    screenY += Cursor.Position.Y - _screenCursorPositionY;
                    view2DItemForm.StartPosition = FormStartPosition.Manual;
                    view2DItemForm.SetBounds(screenX - (view2DItemForm.Width - 2), screenY - (view2DItemForm.Height / 2), view2DItemForm.Width, view2DItemForm.Height);
                    if (view2DItemForm.Visible == false)
                        view2DItemForm.Show();
                    else
                        view2DItemForm.BringToFront();
                }
                else
                {
                    view2DItemForm.Hide();
                }
            }
        }
        //-[mouse double click]--
        protected virtual void OnControlMouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        //--[key event]--
        protected virtual void OnControlPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (context != null)
            {
                if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                {
                    IEnumerable<View2DItem> selectedItems = context.listOfItems.Where((item) => item.IsSelected == true);
                    double moveDeltaX = 0;
                    double moveDeltaY = 0;
                    bool bDoMove = false;
                    if (e.KeyValue == 37)
                    {
                        if (context.Orientation == 0)
                        {
                            moveDeltaX -= Precision.GetCurrentPrecisionFactor();
                        }
                        else if (context.Orientation == 90)
                        {
                            moveDeltaY += Precision.GetCurrentPrecisionFactor();
                        }
                        else if (context.Orientation == 180)
                        {
                            moveDeltaX += Precision.GetCurrentPrecisionFactor();
                        }
                        else if (context.Orientation == 270)
                        {
                            moveDeltaY -= Precision.GetCurrentPrecisionFactor();
                        }
                    }
                    else if (e.KeyValue == 39)
                    {
                        if (context.Orientation == 0)
                        {
                            moveDeltaX += Precision.GetCurrentPrecisionFactor();
                        }
                        else if (context.Orientation == 90)
                        {
                            moveDeltaY -= Precision.GetCurrentPrecisionFactor();
                        }
                        else if (context.Orientation == 180)
                        {
                            moveDeltaX -= Precision.GetCurrentPrecisionFactor();
                        }
                        else if (context.Orientation == 270)
                        {
                            moveDeltaY += Precision.GetCurrentPrecisionFactor();
                        }
                    }
                    else if (e.KeyValue == 38)
                    {
                        if (context.Orientation == 0)
                        {
                            moveDeltaY += Precision.GetCurrentPrecisionFactor();
                        }
                        else if (context.Orientation == 90)
                        {
                            moveDeltaX += Precision.GetCurrentPrecisionFactor();
                        }
                        else if (context.Orientation == 180)
                        {
                            moveDeltaY -= Precision.GetCurrentPrecisionFactor();
                        }
                        else if (context.Orientation == 270)
                        {
                            moveDeltaX -= Precision.GetCurrentPrecisionFactor();
                        }
                    }
                    else if (e.KeyValue == 40)
                    {
                        if (context.Orientation == 0)
                        {
                            moveDeltaY -= Precision.GetCurrentPrecisionFactor();
                        }
                        else if (context.Orientation == 90)
                        {
                            moveDeltaX -= Precision.GetCurrentPrecisionFactor();
                        }
                        else if (context.Orientation == 180)
                        {
                            moveDeltaY += Precision.GetCurrentPrecisionFactor();
                        }
                        else if (context.Orientation == 270)
                        {
                            moveDeltaX += Precision.GetCurrentPrecisionFactor();
                        }
                    }
                    List<View2DItem> listItemMoved = new List<View2DItem>();
                    foreach (View2DItem item in selectedItems)
                    {
                        if (item.MoveEnabled == true)
                        {
                            double itemDeltaX = (item.MoveEnabledX == false) ? 0 : moveDeltaX;
                            double itemDeltaY = (item.MoveEnabledY == false) ? 0 : moveDeltaY;
                            if (itemDeltaX != 0 || itemDeltaY != 0)
                            {
                                item.CenterPositionX += itemDeltaX;
                                item.CenterPositionY += itemDeltaY;
                                listItemMoved.Add(item);
                                bDoMove = true;
                            }
                        }
                    }
                    if (bDoMove == true)
                    {
                        //--[np view refresh required, item are directly moved on display]--
                        OnItemsPositionChanged(listItemMoved);
                        ReloadContext();
                    }
                }
            }
        }
        protected virtual void OnControlKeyDown(object sender, KeyEventArgs e)
        {
            //--[check control key state]--
            if (e.KeyValue == 17)
            {
                keyCTRLDown = true;
            }
            else if (e.KeyValue == 83)//'S'
            {
                keySDown = true;
            }
        }
        //--[we have received a selectAll view message]--

        public bool SelectAllItems()
        {
            bool bUpdate = false;
            foreach (View2DItem item in context.listOfItems)
            {
                if (item.SelectionEnabled == true)
                {
                    item.IsSelected = true;
                    bUpdate = true;
                }
            }
            if (bUpdate == true)
            {
                InvalidateControl();
            }
            return bUpdate;
        }
        protected virtual void OnControlKeyUp(object sender, KeyEventArgs e)
        {
            if (context != null)
            {
                //--[control key]--
                if (e.KeyValue == 17)
                {
                    keyCTRLDown = false;
                }
                else if (e.KeyValue == 83)
                {
                    keySDown = false;
                }
                else if (e.KeyValue == 82)// 'R'
                {
                    bool rot = CommandRotateSelectedItems(RotateType.RotateTypeAnyCW);
                    if (rot == true)
                    {
                        ReloadContext();
                    }
                }
            }
        }
        //--[on ZoomTextBox Lost Focus or validating]--
        private void OnControlZoomTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                double zoomValue = 0;
                string zoomString = string.Empty;
                if (tb.Text.Count() > 0)
                {
                    if (tb.Text.Last() == '%')
                    {
                        zoomString = tb.Text.Substring(0, tb.Text.Count() - 1);
                    }
                    else
                    {
                        zoomString = tb.Text.Substring(0, tb.Text.Count());
                    }
                }
                if (context != null)
                {
                    bool bParsed = double.TryParse(zoomString, out zoomValue);
                    if (bParsed == false)
                        tb.Text = (context.Scale * 100).ToString("F0") + "%";
                    else
                    {
                        double factor = zoomValue / 100.0;
                        if (factor < 0.0001)
                        {
                            factor = 0.0001;
                        }
                        else if (factor > 5000)
                        {
                            factor = 5000;
                        }
                        context.Scale = factor;
                        tb.Text = (context.Scale * 100).ToString("F0") + "%";
                    }
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message + er.StackTrace);
            }
        }
        //--[validate scale text field on enter key up]--
        private void OnControlZoomTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                OnControlZoomTextBox_Validating(sender, null);
                control.Invalidate();
            }
        }

        private void OnControlLockViewPositionButton_Click(object sender, EventArgs e)
        {
            if (ViewPositionLocked == true)
                ViewPositionLocked = false;
            else
                ViewPositionLocked = true;
        }
        //------------------------------------------------------------
        //
        // items events : to be moved to view2DItem
        //
        //------------------------------------------------------------
        protected void UpdateMouseOnTopItem()
        {
            View2DItem hitItem = null;
            if (context != null)
            {
                foreach (View2DItem item in context.listOfItems)
                {
                    item.CursorIsOnTop = false;
                    if (item.IntersectWith(_worldCursorPosX, _worldCursorPosY, 1, 1, 0, 0, 0))
                    {
                        if (hitItem == null)
                        {
                            hitItem = item;
                        }
                        else if (item.CenterPositionZ > hitItem.CenterPositionZ)
                        {
                            hitItem = item;
                        }
                    }
                }
            }
            if (hitItem != null)
            {
                IEnumerable<View2DItem> itemList = context.listOfItems.Where((View2DItem) => View2DItem.IsMoving);
                if (itemList.Count() == 0)
                {
                    hitItem.CursorIsOnTop = true;
                }
            }
            _mouseOnTopItem = hitItem;
        }

#region [internal commands]
        //--[item commands]--
       
        private void OnCommandViewRotate90CW(object sender, MouseEventArgs args)
        {
            if (context != null)
            { 
                int orientation = context.Orientation;
                orientation += 270;
                orientation = orientation % 360;
                CommandSetViewPosition(context, context.CenterPositionX, context.CenterPositionY, orientation);
            }
        }
        private void OnCommandViewRotate90CCW(object sender, MouseEventArgs args)
        {
            if (context != null)
            {
                int orientation = context.Orientation;
                orientation += 90;
                orientation = orientation % 360;
                CommandSetViewPosition(context, context.CenterPositionX, context.CenterPositionY, orientation);
            }
        }
        private void OnCommandViewRotate180(object sender, MouseEventArgs args)
        {
            if (context != null)
            {
                int orientation = context.Orientation;
                orientation += 180;
                orientation = orientation % 360;
                CommandSetViewPosition(context, context.CenterPositionX, context.CenterPositionY, orientation);
            }

        }
        public bool CommandRotateSelectedItems(RotateType rotateType)
        {
            IEnumerable<View2DItem> enumList = context.listOfItems.Where((item) => item.IsSelected == true);
            //--[find the center of rotation for the set of items ]--
            double rotationCenterX = 0;
            double rotationCenterY = 0;
            double rotationLengthX = 0;
            double rotationLengthY = 0;
            FindRectangleSurroundingItems(enumList, ref rotationCenterX, ref rotationCenterY, ref rotationLengthX, ref rotationLengthY);
            Calcul.UpdatePositionValuePrecision(ref rotationCenterX, ref rotationCenterY);
            List<View2DItem> movedItems = new List<View2DItem>();
            bool bRotationNewPositionModified = false;
            foreach (View2DItem item in enumList)
            {
                if (item.RotateEnabled90CW == true && (rotateType == RotateType.RotateType90CW || rotateType == RotateType.RotateTypeAnyCW))
                {
                    Calcul.RotateAround(item.Rectangular , rotationCenterX, rotationCenterY, 270);// 270 is -90
                    item.UpdateLXLY();
                    bRotationNewPositionModified = true;
                    movedItems.Add(item);
                }
                else if (item.RotateEnabled90CCW == true && (rotateType == RotateType.RotateType90CCW || rotateType == RotateType.RotateTypeAnyCCW))
                {
                    Calcul.RotateAround(item.Rectangular, rotationCenterX, rotationCenterY, 90);// 90 is 90
                    item.UpdateLXLY();
                    bRotationNewPositionModified = true;
                    movedItems.Add(item);
                }
                else if (item.RotateEnabled180 == true && (rotateType == RotateType.RotateType180 || rotateType == RotateType.RotateTypeAnyCW || rotateType == RotateType.RotateTypeAnyCCW))
                {
                    Calcul.RotateAround(item.Rectangular, rotationCenterX, rotationCenterY, 180);// 180 is 180
                    item.UpdateLXLY();
                    bRotationNewPositionModified = true;
                    movedItems.Add(item);
                }
            }
            if (bRotationNewPositionModified)
            {
                OnItemsPositionChanged(movedItems);
            }
            return bRotationNewPositionModified;
        }
        private void OnCommandItemRotateCW(object sender, MouseEventArgs args)
        {
            CommandRotateSelectedItems(RotateType.RotateTypeAnyCW);
        }
        private void OnCommandItemRotateCCW(object sender, MouseEventArgs args)
        {

            CommandRotateSelectedItems(RotateType.RotateTypeAnyCCW);
        }
        private void OnCommandItemRotate180(object sender, MouseEventArgs args)
        {

            CommandRotateSelectedItems(RotateType.RotateType180);
        }
        private void OnCommandItemResize(object sender, MouseEventArgs args)
        {
            if (_mouseDownRightHitItem != null)
            {
                View2DItemXYValueForm box = new View2DItemXYValueForm();
                box.DisplayFactor = Precision.GetCurrentDisplayFactor();
                box.LabelTitle = NortaZaStrings.strSetNewDimensions;
                box.LabelX = NortaZaStrings.strLengthX;
                box.LabelY = NortaZaStrings.strWidthY;
                box.XValueDisabled = !_mouseDownRightHitItem.ResizeEnabledX;
                box.YValueDisabled = !_mouseDownRightHitItem.ResizeEnabledY;
                box.ValueX = _mouseDownRightHitItem.Length;
                box.ValueY = _mouseDownRightHitItem.Width;
                box.XminValue = 1;
                box.XmaxValue = 2000;
                box.YminValue = 1;
                box.YmaxValue = 2000;
                if (_mouseDownRightHitItem.LxDimensionOffset != 0 || _mouseDownRightHitItem.LxDimensionInterval != 0)
                {
                    box.XStepMode = true;
                    box.XStepOffset = _mouseDownRightHitItem.LxDimensionOffset;
                    box.XStepInterval = _mouseDownRightHitItem.LxDimensionInterval;
                }
                if (_mouseDownRightHitItem.LyDimensionOffset != 0 || _mouseDownRightHitItem.LyDimensionInterval != 0)
                {
                    box.YStepMode = true;
                    box.YStepOffset = _mouseDownRightHitItem.LyDimensionOffset;
                    box.YStepInterval = _mouseDownRightHitItem.LyDimensionInterval;
                }
                box.SetBounds(Cursor.Position.X - (box.Width - 2)
                    , Cursor.Position.Y - (box.Height / 2)
                    , box.Width
                    , box.Height);

                DialogResult res = box.ShowDialog();
                if (res == DialogResult.OK)
                {
                    _mouseDownRightHitItem.Length = box.ValueX;
                    _mouseDownRightHitItem.Width = box.ValueY;
                    _mouseDownRightHitItem.UpdateLXLY();
                    OnItemsDimensionChanged(_mouseDownRightHitItem);
                }
            }
        }
        private void OnCommandItemMove(object sender, MouseEventArgs args)
        {
            IEnumerable<View2DItem> list = null;
            if (context != null)
            {
                list = context.listOfItems.Where((View2DItem) => View2DItem.IsSelected);
            }
            if (list != null)
            {
                View2DItemXYValueForm box = new View2DItemXYValueForm();
                box.DisplayFactor = Precision.GetCurrentDisplayFactor();
                box.LabelTitle = NortaZaStrings.strMoveItems;
                box.LabelX = NortaZaStrings.strDistanceX;
                box.LabelY = NortaZaStrings.strDistanceY;
                box.XminValue = -2000;
                box.XmaxValue = 2000;
                box.YminValue = -2000;
                box.YmaxValue = 2000;
                box.ValueX = 0;
                box.ValueY = 0;
                // A right-click beside the items hits none; the first selected item stands in.
                View2DItem hitItem = _mouseDownRightHitItem ?? list.First();
                box.XValueDisabled = !hitItem.MoveEnabledX;
                box.YValueDisabled = !hitItem.MoveEnabledY;
                box.StartPosition = FormStartPosition.Manual;
                box.SetBounds(Cursor.Position.X - (box.Width - 2)
                    , Cursor.Position.Y - (box.Height / 2)
                    , box.Width
                    , box.Height);
                if (list.Count() > 0)
                {
                    View2DItem item = list.ElementAt(0);
                    if (item.MoveEnabledX == false)
                    {
                        box.XValueDisabled = true;
                    }
                    if (item.MoveEnabledY == false)
                    {
                        box.YValueDisabled = true;
                    }
                }
                DialogResult res = box.ShowDialog();
                if (res == DialogResult.OK)
                {
                    {
                        List<View2DItem> movedItems = new List<View2DItem>();
                        bool bItemModified = false;
                        foreach (View2DItem item in list)
                        {
                            if (item.MoveEnabled == true)
                            {
                                double itemDeltaX = (item.MoveEnabledX == false) ? 0 : box.ValueX;
                                double itemDeltaY = (item.MoveEnabledY == false) ? 0 : box.ValueY;
                                if (itemDeltaX != 0 || itemDeltaY != 0)
                                {
                                    item.CenterPositionX += itemDeltaX;
                                    item.CenterPositionY += itemDeltaY;
                                    movedItems.Add(item);
                                    bItemModified = true;
                                }
                            }
                        }
                        if (bItemModified == true)
                        {
                            //--[np view refresh required, item are directly moved on display]--
                            OnItemsPositionChanged(movedItems);
                        }
                    }
                }
            }
        }
        private void OnCommandItemSetPosition(object sender, MouseEventArgs args)
        {
            IEnumerable<View2DItem> list = null;
            if (context != null)
            {
                list = context.listOfItems.Where((View2DItem) => View2DItem.IsSelected);
            }
            if (list.Count() > 0)
            {
                View2DItemXYValueForm box = new View2DItemXYValueForm();
                box.DisplayFactor = Precision.GetCurrentDisplayFactor();
                box.LabelTitle = NortaZaStrings.strSetItemPosition;
                box.LabelX = NortaZaStrings.strPositionX;
                box.LabelY = NortaZaStrings.strPositionY;
                box.XminValue = -3000;
                box.XmaxValue = 3000;
                box.YminValue = -3000;
                box.YmaxValue = 3000;
                double valX = 0;
                double valY = 0;
                // A right-click beside the items hits none; the first selected item stands in.
                View2DItem hitItem = _mouseDownRightHitItem ?? list.First();
                hitItem.GetOriginCoordinate(ref valX,ref valY);
                box.ValueX = valX;
                box.ValueY = valY;
                box.XValueDisabled = !hitItem.MoveEnabledX;
                box.YValueDisabled = !hitItem.MoveEnabledY;
                box.StartPosition = FormStartPosition.Manual;
                box.SetBounds(Cursor.Position.X - (box.Width - 2)
                    , Cursor.Position.Y - (box.Height / 2)
                    , box.Width
                    , box.Height);

                DialogResult res = box.ShowDialog();
                if (res == DialogResult.OK)
                {
                    foreach (View2DItem item in list)
                    {
                        item.CenterPositionX += (box.ValueX - valX);
                        item.CenterPositionY += (box.ValueY - valY);
                    }
                    OnItemsPositionChanged(list, false);
                }
            }
        }
        private void OnCommandItemSetGapX(object sender, MouseEventArgs args)
        {
            IEnumerable<View2DItem> list = null;
            if (context != null)
            {
                list = context.listOfItems.Where((View2DItem) => View2DItem.IsSelected);
            }
            if (list.Count() > 0)
            {
                View2DItemXYValueForm box = new View2DItemXYValueForm();
                box.DisplayFactor = Precision.GetCurrentDisplayFactor();
                box.LabelTitle = NortaZaStrings.strSetItemGapX;
                box.LabelX = NortaZaStrings.strGapX;
                box.LabelY = NortaZaStrings.strGapY;
                box.XminValue = -3000;
                box.XmaxValue = 3000;
                box.YminValue = -3000;
                box.YmaxValue = 3000;
                // A right-click beside the items hits none; the first selected item stands in.
                View2DItem hitItem = _mouseDownRightHitItem ?? list.First();
                double valX = hitItem.AirGapX;
                double valY = hitItem.AirGapY;
                box.ValueX = valX;
                box.ValueY = valY;
                box.YValueDisabled = true;

                box.StartPosition = FormStartPosition.Manual;
                box.SetBounds(Cursor.Position.X - (box.Width - 2)
                    , Cursor.Position.Y - (box.Height / 2)
                    , box.Width
                    , box.Height);

                DialogResult res = box.ShowDialog();
                if (res == DialogResult.OK)
                {
                    foreach (View2DItem item in list)
                    {
                        item.AirGapX = box.ValueX;
                    }
                    OnItemsGapChanged(list);
                }
            }
        }
        private void OnCommandItemSetGapY(object sender, MouseEventArgs args)
        {
            IEnumerable<View2DItem> list = null;
            if (context != null)
            {
                list = context.listOfItems.Where((View2DItem) => View2DItem.IsSelected);
            }
            if (list.Count() > 0)
            {
                View2DItemXYValueForm box = new View2DItemXYValueForm();
                box.DisplayFactor = Precision.GetCurrentDisplayFactor();
                box.LabelTitle = NortaZaStrings.strSetItemGapY;
                box.LabelX = NortaZaStrings.strGapX;
                box.LabelY = NortaZaStrings.strGapY;
                box.XminValue = -3000;
                box.XmaxValue = 3000;
                box.YminValue = -3000;
                box.YmaxValue = 3000;
                // A right-click beside the items hits none; the first selected item stands in.
                View2DItem hitItem = _mouseDownRightHitItem ?? list.First();
                double valX = hitItem.AirGapX;
                double valY = hitItem.AirGapY;
                box.ValueX = valX;
                box.ValueY = valY;
                box.XValueDisabled = true;

                box.StartPosition = FormStartPosition.Manual;
                box.SetBounds(Cursor.Position.X - (box.Width - 2)
                    , Cursor.Position.Y - (box.Height / 2)
                    , box.Width
                    , box.Height);

                DialogResult res = box.ShowDialog();
                if (res == DialogResult.OK)
                {
                    foreach (View2DItem item in list)
                    {
                        item.AirGapY = box.ValueY;
                    }
                    OnItemsGapChanged(list);
                }
            }
        }
        private void OnCommandItemSetOverlap(object sender, MouseEventArgs args)
        {
            IEnumerable<View2DItem> list = null;
            if (context != null)
            {
                list = context.listOfItems.Where((View2DItem) => View2DItem.IsSelected);
            }
            if (list.Count() > 0)
            {
                View2DItemXYValueForm box = new View2DItemXYValueForm();
                box.DisplayFactor = Precision.GetCurrentDisplayFactor();
                box.LabelTitle = NortaZaStrings.strSetItemGapX;
                box.LabelX = NortaZaStrings.strGapX;
                box.LabelY = NortaZaStrings.strGapY;
                box.XminValue = -3000;
                box.XmaxValue = 3000;
                box.YminValue = -3000;
                box.YmaxValue = 3000;
                double valX = _mouseDownRightHitItem.AirGapX;
                double valY = _mouseDownRightHitItem.AirGapY;
                box.ValueX = valX;
                box.ValueY = valY;
                box.YValueDisabled = true;

                box.StartPosition = FormStartPosition.Manual;
                box.SetBounds(Cursor.Position.X - (box.Width - 2)
                    , Cursor.Position.Y - (box.Height / 2)
                    , box.Width
                    , box.Height);

                DialogResult res = box.ShowDialog();
                if (res == DialogResult.OK)
                {
                    foreach (View2DItem item in list)
                    {
                        item.TopOverlap = box.ValueX;
                        item.BottomOverlap = box.ValueX;
                        item.SidesOverlap = box.ValueX;
                    }
                    OnItemsOverlapChanged(list);
                }
            }
        }
        public void OnCommandItemAlignTop(object sender, MouseEventArgs args)
        {
            if (context != null)
            {
                IEnumerable<View2DItem> listOfItemToAlign = null;
                listOfItemToAlign = context.listOfItems.Where((View2DItem) => View2DItem.IsSelected);
                if (listOfItemToAlign.Count() > 1)
                {
                    View2DItem itemTarget = _mouseDownRightHitItem;
                    if (itemTarget == null || itemTarget.IsSelected == false)
                    {
                        itemTarget = _mouseDownLeftHitItem;
                        if (itemTarget == null || itemTarget.IsSelected == false)
                            itemTarget = null;
                    }
                    if (context.Orientation == 0)
                    {
                        AlignItemsTop(itemTarget, listOfItemToAlign);
                    }
                    else if (context.Orientation == 90)
                    {
                        AlignItemsRight(itemTarget, listOfItemToAlign);
                    }
                    else if (context.Orientation == 180)
                    {
                        AlignItemsBottom(itemTarget, listOfItemToAlign);
                    }
                    else if (context.Orientation == 270)
                    {
                        AlignItemsLeft(itemTarget, listOfItemToAlign);
                    }
                }
            }
        }
        public void OnCommandItemAlignBottom(object sender, MouseEventArgs args)
        {
            if (context != null)
            {
                IEnumerable<View2DItem> listOfItemToAlign = null;
                listOfItemToAlign = context.listOfItems.Where((View2DItem) => View2DItem.IsSelected);
                if (listOfItemToAlign.Count() > 1)
                {
                    View2DItem itemTarget = _mouseDownRightHitItem;
                    if (itemTarget == null || itemTarget.IsSelected == false)
                    {
                        itemTarget = _mouseDownLeftHitItem;
                        if (itemTarget == null || itemTarget.IsSelected == false)
                            itemTarget = null;
                    }
                    if (context.Orientation == 0)
                    {
                        AlignItemsBottom(itemTarget, listOfItemToAlign);
                    }
                    else if (context.Orientation == 90)
                    {
                        AlignItemsLeft(itemTarget, listOfItemToAlign);
                    }
                    else if (context.Orientation == 180)
                    {
                        AlignItemsTop(itemTarget, listOfItemToAlign);
                    }
                    else if (context.Orientation == 270)
                    {
                        AlignItemsRight(itemTarget, listOfItemToAlign);
                    }
                }
            }
        }
        public void OnCommandItemAlignLeft(object sender, MouseEventArgs args)
        {
            if (context != null)
            {
                IEnumerable<View2DItem> listOfItemToAlign = null;
                listOfItemToAlign = context.listOfItems.Where((View2DItem) => View2DItem.IsSelected);
                if (listOfItemToAlign.Count() > 1)
                {
                    View2DItem itemTarget = _mouseDownRightHitItem;
                    if (itemTarget == null || itemTarget.IsSelected == false)
                    {
                        itemTarget = _mouseDownLeftHitItem;
                        if (itemTarget == null || itemTarget.IsSelected == false)
                            itemTarget = null;
                    }
                    if (context.Orientation == 0)
                    {
                        AlignItemsLeft(itemTarget, listOfItemToAlign);
                    }
                    else if (context.Orientation == 90)
                    {
                        AlignItemsTop(itemTarget,  listOfItemToAlign);
                    }
                    else if (context.Orientation == 180)
                    {
                        AlignItemsRight(itemTarget,  listOfItemToAlign);
                    }
                    else if (context.Orientation == 270)
                    {
                        AlignItemsBottom(itemTarget, listOfItemToAlign);
                    }
                }
            }
        }
        public void OnCommandItemAlignRight(object sender, MouseEventArgs args)
        {
            if (context != null)
            {
                IEnumerable<View2DItem> listOfItemToAlign = null;
                listOfItemToAlign = context.listOfItems.Where((View2DItem) => View2DItem.IsSelected);
                View2DItem itemTarget = _mouseDownRightHitItem;
                if (itemTarget == null || itemTarget.IsSelected == false)
                {
                    itemTarget = _mouseDownLeftHitItem;
                    if (itemTarget == null || itemTarget.IsSelected == false)
                        itemTarget = null;
                }
                if (context.Orientation == 0)
                {
                    AlignItemsRight(itemTarget,  listOfItemToAlign);
                }
                else if (context.Orientation == 90)
                {
                    AlignItemsBottom(itemTarget,  listOfItemToAlign);
                }
                else if (context.Orientation == 180)
                {
                    AlignItemsLeft(itemTarget,  listOfItemToAlign);
                }
                else if (context.Orientation == 270)
                {
                    AlignItemsTop(itemTarget,  listOfItemToAlign);
                }
            }
        }
#endregion

#region [source events]
        protected void OnItemPositionChanged(View2DItem item)
        {
            List<View2DItem> itemList = new List<View2DItem>();
            itemList.Add(item);
            OnItemsPositionChanged(itemList);

        }
        protected virtual void OnItemsPositionChanged(IEnumerable<View2DItem> listOfItems,bool bFromMouse = true)
        {
            foreach (View2DItem item in listOfItems)
            {
                //--[update item values]--
                item.CenterPositionX = Precision.Round(item.CenterPositionX, Precision.GetPrecisionDigits());
                item.CenterPositionY = Precision.Round(item.CenterPositionY, Precision.GetPrecisionDigits());
                double x = item.CenterPositionX;
                double y = item.CenterPositionY;
                Calcul.UpdatePositionValuePrecision(ref x, ref y);
                item.CenterPositionX = x;
                item.CenterPositionY = y;
            }
            //--[no collision update if mouse all, it's not required because collision will be updated later on display]--
            bool bTreatCollision = false;
            if (bTreatCollision == true)
            {
                context.UpdateItemCollisions();
            }
            ClearHighlightedBoundaryPoints();
        }
        protected virtual void OnItemsDimensionChanged(View2DItem item)
        {
            item.Length = Precision.Round(item.Length, Precision.GetPrecisionDigits());
            item.Width = Precision.Round(item.Width, Precision.GetPrecisionDigits());
            item.UpdateLXLY();
            context.UpdateItemCollisions();
        }
        protected virtual void OnItemsGapChanged(IEnumerable<View2DItem> listOfItems)
        {
            bool bItemModified = false;
            foreach (View2DItem item in listOfItems)
            {
                item.AirGapX = Precision.Round(item.AirGapX, Precision.GetPrecisionDigits());
                item.AirGapY = Precision.Round(item.AirGapY, Precision.GetPrecisionDigits());
                bItemModified = true;
            }
            if (bItemModified == true)
            {
                context.UpdateItemCollisions();
            }
        }
        protected virtual void OnItemsOverlapChanged(IEnumerable<View2DItem> listOfItems)
        {
            bool bItemModified = false;
            foreach (View2DItem item in listOfItems)
            {
                item.TopOverlap = Precision.Round(item.TopOverlap, Precision.GetPrecisionDigits());
                item.BottomOverlap = Precision.Round(item.BottomOverlap, Precision.GetPrecisionDigits());
                item.SidesOverlap = Precision.Round(item.SidesOverlap, Precision.GetPrecisionDigits());
                bItemModified = true;
            }
            if (bItemModified == true)
            {
                context.UpdateItemCollisions();
            }
        }
       
        //--[items downlink command]--
        protected virtual void CommandSetViewPosition(View2DContext context, double centerX, double centerY, int orientation)
        {
            context.CenterPositionX = Precision.Round(centerX, Precision.GetPrecisionDigits());
            context.CenterPositionY = Precision.Round(centerY, Precision.GetPrecisionDigits());
            context.Orientation = orientation;
        }
        //------------------------------------------------------------
        //
        // Calculus
        //
        //------------------------------------------------------------
        public void FindRectangleSurroundingItems(IEnumerable<View2DItem> listOfItems, ref double centerX, ref double centerY, ref double LengthX, ref double LengthY)
        {
            IEnumerable<Rectangular> rectList = listOfItems.Select((it) => it.Rectangular);
            Calcul.FindRectangularSurroundingItems(rectList, ref centerX, ref centerY, ref LengthX, ref LengthY);
        }
        public AxGlobals.Quadrant FindItemQuadrantInRectangle(View2DItem item, double centerX, double centerY, double LengthX, double LengthY)
        {
            if (item.CenterPositionX >= centerX && item.CenterPositionX <= centerX + LengthX && item.CenterPositionY >= centerY && item.CenterPositionY <= centerY + LengthY)
            {
                return AxGlobals.Quadrant.Q1;
            }
            else if (item.CenterPositionX <= centerX && item.CenterPositionX >= centerX - LengthX && item.CenterPositionY >= centerY && item.CenterPositionY <= centerY + LengthY)
            {
                return AxGlobals.Quadrant.Q2;
            }
            else if (item.CenterPositionX <= centerX && item.CenterPositionX >= centerX - LengthX && item.CenterPositionY <= centerY && item.CenterPositionY >= centerY - LengthY)
            {
                return AxGlobals.Quadrant.Q3;
            }
            else if (item.CenterPositionX >= centerX && item.CenterPositionX <= centerX + LengthX && item.CenterPositionY <= centerY && item.CenterPositionY >= centerY - LengthY)
            {
                return AxGlobals.Quadrant.Q4;
            }
            return AxGlobals.Quadrant.None;
        }
        public double FindScaleToFitItems(IEnumerable<View2DItem> listOfItems, double border, double nbPixelX, double nbPixelY)
        {
            double centerX = 0;
            double centerY = 0;
            //--[be carefull, lengthX and lengthY may be swapped]--
            double lengthX = 0;
            double lengthY = 0;
            double factor = 1;
            FindRectangleSurroundingItems(listOfItems, ref centerX, ref centerY, ref lengthX, ref lengthY);
            //--[compute pattern and port window X/Y scaled resolution]--
            if (nbPixelX < nbPixelY && lengthX > 0)
            {
                factor = nbPixelX / (lengthX + border);
            }
            else if (lengthY > 0)
            {
                factor = nbPixelY / (lengthY + border);
            }
            return factor;
        }
        protected void AdjustScaleAndPositionToItems(IEnumerable<View2DItem> listOfItems, double border)
        {
            if (context != null)
            {
                int viewPortWidth = NbPixelLeftToRight;
                int viewPortHeight = NbPixelTopBottom;
                double centerX = 0;
                double centerY = 0;
                //--[be carefull, lengthX and lengthY may be swapped]--
                double lengthX = 0;
                double lengthY = 0;
                FindRectangleSurroundingItems(listOfItems, ref centerX, ref centerY, ref lengthX, ref lengthY);
                //--[compute pattern and port window X/Y scaled resolution]--
                context.CenterPositionX = centerX;
                context.CenterPositionY = centerY;
                if (context.Orientation == 90 || context.Orientation == 270)
                {
                    double factorX = 1;
                    double factorY = 1;
                    if (lengthX != 0)
                    {
                        factorX = viewPortHeight / (lengthX + border);
                    }

                    if (lengthY > 0)
                    {
                        factorY = viewPortWidth / (lengthY + border);
                    }

                    if (factorX < factorY)
                    {
                        context.Scale = factorX;
                    }
                    else
                    {
                        context.Scale = factorY;
                    }
                }
                else
                {
  
                    double factorX = 1;
                    double factorY = 1;
                    if (lengthX != 0)
                    {
                        factorX = viewPortWidth / (lengthX + border);
                    }
                    if (lengthY > 0)
                    {
                        factorY = viewPortHeight / (lengthY + border);
                    }
                    if (factorX < factorY)
                    {
                        context.Scale = factorX;
                    }
                    else
                    {
                        context.Scale = factorY;
                    }
                }
            }
        }
        protected void ClearItemLocalReferences()
        {
            _mouseDownLeftHitItem = null;
            _mouseDownRightHitItem = null;
            mouseDownSelectedItems = null;
            movingItems = null;
            _mouseOnTopItem = null;
            _lastLeftMouseUpHitItem = null;
            _lastRightMouseUpHitItem = null;
            foreach (View2DItem item in context.listOfItems)
            {
                item.IsSelected = false;
                item.IsInCollision = false;
            }
        }


        private void AlignItemsTop(View2DItem itemTarget, IEnumerable<View2DItem> listOfItemSelected)
        {
            bool bModified = false;
            List<View2DItem> itemList = new List<View2DItem>();
            //--[if no itemTarget is defined (no right click event) look for the most top item]--
            if (itemTarget == null)
            {
                double maxEdge = double.MinValue;
                double edge = 0.0;
                foreach (View2DItem item in listOfItemSelected)
                {
                    edge = item.CenterPositionY + (item.LY / 2.0);
                    if (edge > maxEdge)
                    {
                        maxEdge = edge;
                        itemTarget = item;
                    }
                }
            }
            //--[rectify all to top position]--
            double dx = 0;
            double dy = 0;
            foreach (View2DItem item in listOfItemSelected)
            {
                if (item.MoveEnabled == true)
                {
                    if (itemTarget == item)
                        continue;
                    double edgeA = itemTarget.CenterPositionY + (itemTarget.LY / 2.0);
                    double edgeB = item.CenterPositionY + (item.LY / 2.0);
                    dy = edgeA - edgeB;
                    Calcul.UpdatePositionValuePrecision(ref dx, ref dy);
                    item.CenterPositionY += dy;
                    bModified = true;
                    itemList.Add(item);
                }
            }
            if (bModified == true)
            {
                OnItemsPositionChanged(itemList);
            }
        }
        private void AlignItemsBottom(View2DItem itemTarget, IEnumerable<View2DItem> listOfItemSelected)
        {
            bool bModified = false;
            List<View2DItem> itemList = new List<View2DItem>();
            //--[if no itemTarget is defined (no right click event) look for the most bottom item]--
            if (itemTarget == null)
            {
                double maxEdge = double.MaxValue;
                double edge = 0.0;
                foreach (View2DItem item in listOfItemSelected)
                {
                    edge = item.CenterPositionY - (item.LY / 2.0);
                    if (edge < maxEdge)
                    {
                        maxEdge = edge;
                        itemTarget = item;
                    }
                }
            }
            //--[rectify all to bottom position]--
            double dx = 0;
            double dy = 0;
            foreach (View2DItem item in listOfItemSelected)
            {
                if (item.MoveEnabled == true)
                {
                    if (itemTarget == item)
                        continue;
                    double edgeA = itemTarget.CenterPositionY - (itemTarget.LY / 2.0);
                    double edgeB = item.CenterPositionY - (item.LY / 2.0);
                    dy = edgeA - edgeB;
                    Calcul.UpdatePositionValuePrecision(ref dx, ref dy);
                    item.CenterPositionY += dy;
                    bModified = true;
                    itemList.Add(item);
                }
            }
            if (bModified == true)
            {
                OnItemsPositionChanged(itemList);
            }
        }
        private void AlignItemsLeft(View2DItem itemTarget, IEnumerable<View2DItem> listOfItemSelected)
        {
            bool bModified = false;
            List<View2DItem> itemList = new List<View2DItem>();
            //--[if no itemTarget is defined (no right click event) look for the most left item]--
            if (itemTarget == null)
            {
                double maxEdge = double.MaxValue;
                double edge = 0.0;
                foreach (View2DItem item in listOfItemSelected)
                {
                    edge = item.CenterPositionX - (item.LX / 2.0);
                    if (edge < maxEdge)
                    {
                        maxEdge = edge;
                        itemTarget = item;
                    }
                }
            }
            //--[rectify all to left position]--
            double dx = 0;
            double dy = 0;
            foreach (View2DItem item in listOfItemSelected)
            {
                if (item.MoveEnabled == true)
                {
                    if (itemTarget == item)
                        continue;
                    double edgeA = itemTarget.CenterPositionX - (itemTarget.LX / 2.0);
                    double edgeB = item.CenterPositionX - (item.LX / 2.0);
                    dx = edgeA - edgeB;
                    Calcul.UpdatePositionValuePrecision(ref dx, ref dy);
                    item.CenterPositionX += dx;
                    bModified = true;
                    itemList.Add(item);
                }
            }
            if (bModified == true)
            {
                OnItemsPositionChanged(itemList);
            }
        }
        private void AlignItemsRight(View2DItem itemTarget, IEnumerable<View2DItem> listOfItemSelected)
        {
            bool bModified = false;
            List<View2DItem> itemList = new List<View2DItem>();
            //--[if no itemTarget is defined (no right click event) look for the most right item]--
            if (itemTarget == null)
            {
                double maxEdge = double.MinValue;
                double edge = 0.0;
                foreach (View2DItem item in listOfItemSelected)
                {
                    edge = item.CenterPositionX + (item.LX / 2.0);
                    if (edge > maxEdge)
                    {
                        maxEdge = edge;
                        itemTarget = item;
                    }
                }
            }
            //--[rectify all to right position]--
            double dx = 0;
            double dy = 0;
            foreach (View2DItem item in listOfItemSelected)
            {
                if (item.MoveEnabled == true)
                {
                    if (itemTarget == item)
                        continue;
                    double edgeA = itemTarget.CenterPositionX + (itemTarget.LX / 2.0);
                    double edgeB = item.CenterPositionX + (item.LX / 2.0);
                    dx = edgeA - edgeB;
                    Calcul.UpdatePositionValuePrecision(ref dx, ref dy);
                    item.CenterPositionX += dx;
                    bModified = true;
                    itemList.Add(item);
                }
            }
            if (bModified == true)
            {
                OnItemsPositionChanged(itemList);
            }
        }

        //--[snap item contour to each others when moving single or multiple items and finish moving action]--
        private void GetInCollision(ref IEnumerable<View2DItem> listOfItemToSnap, IEnumerable<View2DItem> listOfItemMoving)
        {
            int count = listOfItemToSnap.Count();
            if (count > 0)
            {
                List<View2DItem> list = new List<View2DItem>();
                foreach (View2DItem item in listOfItemToSnap)
                { 
                    Rectangular rect = new Rectangular( item.Rectangular );
                    foreach (View2DItem itemMoving in listOfItemMoving)
                    {
                       if (  Calcul.Intersect2D(rect, itemMoving.Rectangular, Precision.GetCurrentIntersectPrecision(), 0, 0, 0, 0, 0, 0))
                        {
                            list.Add(item);
                            break;
                        }
                    }
                }
                listOfItemToSnap = list;
            }
        }
        private void HandleSnap(IEnumerable<View2DItem> listMoving,IEnumerable<View2DItem> listOfAllItems, int mode)
        {
            if (mode == View2DItemSnapMode.Inactive)
            {
                return;
            }
            double wishedCenterX = 0;
            double wishedCenterY = 0;
            double dX = 0;
            double dY = 0;
            int singleAxisMove = 0;
            Rectangular rectSurroundingFullMoving = null;
            Rectangular rectSurroundingFull = null;
            Rectangular rectSurroundingZoneToFill = null;
            Rectangular rectSurroundingZoneToFillFiltered = null;

            //--[find the rectangular block surrounding all moving items before snapping]--
            IEnumerable<View2DItem> movingItemEnumList = listMoving.Where((it) => it.SnapEnabled == true);
            List<Rectangular> movingItemRectList = new List<Rectangular>();
            //-[for spread snap mode we also need to compute all involved items]-
            List<Rectangular> involvedItemRectList;
            if (movingItemEnumList.Count() > 0)
            {
                foreach (View2DItem item in movingItemEnumList)
                {
                    Rectangular rect = new Rectangular(item.Rectangular);
                    rect.length += (2 * item.AirGapX);
                    rect.width += (2 * item.AirGapY);
                    rect.UpdateLXLY();
                    movingItemRectList.Add(rect);
                }
                rectSurroundingFullMoving = new Rectangular();
                Calcul.FindRectangularSurroundingItems(movingItemRectList, rectSurroundingFullMoving);
                movingItemRectList.Clear();
                //-[items bounding rect without gap, used for discontinuous surface]-
                rectSurroundingFull = new Rectangular();
                foreach (View2DItem item in movingItemEnumList)
                {
                    Rectangular rect = new Rectangular(item.Rectangular);
                    rect.tag = item;
                    movingItemRectList.Add(rect);
                }
                Calcul.FindRectangularSurroundingItems(movingItemRectList, rectSurroundingFull);
            }
            involvedItemRectList = new List<Rectangular>();
            //-[find the perimeter of items which are close to moving item for further checkings for the picK&place snap to area zone]-
            if (rectSurroundingFull != null)
            {
                //-[enum all item which will be imove]-
                IEnumerable<View2DItem> unmovingItemEnumList = listOfAllItems.Where((it) => it.SnapEnabled == true && it.IsMoving == false);
                //-[find item which are in collision with moving item]-
                if (unmovingItemEnumList.Count() > 0)
                {
                    GetInCollision(ref unmovingItemEnumList, movingItemEnumList);
                }
                //-[if one element was found, we will try to snap to it]-
                if (unmovingItemEnumList.Count() > 0)
                {
                    //-[first element is use to check first orientation of factory layout]-
                    View2DItem rootItem = unmovingItemEnumList.ElementAt(0);
                    int rootOrientation = 0;
                    bool bDetermineOrientation = false;
                    
                    int sameXCount = 0;
                    int sameYCount = 0;
                    //-[find best orientation]-
                    foreach (View2DItem item in unmovingItemEnumList)
                    {
                        sameXCount = 0;
                        sameYCount = 0;
                        foreach (View2DItem itemCheck in unmovingItemEnumList)
                        {
                            if (item == itemCheck)
                                continue;
                            if (item.Rectangular.orientation == itemCheck.Rectangular.orientation)
                            {
                                double v = item.Rectangular.centerX - itemCheck.Rectangular.centerX;
                                if (v > -0.5 && v < 0.5)
                                {
                                    sameXCount++;
                                }
                                else
                                {
                                    v = item.Rectangular.centerY - itemCheck.Rectangular.centerY;
                                    if (v > -0.5 && v < 0.5)
                                    {
                                        sameYCount++;
                                    }
                                }
                            }
                        }
                        if (sameYCount > sameXCount)
                        {
                            if (sameYCount > rootOrientation)
                            {
                                bDetermineOrientation = true;
                                rootItem = item;
                            }
                        }
                        else
                        {
                            if (sameXCount > rootOrientation)
                            {
                                bDetermineOrientation = false;
                                rootItem = item;
                            }
                        }
                    }
                    //-[removed all item which have same orientation than reference for the determined orientation]-
                    if (rootItem != null)
                    {
                        List<View2DItem> filteredSameOrientationItemList = new List<View2DItem>();
                        double v = 0;
                        foreach (View2DItem item in unmovingItemEnumList)
                        {
                            if (rootItem == item)
                                continue;
                            if (rootItem.Rectangular.orientation == item.Rectangular.orientation)
                            {
                                if (bDetermineOrientation == true)
                                {
                                    v = rootItem.Rectangular.centerY - item.Rectangular.centerY;
                                    if (v > -0.5 && v < 0.5)
                                    {
                                        filteredSameOrientationItemList.Add(item);
                                    }
                                }
                                else
                                {
                                    v = rootItem.Rectangular.centerX - item.Rectangular.centerX;
                                    if (v > -0.5 && v < 0.5)
                                    {
                                        filteredSameOrientationItemList.Add(item);
                                    }
                                }
                            }
                        }
                        if (filteredSameOrientationItemList.Count() == 0)
                        {
                            filteredSameOrientationItemList.Add(unmovingItemEnumList.ElementAt(0));
                        }
                        unmovingItemEnumList = filteredSameOrientationItemList;
                    }
                }
                //-[find larger surrounding item ignoring selected item]
                rectSurroundingZoneToFillFiltered = new Rectangular();
                foreach (View2DItem item in unmovingItemEnumList)
                {
                    Rectangular rectToAdd = new Rectangular(item.Rectangular);
                    foreach (Rectangular rectMovingFiltered in movingItemRectList)
                    {
                        if (Calcul.Intersect2D(rectToAdd, rectMovingFiltered, Precision.GetCurrentIntersectPrecision(), 0, 0, 0, 0, 0, 0))
                        {  
                            rectToAdd.length += (2 * item.AirGapX);
                            rectToAdd.width += (2 * item.AirGapY);
                            rectToAdd.UpdateLXLY();
                            involvedItemRectList.Add(rectToAdd);
                            break;
                        }
                    }
                }
                if (involvedItemRectList.Count() > 0)
                {
                    Calcul.FindRectangularSurroundingItems(involvedItemRectList, rectSurroundingZoneToFillFiltered);
                    involvedItemRectList.Clear();
                }
                //-[find larger surrounding item taking into account selected items (must be used as filter for rect horizontal or vertical after intersect]
                foreach (View2DItem item in unmovingItemEnumList)
                {
                    Rectangular rectToAdd = new Rectangular(item.Rectangular);
                    rectToAdd.tag = item;
                    foreach (Rectangular rectMoving in movingItemRectList)
                    {
                        if (Calcul.Intersect2D(rectToAdd, rectMoving, Precision.GetCurrentIntersectPrecision(), 0, 0, 0, 0, 0, 0))
                        {
                            involvedItemRectList.Add(rectToAdd);
                            break;
                        }
                    }
                }
                if (involvedItemRectList.Count() > 0)
                {
                    rectSurroundingZoneToFill = new Rectangular();
                    Calcul.FindRectangularSurroundingItems(involvedItemRectList, rectSurroundingZoneToFill);
                }
            }
            //-[intersect the zone to fill with the bounding rect of the moving items]--
            if (rectSurroundingZoneToFill != null && rectSurroundingFull != null)
            {
                if (Calcul.Intersect2D(rectSurroundingZoneToFill.centerX, rectSurroundingZoneToFill.centerY, rectSurroundingZoneToFill.lx, rectSurroundingZoneToFill.ly
                               , rectSurroundingFull.centerX, rectSurroundingFull.centerY, rectSurroundingFull.lx, rectSurroundingFull.ly
                                , ref dX, ref dY, Precision.GetCurrentIntersectPrecision(), 0, 0, 0, 0, 0, 0))
                {
                    singleAxisMove = 0;
                    if (dX < dY)
                        singleAxisMove = 1;
                }
                else
                {
                    rectSurroundingZoneToFill = null;
                    rectSurroundingFull = null;
                }
            }
            if (rectSurroundingZoneToFill != null && rectSurroundingFull != null)
            {
                double deltaMovingX = (rectSurroundingFullMoving.length - rectSurroundingFull.length) / 2.0;
                double deltaMovingY = (rectSurroundingFullMoving.width - rectSurroundingFull.width) / 2.0;
                double deltaZoneToFillX = (rectSurroundingZoneToFillFiltered.length - rectSurroundingZoneToFill.length) / 2.0;
                double deltaZoneToFillY = (rectSurroundingZoneToFillFiltered.width - rectSurroundingZoneToFill.width) / 2.0;
                if (singleAxisMove == 1)
                {
                    if (Math.Abs((rectSurroundingZoneToFill.centerX + (rectSurroundingZoneToFill.lx / 2.0)) - (rectSurroundingFull.centerX - (rectSurroundingFull.lx / 2.0)))
                        > Math.Abs((rectSurroundingZoneToFill.centerX - (rectSurroundingZoneToFill.lx / 2.0)) - (rectSurroundingFull.centerX + (rectSurroundingFull.lx / 2.0)))
                        )
                    {
                        wishedCenterX = rectSurroundingZoneToFill.centerX - (rectSurroundingZoneToFill.lx / 2.0) - (rectSurroundingFull.lx / 2.0);
                        if (deltaMovingX > 0.001 || deltaZoneToFillX > 0.001)
                        {
                            if (deltaMovingX > deltaZoneToFillX)
                            {
                                wishedCenterX -= deltaMovingX;
                            }
                            else
                            {
                                wishedCenterX -= deltaZoneToFillX;
                            }
                        }
                    }
                    else
                    {
                        wishedCenterX = rectSurroundingZoneToFill.centerX + (rectSurroundingZoneToFill.lx / 2.0) + (rectSurroundingFull.lx / 2.0);
                        if (deltaMovingX > 0.001 || deltaZoneToFillX > 0.001)
                        {
                            if (deltaMovingX > deltaZoneToFillX)
                            {
                                wishedCenterX += deltaMovingX;
                            }
                            else
                            {
                                wishedCenterX += deltaZoneToFillX;
                            }
                        }
                    }
                    if ((mode == View2DItemSnapMode.Spread || keySDown == true) && movingItemRectList.Count() > 1 && involvedItemRectList.Count() > 1)
                    {
                        List<Rectangular> movingItemRectangularList = movingItemRectList.ToList();
                        RectangularPositionComparer comparer = new RectangularPositionComparer();
                        comparer.CompareMode = 3;
                        movingItemRectangularList.Sort(comparer);
                        double totalItemContentSize = 0;
                        Rectangular lastRect = null;
                        double gapToSpread = 0;
                        double currentItemGap = 0;
                        double otherItemGap = 0;
                        List<double> gapToSpreadList = new List<double>();
                        //-[performs column total length calculus]-
                        foreach (Rectangular rect in movingItemRectangularList)
                        {
                            totalItemContentSize += rect.ly;
                            gapToSpread = 0;
                            if (lastRect != null)
                            {
                                View2DItem currentItem = lastRect.tag as View2DItem;
                                currentItemGap = 0;
                                if (currentItem.Orientation == 90 || currentItem.Orientation == 270)
                                    currentItemGap += currentItem.AirGapX;
                                else
                                    currentItemGap += currentItem.AirGapY;
                                View2DItem otherItem = rect.tag as View2DItem;
                                otherItemGap = 0;
                                if (otherItem.Orientation == 90 || otherItem.Orientation == 270)
                                    otherItemGap += otherItem.AirGapX;
                                else
                                    otherItemGap += otherItem.AirGapY;
                                if (otherItemGap > currentItemGap)
                                    gapToSpread = currentItemGap;
                                else
                                    gapToSpread = otherItemGap;
                            }
                            totalItemContentSize += gapToSpread;
                            gapToSpreadList.Add(gapToSpread);
                            lastRect = rect;
                        }
                        double totalColumnLength = rectSurroundingZoneToFill.ly;
                        double gapToSpreadBetween = 0;
                        if (totalColumnLength > totalItemContentSize)
                        {
                            gapToSpreadBetween = (totalColumnLength - totalItemContentSize) / (movingItemRectList.Count() - 1);
                        }
                        else
                        {
                            totalColumnLength = totalItemContentSize;
                        }
                        int gapListIndex = 0;
                        double runningY = rectSurroundingFull.centerY - (totalColumnLength / 2.0);
                        foreach (Rectangular rect in movingItemRectangularList)
                        {
                            View2DItem item = rect.tag as View2DItem;
                            runningY += rect.ly / 2.0 + gapToSpreadList[gapListIndex];
                            item.CenterPositionY = runningY;
                            rect.centerY = runningY;
                            runningY += rect.ly / 2.0;
                            runningY += gapToSpreadBetween;
                            gapListIndex++;
                        }
                        wishedCenterY = rectSurroundingZoneToFill.centerY;
                    }
                    else
                    {
                        double upperFillY = rectSurroundingZoneToFill.centerY + (rectSurroundingZoneToFill.ly / 2.0);
                        double lowerFillY = rectSurroundingZoneToFill.centerY - (rectSurroundingZoneToFill.ly / 2.0);
                        double upperSurroundingY = rectSurroundingFull.centerY + (rectSurroundingFull.ly / 2.0);
                        double lowerSurroundingY = rectSurroundingFull.centerY - (rectSurroundingFull.ly / 2.0);
                        double upperDY = Math.Abs(upperFillY - upperSurroundingY);
                        double centerDY = Math.Abs(rectSurroundingZoneToFill.centerY - rectSurroundingFull.centerY);
                        double lowerDY = Math.Abs(lowerFillY - lowerSurroundingY);
                        //-[use match center line]-
                        if (upperDY < lowerDY)
                        {
                            if (centerDY < upperDY)
                            {
                                wishedCenterY = rectSurroundingZoneToFill.centerY;
                            }
                            else
                            {
                                wishedCenterY = upperFillY - (rectSurroundingFull.ly / 2.0);
                            }
                        }
                        else
                        {
                            if (centerDY < lowerDY)
                            {
                                wishedCenterY = rectSurroundingZoneToFill.centerY;
                            }
                            else
                            {
                                wishedCenterY = lowerFillY + (rectSurroundingFull.ly / 2.0);
                            }
                        }
                    }
                }
                else
                {
                    if (Math.Abs((rectSurroundingZoneToFill.centerY + (rectSurroundingZoneToFill.ly / 2.0)) - (rectSurroundingFull.centerY - (rectSurroundingFull.ly / 2.0)))
                        < Math.Abs((rectSurroundingZoneToFill.centerY - (rectSurroundingZoneToFill.ly / 2.0)) - (rectSurroundingFull.centerY + (rectSurroundingFull.ly / 2.0)))
                        )
                    {
                        wishedCenterY = rectSurroundingZoneToFill.centerY + (rectSurroundingZoneToFill.ly / 2.0) + (rectSurroundingFull.ly / 2.0);
                        if (deltaMovingY > 0.001 || deltaZoneToFillY > 0.001)
                        {
                            if (deltaMovingY > deltaZoneToFillY)
                            {
                                wishedCenterY += deltaMovingY;
                            }
                            else
                            {
                                wishedCenterY += deltaZoneToFillY;
                            }
                        }
                    }
                    else
                    {
                        wishedCenterY = rectSurroundingZoneToFill.centerY - (rectSurroundingZoneToFill.ly / 2.0) - (rectSurroundingFull.ly / 2.0);
                        if (deltaMovingY > 0.001 || deltaZoneToFillY > 0.001)
                        {
                            if (deltaMovingY > deltaZoneToFillY)
                            {
                                wishedCenterY -= deltaMovingY;
                            }
                            else
                            {
                                wishedCenterY -= deltaZoneToFillY;
                            }
                        }
                    }
                    if ((mode == View2DItemSnapMode.Spread || keySDown == true) && movingItemEnumList.Count() > 1 && involvedItemRectList.Count() > 1)
                    {
                        List<Rectangular> movingItemRectangularList = movingItemRectList.ToList();
                        RectangularPositionComparer comparer = new RectangularPositionComparer();
                        comparer.CompareMode = 1;
                        movingItemRectangularList.Sort(comparer);
                        double totalItemContentSize = 0;
                        Rectangular lastRect = null;
                        double gapToSpread = 0;
                        double currentItemGap = 0;
                        double otherItemGap = 0;
                        List<double> gapToSpreadList = new List<double>();
                        //-[performs row total length calculus]-
                        foreach (Rectangular rect in movingItemRectangularList)
                        {
                            totalItemContentSize += rect.lx;
                            gapToSpread = 0;
                            if (lastRect != null)
                            {
                                View2DItem currentItem = lastRect.tag as View2DItem;
                                currentItemGap = 0;
                                if (currentItem.Orientation == 90 || currentItem.Orientation == 270)
                                    currentItemGap += currentItem.AirGapY;
                                else
                                    currentItemGap += currentItem.AirGapX;
                                View2DItem otherItem = rect.tag as View2DItem;
                                otherItemGap = 0;
                                if (otherItem.Orientation == 90 || otherItem.Orientation == 270)
                                    otherItemGap += otherItem.AirGapY;
                                else
                                    otherItemGap += otherItem.AirGapX;
                                if (otherItemGap > currentItemGap)
                                    gapToSpread = currentItemGap;
                                else
                                    gapToSpread = otherItemGap;
                            }
                            totalItemContentSize += gapToSpread;
                            gapToSpreadList.Add(gapToSpread);
                            lastRect = rect;
                        }
                        double totalRowLengthX = rectSurroundingZoneToFill.lx;
                        double gapToSpreadBetween = 0;
                        if (totalRowLengthX > totalItemContentSize)
                        {
                            gapToSpreadBetween = (totalRowLengthX - totalItemContentSize) / (movingItemRectList.Count() - 1);
                        }
                        else
                        {
                            totalRowLengthX = totalItemContentSize;
                        }
                        int gapListIndex = 0;
                        double runningX = rectSurroundingFull.centerX - (totalRowLengthX / 2.0);
                        foreach (Rectangular rect in movingItemRectangularList)
                        {
                            View2DItem item = rect.tag as View2DItem;
                            runningX += rect.lx / 2.0 + gapToSpreadList[gapListIndex];
                            item.CenterPositionX = runningX;
                            rect.centerX = runningX;
                            runningX += rect.lx / 2.0;
                            runningX += gapToSpreadBetween;
                            gapListIndex++;
                        }
                        wishedCenterX = rectSurroundingZoneToFill.centerX;
                    }
                    else
                    {
                        double rightFillX = rectSurroundingZoneToFill.centerX + (rectSurroundingZoneToFill.lx / 2.0);
                        double leftFillX = rectSurroundingZoneToFill.centerX - (rectSurroundingZoneToFill.lx / 2.0);
                        double rightSurroundingX = rectSurroundingFull.centerX + (rectSurroundingFull.lx / 2.0);
                        double leftSurroundingX = rectSurroundingFull.centerX - (rectSurroundingFull.lx / 2.0);
                        double rightDX = Math.Abs(rightFillX - rightSurroundingX);
                        double centerDX = Math.Abs(rectSurroundingZoneToFill.centerX - rectSurroundingFull.centerX);
                        double leftDX = Math.Abs(leftFillX - leftSurroundingX);
                        if (rightDX < leftDX)
                        {
                            if (centerDX < rightDX)
                            {
                                wishedCenterX = rectSurroundingZoneToFill.centerX;
                            }
                            else
                            {
                                wishedCenterX = rightFillX - (rectSurroundingFull.lx / 2.0);
                            }
                        }
                        else
                        {
                            if (centerDX < leftDX)
                            {
                                wishedCenterX = rectSurroundingZoneToFill.centerX;
                            }
                            else
                            {
                                wishedCenterX = leftFillX + (rectSurroundingFull.lx / 2.0);
                            }
                        }
                    }
                }
                double round_distX = Precision.Round(wishedCenterX - rectSurroundingFull.centerX, Precision.GetPrecisionDigits());
                double round_distY = Precision.Round(wishedCenterY - rectSurroundingFull.centerY, Precision.GetPrecisionDigits());
                foreach (View2DItem item in listMoving)
                {
                    if (item.SnapEnabled == true)
                    {
                        if (item.MoveEnabledX == true)
                        {
                            item.CenterPositionX += round_distX;
                        }
                        if (item.MoveEnabledY == true)
                        {
                            item.CenterPositionY += round_distY;
                        }
                    }
                }
            }
        }
        private void HandleSpreadSnap(IEnumerable<View2DItem> listMoving,IEnumerable<View2DItem> listOfAllItems, int mode)
        {
            if (mode == View2DItemSnapMode.Inactive)
            {
                return;
            }
            double wishedCenterX = 0;
            double wishedCenterY = 0;
            double dX = 0;
            double dY = 0;
            int singleAxisMove = 0;
            Rectangular rectSurroundingMovingMinMaxFull = null;
            Rectangular rectSurroundingMovingMinMax = null;
            Rectangular rectSurroundingFixed = null;
            Rectangular rectSurroundingFixedMinMax = null;

            //--[find the rectangular block surrounding all moving items before snapping]--
            IEnumerable<View2DItem> movingItemEnumList = listMoving.Where((it) => it.SnapEnabled == true);
            List<Rectangular> movingItemRectList = new List<Rectangular>();
            //-[for spread snap mode we also need to compute all involved items]-
            List<Rectangular> involvedItemRectList;
            if (movingItemEnumList.Count() > 0)
            {
                foreach (View2DItem item in movingItemEnumList)
                {
                    Rectangular rect = new Rectangular(item.Rectangular);
                    rect.length += (2 * item.AirGapX);
                    rect.width += (2 * item.AirGapY);
                    rect.UpdateLXLY();
                    movingItemRectList.Add(rect);
                }
                rectSurroundingMovingMinMax = new Rectangular();
                Calcul.FindRectangularSurroundingItems(movingItemRectList, rectSurroundingMovingMinMax);
                movingItemRectList.Clear();
                //-[items bounding rect without gap, used for discontinuous surface]-
                rectSurroundingMovingMinMaxFull = new Rectangular();
                foreach (View2DItem item in movingItemEnumList)
                {
                    Rectangular rect = new Rectangular(item.Rectangular);
                    rect.tag = item;
                    movingItemRectList.Add(rect);
                }
                Calcul.FindRectangularSurroundingItems(movingItemRectList, rectSurroundingMovingMinMaxFull);
            }
            involvedItemRectList = new List<Rectangular>();
            //-[find the perimeter of items which are close to moving item for further checkings for the picK&place snap to area zone]-
            if (rectSurroundingMovingMinMaxFull != null)
            {
                //-[enum all item which will be imove]-
                IEnumerable<View2DItem> excludedMovingItemEnumList = listOfAllItems.Where((it) => it.SnapEnabled == true &&  it.IsMoving == false); 
                //--[find item which are in collision with moving item, including their gap]--
                rectSurroundingFixedMinMax = new Rectangular();
                foreach (View2DItem item in excludedMovingItemEnumList)
                {
                    Rectangular rect = new Rectangular(item.Rectangular);
                    foreach (Rectangular rectMoving in movingItemRectList)
                    {
                        if (Calcul.Intersect2D(rect, rectMoving, Precision.GetCurrentIntersectPrecision(), 0, 0, 0, 0, 0, 0))
                        {
                            rect.length += (2 * item.AirGapX);
                            rect.width += (2 * item.AirGapY);
                            rect.UpdateLXLY();
                            involvedItemRectList.Add(rect);
                            break;
                        }
                    }
                }
                if (involvedItemRectList.Count() > 0)
                {
                    Calcul.FindRectangularSurroundingItems(involvedItemRectList, rectSurroundingFixedMinMax);
                    involvedItemRectList.Clear();
                }
                //--[find item which are in collision with moving item, without gap]--
                foreach (View2DItem item in excludedMovingItemEnumList)
                {
                    Rectangular rect = new Rectangular(item.Rectangular);
                    rect.tag = item;
                    foreach (Rectangular rectMoving in movingItemRectList)
                    {
                        if (Calcul.Intersect2D(rect, rectMoving, Precision.GetCurrentIntersectPrecision(), 0, 0, 0, 0, 0, 0))
                        {
                            involvedItemRectList.Add(rect);
                            break;
                        }
                    }
                }
                if (involvedItemRectList.Count() > 0)
                {
                    rectSurroundingFixed = new Rectangular();
                    Calcul.FindRectangularSurroundingItems(involvedItemRectList, rectSurroundingFixed);
                }
            }
            //-[if one element was found, we will try to snap to it]-
            if (rectSurroundingFixed != null && rectSurroundingMovingMinMaxFull != null)
            {
                if (Calcul.Intersect2D(rectSurroundingFixed.centerX, rectSurroundingFixed.centerY, rectSurroundingFixed.lx, rectSurroundingFixed.ly
                                   , rectSurroundingMovingMinMaxFull.centerX, rectSurroundingMovingMinMaxFull.centerY, rectSurroundingMovingMinMaxFull.lx, rectSurroundingMovingMinMaxFull.ly
                                    , ref dX, ref dY, Precision.GetCurrentIntersectPrecision(), 0, 0, 0, 0, 0,0))
                {
                    singleAxisMove = 0;
                    if (dX < dY)
                        singleAxisMove = 1;
                }
                else
                {
                    rectSurroundingFixed = null;
                    rectSurroundingMovingMinMaxFull = null;
                }
            }
            if (rectSurroundingFixed != null && rectSurroundingMovingMinMaxFull != null)
            {
                double deltaMovingMinMaxX = (rectSurroundingMovingMinMax.length - rectSurroundingMovingMinMaxFull.length) / 2.0;
                double deltaMovingMinMaxY = (rectSurroundingMovingMinMax.width - rectSurroundingMovingMinMaxFull.width) / 2.0;
                double deltaFixedMinMaxX = (rectSurroundingFixedMinMax.length - rectSurroundingFixed.length) / 2.0;
                double deltaFixedMinMaxY = (rectSurroundingFixedMinMax.width - rectSurroundingFixed.width) / 2.0;
                if (singleAxisMove == 1)
                {
                    if (Math.Abs((rectSurroundingFixed.centerX + (rectSurroundingFixed.lx / 2.0)) - (rectSurroundingMovingMinMaxFull.centerX - (rectSurroundingMovingMinMaxFull.lx / 2.0)))
                        > Math.Abs((rectSurroundingFixed.centerX - (rectSurroundingFixed.lx / 2.0)) - (rectSurroundingMovingMinMaxFull.centerX + (rectSurroundingMovingMinMaxFull.lx / 2.0)))
                        )
                    {
                        wishedCenterX = rectSurroundingFixed.centerX - (rectSurroundingFixed.lx / 2.0) - (rectSurroundingMovingMinMaxFull.lx / 2.0);
                        if (deltaMovingMinMaxX > 0.001 || deltaFixedMinMaxX > 0.001)
                        {
                            if (deltaMovingMinMaxX > deltaFixedMinMaxX)
                            {
                                wishedCenterX -= deltaMovingMinMaxX;
                            }
                            else
                            {
                                wishedCenterX -= deltaFixedMinMaxX;
                            }
                        }
                    }
                    else
                    {
                        wishedCenterX = rectSurroundingFixed.centerX + (rectSurroundingFixed.lx / 2.0) + (rectSurroundingMovingMinMaxFull.lx / 2.0);
                        if (deltaMovingMinMaxX > 0.001 || deltaFixedMinMaxX > 0.001)
                        {
                            if (deltaMovingMinMaxX > deltaFixedMinMaxX)
                            {
                                wishedCenterX += deltaMovingMinMaxX;
                            }
                            else
                            {
                                wishedCenterX += deltaFixedMinMaxX;
                            }
                        }
                    }
                    if ((mode == View2DItemSnapMode.Spread || keySDown == true) && movingItemRectList.Count() > 1 && involvedItemRectList.Count() > 1)
                    {
                        List<Rectangular> movingItemRectangularList = movingItemRectList.ToList();
                        RectangularPositionComparer comparer = new RectangularPositionComparer();
                        comparer.CompareMode = 3;
                        movingItemRectangularList.Sort(comparer);
                        double totalItemContentSize = 0;
                        Rectangular lastRect = null;
                        double gapToSpread = 0;
                        double currentItemGap = 0;
                        double otherItemGap = 0;
                        List<double> gapToSpreadList = new List<double>();
                        //-[performs column total length calculus]-
                        foreach (Rectangular rect in movingItemRectangularList)
                        {
                            totalItemContentSize += rect.ly;
                            gapToSpread = 0;
                            if (lastRect != null)
                            {
                                View2DItem currentItem = lastRect.tag as View2DItem;
                                currentItemGap = 0;
                                if (currentItem.Orientation == 90 || currentItem.Orientation == 270)
                                    currentItemGap += currentItem.AirGapX;
                                else
                                    currentItemGap += currentItem.AirGapY;
                                View2DItem otherItem = rect.tag as View2DItem;
                                otherItemGap = 0;
                                if (otherItem.Orientation == 90 || otherItem.Orientation == 270)
                                    otherItemGap += otherItem.AirGapX;
                                else
                                    otherItemGap += otherItem.AirGapY;
                                if (otherItemGap > currentItemGap)
                                    gapToSpread = currentItemGap;
                                else
                                    gapToSpread = otherItemGap;
                            }
                            totalItemContentSize += gapToSpread;
                            gapToSpreadList.Add(gapToSpread);
                            lastRect = rect;
                        }
                        double totalColumnLength = rectSurroundingFixed.ly;
                        double gapToSpreadBetween = 0;
                        if (totalColumnLength > totalItemContentSize)
                        {
                            gapToSpreadBetween = (totalColumnLength - totalItemContentSize) / (movingItemRectList.Count() - 1);
                        }
                        else
                        {
                            totalColumnLength = totalItemContentSize;
                        }
                        int gapListIndex = 0;
                        double runningY = rectSurroundingMovingMinMaxFull.centerY - (totalColumnLength / 2.0);
                        foreach (Rectangular rect in movingItemRectangularList)
                        {
                            View2DItem item = rect.tag as View2DItem;
                            runningY += rect.ly / 2.0 + gapToSpreadList[gapListIndex];
                            item.CenterPositionY = runningY;
                            rect.centerY = runningY;
                            runningY += rect.ly / 2.0;
                            runningY += gapToSpreadBetween;
                            gapListIndex++;
                        }
                        wishedCenterY = rectSurroundingFixed.centerY;
                    }
                    else
                    {
                        double upperFixedY = rectSurroundingFixed.centerY + (rectSurroundingFixed.ly / 2.0);
                        double lowerFixedY = rectSurroundingFixed.centerY - (rectSurroundingFixed.ly / 2.0);
                        double upperMovingY = rectSurroundingMovingMinMaxFull.centerY + (rectSurroundingMovingMinMaxFull.ly / 2.0);
                        double lowerMovingY = rectSurroundingMovingMinMaxFull.centerY - (rectSurroundingMovingMinMaxFull.ly / 2.0);
                        double upperDY = Math.Abs(upperFixedY - upperMovingY);
                        double middleDY = Math.Abs(rectSurroundingFixed.centerY - rectSurroundingMovingMinMaxFull.centerY);
                        double lowerDY = Math.Abs(lowerFixedY - lowerMovingY);
                        //-[use match center line]-
                        if (upperDY < lowerDY)
                        {
                            if (middleDY < upperDY)
                            {
                                wishedCenterY = rectSurroundingFixed.centerY;
                            }
                            else
                            {
                                wishedCenterY = upperFixedY - (rectSurroundingMovingMinMaxFull.ly / 2.0);
                            }
                        }
                        else
                        {
                            if (middleDY < lowerDY)
                            {
                                wishedCenterY = rectSurroundingFixed.centerY;
                            }
                            else
                            {
                                wishedCenterY = lowerFixedY + (rectSurroundingMovingMinMaxFull.ly / 2.0);
                            }
                        }
                    }
                }
                else
                {
                    if (Math.Abs((rectSurroundingFixed.centerY + (rectSurroundingFixed.ly / 2.0)) - (rectSurroundingMovingMinMaxFull.centerY - (rectSurroundingMovingMinMaxFull.ly / 2.0)))
                        < Math.Abs((rectSurroundingFixed.centerY - (rectSurroundingFixed.ly / 2.0)) - (rectSurroundingMovingMinMaxFull.centerY + (rectSurroundingMovingMinMaxFull.ly / 2.0)))
                        )
                    {
                        wishedCenterY = rectSurroundingFixed.centerY + (rectSurroundingFixed.ly / 2.0) + (rectSurroundingMovingMinMaxFull.ly / 2.0);
                        if (deltaMovingMinMaxY > 0.001 || deltaFixedMinMaxY > 0.001)
                        {
                            if (deltaMovingMinMaxY > deltaFixedMinMaxY)
                            {
                                wishedCenterY += deltaMovingMinMaxY;
                            }
                            else
                            {
                                wishedCenterY += deltaFixedMinMaxY;
                            }
                        }
                    }
                    else
                    {
                        wishedCenterY = rectSurroundingFixed.centerY - (rectSurroundingFixed.ly / 2.0) - (rectSurroundingMovingMinMaxFull.ly / 2.0);
                        if (deltaMovingMinMaxY > 0.001 || deltaFixedMinMaxY > 0.001)
                        {
                            if (deltaMovingMinMaxY > deltaFixedMinMaxY)
                            {
                                wishedCenterY -= deltaMovingMinMaxY;
                            }
                            else
                            {
                                wishedCenterY -= deltaFixedMinMaxY;
                            }
                        }
                    }
                    if ((mode == View2DItemSnapMode.Spread || keySDown == true) && movingItemEnumList.Count() > 1 && involvedItemRectList.Count() > 0)
                    {
                        List<Rectangular> movingItemRectangularList = movingItemRectList.ToList();
                        RectangularPositionComparer comparer = new RectangularPositionComparer();
                        comparer.CompareMode = 1;
                        movingItemRectangularList.Sort(comparer);
                        double totalItemContentSize = 0;
                        Rectangular lastRect = null;
                        double gapToSpread = 0;
                        double currentItemGap = 0;
                        double otherItemGap = 0;
                        List<double> gapToSpreadList = new List<double>();
                        //-[performs row total length calculus]-
                        foreach (Rectangular rect in movingItemRectangularList)
                        {
                            totalItemContentSize += rect.lx;
                            gapToSpread = 0;
                            if (lastRect != null)
                            {
                                View2DItem currentItem = lastRect.tag as View2DItem;
                                currentItemGap = 0;
                                if (currentItem.Orientation == 90 || currentItem.Orientation == 270)
                                    currentItemGap += currentItem.AirGapY;
                                else
                                    currentItemGap += currentItem.AirGapX;
                                View2DItem otherItem = rect.tag as View2DItem;
                                otherItemGap = 0;
                                if (otherItem.Orientation == 90 || otherItem.Orientation == 270)
                                    otherItemGap += otherItem.AirGapY;
                                else
                                    otherItemGap += otherItem.AirGapX;
                                if (otherItemGap > currentItemGap)
                                    gapToSpread = currentItemGap;
                                else
                                    gapToSpread = otherItemGap;
                            }
                            totalItemContentSize += gapToSpread;
                            gapToSpreadList.Add(gapToSpread);
                            lastRect = rect;
                        }
                        double totalRowLengthX = rectSurroundingFixed.lx;
                        double gapToSpreadBetween = 0;
                        if (totalRowLengthX > totalItemContentSize)
                        {
                            gapToSpreadBetween = (totalRowLengthX - totalItemContentSize) / (movingItemRectList.Count() - 1);
                        }
                        else
                        {
                            totalRowLengthX = totalItemContentSize;
                        }
                        int gapListIndex = 0;
                        double runningX = rectSurroundingMovingMinMaxFull.centerX - (totalRowLengthX / 2.0);
                        foreach (Rectangular rect in movingItemRectangularList)
                        {
                            View2DItem item = rect.tag as View2DItem;
                            runningX += rect.lx / 2.0 + gapToSpreadList[gapListIndex];
                            item.CenterPositionX = runningX;
                            rect.centerX = runningX;
                            runningX += rect.lx / 2.0;
                            runningX += gapToSpreadBetween;
                            gapListIndex++;
                        }
                        wishedCenterX = rectSurroundingFixed.centerX;
                    }
                    else
                    {
                        double rightFixedX = rectSurroundingFixed.centerX + (rectSurroundingFixed.lx / 2.0);
                        double leftFixedX = rectSurroundingFixed.centerX - (rectSurroundingFixed.lx / 2.0);
                        double rightMovingX = rectSurroundingMovingMinMaxFull.centerX + (rectSurroundingMovingMinMaxFull.lx / 2.0);
                        double leftMovingX = rectSurroundingMovingMinMaxFull.centerX - (rectSurroundingMovingMinMaxFull.lx / 2.0);
                        double rightDX = Math.Abs(rightFixedX - rightMovingX);
                        double middleDX = Math.Abs(rectSurroundingFixed.centerX - rectSurroundingMovingMinMaxFull.centerX);
                        double leftDX = Math.Abs(leftFixedX - leftMovingX);
                        if (rightDX < leftDX)
                        {
                            if (middleDX < rightDX)
                            {
                                wishedCenterX = rectSurroundingFixed.centerX;
                            }
                            else
                            {
                                wishedCenterX = rightFixedX - (rectSurroundingMovingMinMaxFull.lx / 2.0);
                            }
                        }
                        else
                        {
                            if (middleDX < leftDX)
                            {
                                wishedCenterX = rectSurroundingFixed.centerX;
                            }
                            else
                            {
                                wishedCenterX = leftFixedX + (rectSurroundingMovingMinMaxFull.lx / 2.0);
                            }
                        }
                    }
                }
                double round_wishedCenterX = Precision.Round(wishedCenterX - rectSurroundingMovingMinMaxFull.centerX, Precision.GetPrecisionDigits());
                double round_wishedCenterY = Precision.Round(wishedCenterY - rectSurroundingMovingMinMaxFull.centerY, Precision.GetPrecisionDigits());
                foreach (View2DItem item in listMoving)
                {
                    if (item.SnapEnabled == true)
                    {
                        if (item.MoveEnabledX == true)
                        {
                            item.CenterPositionX += round_wishedCenterX;
                        }
                        if (item.MoveEnabledY == true)
                        {
                            item.CenterPositionY += round_wishedCenterY;
                        }
                    }
                }
            }
        }
     
       
        protected void UpdateItemPositionPrecision(View2DItem item)
        { 
            double x = item.CenterPositionX;
            double y = item.CenterPositionY;
            Calcul.UpdatePositionValuePrecision(ref x, ref y);
            item.CenterPositionX = x;
            item.CenterPositionY = y;
        }

        private void HandleSnap1(IEnumerable<View2DItem> listMoving, IEnumerable<View2DItem> listOfAllItems, int mode)
        {
            if (mode == View2DItemSnapMode.Inactive)
            {
                return;
            }
            View2DItem itemA = null;
            View2DItem itemB = null;
            IEnumerable<View2DItem> listOfMovingItemToSnap = listMoving.Where((it) => it.SnapEnabled == true);
            IEnumerable<View2DItem> listOfFixedItemForSnap = listOfAllItems.Where((it) => it.SnapEnabled == true && it.IsMoving == false);
            double dX1 = 0;
            double dY1 = 0;
            double distance = 0;
            Coord3D originCoord = default (Coord3D);
            Coord3D destinationCoord = default(Coord3D);
            List<Coord3D> originCoordList = new List<Coord3D>();
            List<Coord3D> destinationCoordList = new List<Coord3D>();
            double currentDistanceMax = double.MaxValue;
            double dXCumulate = 0;
            double dYCumulate = 0;
            List<Coord3D> originTestedCoordList = new List<Coord3D>();
            List<Coord3D> destinationTestedCoordList = new List<Coord3D>();
            foreach (View2DItem itemToMove in listOfMovingItemToSnap)
            {
                 originCoordList.Clear();
                 itemToMove.GetBoundariesCoordinates(originCoordList);
                 foreach (View2DItem fixedItem in listOfFixedItemForSnap)
                 {
                   destinationCoordList.Clear();
                   fixedItem.GetBoundariesCoordinates(destinationCoordList);
                   //-[for purpose of optimization, we keep all item boundaries to search for, to check best coordinate and evaluate destination coordinates]--
                   foreach (Coord3D coordA in originCoordList)
                   {
                        foreach (Coord3D coordB in destinationCoordList)
                        {
                              //--[compute DX and DY for the source and destination coordinates]--
                              dX1 = coordB.x - coordA.x;
                              dY1 = coordB.y - coordA.y;
                              //--[and the resulting distance]--
                              distance = (dX1 * dX1) + (dY1 * dY1);
                              if (distance < currentDistanceMax)
                              {
                                   if (distance <= 1250)
                                    {
                                        //--[if this distance is smaller than previous, we record everything for the drag n' drop operation]--
                                        itemA = itemToMove;
                                        itemB = fixedItem;
                                        dXCumulate = dX1;
                                        dYCumulate = dY1;
                                        originCoord = coordA;
                                        destinationCoord = coordB;
                                        originTestedCoordList.Clear();
                                        originTestedCoordList.AddRange(originCoordList);
                                        destinationTestedCoordList.Clear();
                                        destinationTestedCoordList.AddRange(destinationCoordList);
                                        //--[then record the distance as current minimal distance value]--
                                        currentDistanceMax = distance;
                                    }
                                }
                         }
                     }
                 }
            }
            if (itemA != null && itemB != null)
            {
                double xA = Precision.Round(dXCumulate, Precision.GetPrecisionDigits());
                double yA = Precision.Round(dYCumulate, Precision.GetPrecisionDigits());
                foreach (View2DItem item in listMoving)
                {
                    if (item.SnapEnabled == true)
                    {
                        if (item.MoveEnabledX == true)
                        {
                            item.CenterPositionX += xA;
                        }
                        if (item.MoveEnabledY == true)
                        {
                            item.CenterPositionY += yA;
                        }
                    }
                }
            }
        }
#endregion
        private void ClearHighlightedBoundaryPoints()
        { 
            foreach (View2DItem item in context.listOfItems)
            {
                item.ClearHighlightedBoundaries();
            }
        }
        private void HandleSnapBoundaryPointHighLights(IEnumerable<View2DItem> listMoving, IEnumerable<View2DItem> listOfAllItems)
        {
            ClearHighlightedBoundaryPoints();
            if (SnapMode == View2DItemSnapMode.Inactive)
            {
                return;
            }
            IEnumerable<View2DItem> listOfMovingItemToSnap = listMoving.Where((it) => it.SnapEnabled == true);
            IEnumerable<View2DItem> listOfFixedItemForSnap = listOfAllItems.Where((it) => it.SnapEnabled == true && it.IsMoving == false);
            double dX1 = 0;
            double dY1 = 0;
            double distance = 0;
            View2DItem itemACnP = null;
            View2DItem itemBCnP = null;
            int indexACnP = 0;
            int indexBCnP = 0;
            List<Coord3D> originCoordList = new List<Coord3D>();
            List<Coord3D> destinationCoordList = new List<Coord3D>();
            double currentDistanceMax = double.MaxValue;
            double dXCumulate = 0;
            double dYCumulate = 0;
            List<Coord3D> originTestedCoordList = new List<Coord3D>();
            List<Coord3D> destinationTestedCoordList = new List<Coord3D>();
            //--[find and prepare item boundaries coordinate for further distance extraction]--
            foreach (View2DItem itemToMove in listOfMovingItemToSnap)
            {
                originCoordList.Clear();
                itemToMove.GetBoundariesCoordinates(originCoordList);
                foreach (View2DItem fixedItem in listOfFixedItemForSnap)
                {
                    destinationCoordList.Clear();
                    fixedItem.GetBoundariesCoordinates(destinationCoordList);
                    //-[for purpose of optimization, we keep all item boundaries to search for, to check best coordinate and evaluate destination coordinates]--
                    foreach (Coord3D coordA in originCoordList)
                    {
                        foreach (Coord3D coordB in destinationCoordList)
                        {
                            //--[compute DX and DY for the source and destination coordinates]--
                                dX1 = coordA.x - coordB.x;
                                dY1 = coordA.y - coordB.y;
                                //--[and the resulting distance]--
                                distance = (dX1 * dX1) + (dY1 * dY1);
                                if (distance < currentDistanceMax)
                                {
                                    if (distance < 1250)
                                    {
                                        //--[if this distance is smaller than previous, we record everything for the drag n' drop operation]--
                                        itemACnP= itemToMove;
                                        itemBCnP= fixedItem;
                                        dXCumulate = dX1;
                                        dYCumulate = dY1;
                                        indexACnP = originCoordList.IndexOf(coordA);
                                        indexBCnP = destinationCoordList.IndexOf(coordB);
                                        originTestedCoordList.Clear();
                                        originTestedCoordList.AddRange(originCoordList);
                                        destinationTestedCoordList.Clear();
                                        destinationTestedCoordList.AddRange(destinationCoordList);
                                        //--[then record the distance as current minimal distance value]--
                                        currentDistanceMax = distance;
                                    }
                                }
                        }
                    }
                }
            }
            if (itemACnP!= null && itemBCnP != null)
            {
                itemACnP.HighlightBoundaryPoint(indexACnP, true);
                itemBCnP.HighlightBoundaryPoint(indexBCnP, true);
            }
        } 
    }
}
