/*
 * Builds and caches preview bitmaps for each layer style. Box and bag layer styles are drawn by
 * attaching one shared renderer to a target bitmap and loading one shared image-build context with
 * that style's id. Slip sheet styles and every other type get an unchanged clone of a fixed bitmap
 * from BitmapFactory. Initialize must run before any other method, because the cache, context and
 * renderer it allocates are used without checks. UpdateImages fills the cache that GetBitmap
 * reads, SavePatternImages renders fresh bitmaps straight to PNG files, and Dispose releases the
 * renderer, the context and every cached bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using PatternGenerator.PatternFileManager;
using LayerType = PatternGenerator.PatternFileManager.Globals.PackageType;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.View2DItems
{
    public class LayerStyleBitmapFactory : System.IDisposable
    {
        /// <summary>
        /// Makes Dispose(bool) run its release work at most once, even if both Dispose and the
        /// finalizer reach it.
        /// </summary>
        bool disposed;
        PatternFileHelper patternFileHelper = null;
        /// <summary>
        /// Cache keyed by LayerStyleIndex. UpdateImages fills it, GetBitmap reads it, and Dispose
        /// disposes its entries. Bitmaps returned by CreateLayerStyleBitmap are never stored here,
        /// so the caller owns those.
        /// </summary>
        Dictionary<int, ExtendedBitmap> layerStylesImages = null;
        /// <summary>
        /// One renderer is reattached to each target bitmap before every draw, so only one drawing
        /// can be in progress at a time.
        /// </summary>
        View2DExtendedBitmap view2DExtendedBitmap = null;
        /// <summary>
        /// One context is reused for every layer style. Its layer style id and box cycle flag are
        /// overwritten before each draw.
        /// </summary>
        View2DContextLayerStyleImageBuild view2DContextLayerStyleImageBuild = null;
        
        #region public methods
        public LayerStyleBitmapFactory()
        {
            disposed = false;
        }
        /// <summary>
        /// Passes false so the finalizer only sets the flag and never touches other managed
        /// objects.
        /// </summary>
        ~LayerStyleBitmapFactory()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, releases the renderer, the context and every cached bitmap. With
        /// false, it only marks the instance as disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // free other managed objects that implement
                    // IDisposable only
                    if (view2DExtendedBitmap != null)
                    {
                        view2DExtendedBitmap.Dispose();
                    }
                    if (view2DContextLayerStyleImageBuild != null)
                    {
                        view2DContextLayerStyleImageBuild.Dispose();
                    }
                    if (layerStylesImages != null)
                    {
                        foreach (var bitmap in layerStylesImages.Values)
                        {
                            bitmap.Dispose();
                        }
                    }
                }

                disposed = true;

            }
        }

        /// <summary>
        /// Allocates a fresh cache, context and renderer bound to the given helper.
        /// </summary>
        public void Initialize(PatternFileHelper patternFileHelper)
        {
            this.patternFileHelper = patternFileHelper;
            layerStylesImages = new Dictionary<int, ExtendedBitmap>();
            view2DContextLayerStyleImageBuild = new View2DContextLayerStyleImageBuild(patternFileHelper);
            view2DContextLayerStyleImageBuild.Orientation = 0; // Pick left always
            view2DExtendedBitmap = new View2DExtendedBitmap();
        }



        /// <summary>
        /// This method take a bitmap and add the layer style drawing to it
        /// </summary>
        public void UpdateBitmap(LayerStyle ls, ExtendedBitmap extbmp, bool includeBoxCycleInformation)
        {
            // Only box and bag layer styles are drawn. For any other package type the bitmap is
            // returned untouched and its Graphics is left as it is.
            if (ls.PackageType == (int)LayerType.BoxLayer || ls.PackageType == (int)LayerType.BagLayer)
            {
                view2DExtendedBitmap.AttachToExtendedBitmap(extbmp);
                view2DContextLayerStyleImageBuild.IncludeBoxCycleInformation = includeBoxCycleInformation;
                // The flag and id are set before Invalidate and LoadContext, so the draw shows
                // this layer style and not the one left by the previous call on the shared
                // context.
                view2DContextLayerStyleImageBuild.SetLayerStyleId(ls.LayerStyleIndex);
                view2DContextLayerStyleImageBuild.Invalidate();
                view2DExtendedBitmap.LoadContext(view2DContextLayerStyleImageBuild, true);
                view2DExtendedBitmap.UpdateExtendedBitmap();

                // Free the gaphics resources
                extbmp.Graphics.Dispose();
                // Cleared after disposal so no disposed Graphics stays reachable from the bitmap.
                extbmp.Graphics = null;
            }
        }

        /// <summary>
        /// Returns a new bitmap that the caller must dispose. Box or bag styles get a
        /// LayerStyleBase clone drawn with the style, slip sheets get a SlipSheet clone, and any
        /// other type gets a Pallet clone.
        /// </summary>
        public ExtendedBitmap CreateLayerStyleBitmap(LayerStyle ls, bool includeBoxCycleInformation)
        {
            ExtendedBitmap extbmp = null;

            if (ls.PackageType == (int)LayerType.BoxLayer || ls.PackageType == (int)LayerType.BagLayer)
            {
                // Create a new bitmap base on the empty layer style bitmap
                extbmp = BitmapFactory.LayerStyleBase.Clone();

                // Update the bitnmap graphics
                UpdateBitmap(ls, extbmp, includeBoxCycleInformation);
            }
            else
            {
                if (ls.PackageType == (int)LayerType.SlipSheetLayer)
                {
                    extbmp = BitmapFactory.SlipSheet.Clone();
                }
                else
                {
                    // Take pallet as default
                    extbmp = BitmapFactory.Pallet.Clone();
                }
            }
            return extbmp;
        }

        public ExtendedBitmap GetBitmap(LayerStyle ls)
        {
            // The dictionary indexer throws KeyNotFoundException when UpdateImages has not yet
            // added this LayerStyleIndex.
            return layerStylesImages[ls.LayerStyleIndex];
        }

        public void SavePatternImages(string patternOutputFilePath, int width, int height)
        {
            if (patternFileHelper != null)
            {
                // A 1-based position counter that advances for every style, drawn or skipped. For
                // example, if the first two styles are pallets and the third is a box, the file is
                // named _LS3.
                int layerStyleIndex = 1;
                foreach (LayerStyle ls in patternFileHelper.listOfLayerStyles)
                {
                    if (patternFileHelper.IsBoxOrBagLayerStyle(ls))
                    {
                        ExtendedBitmap extendedBitmap = null;

                        // Each style gets its own width-by-height ARGB bitmap. It is disposed
                        // right after saving and is never cached.
                        extendedBitmap = new ExtendedBitmap( new Bitmap(width, height, PixelFormat.Format32bppArgb));

                        view2DExtendedBitmap.AttachToExtendedBitmap(extendedBitmap);

                        // Saved images always include box cycle information, unlike the cached
                        // images built by UpdateImages.
                        view2DContextLayerStyleImageBuild.IncludeBoxCycleInformation = true;
                        view2DContextLayerStyleImageBuild.SetLayerStyleId(ls.LayerStyleIndex);
                        view2DContextLayerStyleImageBuild.Invalidate();
                        view2DExtendedBitmap.LoadContext(view2DContextLayerStyleImageBuild, true);
                        view2DExtendedBitmap.UpdateExtendedBitmap();

                        int endCharPos = patternOutputFilePath.Length;
                        // Substring(0, Length) returns the whole string, so patternName equals the
                        // given path. For example, "out/p" with the second style becomes
                        // "out/p_LS2.png".
                        string patternName = patternOutputFilePath.Substring(0, endCharPos);

                        extendedBitmap.Bitmap.Save(patternName+"_LS"+layerStyleIndex.ToString()+".png");
                        extendedBitmap.Dispose();
                        extendedBitmap = null;
                    }
                    layerStyleIndex++;
                }
            }
        }

        /// <summary>
        /// Refreshes the cache for every layer style of the helper. Box and bag bitmaps are created
        /// on first sight and redrawn on every call. Slip sheet and pallet entries are only added
        /// once and are never redrawn.
        /// </summary>
        public void UpdateImages()
        {
            if (patternFileHelper != null)
            {
                foreach (LayerStyle ls in patternFileHelper.listOfLayerStyles)
                {
                    if (patternFileHelper.IsBoxOrBagLayerStyle(ls))
                    {
                        ExtendedBitmap extendedBitmap = null;

                        // The first time an index is seen, a base clone is added. Later calls draw
                        // over the cached bitmap in place.
                        if (!layerStylesImages.TryGetValue(ls.LayerStyleIndex, out extendedBitmap))
                        {
                            /// Create a new bitmap base on the empty layer style bitmap
                            extendedBitmap = BitmapFactory.LayerStyleBase.Clone();
                            layerStylesImages.Add(ls.LayerStyleIndex, extendedBitmap);

                        }

                        view2DExtendedBitmap.AttachToExtendedBitmap(extendedBitmap);
                        // Cached images are drawn without box cycle information.
                        view2DContextLayerStyleImageBuild.IncludeBoxCycleInformation = false;
                        view2DContextLayerStyleImageBuild.SetLayerStyleId(ls.LayerStyleIndex);                        
                        view2DContextLayerStyleImageBuild.Invalidate();
                        view2DExtendedBitmap.LoadContext(view2DContextLayerStyleImageBuild, true);
                        view2DExtendedBitmap.UpdateExtendedBitmap();

                        // Free the gaphics resources
                        extendedBitmap.Graphics.Dispose();
                        // Graphics is disposed and cleared as in UpdateBitmap, so a cached bitmap
                        // does not keep a drawing surface open between refreshes.
                        extendedBitmap.Graphics = null;
                    }
                    else
                    {
                        if (patternFileHelper.IsSlipSheetLayerStyle(ls))
                        {
                            ExtendedBitmap extendedBitmap = null;

                            // An existing entry is kept as it is, whatever it holds.
                            if (!layerStylesImages.TryGetValue(ls.LayerStyleIndex, out extendedBitmap))
                            {
                                /// No specific information to draw so just tske the slip sheet bitmap as it is
                                extendedBitmap = BitmapFactory.SlipSheet.Clone();
                                layerStylesImages.Add(ls.LayerStyleIndex, extendedBitmap);

                            }
                        }
                        else
                        {
                            // Take pallet as default
                            ExtendedBitmap extendedBitmap = null;

                            // The pallet clone is the fallback for any layer style that is neither
                            // box, bag nor slip sheet.
                            if (!layerStylesImages.TryGetValue(ls.LayerStyleIndex, out extendedBitmap))
                            {
                                /// No specific information to draw so just tske the layer style bitmap as it is
                                extendedBitmap = BitmapFactory.Pallet.Clone();
                                layerStylesImages.Add(ls.LayerStyleIndex, extendedBitmap);

                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
