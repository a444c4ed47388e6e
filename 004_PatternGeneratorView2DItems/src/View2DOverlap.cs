/*
 * Keeps a private copy of a set of overlap strings. On UpdateOverlapView it stores the copy, calls
 * CreateOverlapImages, whose body is empty, and reloads the view with the context held by View2D.
 * The constructor creates only the set; the other fields keep their defaults, except
 * eventAggregator once SetEventAggregator is called. InitializeImage also has an empty body.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using PatternGenerator.WinformExtensions;
using PatternGenerator.PatternFileManager;
using System.Drawing;

namespace PatternGenerator.View2DItems
{
    public class View2DOverlap : View2D
    {
        HashSet<string> OverlapComboSet;
        Dictionary<int, View2DItemStaticImage> view2DItems;
        ControlsEventAggregator eventAggregator;
        SizeF imageSize;
        Point3D imagePosition;
        bool overlapEnabled;
        ExtendedBitmap overlapBmp;
        enum Borders_t { 
            RIGHT_SIDE = 1,
            TOP = 2,
            LEFT_SIDE = 3,
            BOTTOM = 0,
        }
        Dictionary<int, string> LabelOrientation;
        public View2DOverlap() {
            OverlapComboSet = new HashSet<string>();
        }
        public void CreateOverlapImages() {
        }
        public void InitializeImage(ExtendedBitmap bitmap, Point3D position) {
        }
        public virtual void SetEventAggregator(ControlsEventAggregator eventAggregator) {
            this.eventAggregator = eventAggregator;
        }

        private void UpdateOverlapSet(HashSet<string> Overlap)
        {
            OverlapComboSet.Clear();
            // The set passed in is copied, so later changes by the caller do not show in this
            // view, and clearing it on the next update leaves the caller's set untouched.
            OverlapComboSet = new HashSet<string>(Overlap);
        }

        public void UpdateOverlapView(HashSet<string> OverlapPosition)
        {
            // A null set makes the HashSet copy constructor throw ArgumentNullException, and by
            // then the previous set has already been cleared.
            UpdateOverlapSet(OverlapPosition);
            CreateOverlapImages();
            LoadContext(context);
        }
    }
}
