/*
 * Provides a 2D pallet-build view on top of the layer-style design view. It fixes the view's
 * interaction flags and offers a single "delete layer" context-menu command, which it forwards to
 * whatever handler a caller has assigned. A context is loaded through the base layer-style loader
 * and kept in a typed field until it is unloaded, at which point the control is repainted.
 */
using System;
using System.Windows.Forms;


namespace PatternGenerator.View2DItems
{
    public class View2DPalletBuild : View2DLayerStyleDesign
    {
        public ToolStripMenuItem deleteLayerCommandMenuItem;
        public EventHandler<EventArgs> deleteLayerHandler;

        protected View2DContextPalletBuild view2DContextPalletBuild = null;

        public View2DPalletBuild() : base()
        {
            // init values
            MoveEnabled = true;
            RotateEnabled90CW = false;
            ZoomEnabled = true;
            RectangleSelectionEnabled = false;
            AutomaticMultipleSelectionEnabled = false;
            DisplayAxis = true;


            // The menu text is read from View2DStrings only once, here, so
            // View2DStrings.SetActiveCulture must run before construction for this item to show
            // localized text.
            deleteLayerCommandMenuItem = new ToolStripMenuItem();
            deleteLayerCommandMenuItem.Text = View2DStrings.strDeleteLayer;
            deleteLayerCommandMenuItem.MouseUp += OnCommandDeleteLayer;
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    deleteLayerCommandMenuItem.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public void LoadContextPalletBuild(View2DContextPalletBuild view2DContext, bool adjustScaleToFitItems)
        {
            this.LoadContextLayerStyleDesign(view2DContext, adjustScaleToFitItems);
            view2DContextPalletBuild = view2DContext;
        }

        public void UnLoadContextPalletBuild()
        {
            this.UnLoadContext();
            view2DContextPalletBuild = null;
            control.Invalidate();
        }

        #region ContextualMenu
        /// <summary>
        /// The base menu is not extended: the delete-layer item is the only entry added to the
        /// collection.
        /// </summary>
        public override void GetContextualMenu(ToolStripItemCollection toolStripItemCollection)
        {
            toolStripItemCollection.Add(deleteLayerCommandMenuItem);
        }
        #endregion

        public void OnCommandDeleteLayer(Object sender, MouseEventArgs args)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation. The EventArgs passed to subscribers is
            // null.
            var handler = deleteLayerHandler;
            if(handler != null)
            {
                handler(this, null);
            }
        }
    }

}
