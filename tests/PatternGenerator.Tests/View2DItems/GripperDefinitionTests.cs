/*
 * Drives the gripper definition view through its contextual menu. It checks that adding and
 * removing a sensor and a grip area changes both the data set's rows and the gripper held by the
 * context. The constructor builds the context on the fixture's gripper, attaches the view to the
 * host control, gives it the manager and then the context. Last, it points the camera at (400,
 * 150) at scale 0.25, so menu positions are in gripper millimetres.
 */
using System;
using System.Linq;
using PatternGenerator.PatternFileManager;
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.View2DItems;
using Xunit;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;

namespace PatternGenerator.Tests.View2DItems
{
    [Collection("WinForms")]
    public class GripperDefinitionTests : IDisposable
    {
        readonly ViewHost host = new ViewHost();
        readonly View2DGripperDefinition view = new View2DGripperDefinition();
        /// <summary>
        /// The manager and the context share this one data set, so rows added through the view show
        /// up in both.
        /// </summary>
        readonly Manager manager = new Manager { DataSet = PatternFixture.CreateDataSet() };
        readonly View2DContextGripperDefinition context;

        public GripperDefinitionTests()
        {
            context = new View2DContextGripperDefinition(manager.DataSet);
            context.SetGripperId(PatternFixture.GripperId);
            view.AttachToControl(host.Control);
            view.SetDataSetManager(manager);
            view.LoadContextGripperDefinition(context, true);
            host.Look(context, 400, 150, 0.25);
        }

        public void Dispose()
        {
            view.Dispose();
            host.Dispose();
        }

        [Fact]
        public void GripAreasAndSensorsAreAddedAndRemovedThroughTheContextualMenu()
        {
            // The suction gripper spans x 0..800, y 0..300; its grip areas are its two halves.
            Assert.Equal(2, context.gripper.listOfGripArea.Count);

            // (5000, 5000) lands far off the gripper: at scale 0.25 it is 1150 px right of the
            // centre of a 400-px-wide control. The new rows take the next ids, sensor 1 and grip
            // area 3.
            host.MenuCommand(5000, 5000, View2DStrings.strAddSensor);
            host.MenuCommand(5000, 5000, View2DStrings.strAddGripArea);
            // Painting makes the view rebuild the context's lists before they are counted.
            host.Paint();
            Assert.Equal(new[] { 1 }, manager.DataSet.Sensor.Select(row => row.SensorID));
            Assert.Equal(new[] { 1, 2, 3 }, manager.DataSet.GripArea.Select(row => row.GripAreaID));
            Assert.Single(context.gripper.listOfSensors);
            Assert.Equal(3, context.gripper.listOfGripArea.Count);

            // The new sensor covers the whole gripper, over the grip areas.
            host.MenuCommand(400, 150, View2DStrings.strRemoveSensor);
            host.Paint();
            // With the sensor gone, the right-click at (100, 150) in the left half removes grip
            // area 1, leaving 2 and 3.
            host.MenuCommand(100, 150, View2DStrings.strRemoveGripArea);
            host.Paint();
            Assert.Empty(manager.DataSet.Sensor);
            Assert.Equal(new[] { 2, 3 }, manager.DataSet.GripArea.Select(row => row.GripAreaID));
            Assert.Empty(context.gripper.listOfSensors);
            Assert.Equal(2, context.gripper.listOfGripArea.Count);
        }
    }
}
