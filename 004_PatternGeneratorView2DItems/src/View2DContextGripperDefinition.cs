/*
 * A view context whose only drawn item is one gripper, looked up by id in a PalletizationDataSet.
 * Update rebuilds or refreshes the gripper item from the gripper row and its matching grip area
 * and sensor rows, then puts it in listOfItems and calls base.Update. Supply the data set through
 * the constructor or Initialize, and the id through SetGripperId or the public field, before
 * calling Update. With no data set Update does nothing, and when no row matches the id the item
 * list ends up empty. The gripper item is created once and then updated in place, and it is
 * disposed by Dispose or Initialize.
 */
using System.Collections.Generic;
using System.Linq;
using PatternGenerator.WinformExtensions;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.View2DItems
{
    public class View2DContextGripperDefinition : View2DContext
    {
        #region Public attributes

        /// <summary>
        /// Read by UpdateGripper on every Update. It can be set directly or through SetGripperId.
        /// </summary>
        public int gripperId;

        /// <summary>
        /// Created by the first Update that finds a matching gripper row, then reused and updated
        /// in place.
        /// </summary>
        public View2DItemGripper gripper;
        #endregion

        /// <summary>
        /// Null means Update leaves the context untouched.
        /// </summary>
        private PalletizationDataSet palletizationDataSet;

        /// <summary>
        /// Indicate if the gripper is displayed or not
        /// </summary>
        private bool displayGripper = false;


        /// <summary>
        /// Main constructor
        /// </summary>
        public View2DContextGripperDefinition()
        {
            // Allocate has an empty body, so both constructors only differ in whether the data set
            // is stored.
            Allocate();
        }

        /// <summary>
        /// Secondary constructor
        /// </summary>
        /// <param name="palletizationDataSet"></param>
        public View2DContextGripperDefinition(PalletizationDataSet palletizationDataSet)
        {
            Allocate();
            this.palletizationDataSet = palletizationDataSet;
        }

        #region Public Methods
        /// <summary>
        /// Disposes the gripper item only when disposing is true. The _disposed flag stops a second
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (gripper != null)
                    {
                        gripper.Dispose();
                    }
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Set the gripperId value
        /// </summary>
        /// <param name="gripperId"></param>
        public void SetGripperId(int gripperId)
        {
            this.gripperId = gripperId;
        }

        /// <summary>
        /// Initialize the context owned attributes
        /// </summary>
        public void Initialize(PalletizationDataSet palletizationDataSet)
        {
            // Resets the id to 0 and drops the current item, so the next Update builds a new
            // gripper item from the new data set.
            gripperId = 0;

            if (gripper != null)
            {
                gripper.Dispose();
            }
            gripper = null;
            this.palletizationDataSet = palletizationDataSet;
        }

        private void UpdateGripper()
        {
            // Reset first so that a missing gripper row hides the gripper, even if an item still
            // exists from an earlier Update.
            displayGripper = false;
            if (palletizationDataSet != null)
            {
                PalletizationDataSet.GripperRow gripperRow = palletizationDataSet.Gripper.FindByGripperID(this.gripperId);

                if (gripperRow != null)
                {                    
                    
                    // These query expressions are deferred and are only enumerated when the
                    // factory method reads them.
                    IEnumerable<PalletizationDataSet.GripAreaRow> listOfGripAreas =
                    from ga in palletizationDataSet.GripArea
                    where ga.GripperID == gripperId
                    select ga
                    ;

                    IEnumerable<PalletizationDataSet.SensorRow> listOfSensors =
                    from se in palletizationDataSet.Sensor
                    where se.GripperID == gripperId
                    select se
                    ;

                    double centerPositionX = 0;
                    double centerPositionY = 0;
                    // Orientation stays 0 here and is passed both to the center calculation and to
                    // the item.
                    int orientation = 0;
                    // Calculate the real position of the gripper according to the push bar position
                    palletizationDataSet.GetGripperCenterCoordFromTCP(gripperRow,ref centerPositionX, ref centerPositionY, orientation, false);


                    // The first call creates the item. Later calls update the same object, so
                    // references to it stay valid.
                    if (gripper == null)
                    {
                        gripper = View2DItemFactory.CreateGripperItem(palletizationDataSet,
                                                                      gripperRow,
                                                                      listOfGripAreas,
                                                                      listOfSensors,
                                                                      null,
                                                                      null,
                                                                      null,
                                                                      null,
                                                                      (int)0,0,
                                                                      centerPositionX, centerPositionY,
                                                                      ItemLevelZ.Gripper, orientation, true
                                                            );
                    }
                    else
                    {
                        View2DItemFactory.UpdateGripperItem(gripper,
                                                            gripperRow,
                                                            listOfGripAreas,
                                                            listOfSensors,
                                                            centerPositionX, centerPositionY,
                                                            ItemLevelZ.Gripper,
                                                            orientation
                                                           );
                    }
                    
                    // All interaction and coordinate display are turned off, so the gripper is
                    // shown for display only.
                    gripper.SelectionEnabled = false;

                    gripper.MoveEnabled = false;
                    gripper.RotateEnabled180 = false;
                    gripper.RotateEnabled90CCW = false;
                    gripper.RotateEnabled90CW = false;
                    gripper.DisplayStatusInformation = false;
                    gripper.ShowCoordinates = View2DItemShowOption.Never;
                    displayGripper = true;
                }                
            }
        }
        #endregion

        #region Virtual methods
        /// <summary>
        /// UpdateGripper runs before the list is cleared and refilled, so the list reflects the
        /// displayGripper value just computed. base.Update runs only after the list is filled.
        /// </summary>
        public override void Update()
        {
            if (palletizationDataSet!=null)
            {
                UpdateGripper();
                listOfItems.Clear();
                if (gripper != null)
                {
                    if (displayGripper)
                    {
                        listOfItems.Add(gripper);
                    }
                }
                base.Update();
            }           
        }
        #endregion

        #region Private methods
        private void Allocate()
        {
            
        }
        #endregion
    }
}
