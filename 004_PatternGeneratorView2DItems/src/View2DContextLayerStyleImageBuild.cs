using System;
using System.Linq;
using PatternGenerator.PatternFileManager;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.View2DItems
{
    /// <summary>
    /// Sequencing context reduced to the build station and the boxes, with collisions ignored, for
    /// rendering still images.
    /// </summary>
    public class View2DContextLayerStyleImageBuild : View2DContextLayerStyleSequencing
    {
        public bool IncludeBoxCycleInformation { get; set; }

        #region Public Methods
        public View2DContextLayerStyleImageBuild(PatternFileHelper patternFileHelper)
            : base(patternFileHelper)
        {

        }

        public override void Update()
        {
            if (patternFileHelper != null)
            {
                // No Upper infeed conveyor for image build
                UpdateBuildStation();

                // Update Boxes
                UpdateBoxesAndBoxSqueletons();        // Draw all boxes

                // No Gripper for image build

                // No pallet for image build

                // Nor packaging material

                // No miscellaneous for image build

                // Fill the listOfItems for the drawing
                listOfItems.Clear();

                // Up to now we allow several box tags because each box is supposed to be representative
                // of the box cycle orientation, the objective is not to be neat and clean but to have
                // all the information
                if (this.IncludeBoxCycleInformation == false)
                // Clear the build cycle information of every box
                {
                    // The as-cast yields null for any entry that is not a View2DItemBox, and
                    // calling on it throws. When the flag is off, cycle information is cleared on
                    // the boxes themselves.
                    for (int i = 0; i < listOfBoxes.Count(); i++)
                    {
                        (listOfBoxes[i] as View2DItemBox).SetBuildCycleInformation(null, null, null);
                    }
                }
                else
                {
                    for (int i = 0; i < listOfBoxes.Count(); i++)
                    {
                        (listOfBoxes[i] as View2DItemBox).DisplayTags = true;
                    }
                }

                // Collision flags and air gaps are zeroed so boxes are drawn at their plain
                // footprint with bounds shown.
                foreach (View2DItem item in listOfBoxOnBuildStation)
                {
                    // Remove the airgap
                    item.CollisionLayerMask = CollisionLayer.None;
                    item.IsInCollision = false;
                    item.AirGapX = 0;
                    item.AirGapY = 0;

                    // Set the correct show option
                    item.ShowBounds = View2DItemShowOption.Always;
                    listOfItems.Add(item);
                }

                // Same reset as for build station boxes.
                foreach (View2DItem item in listOfBoxOnGripper)
                {
                    // Remove the airgap
                    item.CollisionLayerMask = CollisionLayer.None;
                    item.IsInCollision = false;
                    item.AirGapX = 0;
                    item.AirGapY = 0;

                    // Set the correct show option
                    item.ShowBounds = View2DItemShowOption.Always;
                    listOfItems.Add(item);
                }
            }

        }

        /// <summary>
        /// No collision handling for image build
        /// </summary>
        public override void UpdateItemCollisions()
        {
        }


        /// <summary>
        /// Call this function to set the build information
        /// </summary>
        /// <param name="layerStyleId"></param>
        public void SetLayerStyleId(int layerStyleId)
        {
            // An unknown id leaves the current placement unchanged.
            LayerStyle layerStyle = patternFileHelper.FindLayerStyle(layerStyleId);
            if (layerStyle != null)
            {
                // Moves to the end of the layer. For example, 3 cycles with 4 placements in the
                // last one give SetPlacementId(id, 3, 4). With no cycles both counts are 0.
                int numberOfBuildCycles = layerStyle.Cycles.Count();
                int numberOfPlacementSteps = 0;
                // Take the last one
                if (layerStyle.Cycles.Count() > 0)
                {
                    numberOfPlacementSteps = layerStyle.Cycles.Last().PlacementInformation.Placements.Count();
                }

                SetPlacementId(layerStyleId, numberOfBuildCycles, numberOfPlacementSteps);
            }
        }
        #endregion
    }
}
