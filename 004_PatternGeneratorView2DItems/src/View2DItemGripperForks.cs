/*
 * A fork-style gripper item in which every override forwards unchanged to View2DItemGripper, so it
 * sets data, paints and builds its context menu exactly like the base gripper while remaining a
 * distinct type.
 */
using System.Collections.Generic;
using System.Drawing;
using PatternGenerator.PatternFileManager;
using PatternGenerator.WinformExtensions;
using System.Windows.Forms;

namespace PatternGenerator.View2DItems
{
    public class View2DItemGripperForks : View2DItemGripper
    {
        
          /// <summary>
          /// Center position, orientation and viewFromBottom are passed straight to the base
          /// constructor.
          /// </summary>
          public View2DItemGripperForks(double CenterPositionX, double CenterPositionY, double CenterPositionZ, int Orientation, bool viewFromBottom):
            base(CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, viewFromBottom)
        {

        }       
        public override void SetGripperInformation(PalletizationDataSet.GripperRow gripperInformation, IEnumerable<PalletizationDataSet.GripAreaRow> listOfGripAreas, IEnumerable<PalletizationDataSet.SensorRow> listOfSensors)
        {
            base.SetGripperInformation(gripperInformation, listOfGripAreas, listOfSensors);
        }

        public override void SetVirtualGripperAndPickInformation(PalletizationDataSet.VirtualGripperRow virtualGripper, IEnumerable<PalletizationDataSet.GripperZoneRow> listOfGripperZones, PalletizationDataSet.InfeedStationRow infeedStationRow, PatternFileHelper patternFileHelper, int layerStyleId, int cycleId)
        {
            base.SetVirtualGripperAndPickInformation(virtualGripper, listOfGripperZones, infeedStationRow, patternFileHelper, layerStyleId, cycleId);
        }
        /// <summary>
        /// Both paint overrides add nothing before or after the base drawing.
        /// </summary>
        public override void PaintWorldOriented(Graphics graphics)
        {
            base.PaintWorldOriented(graphics);
        }       
        public override void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
        {
            base.PaintScreenOriented(graphics, OrientationOnScreen,drawFont,drawBrush);
        }
        
        /// <summary>
        /// Adds no menu entries beyond those the base gripper puts in the collection.
        /// </summary>
        public override void GetContextualMenu(ToolStripItemCollection toolStripItemCollection)
        {
            base.GetContextualMenu(toolStripItemCollection);
        }        
    }
}
