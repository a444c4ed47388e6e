/*
 * Models one rectangular item of a 2D layout view: its size, centre and orientation, items linked
 * to it, collision tests, boundary snap points and on-screen painting. Geometry lives in a shared
 * Rectangular object; Width, Length and Orientation setters refresh its LX/LY values when
 * enableLXLYUpdate is on, and centre and orientation changes are passed on to linked items.
 * IntersectWith shrinks this item by its overlap margins, and when the shrunk boxes miss it
 * records the overlap zone in OverlapsesRec. PaintScreenOriented draws and then empties that list,
 * so each paint shows only what was recorded since the previous one.
 * GetBoundaryPointAbsoluteCoordinates turns a point index plus the current orientation into world
 * coordinates.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PatternGenerator.WinformExtensions
{
	/// <summary>
	/// Sorts by Z through IComparable; the IDisposable members only track a disposed flag.
	/// </summary>
	public class View2DItem : IComparable, IDisposable
	{
		#region Attributes
		/// <summary>
		/// Specifier you set to true when managed resources are disposed or if you want to allow double disposing.
		/// </summary>
		protected bool         _disposed;

		/// <summary>
		/// Geometry in local coordinates
		/// </summary>
		protected Rectangular  rectangular;

		/// <summary>
		/// Specifies if the LX and LY coordinates are recalculated when the CenterPositionX or CenterPositionY is changed.
		/// </summary>
		protected bool         enableLXLYUpdate;

		/// <summary>
		/// List of attached item that move together when this item moves.
		/// </summary>
		List<View2DItem>       listOfLinkedItems;

		/// <summary>
		/// Outline pen used by PaintScreenOriented for the bounds; when it is null the painter uses
		/// Pens.Black.
		/// </summary>
		public Pen BoundsPen = Pens.Black;
		/// <summary>
		/// One flag per boundary point index, sized by BoundaryPointMax, so the point constants
		/// below index it directly.
		/// </summary>
		public bool[] HighlightedBoundaryPoints = new bool[BoundaryPointMax];
		/// <summary>
		/// Air gaps push boundary points outward and are drawn as an outer outline. They take no
		/// part in IntersectWith.
		/// </summary>
		private double airGapX = 0;
		private double airGapY = 0;
		/// <summary>
		/// Overlap margins are measured inward from the edges and, by item orientation, pick which
		/// end (top or bottom) shrinks in GetOverlapseCoordinate.
		/// </summary>
		private double topOverlap = 0;
		private double bottomOverlap = 0;
		private double sidesOverlap = 0;
		/// <summary>
		/// Only stored and returned by DropHeight; nothing in this class reads it.
		/// </summary>
		private int dropHeight = 0;
		/// <summary>
		/// Overlap zones recorded by AddOverlapCoordinateIntersection, in whole units built from
		/// centre minus half size. They pile up across calls until PaintScreenOriented clears them.
		/// </summary>
		private List<Rectangle> OverlapsesRec = new List<Rectangle>();
		#endregion

		#region static
		// Boundary points, with gap & overlap variants.
		public const int TopLeft = 0;
		/// <summary>
		/// Indexes 0 to 7 are the plain corners and edge midpoints, going clockwise from TopLeft;
		/// GetBoundaryPointAbsoluteCoordinates treats any index up to 7 as one of these.
		/// </summary>
		public const int Top = 1;
		public const int TopRight = 2;
		public const int Right = 3;
		public const int BottomRight = 4;
		public const int Bottom = 5;
		public const int BottomLeft = 6;
		public const int Left = 7;
		/// <summary>
		/// Indexes 8 to 19 are the plain points pushed outward by airGapX or airGapY; each suffix
		/// names the gap axis used.
		/// </summary>
		public const int TopLeftWithGapY = 8;
		public const int TopWithGapY = 9;
		public const int TopRightWithGapY = 10;
		public const int TopRightWithGapX = 11;
		public const int RightWithGapX = 12;
		public const int BottomRightWithGapX = 13;
		public const int BottomRightWithGapY = 14;
		public const int BottomWithGapY = 15;
		public const int BottomLeftWithGapY = 16;
		public const int BottomLeftWithGapX = 17;
		public const int LeftWithGapX = 18;
		public const int TopLeftWithGapX = 19;
		/// <summary>
		/// Indexes 20 to 31 are the plain points pulled inward by the side, top or bottom overlap.
		/// </summary>
		public const int TopLeftWithSideOverlap = 20;
		public const int TopWithSideOverlap = 21;
		public const int TopRightWithSideOverlap  = 22;
		public const int TopRightWithTopOverlap = 23;
		public const int RightWithTopOverlap = 24;
		public const int BottomRightWithTopOverlap = 25;
		public const int BottomRightWithSideOverlap = 26;
		public const int BottomWithSideOverlap = 27;
		public const int BottomLeftWithSideOverlap = 28;
		public const int BottomLeftWithBottomOverlap = 29;
		public const int LeftWithBottomOverlap = 30;
		public const int TopLeftWithBottomOverlap = 31;
		/// <summary>
		/// Count of all boundary point indexes; it sizes HighlightedBoundaryPoints and bounds the
		/// GetBoundariesCoordinates loop.
		/// </summary>
		public const int BoundaryPointMax = 32;
		#endregion

		#region constructor
		///<param name="LengthX">X dimension</param>
		///<param name="WidthY">Y dimension</param>
		///<param name="CenterPositionX">X position on the sheet</param>
		///<param name="CenterPositionY">Y position on the sheet</param>
		///<param name="CenterPositionZ">Z position on the sheet</param>
		///<param name="Orientation">rotation of the sheet in degree.</param>
		public View2DItem(double LengthX, double WidthY, double CenterPositionX, double CenterPositionY, double CenterPositionZ, int Orientation)
		{
			_disposed = false;
			// Must be created before Orientation is set below, because that setter reads
			// rectangular.orientation.
			rectangular = new Rectangular(LengthX, WidthY, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation);

			listOfLinkedItems = new List<View2DItem>();
			enableLXLYUpdate = true;

			// Goes through the setter, so listOfLinkedItems must already exist for
			// ChangeOrientation to walk it. enableLXLYUpdate is already true, so UpdateLXLY runs
			// as well.
			this.Orientation = Orientation;
			CursorIsOnTop = false;
			IsInCollision = false;
			IsSelected    = false;
			IsMoving      = false;

			// Selection is on by default; moving, rotating, collision layers and resizing start
			// off, and ResizeEnabledX/Y and SnapEnabled keep their default false.
			SelectionEnabled = true;
			CollisionLayerMask = 0;
			MoveEnabled = false;
			RotateEnabled90CW = false;
			RotateEnabled90CCW = false;
			RotateEnabled180 = false;

			OriginText = null;
			DisplayStatusInformation = true;
			DisplayAxisArrows = false;

		}

		/// <summary>
		/// Destructor fake, called when you forgot to call Dispose or a derivate",
		/// </summary>
		~View2DItem()
		{
			// Passes false so that a derived Dispose(bool) does not touch managed objects during
			// finalization.
			Dispose(false);
		}

		/// <summary>
		/// Method to free resources you have to free firstly for this instance of this class.
		/// If you do not have to, do not override this method and do not do inheritance",
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Stops the finalizer from running again once Dispose has run.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Method to free resources you have to free firstly for this instance of this class.
		/// If you do not have to, do not override this method and do not do inheritance",
		/// </summary>
		/// <param name="disposing">make the difference between the call from the destructor with false value and the regular call with true value</param>
		protected virtual void Dispose(bool disposing)
		{
			// The guard makes repeated calls harmless; the disposing branch frees nothing here and
			// is left for overrides.
			if(!_disposed)
			{
				if(disposing)
				{
				}
				_disposed = true;
			}
		}
		#endregion

		#region interface methods
		public override string ToString()
		{
			// Text comes entirely from the Rectangular geometry object.
			return Rectangular.ToString();
		}
		public int CompareTo(object obj)
		{
			// The cast throws InvalidCastException for any object that is not a View2DItem. A null
			// argument passes the cast and then fails on the Z read.
			View2DItem   v = (View2DItem)obj;
			// Compare depends only on CenterPositionZ;
			double diff = this.CenterPositionZ - v.CenterPositionZ;
			// Gives -1, 0 or 1 by the sign of the Z difference, so a List.Sort sorts items by
			// rising Z. For example, Z 3 against Z 5 gives a diff of -2 and returns -1. A NaN
			// difference falls through to 0.
			int retValue = 0;
			if(diff < 0)
				retValue = -1;
			else if(diff > 0)
				retValue = 1;
			return retValue;
		}
		#endregion

		#region public properties

		public double Width
		{
			get { return rectangular.width; }
			set
			{
				rectangular.width = value;
				// When updates are off, LX/LY stay stale until EnableLXLYUpdate is set back to
				// true or UpdateLXLY is called.
				if (enableLXLYUpdate) rectangular.UpdateLXLY();
			}
		}
		public double Length
		{
			get { return rectangular.length; }
			set
			{
				rectangular.length = value;
				if (enableLXLYUpdate) rectangular.UpdateLXLY();
			}
		}
		public double CenterPositionX
		{
			get { return rectangular.centerX; }
			set
			{
				// Links the translation of listOfLinkedItems to translation of this item", when setting the new location.
				double delta = value - rectangular.centerX;
				// The delta is taken from the old centre first so linked items move by the same
				// amount. Moving from 10 to 15 shifts a linked item at 40 to 45. Each linked
				// setter moves its own links too, so links must not form a cycle. An item added
				// twice moves twice.
				foreach (View2DItem v2D in listOfLinkedItems)
				{
					v2D.CenterPositionX += delta;
				}
				// Assigned after the loop, since delta was measured against the old value.
				rectangular.centerX = value;
			}
		}
		public double CenterPositionY
		{
			get { return rectangular.centerY; }
			set
			{
				// Same delta rule as X: linked items shift by the change in this item's Y.
				double delta = value - rectangular.centerY;
				foreach (View2DItem v2D in listOfLinkedItems)
				{
					v2D.CenterPositionY += delta;
				}
				rectangular.centerY = value;
			}
		}
		public double CenterPositionZ
		{
			get { return rectangular.centerZ; }
			set
			{
				// Z also carries linked items along, which keeps their CompareTo order relative to
				// this item.
				double delta = value - rectangular.centerZ;
				foreach (View2DItem v2D in listOfLinkedItems)
				{
					v2D.CenterPositionZ += delta;
				}
				rectangular.centerZ = value;
			}
		}
		public int Orientation
		{
			get { return rectangular.orientation; }
			set
			{
				// ChangeOrientation rotates linked items and stores the new angle itself; LX/LY
				// are refreshed only afterwards.
				ChangeOrientation(value);
				if (enableLXLYUpdate) rectangular.UpdateLXLY();
			}
		}
		public double LX
		{ get { return rectangular.lx; } }
		public double LY
		{ get { return rectangular.ly; } }
		public Rectangular Rectangular
		{ get { return rectangular; } }
		public bool EnableLXLYUpdate
		{
			get { return enableLXLYUpdate; }
			set
			{
				// Turning updates back on does one catch-up refresh for size or orientation
				// changes made while off; setting true when it is already true does nothing extra.
				if (value && (enableLXLYUpdate == false))
					UpdateLXLY();
				enableLXLYUpdate = value;
			}
		}
		public bool CursorIsOnTop { set; get; }
		public bool IsMoving {set; get;}
		public bool IsInCollision { set; get; }
		public bool IsInCollisionWithOverlap { set; get; }
		public bool IsSelected { set; get; }
		public object ObjectData { set; get; }
		public bool SelectionEnabled {set; get;}
		public int CollisionLayerMask { set; get; }
		public bool ResizeEnabledX {set; get;}
		public bool ResizeEnabledY {set; get;}
		/// <summary>
		/// Writing sets both axes to the same value; reading is true if either axis may be resized.
		/// </summary>
		public bool ResizeEnabled
		{
			set
			{
				ResizeEnabledX = value;
				ResizeEnabledY = value;
			}
			get { return (ResizeEnabledX || ResizeEnabledY); }
		}
		public bool SnapEnabled { set; get; }
		public double AirGapX
		{
			set { airGapX = value; }
			get { return airGapX; }
		}
		public double AirGapY
		{
			set { airGapY = value; }
			get { return airGapY; }
		}
		public double TopOverlap
		{
			set { topOverlap = value; }
			get { return topOverlap; }
		}
		public double BottomOverlap
		{
			set { bottomOverlap = value; }
			get { return bottomOverlap; }
		}
		public double SidesOverlap
		{
			set { sidesOverlap = value; }
			get { return sidesOverlap; }
		}
		public int DropHeight
		{
			set { dropHeight = value; }
			get { return dropHeight; }
		}
		/// <summary>
		/// Same pattern as ResizeEnabled: one value for both axes on write, OR of the two on read.
		/// PaintScreenOriented uses this combined value to decide whether IsMoving counts.
		/// </summary>
		public bool MoveEnabled
		{
			set
			{
				MoveEnabledX = value;
				MoveEnabledY = value;
			}
			get { return (MoveEnabledX || MoveEnabledY); }
		}
		public bool MoveEnabledX {set; get;}
		public bool MoveEnabledY { set; get; }
		public bool RotateEnabled90CW {set; get;}
		public bool RotateEnabled90CCW {set; get;}
		public bool RotateEnabled180 { set; get; }
		public int ShowBounds { set; get; }
		public int ShowAxis { set; get; }
		public bool DisplayAxisArrows { set; get; }
		public bool DisplayMirrorAxisY { set; get; }
		public bool HideAxisY { set; get; }
		public int ShowCoordinates { set; get; }
		public int ShowOrigin { set; get; }
		public double OriginOffsetX { set; get; }
		public double OriginOffsetY { set; get; }
		public string OriginText { set; get; }
		public bool DisplayStatusInformation { set; get; }
		public double LxDimensionOffset { set; get; }
		public double LxDimensionInterval { set; get; }
		public double LyDimensionOffset { set; get; }
		public double LyDimensionInterval { set; get; }
		#endregion

		#region public methods
		public void AddLinkedItem(View2DItem item)
		{
			// No duplicate check, so an item added twice gets every translation and rotation
			// applied twice.
			listOfLinkedItems.Add(item);
		}
		public void RemoveLinkedItem(View2DItem item)
		{
			// List.Remove takes out only the first match and does nothing if the item is absent.
			listOfLinkedItems.Remove(item);
		}
		public void ClearLinkedItems()
		{
			listOfLinkedItems.Clear();
		}
		public List<View2DItem> GetListOfLinkedItems()
		{
			// Returns the live list, so callers' changes affect which items follow this one.
			return listOfLinkedItems;
		}
		///<summary>
		/// Apply the origin offset to have the true origin coordinate.
		///</summary>
		public void GetOriginCoordinate(ref double x, ref double y)
		{
			// Rotates the origin offset by the item's orientation and adds it to the centre. With
			// centre (100,50), offset (10,5) and 90 degrees: x = 100-5 = 95, y = 50+10 = 60. Any
			// other angle leaves the caller's x and y unchanged.
			if (Orientation == 0)
			{
				x = CenterPositionX + OriginOffsetX;
				y = CenterPositionY + OriginOffsetY;
			}
			else if (Orientation == 180)
			{
				x = CenterPositionX - OriginOffsetX;
				y = CenterPositionY - OriginOffsetY;
			}
			else if (Orientation == 90)
			{
				x = CenterPositionX - OriginOffsetY;
				y = CenterPositionY + OriginOffsetX;
			}
			else if (Orientation == 270)
			{
				x = CenterPositionX + OriginOffsetY;
				y = CenterPositionY - OriginOffsetX;
			}
		}

		///<summary>
		/// Apply the overlapse offset to have the true overlapse coordinate.
		///</summary>
		public void GetOverlapseCoordinate(View2DItem box, View2DItem box2, ref double x, ref double y, ref double lx, ref double ly, ref double x2, ref double y2, ref double lx2, ref double ly2)
		{
			// If either box has no overlap at all, every ref value stays as passed in, so plain
			// sizes are used in the test. box2 is used only in this check.
			if (box.TopOverlap == 0 && box.bottomOverlap == 0 && box.sidesOverlap == 0
				|| box2.TopOverlap == 0 && box2.bottomOverlap == 0 && box2.sidesOverlap == 0)
			{
				return;
			}

			// Only box's sizes change: the side overlap shrinks the cross axis on both sides, and
			// the long axis loses top or bottom overlap on both ends. Which one depends on which
			// side of box2 the centre lies. Example at 0 degrees: lx 200, ly 100, sides 5, bottom
			// 8, x greater than x2, giving ly 90 and lx 184.
			if (box.Orientation == 0)
			{
				ly = box.rectangular.ly - box.sidesOverlap * 2;
				// At 0 and 180 degrees the long axis runs along X, so X centres pick the end; at
				// 90 and 270 the Y centres do. 180 and 270 swap the top and bottom choice.
				if (x > x2)
				{
					lx = box.rectangular.lx - box.bottomOverlap * 2;
				}
				else
				{
					lx = box.rectangular.lx - box.topOverlap * 2;
				}
			}
			else if (box.Orientation == 180)
			{
				ly = box.rectangular.ly - box.sidesOverlap * 2;
				if (x > x2)
				{
					lx = box.rectangular.lx - box.topOverlap * 2;
				}
				else
				{
					lx = box.rectangular.lx - box.bottomOverlap * 2;
				}
			}
			else if (box.Orientation == 90)
			{
				lx = box.rectangular.lx - box.sidesOverlap * 2;
				if (y > y2)
				{
					ly = box.rectangular.ly - box.bottomOverlap * 2;
				}
				else
				{
					ly = box.rectangular.ly - box.topOverlap * 2;
				}
			}
			else if (box.Orientation == 270)
			{
				lx = box.rectangular.lx - box.sidesOverlap * 2;
				if (y > y2)
				{
					ly = box.rectangular.ly - box.topOverlap * 2;
				}
				else
				{
					ly = box.rectangular.ly - box.bottomOverlap * 2;
				}
			}
		}
		/// <summary>
		/// Return true if the intersection exists see microsoft for Rectangle.IntersetWith method.
		/// </summary>
		/// <param name="X">coordinate X for this item</param>
		/// <param name="Y">coordinate Y for this item</param>
		/// <param name="lx">Length X for this item</param>
		/// <param name="ly">Width Y for this item</param>
		/// <param name="topOverlap">other item overlap top, if orientation == 0</param>
		/// <param name="bottomOverlap">other item overlap bottom, if orientation == 0</param>
		/// <param name="sidesOverlap">other item overlap sides, if orientation == 0</param>
		public bool IntersectWith(double X, double Y, double lx, double ly, double topOverlap = 0, double bottomOverlap = 0, double sidesOverlap = 0)
		{
			// Hands the caller's box and overlap values to Calcul.Intersect2D together with the
			// current precision from Precision. The overlaps default to 0.
			return Calcul.Intersect2D(this.rectangular, X, Y, lx, ly, Precision.GetCurrentIntersectPrecision(),
				topOverlap, bottomOverlap, sidesOverlap);
		}
		///<summary>
		///	return true if the 2 box are intersected with a virtual minimal sheet separation defined in the static object Precision.
		/// the airgap are not used
		///</summary>
		public bool IntersectWith(View2DItem item)
		{
			// Works on copies of both centres and sizes so that the shrinking in
			// GetOverlapseCoordinate never changes either item's stored geometry.
			bool result = false;
			View2DItem box = this;
			View2DItem box2 = item;
			double x = box.rectangular.centerX;
			double y = box.rectangular.centerY;
			double lx = box.LX;
			double ly = box.LY;
			double x2 = item.rectangular.centerX;
			double y2 = item.rectangular.centerY;
			double lx2 = item.LX;
			double ly2 = item.LY;

			// Only this item's lx/ly shrink; the other item keeps its full LX/LY.
			GetOverlapseCoordinate(box, box2, ref x, ref y, ref lx, ref ly, ref x2, ref y2, ref lx2, ref ly2);

			result = Calcul.Intersect2D(x, y, lx, ly, x2, y2, lx2, ly2, Precision.GetCurrentIntersectPrecision());

			//find real overlap position
			if (result == false)
			{
				// A miss after shrinking may still hide a touch of the full boxes inside the
				// overlap margins; that zone is recorded for painting. Hits record nothing.
				AddOverlapCoordinateIntersection(box, item);
			}
			return result;
		}
		///<summary>
		/// To Draw rectangular if the 2 box are in collision with overlap.
		/// Called by IntersectWith when the 2 box do not intersect outside their overlaps.
		///</summary>
		public void AddOverlapCoordinateIntersection(View2DItem box, View2DItem box2)
		{
			// Records nothing unless both items have some overlap, matching the early return in
			// GetOverlapseCoordinate.
			if ((box.TopOverlap == 0 && box.bottomOverlap == 0 && box.sidesOverlap == 0)
				|| (box2.TopOverlap == 0 && box2.bottomOverlap == 0 && box2.sidesOverlap == 0))
			{
				return;
			}

			// Builds integer rectangles from the full, unshrunk LX/LY; the casts drop fractions.
			// Centre (100,50), lx 41 and ly 20 give x (int)79.5 = 79, y 40, size 41x20.
			Rectangle item1 = new Rectangle((int)(box.rectangular.centerX - box.rectangular.lx / 2), (int)(box.rectangular.centerY - box.rectangular.ly / 2), (int)box.rectangular.lx, (int)box.rectangular.ly);
			Rectangle item2 = new Rectangle((int)(box2.rectangular.centerX - box2.rectangular.lx / 2), (int)(box2.rectangular.centerY - box2.rectangular.ly / 2), (int)box2.rectangular.lx, (int)box2.rectangular.ly);
			Rectangle rec;
			// Intersect keeps only the shared area, which is the part of the boxes lying inside
			// the overlap margins.
			if (item1.IntersectsWith(item2))
			{

				rec = Rectangle.Intersect(item1, item2);
				if (!rec.IsEmpty)
				{
					// Added to this instance's list whatever is passed as box, so IntersectWith
					// stores the zone on the item it was called on.
					OverlapsesRec.Add(rec);
				}
			}
		}
		public virtual void GetContextualMenu(ToolStripItemCollection toolStripItemCollection)
		{
		}
		/// <summary>
		/// Appends four lines in order (origin, orientation, LX, LY) to the caller's list without
		/// clearing it; overrides can add more.
		/// </summary>
		public virtual void GetStatusInformation(List<string> lines)
		{
			double     x = 0, y = 0;

			// calcul the real origin
			GetOriginCoordinate(ref x, ref y);

			// The origin comes from GetOriginCoordinate, so it already includes OriginOffset
			// rotated by the orientation.
			lines.Add(NortaZaStrings.strOrigin + "=(" + Precision.FormatValue(x, false) +  ","+ Precision.FormatValue(y, false) + ")" + Precision.GetCurrentUnitName());
			lines.Add(NortaZaStrings.strOrientation + "=" + Orientation.ToString() + NortaZaStrings.strDegrees);

			x = LX;
			y = LY;

			lines.Add(NortaZaStrings.strLX + "=" + Precision.FormatValue(x, true));
			lines.Add(NortaZaStrings.strLY + "=" + Precision.FormatValue(y, true));

		}
		public virtual void PaintWorldOriented(Graphics graphics)
		{
		}
		public virtual void PaintOverlaps(System.Drawing.Graphics graphics, int OrientationOnScreen, System.Drawing.Font drawFont, System.Drawing.Brush drawBrush)
		{
			// Draws the recorded zones at their stored coordinates with a semi-transparent fill
			// and black outline. The list is not cleared here.
			SolidBrush brushOverlaps = new SolidBrush(Color.FromArgb(160, 172, 103, 45));
			if (OverlapsesRec.Count > 0)
			{
				foreach (Rectangle rec in OverlapsesRec)
				{
					graphics.FillRectangle(brushOverlaps, new Rectangle(rec.X, rec.Y, rec.Width, rec.Height));
					graphics.DrawRectangle(Pens.Black, rec.X, rec.Y, rec.Width, rec.Height);
				}
			}
		}
		public virtual void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
		{
			// Swaps the item's sizes into screen axes: _width is the horizontal extent, _length
			// the vertical. At 0 or 180, Length 200 and Width 100 give a 200x100 box; at 90 or 270
			// it is 100x200. Drawing starts at local (0,0).
			double _width  = 0;
			double _length = 0;
			if(OrientationOnScreen == 90 || OrientationOnScreen == 270)
			{
				_width  = Width;
				_length = Length;
			}
			else
			{
				_width  = Length;
				_length = Width;
			}

			bool display;

			// Display box bounds
			display = false;
			// Each condition counts only when its state is on and allowed (selected with
			// SelectionEnabled, moving with MoveEnabled, colliding with a nonzero layer mask) and
			// its flag is set in ShowBounds.
			if(!(ShowBounds == View2DItemShowOption.Never))
			{
				display |= (CursorIsOnTop) && ((ShowBounds & View2DItemShowOption.WhenCursorOnTop) != 0);
				display |= (IsSelected && SelectionEnabled) && ((ShowBounds & View2DItemShowOption.WhenSelected) != 0);
				display |= (IsMoving && (MoveEnabled)) && ((ShowBounds & View2DItemShowOption.WhenMoving) != 0);
				display |= (IsInCollision && (CollisionLayerMask != 0)) && ((ShowBounds & View2DItemShowOption.WhenInCollision) != 0);
				// WhenNothing acts as a fallback and is tested only when no other flag matched, so
				// with it set the bounds always show.
				if (!display)
				{ // show only if Nothing found before.
					display |= (ShowBounds & View2DItemShowOption.WhenNothing) != 0;
				}
			}
			if(display)
			{
				// A null BoundsPen falls back to black rather than skipping the outline.
				if(BoundsPen != null)
				{
					graphics.DrawRectangle(BoundsPen, 0, 0, (float)_width, (float)_length);
				}
				else
				{
					graphics.DrawRectangle(Pens.Black, 0, 0, (float)_width, (float)_length);
				}
			}

			// display juste external air gab.
			if(!(airGapX == 0 && airGapY == 0))
			{
				float airGapXDependingOnScreenOrientation = 0, airGapYDependingOnScreenOrientation = 0;
				// Gaps swap axes with the sizes at 90 and 270 so each gap stays on its own side of
				// the item.
				if(OrientationOnScreen == 90 || OrientationOnScreen == 270)
				{
					airGapXDependingOnScreenOrientation = (float)airGapY;
					airGapYDependingOnScreenOrientation = (float)airGapX;
				}
				else
				{
					airGapXDependingOnScreenOrientation = (float)airGapX;
					airGapYDependingOnScreenOrientation = (float)airGapY;
				}

				// Outline grown by the gap on every side. For _width 200, _length 100, gaps 5 and
				// 3: starts at (-5,-3), size 210x106.
				graphics.DrawRectangle(Pens.Black, -airGapXDependingOnScreenOrientation, -airGapYDependingOnScreenOrientation, (float)(_width + 2 * airGapXDependingOnScreenOrientation), (float)(_length + 2 * airGapYDependingOnScreenOrientation));
			}

			// display Overlap if exist.
			if (!(TopOverlap == 0 && BottomOverlap == 0) || !(SidesOverlap == 0))
			{
				// The test above is true when any one of the three overlap margins is nonzero.
				SolidBrush brushOverlaps;
				// Alpha 0 makes the band fill invisible while the item moves or is selected; the
				// black outlines below still show.
				if (this.IsMoving || this.IsSelected)
				{
					brushOverlaps = new SolidBrush(Color.FromArgb(0, 202, 160, 122));
				}
				else
				{
					brushOverlaps = new SolidBrush(Color.FromArgb(180, 206, 164, 128));
				}
				SolidBrush brushOverlapse = new SolidBrush(Color.FromArgb(160, 172, 103, 45));

				// Each screen angle places top, bottom and side bands on different edges; angles
				// other than 0, 90, 180 and 270 draw no bands but still draw and clear recorded
				// zones.
				if (OrientationOnScreen == 90)
				{
					graphics.FillRectangle(brushOverlaps, new Rectangle(0, 0, (int)_width, (int)TopOverlap));
					graphics.FillRectangle(brushOverlaps, new Rectangle(0, 0, (int)SidesOverlap, (int)_length));
					graphics.FillRectangle(brushOverlaps, new Rectangle((int)(_width - SidesOverlap), 0, (int)SidesOverlap, (int)_length));
					graphics.FillRectangle(brushOverlaps, new Rectangle(0, (int)(_length - BottomOverlap), (int)_width, (int)BottomOverlap));

					graphics.DrawRectangle(Pens.Black, 0, 0, (float)_width, (float)TopOverlap);
					graphics.DrawRectangle(Pens.Black, 0, 0, (float)SidesOverlap, (float)_length);
					graphics.DrawRectangle(Pens.Black, (float)(_width - SidesOverlap), 0, (float)SidesOverlap, (float)_length);
					graphics.DrawRectangle(Pens.Black, 0, (float)(_length - BottomOverlap), (float)_width, (float)BottomOverlap);
				}
				else if (OrientationOnScreen == 180)
				{
					graphics.FillRectangle(brushOverlaps, new Rectangle(0, 0, (int)_width, (int)SidesOverlap));
					graphics.FillRectangle(brushOverlaps, new Rectangle(0, 0, (int)TopOverlap, (int)_length));
					graphics.FillRectangle(brushOverlaps, new Rectangle((int)(_width - BottomOverlap), 0, (int)BottomOverlap, (int)_length));
					graphics.FillRectangle(brushOverlaps, new Rectangle(0, (int)(_length - SidesOverlap), (int)_width, (int)SidesOverlap));

					graphics.DrawRectangle(Pens.Black, 0, 0, (float)_width, (float)SidesOverlap);
					graphics.DrawRectangle(Pens.Black, 0, 0, (float)TopOverlap, (float)_length);
					graphics.DrawRectangle(Pens.Black, (float)(_width - BottomOverlap), 0, (float)BottomOverlap, (float)_length);
					graphics.DrawRectangle(Pens.Black, 0, (float)(_length - SidesOverlap), (float)_width, (float)SidesOverlap);
				}
				else if (OrientationOnScreen == 270)
				{
					graphics.FillRectangle(brushOverlaps, new Rectangle(0, (int)(_length - TopOverlap), (int)_width, (int)TopOverlap));
					graphics.FillRectangle(brushOverlaps, new Rectangle(0, 0, (int)SidesOverlap, (int)_length));
					graphics.FillRectangle(brushOverlaps, new Rectangle((int)(_width - SidesOverlap), 0, (int)SidesOverlap, (int)_length));
					graphics.FillRectangle(brushOverlaps, new Rectangle(0, 0, (int)_width, (int)BottomOverlap));

					graphics.DrawRectangle(Pens.Black, 0, (float)(_length - TopOverlap), (float)_width, (float)TopOverlap);
					graphics.DrawRectangle(Pens.Black, 0, 0, (float)SidesOverlap, (float)_length);
					graphics.DrawRectangle(Pens.Black, (float)(_width - SidesOverlap), 0, (float)SidesOverlap, (float)_length);
					graphics.DrawRectangle(Pens.Black, 0, 0, (float)_width, (float)BottomOverlap);
				}
				else if (OrientationOnScreen == 0)
				{
					// At 0 degrees the side overlap lines the upper and lower edges, the bottom
					// overlap the left edge and the top overlap the right edge.
					graphics.FillRectangle(brushOverlaps, new Rectangle(0, 0, (int)_width, (int)SidesOverlap));
					graphics.FillRectangle(brushOverlaps, new Rectangle(0, 0, (int)BottomOverlap, (int)_length));
					graphics.FillRectangle(brushOverlaps, new Rectangle((int)(_width - TopOverlap), 0, (int)TopOverlap, (int)_length));
					graphics.FillRectangle(brushOverlaps, new Rectangle(0, (int)(_length - SidesOverlap), (int)_width, (int)SidesOverlap));

					graphics.DrawRectangle(Pens.Black, 0, 0, (float)_width, (float)SidesOverlap);
					graphics.DrawRectangle(Pens.Black, 0, 0, (float)BottomOverlap, (float)_length);
					graphics.DrawRectangle(Pens.Black, (float)(_width - TopOverlap), 0, (float)TopOverlap, (float)_length);
					graphics.DrawRectangle(Pens.Black, 0, (float)(_length - SidesOverlap), (float)_width, (float)SidesOverlap);
				}

				// Recorded zones are drawn and then cleared below, so IntersectWith must run again
				// before each paint for them to keep showing.
				if (OverlapsesRec.Count > 0)
				{
					foreach (Rectangle rec in OverlapsesRec)
					{
						double thisLY;
						thisLY = _length;

						// Integer division on the rectangle size: width 5 adds 2.
						double item1InItem2CenterX = rec.X + (rec.Width / 2);
						double item1InItem2CenterY = rec.Y + (rec.Height / 2);
						// World X of this item's drawn left and right edges and of its top edge
						// (centre plus half of _length), used to move world zones into local
						// drawing space.
						float item2InBoundaryItem1X1 = (float)CenterPositionX - (float)(_width / 2);
						float item2InBoundaryItem1X2 = (float)CenterPositionX + (float)(_width / 2);
						float item2InBoundaryItem1Y2 = (float)CenterPositionY + (float)(_length / 2);

						// The branches compare this centre with the zone centre, and the inner
						// tests check whether the zone's left edge falls inside (left, right] of
						// the item.
						if (CenterPositionX > item1InItem2CenterX)
						{
							if (CenterPositionY > item1InItem2CenterY)
							{
								// Inside: horizontal offset is rec.X minus the left edge. Centre X
								// 100 and _width 200 give a left edge of 0, so rec.X 150 is drawn
								// at 150.
								if (rec.X > item2InBoundaryItem1X1 && rec.X <= item2InBoundaryItem1X2)
								{
									// Only this case anchors the zone to the bottom of the drawn
									// box, at _length minus the zone height.
									graphics.FillRectangle(brushOverlapse, new Rectangle((int)(rec.X - item2InBoundaryItem1X1), (int)(thisLY - rec.Height), rec.Width, rec.Height));
									graphics.DrawRectangle(Pens.Black, (int)(rec.X - item2InBoundaryItem1X1), (int)(thisLY - rec.Height), rec.Width, rec.Height);
								}
								else
								{
									// Zones starting outside the item's X span are pinned to local
									// x 0. Vertical position flips world Y against the top edge:
									// top 100, rec.Y 80 and height 10 draw at y 10.
									graphics.FillRectangle(brushOverlapse, new Rectangle(0, (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height));
									graphics.DrawRectangle(Pens.Black, 0, (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height);
								}
							}
							else
							{
								if (rec.X > item2InBoundaryItem1X1 && rec.X <= item2InBoundaryItem1X2)
								{
									// Same Y flip as above: the distance from the zone's upper
									// edge to the item's top edge.
									graphics.FillRectangle(brushOverlapse, new Rectangle((int)(rec.X - item2InBoundaryItem1X1), (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height));
									graphics.DrawRectangle(Pens.Black, (int)(rec.X - item2InBoundaryItem1X1), (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height);
								}
								else
								{
									graphics.FillRectangle(brushOverlapse, new Rectangle(0, (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height));
									graphics.DrawRectangle(Pens.Black, 0, (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height);
								}
							}
						}
						else
						{
							if (CenterPositionY > item1InItem2CenterY)
							{
								if (rec.X > item2InBoundaryItem1X1 && rec.X <= item2InBoundaryItem1X2)
								{
									graphics.FillRectangle(brushOverlapse, new Rectangle((int)(rec.X - item2InBoundaryItem1X1), (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height));
									graphics.DrawRectangle(Pens.Black, (int)(rec.X - item2InBoundaryItem1X1), (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height);
								}
								else
								{
									graphics.FillRectangle(brushOverlapse, new Rectangle(0, (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height));
									graphics.DrawRectangle(Pens.Black, 0, (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height);
								}
							}
							else
							{
								if (rec.X > item2InBoundaryItem1X1 && rec.X <= item2InBoundaryItem1X2)
								{
									graphics.FillRectangle(brushOverlapse, new Rectangle((int)(rec.X - item2InBoundaryItem1X1), (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height));
									graphics.DrawRectangle(Pens.Black, (int)(rec.X - item2InBoundaryItem1X1), (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height);
								}
								else
								{
									graphics.FillRectangle(brushOverlapse, new Rectangle(0, (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height));
									graphics.DrawRectangle(Pens.Black, 0, (int)(item2InBoundaryItem1Y2 - rec.Y - rec.Height), rec.Width, rec.Height);
								}
							}
						}
					}
				}

				// Clear the overlapse object.
				OverlapsesRec.Clear();
			}


			// Display the coordinates
			bool displayCoordinates = false;
			// Coordinates text uses the same condition and WhenNothing fallback rule as the
			// bounds.
			if (!(ShowCoordinates == View2DItemShowOption.Never))
			{
				displayCoordinates |= (CursorIsOnTop) && ((ShowCoordinates & View2DItemShowOption.WhenCursorOnTop) != 0);
				displayCoordinates |= (IsSelected && SelectionEnabled) && ((ShowCoordinates & View2DItemShowOption.WhenSelected) != 0);
				displayCoordinates |= (IsMoving && (MoveEnabled)) && ((ShowCoordinates & View2DItemShowOption.WhenMoving) != 0);
				displayCoordinates |= (IsInCollision && (CollisionLayerMask != 0)) && ((ShowCoordinates & View2DItemShowOption.WhenInCollision) != 0);
				if (!displayCoordinates)
				{
					displayCoordinates |= (ShowCoordinates & View2DItemShowOption.WhenNothing) != 0;
				}
			}


			// Display origin
			bool displayOrigin = false;
			if (!(ShowOrigin == View2DItemShowOption.Never))
			{
				displayOrigin |= (CursorIsOnTop) && ((ShowOrigin & View2DItemShowOption.WhenCursorOnTop) != 0);
				displayOrigin |= (IsSelected && SelectionEnabled) && ((ShowOrigin & View2DItemShowOption.WhenSelected) != 0);
				displayOrigin |= (IsMoving && (MoveEnabled)) && ((ShowOrigin & View2DItemShowOption.WhenMoving) != 0);
				displayOrigin |= (IsInCollision && (CollisionLayerMask != 0)) && ((ShowOrigin & View2DItemShowOption.WhenInCollision) != 0);
				if (!displayOrigin)
				{
					displayOrigin |= (ShowOrigin & View2DItemShowOption.WhenNothing) != 0;
				}
			}

			// Display Axis
			bool displayAxis = false;
			if (!(ShowAxis == View2DItemShowOption.Never))
			{
				displayAxis |= (CursorIsOnTop) && ((ShowAxis & View2DItemShowOption.WhenCursorOnTop) != 0);
				displayAxis |= (IsSelected && SelectionEnabled) && ((ShowAxis & View2DItemShowOption.WhenSelected) != 0);
				displayAxis |= (IsMoving && (MoveEnabled)) && ((ShowAxis & View2DItemShowOption.WhenMoving) != 0);
				displayAxis |= (IsInCollision && (CollisionLayerMask != 0)) && ((ShowAxis & View2DItemShowOption.WhenInCollision) != 0);
				if (!displayAxis)
				{
					displayAxis |= (ShowAxis & View2DItemShowOption.WhenNothing) != 0;
				}
			}

			// OriginText alone is enough to enter this block, even when no show option matches.
			if (displayCoordinates || displayOrigin || displayAxis || OriginText != null)
			{
				double     x = 0, y = 0;
				int        py, px;

				// Starts at the drawn box centre, then adds the origin offset rotated for the
				// screen angle. Screen Y grows downward, so at 0 degrees offset Y is subtracted.
				// For 200x100 with offset (10,5): px 110, py 45.
				py = (int)( _length/ 2);
				px = (int)(_width / 2);

				if (OrientationOnScreen == 0)
				{
					px += (int)OriginOffsetX;
					py -= (int)OriginOffsetY;
				}
				else if (OrientationOnScreen == 180)
				{
					px -= (int)OriginOffsetX;
					py += (int)OriginOffsetY;
				}
				else if (OrientationOnScreen == 90)
				{
					px -= (int)OriginOffsetY;
					py -= (int)OriginOffsetX;
				}
				else if (OrientationOnScreen == 270)
				{
					px += (int)OriginOffsetY;
					py += (int)OriginOffsetX;
				}

				// Origin lines
				if (displayOrigin)
				{
					// A 3x3 dot centred on the origin point.
					graphics.FillEllipse(Brushes.Black, px - 1, py - 1, 3, 3);
				}
				if (displayAxis)
				{
					// Axis lines cross the whole drawn box through the origin point.
					graphics.DrawLine(Pens.Black, px, 0, px, (int)_length);
					graphics.DrawLine(Pens.Black, 0, py, (int)_width, py);

					if (DisplayAxisArrows)
					{
						float positionXOnScreen = 0;
						float positionYOnScreen = 0;
						float coordinatesPositionXOnScreen = 0;
						float coordinatesPositionYOnScreen = 0;
						DrawingTools.ArrowDirection xArrowDirection;
						DrawingTools.ArrowDirection yArrowDirection;

						// Arrow sizes come from the unswapped Length and Width: Length 200 gives
						// 10, Width 150 gives 10. Both are passed to every DrawArrow call.
						float LX_ArrowLength = (float)Length / 20;
						float LY_ArrowHeight = (float)Width / 15;

						// The X arrow goes at the box edge that the item's X axis points to on
						// screen. The Y arrow sits on the perpendicular edge and moves to the
						// opposite one when DisplayMirrorAxisY is set.
						if (OrientationOnScreen == 0)
						{
							positionXOnScreen = (int)_width - LX_ArrowLength;
							positionYOnScreen = py - LY_ArrowHeight / 2;
							xArrowDirection = DrawingTools.ArrowDirection.Right;
							if (DisplayMirrorAxisY)
							{
								coordinatesPositionXOnScreen = px - LY_ArrowHeight / 2;
								coordinatesPositionYOnScreen = (int)_length - LX_ArrowLength;
								yArrowDirection = DrawingTools.ArrowDirection.Bottom;
							}
							else
							{
								coordinatesPositionXOnScreen = px - LY_ArrowHeight / 2;
								coordinatesPositionYOnScreen = 0;
								yArrowDirection = DrawingTools.ArrowDirection.Top;
							}
						}
						else if (OrientationOnScreen == 90)
						{
							positionXOnScreen = px - LY_ArrowHeight / 2;
							positionYOnScreen = 0;
							xArrowDirection = DrawingTools.ArrowDirection.Top;
							if (DisplayMirrorAxisY)
							{
								coordinatesPositionXOnScreen = (int)_width - LX_ArrowLength;
								coordinatesPositionYOnScreen = py - LY_ArrowHeight / 2;
								yArrowDirection = DrawingTools.ArrowDirection.Right;
							}
							else
							{
								coordinatesPositionXOnScreen = 0;
								coordinatesPositionYOnScreen = py - LY_ArrowHeight / 2;
								yArrowDirection = DrawingTools.ArrowDirection.Left;
							}
						}
						else if (OrientationOnScreen == 180)
						{
							positionXOnScreen = 0;
							positionYOnScreen = py - LY_ArrowHeight / 2;
							xArrowDirection = DrawingTools.ArrowDirection.Left;
							if (DisplayMirrorAxisY)
							{
								coordinatesPositionXOnScreen = px - LY_ArrowHeight / 2;
								coordinatesPositionYOnScreen = 0;
								yArrowDirection = DrawingTools.ArrowDirection.Top;
							}
							else
							{
								coordinatesPositionXOnScreen = px - LY_ArrowHeight / 2;
								coordinatesPositionYOnScreen = (int)_length - LX_ArrowLength;
								yArrowDirection = DrawingTools.ArrowDirection.Bottom;
							}
						}
						else
						{
							// This branch also handles 270 and any angle not tested above.
							positionXOnScreen = px - LY_ArrowHeight / 2;
							positionYOnScreen = (int)_length - LX_ArrowLength;
							xArrowDirection = DrawingTools.ArrowDirection.Bottom;
							if (DisplayMirrorAxisY)
							{
								coordinatesPositionXOnScreen = 0;
								coordinatesPositionYOnScreen = py - LY_ArrowHeight / 2;
								yArrowDirection = DrawingTools.ArrowDirection.Left;
							}
							else
							{
								coordinatesPositionXOnScreen = (int)_width - LX_ArrowLength;
								coordinatesPositionYOnScreen = py - LY_ArrowHeight / 2;
								yArrowDirection = DrawingTools.ArrowDirection.Right;
							}
						}

						DrawingTools.DrawArrow(graphics, Brushes.Black, xArrowDirection, positionXOnScreen, positionYOnScreen, 0, 0, LY_ArrowHeight, LX_ArrowLength);
						// HideAxisY drops only the Y arrow; the X arrow and both axis lines
						// remain.
						if (!HideAxisY)
						{
							DrawingTools.DrawArrow(graphics, Brushes.Black, yArrowDirection, coordinatesPositionXOnScreen, coordinatesPositionYOnScreen, 0, 0, LY_ArrowHeight, LX_ArrowLength);
						}
					}
				}

				if (OriginText != null)
				{
					if (displayCoordinates)
					{
						// Lifts the label a full font height when coordinates go below it, half a
						// height when it stands alone.
						py -= drawFont.Height;
					}
					else
					{
						py -= drawFont.Height / 2;
					}
					// Centres the text on px and then moves px back, so the coordinates are
					// centred on the same point. py goes down two font heights: with height 12, 45
					// becomes 33 for the label and then 57 for the coordinates.
					SizeF sizeText = graphics.MeasureString(OriginText, drawFont);
					px -= (int)(sizeText.Width / 2);
					graphics.DrawString(OriginText, drawFont, drawBrush, px, py);
					px += (int)(sizeText.Width / 2);
					py += 2 * drawFont.Height;
				}

				if (displayCoordinates)
				{
					// Shows world origin coordinates, not screen ones, so the text reads the same
					// at any screen angle.
					GetOriginCoordinate(ref x, ref y);
					string coordinateText = "(x:" + Precision.FormatValue(x, true) + ",y:" + Precision.FormatValue(y, true) + ")";
					SizeF sizeText = graphics.MeasureString(coordinateText, drawFont);
					px -= (int)(sizeText.Width / 2);
					graphics.DrawString(coordinateText, drawFont, drawBrush, px, py);
				}
			}
		}
		public void UpdateLXLY()
		{
			// Refreshes whatever the enableLXLYUpdate flag says, so it can be used to catch up
			// while automatic updates are off.
			rectangular.UpdateLXLY();
		}
		#endregion

		#region protected
		/// <summary>
		/// Rotate the linked items around the center of this item and recalculate their orientation
		/// and the orientation of this item according to the new orientation ( newOrientation).
		/// </summary>
		private void ChangeOrientation(int newOrientation)
		{
			int newOrientationOfSubPdf;
			// C# % keeps the sign of the dividend, so a negative result is lifted into 0..359.
			// Going from 270 to 90: delta -180, % 360 gives -180, +360 gives 180.
			int delta = newOrientation - rectangular.orientation;
			// delta should be in the -360 - 360 interval.
			delta %= 360;
			if (delta < 0)
				delta += 360;
			double x, y;

			// for each element of the array, the center is rotated
			foreach (View2DItem item in listOfLinkedItems)
			{
				// Only linked centres move; this item's own centre stays put as the pivot.
				x = item.CenterPositionX;
				y = item.CenterPositionY;
				// Calcul.RotateAround is given the pivot and delta in degrees. The results go
				// through the centre setters, so each linked item's own links translate with it.
				Calcul.RotateAround(ref x, ref y, CenterPositionX, CenterPositionY, delta);
				item.CenterPositionX = x;
				item.CenterPositionY = y;
				
				// Going through the linked item's Orientation setter rotates its own links around
				// its new centre. It also refreshes its LX/LY when that item allows it.
				newOrientationOfSubPdf = item.Orientation;
				newOrientationOfSubPdf += delta;
				newOrientationOfSubPdf %= 360;
				item.Orientation = newOrientationOfSubPdf;
			}
			// Update this item
			newOrientationOfSubPdf = rectangular.orientation;
			newOrientationOfSubPdf += delta;
			newOrientationOfSubPdf %= 360;
			// Written to the field, not the Orientation setter, so ChangeOrientation does not call
			// itself. Old 270 plus delta 180 gives 450 % 360 = 90.
			rectangular.orientation = newOrientationOfSubPdf;
		}
		#endregion
		/// <summary>
		/// Fill the list with the coordinates of all points of the Boundarie rectangle.
		/// to be displayed in the all point of sheet
		/// </summary>
		///<param name="listOfCoord">locations of the boundaries</param>
		public void GetBoundariesCoordinates(List<Coord3D> listOfCoord)
		{
			// Appends all 32 points in index order, so list position matches the point constants
			// when the list starts empty. The list is not cleared first.
			for (int i = 0; i < BoundaryPointMax; ++i)
			{
				Coord3D coord = new Coord3D();
				GetBoundaryPointAbsoluteCoordinates(ref coord, i);
				listOfCoord.Add(coord);
			}
		}
		/// <summary>
		/// Splits the index into a base point (0-7), a gap kind (1 X gap, 2 Y gap) and an overlap
		/// kind (1 top, 2 bottom, 3 sides). It then places the base point for the current
		/// orientation and moves it out by the gap or in by the overlap. Only z is set when no
		/// branch matches, as with angles other than 0, 90, 180 and 270 or negative indexes.
		/// </summary>
		public void GetBoundaryPointAbsoluteCoordinates(ref Coord3D coord, int boundaryPoint)
		{
			int copiedBoundaryPoint = 0, copiedBoundaryPoint2 = 0, copiedBoundaryPoint3 = 0;
			// A gap index matches nothing in the overlap chain below, so its base and gap kind
			// survive. An overlap index matches nothing here and keeps base 0 until the second
			// chain sets it. An index of 32 or more matches neither and acts as TopLeft.
			if (boundaryPoint <= 7)
			{
				copiedBoundaryPoint = boundaryPoint;
				copiedBoundaryPoint2 = 0;
			}
			else if (boundaryPoint == TopLeftWithGapX)
			{
				copiedBoundaryPoint = 0;
				copiedBoundaryPoint2 = 1;
			}
			else if (boundaryPoint == TopLeftWithGapY)
			{
				copiedBoundaryPoint = 0;
				copiedBoundaryPoint2 = 2;
			}
			else if (boundaryPoint == TopWithGapY)
			{
				copiedBoundaryPoint = 1;
				copiedBoundaryPoint2 = 2;
			}
			else if (boundaryPoint == TopRightWithGapX)
			{
				copiedBoundaryPoint = 2;
				copiedBoundaryPoint2 = 1;
			}
			else if (boundaryPoint == TopRightWithGapY)
			{
				copiedBoundaryPoint = 2;
				copiedBoundaryPoint2 = 2;
			}
			else if (boundaryPoint == RightWithGapX)
			{
				copiedBoundaryPoint = 3;
				copiedBoundaryPoint2 = 1;
			}
			else if (boundaryPoint == BottomRightWithGapX)
			{
				copiedBoundaryPoint = 4;
				copiedBoundaryPoint2 = 1;
			}
			else if (boundaryPoint == BottomRightWithGapY)
			{
				copiedBoundaryPoint = 4;
				copiedBoundaryPoint2 = 2;
			}
			else if (boundaryPoint == BottomWithGapY)
			{
				copiedBoundaryPoint = 5;
				copiedBoundaryPoint2 = 2;
			}
			else if (boundaryPoint == BottomLeftWithGapX)
			{
				copiedBoundaryPoint = 6;
				copiedBoundaryPoint2 = 1;
			}
			else if (boundaryPoint == BottomLeftWithGapY)
			{
				copiedBoundaryPoint = 6;
				copiedBoundaryPoint2 = 2;
			}
			else if (boundaryPoint == LeftWithGapX)
			{
				copiedBoundaryPoint = 7;
				copiedBoundaryPoint2 = 1;
			}


			// Repeats the plain case so that indexes 0 to 7 also get overlap kind 0.
			if (boundaryPoint <= 7)
			{
				copiedBoundaryPoint = boundaryPoint;
				copiedBoundaryPoint3 = 0;
			}
			else if (boundaryPoint == TopLeftWithSideOverlap)
			{
				copiedBoundaryPoint = 0;
				copiedBoundaryPoint3 = 3;
			}
			else if (boundaryPoint == TopWithSideOverlap)
			{
				copiedBoundaryPoint = 1;
				copiedBoundaryPoint3 = 3;
			}
			else if (boundaryPoint == TopRightWithSideOverlap)
			{
				copiedBoundaryPoint = 2;
				copiedBoundaryPoint3 = 3;
			}
			else if (boundaryPoint == TopRightWithTopOverlap)
			{
				copiedBoundaryPoint = 2;
				copiedBoundaryPoint3 = 1;
			}
			else if (boundaryPoint == RightWithTopOverlap)
			{
				copiedBoundaryPoint = 3;
				copiedBoundaryPoint3 = 1;
			}
			else if (boundaryPoint == BottomRightWithTopOverlap)
			{
				copiedBoundaryPoint = 4;
				copiedBoundaryPoint3 = 1;
			}
			else if (boundaryPoint == BottomRightWithSideOverlap)
			{
				copiedBoundaryPoint = 4;
				copiedBoundaryPoint3 = 3;
			}
			else if (boundaryPoint == BottomWithSideOverlap)
			{
				copiedBoundaryPoint = 5;
				copiedBoundaryPoint3 = 3;
			}
			else if (boundaryPoint == BottomLeftWithSideOverlap)
			{
				copiedBoundaryPoint = 6;
				copiedBoundaryPoint3 = 3;
			}
			else if (boundaryPoint == BottomLeftWithBottomOverlap)
			{
				copiedBoundaryPoint = 6;
				copiedBoundaryPoint3 = 2;
			}
			else if (boundaryPoint == LeftWithBottomOverlap)
			{
				copiedBoundaryPoint = 7;
				copiedBoundaryPoint3 = 2;
			}
			else if (boundaryPoint == TopLeftWithBottomOverlap)
			{
				copiedBoundaryPoint = 0;
				copiedBoundaryPoint3 = 2;
			}

			#region Designing All Point GAP and Overlap

			// At 0 degrees names match world directions: top is +Y, right is +X, and corners sit
			// half LX and LY from the centre.
			if (Orientation == 0)
			{
				if (copiedBoundaryPoint == TopLeft)
				{
					// Centre (100,50), LX 200 and LY 100 give TopLeft (0,100). With airGapX 5,
					// TopLeftWithGapX becomes (-5,100).
					coord.x = CenterPositionX - LX / 2;
					coord.y = CenterPositionY + LY / 2;

					// Gaps push points outward on their axis, away from the centre.
					if (copiedBoundaryPoint2 == 1)
					{
						coord.x -= airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.y += airGapY;
					}

					// Overlaps pull points inward: with sides 4, TopLeftWithSideOverlap moves from
					// (0,100) to (0,96).
					if (copiedBoundaryPoint3 == 1)
					{
						coord.x += topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.x += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y -= sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Top)
				{
					coord.x = CenterPositionX;
					coord.y = CenterPositionY + LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.y += airGapY;
					}

					if (copiedBoundaryPoint3 == 1)
					{

					}
					else if (copiedBoundaryPoint3 == 2)
					{

					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y -= sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == TopRight)
				{
					coord.x = CenterPositionX + LX / 2;
					coord.y = CenterPositionY + LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.x += airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.y += airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.x -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y -= sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Right)
				{
					coord.x = CenterPositionX + LX / 2;
					coord.y = CenterPositionY;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.x += airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
					}

					if (copiedBoundaryPoint3 == 1)
					{
						coord.x -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.x -= bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{

					}
				}
				else if (copiedBoundaryPoint == BottomRight)
				{
					coord.x = CenterPositionX + LX / 2;
					coord.y = CenterPositionY - LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.x += airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.y -= airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.x -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.x += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y += sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Bottom)
				{
					coord.x = CenterPositionX;
					coord.y = CenterPositionY - LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.y -= airGapY;
					}

					if (copiedBoundaryPoint3 == 1)
					{

					}
					else if (copiedBoundaryPoint3 == 2)
					{

					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y += sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == BottomLeft)
				{
					coord.x = CenterPositionX - LX / 2;
					coord.y = CenterPositionY - LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.x -= airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.y -= airGapY;
					}

					if (copiedBoundaryPoint3 == 1)
					{
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.x += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y += sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Left)
				{
					coord.x = CenterPositionX - LX / 2;
					coord.y = CenterPositionY;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.x -= airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
					}

					if (copiedBoundaryPoint3 == 1)
					{
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.x += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
					}
				}
			}
			else if (Orientation == 90)
			{
				// At 90 degrees each name is placed where the rotated item puts it. TopRight lands
				// at world (-LX/2, +LY/2), and the gap axes swap, so airGapX moves points along
				// world Y.
				if (copiedBoundaryPoint == TopRight)
				{
					coord.x = CenterPositionX - LX / 2;
					coord.y = CenterPositionY + LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						// The X gap runs along world Y here, because the item's X axis points
						// along world Y at this angle.
						coord.y += airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.x -= airGapY;
					}

					if (copiedBoundaryPoint3 == 1)
					{
						coord.y -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.x -= bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.x += sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Right)
				{
					coord.x = CenterPositionX;
					coord.y = CenterPositionY + LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.y += airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
					}

					if (copiedBoundaryPoint3 == 1)
					{
						coord.y -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.y -= bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{

					}
				}
				else if (copiedBoundaryPoint == BottomRight)
				{
					coord.x = CenterPositionX + LX / 2;
					coord.y = CenterPositionY + LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.y += airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.x += airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.y -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.x -= sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Bottom)
				{
					coord.x = CenterPositionX + LX / 2;
					coord.y = CenterPositionY;

					if (copiedBoundaryPoint2 == 1)
					{
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.x += airGapY;
					}

					if (copiedBoundaryPoint3 == 1)
					{
					}
					else if (copiedBoundaryPoint3 == 2)
					{
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.x -= sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == BottomLeft)
				{
					coord.x = CenterPositionX + LX / 2;
					coord.y = CenterPositionY - LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.y -= airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.x += airGapY;
					}
					if (copiedBoundaryPoint3 == 2)
					{
						coord.y += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.x -= sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Left)
				{
					coord.x = CenterPositionX;
					coord.y = CenterPositionY - LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.y -= airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
					}

					if (copiedBoundaryPoint3 == 1)
					{
						coord.y -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.y += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y -= topOverlap;
					}
				}
				else if (copiedBoundaryPoint == TopLeft)
				{
					coord.x = CenterPositionX - LX / 2;
					coord.y = CenterPositionY - LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.y -= airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.x -= airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.y += topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.y += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.x += sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Top)
				{
					coord.x = CenterPositionX - LX / 2;
					coord.y = CenterPositionY;

					if (copiedBoundaryPoint2 == 1)
					{
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.x -= airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.y -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.y += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.x += sidesOverlap;
					}
				}
			}
			else if (Orientation == 180)
			{
				// At 180 degrees every point is mirrored through the centre, so BottomRight is at
				// world (-LX/2, +LY/2). The gaps stay on their own world axes.
				if (copiedBoundaryPoint == BottomRight)
				{
					coord.x = CenterPositionX - LX / 2;
					coord.y = CenterPositionY + LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.x -= airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.y += airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.x += topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.x += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y -= sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Bottom)
				{
					coord.x = CenterPositionX;
					coord.y = CenterPositionY + LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.y += airGapY;
					}

					if (copiedBoundaryPoint3 == 1)
					{

					}
					else if (copiedBoundaryPoint3 == 2)
					{

					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y -= sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == BottomLeft)
				{
					coord.x = CenterPositionX + LX / 2;
					coord.y = CenterPositionY + LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.x += airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.y += airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.x -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.x -= bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y -= sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Left)
				{
					coord.x = CenterPositionX + LX / 2;
					coord.y = CenterPositionY;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.x += airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.x -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.x -= bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{

					}
				}
				else if (copiedBoundaryPoint == TopLeft)
				{
					coord.x = CenterPositionX + LX / 2;
					coord.y = CenterPositionY - LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.x += airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.y -= airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.x -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.x -= bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y += sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Top)
				{
					coord.x = CenterPositionX;
					coord.y = CenterPositionY - LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.y -= airGapY;
					}

					if (copiedBoundaryPoint3 == 1)
					{

					}
					else if (copiedBoundaryPoint3 == 2)
					{

					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y += sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == TopRight)
				{
					coord.x = CenterPositionX - LX / 2;
					coord.y = CenterPositionY - LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.x -= airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.y -= airGapY;
					}

					if (copiedBoundaryPoint3 == 1)
					{
						coord.x += topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.x += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.y += sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Right)
				{
					coord.x = CenterPositionX - LX / 2;
					coord.y = CenterPositionY;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.x -= airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
					}

					if (copiedBoundaryPoint3 == 1)
					{
						coord.x += topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.x += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
					}
				}
			}
			else if (Orientation == 270)
			{
				// At 270 degrees the names rotate the other way from 90, so BottomLeft is at world
				// (-LX/2, +LY/2), and airGapX again acts along world Y.
				if (copiedBoundaryPoint == BottomLeft)
				{
					coord.x = CenterPositionX - LX / 2;
					coord.y = CenterPositionY + LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.y += airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.x -= airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.y -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.y -= bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.x += sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Left)
				{
					coord.x = CenterPositionX;
					coord.y = CenterPositionY + LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.y += airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
					}

					if (copiedBoundaryPoint3 == 1)
					{
						coord.y -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.y -= bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{

					}
				}
				else if (copiedBoundaryPoint == TopLeft)
				{
					coord.x = CenterPositionX + LX / 2;
					coord.y = CenterPositionY + LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.y += airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.x += airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.y -= topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.y -= bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.x -= sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Top)
				{
					coord.x = CenterPositionX + LX / 2;
					coord.y = CenterPositionY;

					if (copiedBoundaryPoint2 == 1)
					{
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.x += airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{

					}
					else if (copiedBoundaryPoint3 == 2)
					{

					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.x -= sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == TopRight)
				{
					coord.x = CenterPositionX + LX / 2;
					coord.y = CenterPositionY - LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.y -= airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.x += airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.y += topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.y += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.x -= sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Right)
				{
					coord.x = CenterPositionX;
					coord.y = CenterPositionY - LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.y -= airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
					}

					if (copiedBoundaryPoint3 == 1)
					{
						coord.y += topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.y += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{

					}
				}
				else if (copiedBoundaryPoint == BottomRight)
				{
					coord.x = CenterPositionX - LX / 2;
					coord.y = CenterPositionY - LY / 2;

					if (copiedBoundaryPoint2 == 1)
					{
						coord.y -= airGapX;
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.x -= airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{
						coord.y += topOverlap;
					}
					else if (copiedBoundaryPoint3 == 2)
					{
						coord.y += bottomOverlap;
					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.x += sidesOverlap;
					}
				}
				else if (copiedBoundaryPoint == Bottom)
				{
					coord.x = CenterPositionX - LX / 2;
					coord.y = CenterPositionY;

					if (copiedBoundaryPoint2 == 1)
					{
					}
					else if (copiedBoundaryPoint2 == 2)
					{
						coord.x -= airGapY;
					}
					if (copiedBoundaryPoint3 == 1)
					{

					}
					else if (copiedBoundaryPoint3 == 2)
					{

					}
					else if (copiedBoundaryPoint3 == 3)
					{
						coord.x += sidesOverlap;
					}
				}
			}

			#endregion
			// Every boundary point shares the item's Z, whatever branch ran.
			coord.z = CenterPositionZ;
		}
		public void HighlightBoundaryPoint(int boundaryPoint, bool highlight)
		{
			// The index must be 0 to 31, or the array access throws IndexOutOfRangeException.
			HighlightedBoundaryPoints[boundaryPoint] = highlight;
		}
		public void ClearHighlightedBoundaries()
		{
			// Resets every flag without reallocating the array, so references held elsewhere see
			// the cleared state.
			for (int i = 0; i < BoundaryPointMax; ++i)
			{
				HighlightedBoundaryPoints[i] = false;
			}
		}
	}
}
