/*
 * Reuses the layer style design view for pallet building with a different refresh: Update
 * refreshes the station and the boxes on every call, without checking boxesNeedUpdate, and fills
 * listOfItems with the shown boxes alone. It does not call base.Update. It also keeps layer item
 * lists, a current layer id and a bitmap factory, which are set through its setters.
 */
using PatternGenerator.PatternFileManager;
using PatternGenerator.WinformExtensions;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PatternGenerator.View2DItems
{
    public class View2DContextPalletBuild : View2DContextLayerStyleDesign
    {
        public List<View2DItem> listOfLayerOnBuildStation;
        public List<View2DItem> listOfLayer;

        public List<View2DContextPalletBuild> view2DContextPalletBuildList;

        private int layerId;
        private LayerStyleBitmapFactory layerStyleBitmapFactory;

        /// <summary>
        /// Only a constructor that takes a helper is offered; it sets Orientation to 0 and starts
        /// with no bitmap factory and layer id 0.
        /// </summary>
        public View2DContextPalletBuild(PatternFileHelper patternFileHelper)
            : base(patternFileHelper)
        {
            Allocate();
            layerStyleBitmapFactory = null;
            layerId = 0;
            this.Orientation = 0;
            view2DContextPalletBuildList = new List<View2DContextPalletBuild>();
        }

        /// <summary>
        /// Releases the layer items and the build station items when disposing; _disposed turns
        /// repeated calls into no-ops.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    foreach (View2DItem it in listOfLayer)
                    {
                        it.Dispose();
                    }
                    if (listOfBuildStationItems != null)
                    {
                        foreach (View2DItem it in listOfBuildStationItems)
                        {
                            it.Dispose();
                        }
                    }
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// After the base reset of station items and boxes, this also disposes the layer items and
        /// empties that list.
        /// </summary>
        public override void Initialize(PatternFileHelper patternFileHelper)
        {
            base.Initialize(patternFileHelper);
            if (listOfBuildStationItems != null)
            {
                foreach (View2DItem it in listOfBuildStationItems)
                {
                    it.Dispose();
                }
                listOfBuildStationItems.Clear();
                listOfBuildStationItems = null;
            }
            foreach (View2DItem it in listOfLayer)
            {
                it.Dispose();
            }
            listOfLayer.Clear();
        }

        public void SetCurrentLayer(int layerId)
        {
            this.layerId = layerId;
        }

        public void SetLayerStyleBitmapFactory(LayerStyleBitmapFactory layerStyleBitmapFactory)
        {
            this.layerStyleBitmapFactory = layerStyleBitmapFactory;
        }

        /// <summary>
        /// UpdateBuildStation still updates existing station items only while
        /// buildStationNeedUpdate is set, but UpdateBoxesAndBoxSqueletons runs on every call, so
        /// the boxes always follow the current layer style.
        /// </summary>
        public override void Update()
        {
            if (patternFileHelper == null)
                return;

            UpdateBuildStation();

            UpdateBoxesAndBoxSqueletons();

            listOfItems.Clear();

            foreach (View2DItemBox it in listOfBoxOnBuildStation)
            {
                listOfItems.Add(it);
            }
        }

        private void Allocate()
        {
            listOfLayer = new List<View2DItem>();
            listOfLayerOnBuildStation = new List<View2DItem>();
        }

    }
}
