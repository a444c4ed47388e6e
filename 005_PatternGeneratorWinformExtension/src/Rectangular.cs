using System;
using System.Windows.Media.Media3D;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// Represente a rectangle in a (X ,Y) plan
    /// Unit : Millimeter
    /// </summary>
    public class Rectangular
    {
        /// <summary>
        /// Despite what the comment says, this value is set and read as a center, for example in
        /// Center and in sorting.
        /// </summary>
        public double centerX; //X coordinate in the plan of the upper left corner of the rectangular       
        public double centerY; //Y coordinate in the plan of the upper left corner of the rectangular        
        public double centerZ; //Z coordinate in the rectangular frame
        public double length;   //The rectangular length in millimeter wrt rectangular wood frame with zero orientation.        
        public double width;    //The rectangular depth in millimeter wrt rectangular wood frame.
        /// <summary>
        /// Only 90 and 270 swap lx and ly. Any other value keeps length along X.
        /// </summary>
        public int orientation; //The orientation in 0, 90, 180, 270 of the rectangular compared to the rectangular wood frame.

        public double lx;       //The rectangular length in millimeter wrt to the x coordinate in the plan 
        public double ly;       //The rectangular depth in millimeter wrt the y coordinate in the plan
        
        public object tag;      // Used to keep data

        public Rectangular()
        {
            Initialize(0, 0, 0, 0, 0, 0);
        }

        public Rectangular(double lengthX, double widthY, double centerX, double centerY, double centerZ, int orientation)
        {
            Initialize(lengthX, widthY, centerX, centerY, centerZ, orientation);
        }

        /// <summary>
        /// Only the geometry is copied. tag is not copied, and lx and ly are recalculated from the
        /// orientation.
        /// </summary>
        public Rectangular(Rectangular r)
        {
            Initialize(r.length, r.width, r.centerX, r.centerY, r.centerZ, r.orientation);
        }
        public void Initialize(double lengthX, double widthY, double centerX, double centerY, double centerZ, int orientation)
        {
            this.width = widthY;
            this.length = lengthX;
            this.centerX = centerX;
            this.centerY = centerY;
            this.centerZ = centerZ;
            this.orientation = orientation;
            UpdateLXLY();
        }

        public Point3D Center
        {
            get
            {
                return new Point3D(centerX, centerY, centerZ);
            }
            set
            {
                centerX = value.X;
                centerY = value.Y;
                centerZ = value.Z;
            }

        }

        /// <summary>
        /// Must be called again after changing length, width or orientation directly, because lx
        /// and ly are not refreshed automatically.
        /// </summary>
        public void UpdateLXLY()
        {
            if ((orientation == 90) || (orientation == 270))
            {
                this.lx = width;
                this.ly = length;
            }
            else
            {
                lx = length;
                ly = width;
            }
        }

        /// <summary>
        /// As Calcul.Intersect2D; overlapX and overlapY receive the size of the area common to
        /// both rectangles. It is a method of the class because the Calcul extension of the same
        /// name takes out parameters, and C# cannot tell the two apart.
        /// </summary>
        public bool Intersect2D(Rectangular other, ref double overlapX, ref double overlapY, double precision)
        {
            return Calcul.Intersect2D(centerX, centerY, lx, ly, other.centerX, other.centerY, other.lx, other.ly,
                ref overlapX, ref overlapY, precision, 0, 0, 0, 0, 0, 0);
        }

        public override string ToString()
        {
            return String.Format("Cx={0}, Cy={1}, o={2}, lx={3}, ly={4})", centerX, centerY, orientation, lx, ly);
        }

    }
}
