/*
 * Builds and draws a box with beveled sides, extending Cuboid: the constructor shrinks the
 * footprint by the overlaps, or by five percent where there is none, and places sixteen points in
 * pts, with a ring of eight points at half height pushed outward to form an octagonal waist. Draw
 * projects those points through a Camera, assembles twelve four-point faces from fixed index lists
 * and fills faces with a dark outline color and an inset color taken from faceColors by face
 * index. The orientation argument decides which overlap applies to which side.
 */
using System;
using System.Linq;

using Meltatia.Drawing;
using System.Drawing;

namespace PatternGenerator.WinformExtensions
{
    public class RoundedCuboid : Cuboid
    {
        public bool DrawingLine { get { return drawingLine; } set { drawingLine = value; } }
        public bool FillingFace { get { return fillingFace; } set { fillingFace = value; } }

        public double Distance { get { return distance; } set { distance = value; } }
        private double distance;

        /// <summary>
        /// The setter copies the given colors into a new array, so later changes to the caller's
        /// array do not affect drawing. Draw indexes it by face number up to 11, so it needs at
        /// least twelve entries; with fewer, the exception ends drawing at the first missing face.
        /// </summary>
        public Color[] FaceColorArray 
        { 
            get { return faceColors; } 
            set 
            {
                faceColors = new Color[value.Length];
                for (int i = 0; i < value.Length; i++)
                    faceColors[i] = value[i];
            } 
        }

        /// <summary>
        /// Default palette, one color per face index used by Draw; the constructor calls it, so a
        /// FaceColorArray set afterwards replaces it.
        /// </summary>
        public void FillColors()
        {
            faceColors = new Color[12];
            faceColors[0] = Color.FromArgb(237, 155, 76);
            faceColors[1] = Color.FromArgb(184, 117, 51);
            faceColors[2] = Color.FromArgb(184, 117, 51);
            faceColors[3] = Color.FromArgb(237, 155, 76);
            faceColors[4] = Color.FromArgb(237, 155, 76);
            faceColors[5] = Color.FromArgb(237, 155, 76);
            faceColors[6] = Color.FromArgb(184, 117, 51);
            faceColors[7] = Color.FromArgb(237, 155, 76);
            faceColors[8] = Color.FromArgb(237, 155, 76);
            faceColors[9] = Color.FromArgb(237, 155, 76);
            faceColors[10] = Color.FromArgb(205, 133, 63);
            faceColors[11] = Color.FromArgb(184, 117, 51);
        }

        private Color[] faceColors;

        public int roundness;
        private bool drawingLine = false;
        private bool fillingFace = true;
        private bool drawingImage = false;
        private bool transparent = false;
        private double MinRounding = 0.05;

