/*
 * Tests PalletizationDataSet directly, without the manager. One test writes a project touching
 * every kind of table to XML, reads it into a fresh data set and compares all rows, the relations
 * between them and the IDs given to new rows afterwards. The other checks that the conversions
 * between a gripper's TCP and its body centre undo each other at each quarter turn, seen from
 * above and from below. AddGripper builds gripper rows from a raw item array so the gripper's
 * numbers are set exactly.
 */
using System.Data;
using System.IO;
using System.Linq;
using PatternGenerator.PatternFileManager;
using Xunit;

namespace PatternGenerator.Tests.PatternFileManager
{
    public class DataSetTests
    {
        private static PalletizationDataSet.GripperRow AddGripper(PalletizationDataSet ds, int id)
        {
            DataRow row = ds.Gripper.NewRow();
            // The four doubles after the type are the extents the conversion test reads as
            // 100..300 in X and 50..150 in Y around the TCP.
            row.ItemArray = new object[] { id, "Gripper", 1, 100.0, 300.0, 50.0, 150.0 };
            ds.Gripper.Rows.Add(row);
            return (PalletizationDataSet.GripperRow)row;
        }

        [Fact]
        public void ProjectFileRoundTripKeepsRowsRelationsAndIds()
        {
            var ds = new PalletizationDataSet();
            ds.GenerateGUID();
            // This is the first package row, so its auto-numbered ID is 1; the pattern row added
            // later is likewise numbered 1.
            var box = ds.Package.AddPackageRow("B1", 1, "Box", 400, 300, 200, 3, 10, 100, 100, 0, 1, 2);
            var gripper = AddGripper(ds, 7);
            // Grip area, sensor and virtual gripper rows are tied to the gripper row object, while
            // the zone tables refer to gripper 7 by number, so both kinds of link must survive the
            // file.
            ds.GripArea.AddGripAreaRow(1, gripper, 10, 20, 30, 40);
            ds.Sensor.AddSensorRow(1, gripper, 1, 2, 3, 4);
            ds.VirtualGripper.AddVirtualGripperRow(1, gripper, "VG 1");
            ds.GripperZone.AddGripperZoneRow(1, 7, 1);
            ds.ZoneGripArea.AddZoneGripAreaRow(7, 1, 1, 1);
            ds.ZoneSensor.AddZoneSensorRow(7, 1, 1, 1);
            // Cell 3 names gripper 7 as its gripper, which the GripperRow lookup after reading
            // relies on.
            ds.Cell.Rows.Add(3, "Line A", 7, 1, 1, 1, 1);
            ds.InfeedStation.Rows.Add(3, 1, "Infeed", 500.0, 0, 2, (byte)1, 4, 1.0, 2.0, 3.0, 4.0, 5.0, 6.0, 7.0);
            ds.BuildStation.Rows.Add(3, 1, "Build", (byte)2, 1, 1.0, 2.0, 3.0, 4.0, 5.0, 6.0);
            ds.PalletDispensingStation.Rows.Add(1, 3, "Pallets", 2, (byte)0);
            ds.SlipsheetDispensingStation.Rows.Add(3, 1, "Slipsheets", 3, (byte)2);
            var pattern = ds.Pattern.AddPatternRow(ds.Cell.FindByCellID(3), "New Pattern", @".\Patterns");
            Assert.Equal(1, box.PackageID);
            Assert.Equal(1, pattern.PatternFileID);

            string file = Path.GetTempFileName();
            ds.WriteXml(file);
            var read = new PalletizationDataSet();
            read.ReadXml(file);
            File.Delete(file);

            // Rows are compared by their ItemArray in order, so the file must keep every value and
            // the row order of every table.
            foreach (DataTable table in ds.Tables)
            {
                var readRows = read.Tables[table.TableName].Rows.Cast<DataRow>().Select(r => r.ItemArray).ToList();
                Assert.Equal(table.Rows.Cast<DataRow>().Select(r => r.ItemArray), readRows);
            }
            // The XML keeps this column's null rather than reading it back as a value.
            Assert.True(read.InfeedStation.FindByCellIDStationID(3, 1).IsRobotPositionXNull());
            // 40 is the last number given to grip area 1, so the ZoneGripArea row still finds its
            // parent after the round trip.
            Assert.Equal(40, read.ZoneGripArea.Single().GripAreaRowParent.LY);
            Assert.Equal("Gripper", read.Cell.FindByCellID(3).GripperRow.Name);
            // New rows after loading continue after the loaded IDs.
            Assert.Equal(2, read.Package.AddPackageRow("B2", 1, "Box", 1, 1, 1, 0, 1, 1, 1, 0, 0, 0).PackageID);
            Assert.Equal(2, read.Pattern.AddPatternRow(read.Cell.FindByCellID(3), "Second", @".\Patterns").PatternFileID);
        }

        [Fact]
        public void GripperCenterAndTcpConversionsAreInverses()
        {
            var ds = new PalletizationDataSet();
            var gripper = AddGripper(ds, 1);
            // The body reaches 100..300 in X and 50..150 in Y around the TCP, so seen from above
            // (Y mirrored) its centre lies at (+100, -50) from the TCP before turning.
            var expected = new[] { new[] { 100.0, -50.0 }, new[] { 50.0, 100.0 }, new[] { -100.0, 50.0 }, new[] { -50.0, -100.0 } };
            // Quarter turns of 0, 90, 180 and 270 degrees rotate the offset (100, -50): at 90 it
            // becomes (50, 100), at 180 (-100, 50), at 270 (-50, -100).
            for (int quarter = 0; quarter < 4; quarter++)
            {
                double x = 1000, y = 2000;
                ds.GetGripperCenterCoordFromTCP(gripper, ref x, ref y, quarter * 90, true);
                Assert.Equal(1000 + expected[quarter][0], x);
                Assert.Equal(2000 + expected[quarter][1], y);
                // Converting the centre back must land exactly on (1000, 2000), so the two methods
                // undo each other at every quarter turn without rounding error.
                ds.GetGripperTCPFromCenterCoord(gripper, ref x, ref y, quarter * 90, true);
                Assert.Equal(1000, x);
                Assert.Equal(2000, y);
            }
            double bottomX = 0, bottomY = 0;
            // With the last argument false, Y is not mirrored, so the same offset gives +50 where
            // the view from above gave -50.
            ds.GetGripperCenterCoordFromTCP(gripper, ref bottomX, ref bottomY, 0, false);
            Assert.Equal(50, bottomY);
        }
    }
}
