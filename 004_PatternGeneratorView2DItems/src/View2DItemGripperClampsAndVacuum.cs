/*
 * Three gripper view items, a fixed-edge clamp, a moving-edge clamp and a vacuum suction cup, each
 * derive from View2DItemGripper. Each one forwards every constructor argument and every overridden
 * call unchanged to it, so loading gripper data, painting and building the context menu all happen
 * in the base class. The setters take the gripper row with its grip areas and sensors, and the
 * virtual gripper with its zones, infeed station, pattern file helper, layer style id and cycle
 * id. The three behave alike and differ only as separate runtime types, which code that tests an
 * item's type can tell apart.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Media.Media3D;
using PatternGenerator.WinformExtensions;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.View2DItems
{
    #region ViewItemGripperClampFixedEdge
    /// <summary>
    /// Clamp gripper with a fixed edge; it has no fields of its own, so all state lives in
    /// View2DItemGripper.
    /// </summary>
    public class View2DItemGripperClampFixedEdge : View2DItemGripper
    {
        /// <summary>
        /// Passes the center coordinates, orientation and view-from-bottom flag straight to the
        /// base, which owns positioning and drawing.
        /// </summary>
        public View2DItemGripperClampFixedEdge(double CenterPositionX, double CenterPositionY, double CenterPositionZ,
                                                int Orientation, bool viewFromBottom)
            : base(CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, viewFromBottom)
        {
        }

        /// <summary>
        /// Adds nothing before or after the base call, so the rows are read exactly as
        /// View2DItemGripper reads them.
        /// </summary>
        public override void SetGripperInformation(PalletizationDataSet.GripperRow gripperInformation,
                                                    IEnumerable<PalletizationDataSet.GripAreaRow> listOfGripAreas,
                                                    IEnumerable<PalletizationDataSet.SensorRow> listOfSensors)
        {
            base.SetGripperInformation(gripperInformation, listOfGripAreas, listOfSensors);
        }

        /// <summary>
        /// The virtual gripper, zones, infeed station, helper and both ids reach the base
        /// untouched.
        /// </summary>
        public override void SetVirtualGripperAndPickInformation(PalletizationDataSet.VirtualGripperRow virtualGripper,
                                                                    IEnumerable<PalletizationDataSet.GripperZoneRow> listOfGripperZones,
                                                                    PalletizationDataSet.InfeedStationRow infeedStationRow,
                                                                    PatternFileHelper patternFileHelper,
                                                                    int layerStyleId, int cycleId)
        {
            base.SetVirtualGripperAndPickInformation(virtualGripper, listOfGripperZones, infeedStationRow, patternFileHelper,
                                                    layerStyleId, cycleId);
        }

        /// <summary>
        /// World-oriented drawing is wholly the base's.
        /// </summary>
        public override void PaintWorldOriented(Graphics graphics)
        {
            base.PaintWorldOriented(graphics);
        }

        /// <summary>
        /// The caller's font, brush and screen orientation are handed on as given.
        /// </summary>
        public override void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
        {
            base.PaintScreenOriented(graphics, OrientationOnScreen, drawFont, drawBrush);
        }

        /// <summary>
        /// Menu entries come only from the base; this type appends none.
        /// </summary>
        public override void GetContextualMenu(ToolStripItemCollection toolStripItemCollection)
        {
            base.GetContextualMenu(toolStripItemCollection);
        }        
    }
    #endregion

    #region ViewItemGripperClampMovingEdge
    /// <summary>
    /// Moving-edge clamp with the same shape as the fixed-edge type: every member forwards to
    /// View2DItemGripper.
    /// </summary>
    public class View2DItemGripperClampMovingEdge : View2DItemGripper
    {
        public View2DItemGripperClampMovingEdge(double CenterPositionX, double CenterPositionY, double CenterPositionZ,
                                                int Orientation, bool viewFromBottom)
            : base(CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, viewFromBottom)
        {
        }

        public override void SetGripperInformation(PalletizationDataSet.GripperRow gripperInformation,
                                                    IEnumerable<PalletizationDataSet.GripAreaRow> listOfGripAreas,
                                                    IEnumerable<PalletizationDataSet.SensorRow> listOfSensors)
        {
            base.SetGripperInformation(gripperInformation, listOfGripAreas, listOfSensors);
        }

        public override void SetVirtualGripperAndPickInformation(PalletizationDataSet.VirtualGripperRow virtualGripper,
                                                                    IEnumerable<PalletizationDataSet.GripperZoneRow> listOfGripperZones,
                                                                    PalletizationDataSet.InfeedStationRow infeedStationRow,
                                                                    PatternFileHelper patternFileHelper,
                                                                    int layerStyleId, int cycleId)
        {
            base.SetVirtualGripperAndPickInformation(virtualGripper, listOfGripperZones, infeedStationRow, patternFileHelper,
                                                    layerStyleId, cycleId);
        }

        /// <summary>
        /// Drawing is left entirely to the base.
        /// </summary>
        public override void PaintWorldOriented(Graphics graphics)
        {
            base.PaintWorldOriented(graphics);
        }

        public override void PaintScreenOriented(Graphics graphics, int OrientationOnScreen, Font drawFont, Brush drawBrush)
        {
            base.PaintScreenOriented(graphics, OrientationOnScreen, drawFont, drawBrush);
        }

        public override void GetContextualMenu(ToolStripItemCollection toolStripItemCollection)
        {
            base.GetContextualMenu(toolStripItemCollection);
        }        
    }
    #endregion

    #region ViewItemGripperVacuumSuctionCup
    /// <summary>
    /// Suction cup gripper. It does not override PaintScreenOriented, so screen-oriented drawing
    /// reaches View2DItemGripper directly, with the same result as the forwarding overrides in the
    /// clamp types.
    /// </summary>
    public class View2DItemGripperVacuumSuctionCup : View2DItemGripper
    {
        public View2DItemGripperVacuumSuctionCup(double CenterPositionX, double CenterPositionY, double CenterPositionZ,
                                                int Orientation, bool viewFromBottom)
            : base(CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, viewFromBottom)
        {
        }

        /// <summary>
        /// As with the clamps, gripper, grip area and sensor rows go to the base unchanged.
        /// </summary>
        public override void SetGripperInformation(PalletizationDataSet.GripperRow gripperInformation,
                                                    IEnumerable<PalletizationDataSet.GripAreaRow> listOfGripAreas,
                                                    IEnumerable<PalletizationDataSet.SensorRow> listOfSensors)
        {
            base.SetGripperInformation(gripperInformation, listOfGripAreas, listOfSensors);
        }

        public override void SetVirtualGripperAndPickInformation(PalletizationDataSet.VirtualGripperRow virtualGripper,
                                                                    IEnumerable<PalletizationDataSet.GripperZoneRow> listOfGripperZones,
                                                                    PalletizationDataSet.InfeedStationRow infeedStationRow,
                                                                    PatternFileHelper patternFileHelper,
                                                                    int layerStyleId, int cycleId)
        {
            base.SetVirtualGripperAndPickInformation(virtualGripper, listOfGripperZones, infeedStationRow, patternFileHelper,
                                                    layerStyleId, cycleId);
        }

        /// <summary>
        /// World-oriented drawing is the base's.
        /// </summary>
        public override void PaintWorldOriented(Graphics graphics)
        {
            base.PaintWorldOriented(graphics);
        }

        /// <summary>
        /// Context menu entries come entirely from View2DItemGripper.
        /// </summary>
        public override void GetContextualMenu(ToolStripItemCollection toolStripItemCollection)
        {
            base.GetContextualMenu(toolStripItemCollection);
        }        
    }
    #endregion
}