        /// <summary>
        /// a is the extent along X, b along Y and c the height, as the points below use them. For
        /// orientation 0 with a = 100, TopOverlap = 10 and BottomOverlap = 5, a becomes 85 and the
        /// rounding is 5 at low X and 10 at high X; with no overlaps a becomes 95 and both ends
        /// round by 4.75, five percent of the shrunk side. If the overlaps add up to the side or
        /// more, the side is left as is.
        /// </summary>
        public RoundedCuboid(double a, double b, double c, double TopOverlap = 0, double BottomOverlap = 0, double SideOverlap = 0, double Orientation = 0)
            : base(a, b, c)
        {           
            
            FillColors();
            
            // Prints the orientation on the console each time a cuboid is built.
            System.Console.WriteLine(Orientation);

            // These defaults stand when Orientation is not 0, 90, 180 or 270: the overlaps are
            // used unchanged and a and b keep their full size.
            double BottomRounded = BottomOverlap;
            double TopRounded = TopOverlap;
            double LeftRounded = SideOverlap;
            double RightRounded = SideOverlap;

            if (Orientation == 0)
            {
                if (TopOverlap + BottomOverlap < a)
                {
                    a = a - (TopOverlap + BottomOverlap);
                    a = ((BottomOverlap > 0 || TopOverlap > 0)) ? a : a - (a * MinRounding);
                }

                if (SideOverlap * 2 < b)
                {
                    b = b - ((SideOverlap * 2));
                    b = (SideOverlap > 0) ? b : b - (b * MinRounding);
                }

                BottomRounded = (BottomOverlap > 0) ? BottomOverlap : a * MinRounding;
                TopRounded = (TopOverlap > 0) ? TopOverlap : a * MinRounding;
                LeftRounded = (SideOverlap > 0) ? SideOverlap : b * MinRounding;
                RightRounded = (SideOverlap > 0) ? SideOverlap : b * MinRounding;
            }

            if (Orientation == 180)
            {
                if (TopOverlap + BottomOverlap < a)
                {
                    a = a - (TopOverlap + BottomOverlap);
                    a = ((BottomOverlap > 0 || TopOverlap > 0)) ? a : a - (a * MinRounding);
                }

                if (SideOverlap * 2 < b)
                {
                    b = b - ((SideOverlap * 2));
                    b = (SideOverlap > 0) ? b : b - (b * MinRounding);
                }

                // At 180 the top and bottom overlaps trade places, so the overlap named top widens
                // the low-X end.
                BottomRounded = TopOverlap > 0 ? TopOverlap : a * MinRounding;
                TopRounded = BottomOverlap > 0 ? BottomOverlap : a * MinRounding;
                LeftRounded = SideOverlap > 0 ? SideOverlap : b * MinRounding;
                RightRounded = SideOverlap > 0 ? SideOverlap : b * MinRounding;
            }
            else if (Orientation == 270)
            {
                // At 90 and 270 the piece lies turned, so top and bottom overlaps shorten b and
                // the side overlap shortens a; 270 sends the bottom overlap to the high-Y side
                // (LeftRounded) and 90 sends the top overlap there.
                if (TopOverlap + BottomOverlap < b)
                {
                    b = b - (TopOverlap + BottomOverlap);
                    b = ((BottomOverlap > 0 || TopOverlap > 0)) ? b : b - (b * MinRounding);
                }

                if (SideOverlap * 2 < a)
                {
                    a = a - ((SideOverlap * 2));
                    a = (SideOverlap > 0) ? a : a - (a * MinRounding);
                }

                BottomRounded = SideOverlap > 0 ? SideOverlap : a * MinRounding;
                TopRounded = SideOverlap > 0 ? SideOverlap : a * MinRounding;
                LeftRounded = BottomOverlap > 0 ? BottomOverlap : b * MinRounding;
                RightRounded = TopOverlap > 0 ? TopOverlap : b * MinRounding;
            }
            else if (Orientation == 90)
            {
                if (TopOverlap + BottomOverlap < b)
                {
                    b = b - (TopOverlap + BottomOverlap);
                    b = ((BottomOverlap > 0 || TopOverlap > 0)) ? b : b - (b * MinRounding);
                }

                if (SideOverlap * 2 < a)
                {
                    a = a - ((SideOverlap * 2));
                    a = (SideOverlap > 0) ? a : a - (a * MinRounding);
                }

                BottomRounded = SideOverlap > 0 ? SideOverlap : a * MinRounding;
                TopRounded = SideOverlap > 0 ? SideOverlap : a * MinRounding;
                LeftRounded = TopOverlap > 0 ? TopOverlap : b * MinRounding;
                RightRounded = BottomOverlap > 0 ? BottomOverlap : b * MinRounding;
            }

            // Corner insets of the half-height ring, computed from the already shrunk sides.
            double roundingA = a * MinRounding;
            double roundingB = b * MinRounding;

            center = new Point3d(a / 2, b / 2, c / 2);

            pts[0] = new Point3d(0, 0, 0);                              //bottom west south
            pts[1] = new Point3d(0, b, 0);                              //bottom west north
            pts[2] = new Point3d(a, b, 0);                              //bottom east north
            pts[3] = new Point3d(a, 0, 0);                              //bottom east south
            // Points 4 to 11 run around the box at half height: each side is pushed out by its
            // rounding (RightRounded below Y 0, BottomRounded below X 0, LeftRounded past b,
            // TopRounded past a) and each corner is cut back by roundingA or roundingB.
            pts[4] = new Point3d(roundingA, -RightRounded, c / 2);
            pts[5] = new Point3d(-BottomRounded, roundingB, c / 2);
            pts[6] = new Point3d(-BottomRounded, b - roundingB, c / 2);
            pts[7] = new Point3d(roundingA, b + LeftRounded, c / 2);
            pts[8] = new Point3d(a - roundingA, b + LeftRounded, c / 2);
            pts[9] = new Point3d(a + TopRounded, b - roundingB, c / 2);
            pts[10] = new Point3d(a + TopRounded, roundingB, c / 2);
            pts[11] = new Point3d(a - roundingA, -RightRounded, c / 2);
            pts[12] = new Point3d(0, 0, c); //top west south
            pts[13] = new Point3d(0, b, c); //top west north
            pts[14] = new Point3d(a, b, c); //top east north
            pts[15] = new Point3d(a, 0, c); //top east south
        }

