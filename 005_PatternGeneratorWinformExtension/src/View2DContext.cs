using System;
using System.Collections.Generic;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// The scene a View2D shows: the items to draw, and where the view looks at them (center,
    /// scale and orientation). Derived contexts rebuild listOfItems in Update and then call
    /// base.Update.
    /// </summary>
    public class View2DContext : IDisposable
    {
        /// <summary>
        /// Specifier you set to true when managed resources are disposed or if you want to allow double disposing.
        /// </summary>
        protected bool _disposed;

        /// <summary>
        /// True after Invalidate, until the next Update.
        /// </summary>
        private bool needUpdate;

        /// <summary>
        /// Items drawn, hit-tested and checked for collisions by the view.
        /// </summary>
        public List<View2DItem> listOfItems;

        public View2DContext()
        {
            _disposed = false;
            listOfItems = new List<View2DItem>();
            Scale = 1.0;
            Orientation = 0;
            CenterPositionX = 0;
            CenterPositionY = 0;
            needUpdate = true;
        }

        ~View2DContext()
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
                _disposed = true;
            }
        }

        /// <summary>
        /// Pixels per millimetre. The zoom box shows Scale * 100 %.
        /// </summary>
        public double Scale { get; set; }

        /// <summary>
        /// Turn of the view: 0, 90, 180 or 270. At 90, world +X points up on the screen.
        /// </summary>
        public int Orientation { get; set; }

        /// <summary>
        /// The world point shown at the middle of the view.
        /// </summary>
        public double CenterPositionX { get; set; }
        public double CenterPositionY { get; set; }

        /// <summary>
        /// Asks for an Update before the next paint.
        /// </summary>
        public void Invalidate()
        {
            needUpdate = true;
        }

        public bool NeedUpdate()
        {
            return needUpdate;
        }

        /// <summary>
        /// Adds to listOfItems the items linked to the listed items (and the items linked to
        /// those), since the view draws and hit-tests only listOfItems, and clears the update
        /// request.
        /// </summary>
        public virtual void Update()
        {
            for (int i = 0; i < listOfItems.Count; i++)
            {
                foreach (View2DItem linkedItem in listOfItems[i].GetListOfLinkedItems())
                {
                    if (!listOfItems.Contains(linkedItem))
                    {
                        listOfItems.Add(linkedItem);
                    }
                }
            }
            needUpdate = false;
        }

        /// <summary>
        /// Clears IsInCollision on every item, then sets it on both items of each pair whose
        /// collision layers share a bit and which intersect (View2DItem.IntersectWith, tested from
        /// both sides so that each item records its own overlap areas).
        /// </summary>
        public virtual void UpdateItemCollisions()
        {
            foreach (View2DItem item in listOfItems)
            {
                item.IsInCollision = false;
            }
            foreach (View2DItem item in listOfItems)
            {
                foreach (View2DItem other in listOfItems)
                {
                    if (item != other && (item.CollisionLayerMask & other.CollisionLayerMask) != 0 && item.IntersectWith(other))
                    {
                        item.IsInCollision = true;
                        other.IsInCollision = true;
                    }
                }
            }
        }
    }
}
