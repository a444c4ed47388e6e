/*
 * Groups Rectangular objects in a list and, on request, works out the direction the group runs in
 * and sorts it along that direction. The direction comes from the first two entries: equal rounded
 * Y centers mean a row, otherwise a column, and the first entry's orientation picks which way
 * along it. The remaining properties read the first or last entry and fall back to zero or a
 * default PointD when the list is empty, so they reflect the sorted order only after
 * UpdateRectangularsOrderAndSegmentDirection has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PatternGenerator.WinformExtensions
{
    public class RectangularSegment
    {

        private List<Rectangular> rectangulars;
        /// <summary>
        /// :The designed orientation of the rectangular segment that can be 0, 90, 180, 270 but not mixed.
        /// </summary>
        private Int32 segmentOrientation;

                

        public RectangularSegment()
        {
            
            rectangulars = new List<Rectangular>();
            segmentOrientation = 0;
  
        }

        /// <summary>
        /// Returns the live list; after a reorder this is a new list object, so a reference taken
        /// earlier no longer follows additions made through AddRectangular.
        /// </summary>
        public List<Rectangular> Rectangulars { get { return rectangulars; } }

        public void AddRectangular(Rectangular rectangular)
        {           
            rectangulars.Add(rectangular);
        }

        /// <summary>
        /// Replaces the list with a sorted copy: orientation 0 by increasing X, 90 by increasing Y,
        /// 180 by decreasing X, 270 by decreasing Y. OrderBy is stable, so rectangulars with equal
        /// centers keep their insertion order. An empty list leaves the orientation at 0.
        /// </summary>
        public void UpdateRectangularsOrderAndSegmentDirection()
        {
            Rectangular rectBegin = rectangulars.FirstOrDefault();

            segmentOrientation = 0;

            if (rectBegin != null)
            {
                segmentOrientation = CalculateSegmentOrientation();
                if (segmentOrientation == 0)
                {
                    rectangulars = rectangulars.OrderBy(it => it.centerX).ToList();
                }
                else if (segmentOrientation == 90)
                {
                    rectangulars = rectangulars.OrderBy(it => it.centerY).ToList();
                }
                else if (segmentOrientation == 180)
                {
                    rectangulars = rectangulars.OrderByDescending(it => it.centerX).ToList();
                }
                else if (segmentOrientation == 270)
                {
                    rectangulars = rectangulars.OrderByDescending(it => it.centerY).ToList();
                }
            }
            
        }

        public Int32 SegmentOrientation { get { return segmentOrientation; } }

        public Int32 Orientation { get { return rectangulars.FirstOrDefault() != null ? rectangulars.FirstOrDefault().orientation : 0; } }
        
        public double RectangularLength{ get { return rectangulars.FirstOrDefault() != null ? rectangulars.FirstOrDefault().length : 0.0; } }            

        public double RectangularWidth { get { return rectangulars.FirstOrDefault() != null ? rectangulars.FirstOrDefault().width  : 0.0; } }            
       
        public PointD FirstRectangularCenter { get { return rectangulars.FirstOrDefault() != null ? new PointD(rectangulars.FirstOrDefault().centerX, rectangulars.FirstOrDefault().centerY) : new PointD(); } }

        public PointD LastRectangularCenter { get { return rectangulars.LastOrDefault() != null ? new PointD(rectangulars.LastOrDefault().centerX, rectangulars.LastOrDefault().centerY) : new PointD(); } }
              

        public double CenterX { get { return rectangulars.FirstOrDefault() != null ? rectangulars.FirstOrDefault().centerX : 0.0; } }

        public double CenterY { get { return rectangulars.FirstOrDefault() != null ? rectangulars.FirstOrDefault().centerY : 0.0; } }
        
        public bool FillFromEnd { get; set; }

        private Int32 CalculateSegmentOrientation()
        {
            Rectangular rectangularBegin = rectangulars.FirstOrDefault();

            // With a single entry the first is compared with itself, so its Y test passes and the
            // result is 0 or 180.
            Rectangular rectangularSecond = rectangulars.Count > 1 ? rectangulars[1] : rectangularBegin;

            Int32 thisOrientation = 0;
            if (rectangularBegin != null)
            {
                // Math.Round rounds to the nearest whole unit with midpoints to even, so centers
                // 5.0 and 5.4 count as one row, while 4.5 and 5.5 do not (4 versus 6). An
                // orientation outside 0, 90, 180 and 270 leaves the result at 0.
                if (Math.Round(rectangularBegin.centerY) == Math.Round(rectangularSecond.centerY))
                {
                    if (rectangularBegin.orientation == 0 || rectangularBegin.orientation == 90)
                    {
                        thisOrientation = 0;
                    }
                    else if (rectangularBegin.orientation == 180 || rectangularBegin.orientation == 270)
                    {
                        thisOrientation = 180;
                    }
                }

                else
                {
                    if (rectangularBegin.orientation == 0 || rectangularBegin.orientation == 90)
                    {
                        thisOrientation = 90;
                    }
                    else if (rectangularBegin.orientation == 180 || rectangularBegin.orientation == 270)
                    {
                        thisOrientation = 270;
                    }
                }
            }
            return thisOrientation;
        }

    }
}