        public override void Draw(Graphics g, Camera cam)
        {            
            // Any exception inside the try, including a missing color or projection, ends drawing
            // of the remaining faces without being reported to the caller.
            try
            {
                // The faces below pick projections by index up to 15, so GetProjection must return
                // one PointF per point in pts, in the same order.
                PointF[] projections = cam.GetProjection(pts);

                int i;
                PointF[][] faces = new PointF[12][];
                //west
                faces[0] = new PointF[4];
                faces[0][0] = projections[6];
                faces[0][1] = projections[13];
                faces[0][2] = projections[7];
                faces[0][3] = projections[1];
                //east
                faces[1] = new PointF[4];

                // Which lower corner the east face uses depends on whether point 3 projects to the
                // right of point 15; point 15 is listed first and last, so the filled shape has
                // three distinct corners.
                if(projections[3].X > projections[15].X)
                {
                    faces[1][0] = projections[15];
                    faces[1][1] = projections[10];
                    faces[1][2] = projections[11]; 
                    faces[1][3] = projections[15];
                }
                else {
                    faces[1][0] = projections[15];
                    faces[1][1] = projections[10];
                    faces[1][2] = projections[3];
                    faces[1][3] = projections[15];
                }
                           

                //top
                faces[2] = new PointF[4];
                faces[2][0] = projections[15];
                faces[2][1] = projections[14];
                faces[2][2] = projections[9];
                faces[2][3] = projections[10];
                //south
                faces[3] = new PointF[4]; 
                faces[3][0] = projections[1];
                faces[3][1] = projections[7];
                faces[3][2] = projections[13];
                faces[3][3] = projections[6];

                //bottom
                faces[4] = new PointF[4];
                faces[4][0] = projections[0];
                faces[4][1] = projections[5];
                faces[4][2] = projections[12];
                faces[4][3] = projections[4];

                //north
                faces[5] = new PointF[4];
                faces[5][0] = projections[7];
                faces[5][1] = projections[13];
                faces[5][2] = projections[14];
                faces[5][3] = projections[8];

                //left
                faces[6] = new PointF[4];
                faces[6][0] = projections[0];
                faces[6][1] = projections[4];
                faces[6][2] = projections[11];
                faces[6][3] = projections[3];

                //diagonal west-north
                faces[7] = new PointF[4];
                faces[7][0] = projections[0];
                faces[7][1] = projections[5];
                faces[7][2] = projections[6];
                faces[7][3] = projections[1];

                //diagonal east-north
                faces[8] = new PointF[4];
                faces[8][0] = projections[4];
                faces[8][1] = projections[12];
                faces[8][2] = projections[15];
                faces[8][3] = projections[11];

                //diagonal west-south
                faces[9] = new PointF[4];
                faces[9][0] = projections[5];
                faces[9][1] = projections[12];
                faces[9][2] = projections[4];
                faces[9][3] = projections[0];

                //diagonal east-south
                faces[10] = new PointF[4];
                faces[10][0] = projections[12];
                faces[10][1] = projections[5];
                faces[10][2] = projections[6];
                faces[10][3] = projections[13];

                //top rectangle
                faces[11] = new PointF[4];
                faces[11][0] = projections[12];
                faces[11][1] = projections[13];
                faces[11][2] = projections[14];
                faces[11][3] = projections[15];


                // A face is left out when any of its projected points equals (float.MaxValue,
                // float.MaxValue); toBeDrawn is set in that case, and the face is filled only
                // while it stays false.
                for (int nface = 0; nface < 12; nface++)
                                {
                                    bool toBeDrawn = false;
                                    for (i = 0; i < 4; i++)
                                    {
                                        if (faces[nface][i] == new PointF(float.MaxValue, float.MaxValue))
                                        {
                                            toBeDrawn = true;
                                        }
                                    }
                                    if (toBeDrawn == false)
                                    {
                                        // Setting anti-aliasing here changes the Graphics object
                                        // itself, so it stays on for every later face and for the
                                        // caller's drawing afterwards; face 3 does not switch it
                                        // on, but does not switch it off either.
                                        if (drawingLine && nface != 3)
                                        {
                                            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                                        }

                                        // The whole face is filled in dark brown first, then the
                                        // inset copy in the face's own color, which leaves a
                                        // border about one pixel wide.
                                        if (fillingFace)
                                        {
                                            PointF[] borderFace = GetBorderFaces(faces[nface]);

                                            g.FillPolygon(new SolidBrush(Color.FromArgb(63, 31, 0)), faces[nface]);
                                            g.FillPolygon(new SolidBrush(faceColors[nface]), borderFace);
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            { }
            }

        /// <summary>
        /// Returns a copy of a four-point polygon moved one pixel inward: points on one of the two
        /// smallest X values move right, those on the two largest move left, and the same for Y.
        /// PointF is a struct, so Clone gives independent points and the input is left unchanged;
        /// with fewer than four points the reference lookups throw. A square from (0,0) to (10,10)
        /// becomes one from (1,1) to (9,9).
        /// </summary>
        public PointF[] GetBorderFaces(PointF[] unPointF) 
        {
            PointF[] borderPoints = (PointF[])unPointF.Clone();
            PointF[] referencePoints = (PointF[])unPointF.Clone();

            referencePoints = referencePoints.OrderBy(p => p.X).ToArray();

            for (int i=0; i < borderPoints.Count(); i++)
            {
                // Matching uses exact float equality, and the two tests run in sequence on the
                // updated value: with X values 0, 0, 1, 1 a point at 0 moves to 1 and then back to
                // 0, while a point at 1 moves to 0, so the face collapses to a line.
                if (borderPoints[i].X == referencePoints[0].X || borderPoints[i].X == referencePoints[1].X) 
                {
                    borderPoints[i].X = borderPoints[i].X + 1;
                }

                if (borderPoints[i].X == referencePoints[2].X || borderPoints[i].X == referencePoints[3].X)
                {
                    borderPoints[i].X = borderPoints[i].X - 1;
                }
            }

            referencePoints = referencePoints.OrderBy(p => p.Y).ToArray();

            for (int i = 0; i < borderPoints.Count(); i++)
            {
                if (borderPoints[i].Y == referencePoints[0].Y || borderPoints[i].Y == referencePoints[1].Y)
                {
                    borderPoints[i].Y = borderPoints[i].Y + 1;
                }

                if (borderPoints[i].Y == referencePoints[2].Y || borderPoints[i].Y == referencePoints[3].Y)
                {
                    borderPoints[i].Y = borderPoints[i].Y - 1;
                }
            }

            return borderPoints;
        }     
    }
}
