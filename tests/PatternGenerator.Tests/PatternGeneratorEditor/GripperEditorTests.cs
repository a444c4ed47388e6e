/*
 * Drives the gripper windows of the program through a ProgramWindow host. Grippers are added from
 * the main menu, the toolbar and the explorer's context menu, and the GripperEditor is worked over
 * PatternFixture's project. Private handlers and protected control overrides are reached by
 * reflection, then the data set rows are checked. Each test builds its own ProgramWindow in a
 * using block, so the window and its data set live only for that test. The shared WinForms
 * collection keeps these tests from running in parallel with the other editor tests. Dialogs are
 * answered before the click that opens them, and Application.DoEvents lets pending UI work run
 * before the asserts.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.View2DItems;
using PatternGenerator.WinformExtensions;
using Xunit;

namespace PatternGenerator.Tests.PatternGeneratorEditor
{
    /// <summary>
    /// The gripper jobs: adding grippers from the main window, and the gripper editor over the
    /// fixture's project (suction gripper 3 with virtual gripper 5, two zones, one grip area each).
    /// Needs a display: run under xvfb-run.
    /// </summary>
    [Collection("WinForms")]
    public class GripperEditorTests
    {
        /// <summary>
        /// Calls a private instance event handler by name with a null sender and empty arguments,
        /// in place of a click on its control; a wrong name makes GetMethod return null, and the
        /// call then throws.
        /// </summary>
        static void Invoke(object owner, string handler)
        {
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Opens the grippers editor with no type filter and pumps messages so it becomes the
        /// selected editor; the cast throws if another editor is selected.
        /// </summary>
        static GripperEditor OpenEditor(ProgramWindow host)
        {
            host.Editor.ShowGrippersEditor(Globals.GripperType.None);
            Application.DoEvents();
            return (GripperEditor)host.SelectedEditor;
        }

        static int[] GripperIDs(GripperEditor editor)
        {
            // Takes the gripper IDs, in display order, from the first cell of each row of the
            // editor's gripper table.
            return ProgramWindow.Find<DataGridView>(editor, "gripperDataGridView").Rows.Cast<DataGridViewRow>().Select(r => (int)r.Cells[0].Value).ToArray();
        }

        /// <summary>The visible properties, in the order of their PropertyOrder.</summary>
        static string[] ShownProperties(PropertyGrid grid)
        {
            // Asks the selected object's TypeConverter for its properties, as the PropertyGrid
            // itself does, so the names come in the converter's order and hidden ones are dropped.
            return TypeDescriptor.GetConverter(grid.SelectedObject).GetProperties(null, grid.SelectedObject, null)
                .Cast<PropertyDescriptor>().Where(p => p.IsBrowsable).Select(p => p.Name).ToArray();
        }

        [Fact]
        public void EachGripperTypeIsAddedFromTheMenuTheToolbarAndTheExplorer()
        {
            // Fourteen entries: the first seven and the last seven name the same seven gripper
            // types in the same order, so types 1 to 7 are added twice, as the assert on types
            // below shows.
            string[] items = { "vacuumToolStripMenuItem", "clampFixedToolStripMenuItem", "clampMovingEdgeToolStripMenuItem", "fixedForkToolStripMenuItem",
                               "retractableForkToolStripMenuItem", "variableStrokeForkToolStripMenuItem", "bagGripperToolStripMenuItem",
                               "suctionCupToolStripMenuItem", "fixedEdgeClampToolStripMenuItem", "movingEdgeClampToolStripMenuItem", "fixedForkToolStripMenuItem1",
                               "retractableForkToolStripMenuItem1", "variableStrokeForkToolStripMenuItem1", "BagGripperToolStripMenuItem1" };
            using (var program = new ProgramWindow())
            {
                program.NewProject("Project");
                // Click i is answered with ID i + 1 and name G(i + 1), so these grippers get IDs 1
                // to 14.
                for (int i = 0; i < items.Length; i++)
                {
                    program.Dialogs.Expect(ProgramWindow.NewGripper(i + 1, "G" + (i + 1)));
                    program.Click(items[i]);
                }
                TreeView tree = (TreeView)program.Form.Controls.Find("projectExplorerTreeView", true)[0];
                ContextMenu grippersMenu = ProgramWindow.Field<ContextMenu>(tree, "gripperContextMenu");
                // The first entry of the explorer's gripper menu holds the seven types as a
                // submenu; its grippers get IDs 15 to 21 and names T0 to T6.
                for (int i = 0; i < 7; i++)
                {
                    program.Dialogs.Expect(ProgramWindow.NewGripper(15 + i, "T" + i));
                    grippersMenu.MenuItems[0].MenuItems[i].PerformClick();
                    Application.DoEvents();
                }

                int[] types = Enumerable.Range(1, 7).ToArray();
                // Twenty-one rows with types 1 to 7, three times over, show that each entry added
                // its own type, in the order of the clicks.
                Assert.Equal(types.Concat(types).Concat(types), program.DataSet.Gripper.Select(g => g.Type));
                DataGridView grid = (DataGridView)program.Editor.Controls.Find("gripperDataGridView", true)[0];
                // The table's current row is the last gripper added, ID 21.
                Assert.Equal(21, grid.CurrentRow.Cells[0].Value);
                // No message box came up, so none of the 21 IDs clashed.
                Assert.Empty(program.Dialogs.Messages);
            }
        }

        [Fact]
        public void AUsedIDIsRefusedAndTheExplorerAsksForTheUnlockFirst()
        {
            using (var program = new ProgramWindow())
            {
                program.NewProject("Project");
                program.Dialogs.Expect(ProgramWindow.NewGripper(4, "A"));
                program.Click("vacuumToolStripMenuItem");
                // The second add reuses ID 4, so the error message is expected as well, and only
                // gripper A stays.
                program.Dialogs.Expect(ProgramWindow.NewGripper(4, "B"));
                program.Dialogs.ExpectMessage();
                program.Click("fixedForkToolStripMenuItem");
                Assert.Equal(new[] { "Gripper ID already exists." }, program.Dialogs.Messages);
                Assert.Equal(new[] { "A" }, program.DataSet.Gripper.Select(g => g.Name));

                ProjectConfiguration config = program.Manager.ProjectConfig;
                // Turns on the password check and clears the authentication, so the next add from
                // the explorer must be unlocked first.
                config.SecurityCheck = true;
                config.SecurityCheckPassword = "secret";
                config.Authenticated = false;
                // As Options does on OK: the project keeps the password's hash.
                program.Manager.SetProjectConfigToDataSet();
                TreeView tree = (TreeView)program.Form.Controls.Find("projectExplorerTreeView", true)[0];
                // Selects the Grippers node under the project root, which is the node the gripper
                // context menu acts on.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => ((ProjectExplorerNodeInfo)n.Tag).Type == Globals.ProjectExplorerNodeType.Grippers);
                // Entry 6 of the add submenu is the seventh type, which the later check on type 7
                // confirms.
                MenuItem addBagGripper = ProgramWindow.Field<ContextMenu>(tree, "gripperContextMenu").MenuItems[0].MenuItems[6];

                // The unlock is cancelled: nothing is added.
                program.Dialogs.Expect(dialog => ((Button)dialog.Controls.Find("cancelButton", true)[0]).PerformClick());
                // The cancelled unlock leaves gripper A as the only row.
                addBagGripper.PerformClick();
                Assert.Single(program.DataSet.Gripper);

                // With the right password the unlock succeeds, the new-gripper dialog follows, and
                // a type 7 gripper joins the type 1 gripper.
                program.Dialogs.Expect(ProgramWindow.Password("secret"));
                program.Dialogs.Expect(ProgramWindow.NewGripper(5, "Bag"));
                addBagGripper.PerformClick();
                Assert.True(config.Authenticated);
                Assert.Equal(new[] { 1, 7 }, program.DataSet.Gripper.Select(g => g.Type));
            }
        }

        [Fact]
        public void ThePropertiesAreThoseOfTheGripperTypeAndEditsWriteTheRowInDisplayUnits()
        {
            using (var host = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                // Lengths are shown in inches, so the grid and the table convert from the
                // millimetres kept in the rows.
                host.Manager.ProjectConfig.Units[Globals.Quantity.Length] = Globals.Unit.Inch;
                // The bag gripper with ID 8 is added after fixture gripper 3 and ends up as the
                // selected gripper.
                host.Manager.AddNewGripper(8, Globals.GripperType.BagGripper, "Bag");
                GripperEditor editor = OpenEditor(host);
                PropertyGrid properties = ProgramWindow.Find<PropertyGrid>(editor, "gripperPropertyGrid");

                // The bag gripper, added last, is selected: two fork sets, no minimum stroke.
                Assert.Equal(new[] { "Name", "NegativeConstraintX", "PositiveConstraintX", "NegativeConstraintY", "PositiveConstraintY",
                                     "SidewallPositionY", "ForkMaxStrokeY", "ForkLengthY", "Sidewall2PositionY", "Fork2MaxStrokeY", "Fork2LengthY",
                                     "ForkPitchX", "ForkWidthX", "BoxMaxHeightZ", "BoxMinHeightZ",
                                     "PackageCenterControlX", "PackageCenterControlY", "GripZoneFullCoverage", "GripAreaSinglePackageCoverage" },
                             ShownProperties(properties));
                // KeyNameResourceManager returns each key as its own text, so the display name is
                // the property's key followed by the inch unit's key.
                Assert.Equal(ProgramWindow.Text("GripperEditor_ForkPitchX") + ProgramWindow.Text("PatternGenerator_Inch"), TypeDescriptor.GetProperties(properties.SelectedObject)["ForkPitchX"].DisplayName);

                // Filtered to suction grippers, the fixture's gripper is the one shown.
                ToolStripComboBox filter = (ToolStripComboBox)ProgramWindow.Find<ToolStrip>(editor, "filterToolStrip").Items[1];
                // The filter's items follow the GripperType values, so the index of SuctionCup
                // picks the suction grippers.
                filter.SelectedIndex = (int)Globals.GripperType.SuctionCup;
                Assert.Equal(new[] { PatternFixture.GripperId }, GripperIDs(editor));
                // With the suction gripper selected, the fork and side wall properties of the bag
                // gripper are gone.
                Assert.DoesNotContain("SidewallPositionY", ShownProperties(properties));

                // 800 mm is shown as 31.496 in; 10 in typed in the property grid is 254 mm.
                PalletizationDataSet.GripperRow gripper = host.Manager.DataSet.Gripper.FindByGripperID(PatternFixture.GripperId);
                PropertyDescriptor positiveX = TypeDescriptor.GetProperties(properties.SelectedObject)["PositiveConstraintX"];
                // The 800 mm in the row reads as 800 × MillimeterToInch, about 31.496 in, checked
                // to six places.
                Assert.Equal(800 * Globals.MillimeterToInch, (double)positiveX.GetValue(properties.SelectedObject), 6);
                // SetValue only changes the grid's object; raising PropertyGrid's protected
                // OnPropertyValueChanged with a grid item for this property is what makes the
                // editor store it.
                positiveX.SetValue(properties.SelectedObject, 10.0);
                typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(properties, new object[] { new PropertyValueChangedEventArgs(new PropertyGridItem(positiveX), 31.496) });
                // 10 in × 25.4 = 254 mm in the row.
                Assert.Equal(254, gripper.PositiveConstraintX, 6);

                // 20 in typed in the table is 508 mm, shown again in inches.
                DataGridView grid = ProgramWindow.Find<DataGridView>(editor, "gripperDataGridView");
                // Cell 3 of the first row, the only row under the suction filter, is the negative
                // X constraint, as the checks below show.
                grid.CurrentCell = grid[3, 0];
                grid.BeginEdit(true);
                // Typing 20 and ending the edit stores 20 in × 25.4 = 508 mm, which the cell then
                // formats back as 20 with three decimals.
                grid.EditingControl.Text = "20";
                grid.EndEdit();
                Assert.Equal(508, gripper.NegativeConstraintX, 6);
                Assert.Equal((20.0).ToString("N3"), grid[3, 0].FormattedValue);
                // The property grid reads the new row value back in inches.
                Assert.Equal(20, (double)TypeDescriptor.GetProperties(properties.SelectedObject)["NegativeConstraintX"].GetValue(properties.SelectedObject), 6);
            }
        }

        /// <summary>A grid item standing for one property, as the grid hands it to its event.</summary>
        class PropertyGridItem : GridItem
        {
            /// <summary>
            /// The only state of the item; the label and the property descriptor both come from it.
            /// </summary>
            readonly PropertyDescriptor descriptor;

            public PropertyGridItem(PropertyDescriptor descriptor)
            {
                this.descriptor = descriptor;
            }

            /// <summary>
            /// The other members return null or false, since the item stands for one property with
            /// no parent, children or value of its own.
            /// </summary>
            public override GridItemCollection GridItems { get { return null; } }
            public override GridItemType GridItemType { get { return GridItemType.Property; } }
            public override string Label { get { return descriptor.DisplayName; } }
            public override GridItem Parent { get { return null; } }
            public override PropertyDescriptor PropertyDescriptor { get { return descriptor; } }
            public override object Value { get { return null; } }
            public override bool Select() { return false; }
        }

        [Fact]
        public void VirtualGrippersZonesGripAreasAndSensorsAreAddedAndDeletedInTheTree()
        {
            using (var host = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                PalletizationDataSet ds = host.Manager.DataSet;
                // Adds a sensor to gripper 3 so that a zone can be given one further on.
                host.Manager.AddNewSensor(PatternFixture.GripperId);
                GripperEditor editor = OpenEditor(host);
                TreeView tree = ProgramWindow.Find<TreeView>(editor, "virtualGripperTreeView");
                // At the start the tree holds only the fixture's virtual gripper.
                Assert.Equal(new[] { "Both zones" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // The add dialog is answered with 3 zones; the new virtual gripper gets ID 1 with
                // zones 1 to 3, as the next assert shows.
                Dialogs.Answer(DialogResult.OK, () => Invoke(tree, "TreeNodeContextMenu_AddVirtualGripper"),
                                          dialog => ((NumericUpDownBox)dialog).NumericUpDown = 3);
                Assert.Equal(new[] { 1, 2, 3 }, ds.GripperZone.Where(z => z.VirtualGripperID == 1).Select(z => z.GripperZoneID));
                // A virtual gripper node's Tag holds its ID.
                TreeNode added = tree.Nodes.Cast<TreeNode>().Single(n => n.Tag.Equals(1));

                // Renamed with a hyphen, the name is opened whole for the next rename.
                tree.SelectedNode = added;
                // Starts the rename, then raises the tree's protected OnAfterLabelEdit with the
                // new text, since there is no real label edit. After DoEvents a second rename is
                // started, and both the row and the node must still read Pick-A.
                Invoke(tree, "TreeNodeContextMenu_RenameVirtualGripper");
                typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new NodeLabelEditEventArgs(added, "Pick-A") });
                Application.DoEvents();
                Invoke(tree, "TreeNodeContextMenu_RenameVirtualGripper");
                Assert.Equal(new[] { "Pick-A", "Pick-A" }, new[] { ds.VirtualGripper.FindByGripperIDVirtualGripperID(PatternFixture.GripperId, 1).Name, added.Text });

                // Nodes[1] is zone 2, and its first child takes grip areas; combo index 1 gives
                // grip area 2, as the assert on zone 2 shows.
                tree.SelectedNode = added.Nodes[1].Nodes[0];
                Dialogs.Answer(DialogResult.OK, () => Invoke(tree, "TreeNodeContextMenu_AddGripArea"),
                                          dialog => ProgramWindow.Find<ComboBox>(dialog, "comboBox").SelectedIndex = 1);
                // The second child of zone 1 takes sensors; the one sensor added above, ID 1, is
                // attached to it.
                tree.SelectedNode = added.Nodes[0].Nodes[1];
                Dialogs.Answer(DialogResult.OK, () => Invoke(tree, "TreeNodeContextMenu_AddSensor"));
                Assert.Equal(new[] { 2 }, ds.ZoneGripArea.Where(a => a.VirtualGripperID == 1 && a.GripperZoneID == 2).Select(a => a.GripAreaID));
                Assert.Equal(new[] { 1 }, ds.ZoneSensor.Where(s => s.VirtualGripperID == 1 && s.GripperZoneID == 1).Select(s => s.SensorID));

                // The grip area just added under zone 2; after a Yes, virtual gripper 1 has no
                // zone grip areas left.
                tree.SelectedNode = added.Nodes[1].Nodes[0].Nodes[0];
                Dialogs.Answer(DialogResult.Yes, () => Invoke(tree, "TreeNodeContextMenu_DeleteGripArea"));
                Assert.DoesNotContain(ds.ZoneGripArea, a => a.VirtualGripperID == 1);

                tree.SelectedNode = added;
                // Deleting the virtual gripper also removes its zones and zone sensors, leaving
                // only fixture gripper 5, with no zone sensors at all and a single tree node.
                Dialogs.Answer(DialogResult.Yes, () => Invoke(tree, "TreeNodeContextMenu_DeleteVirtualGripper"));
                Assert.Equal(new[] { PatternFixture.VirtualGripperId }, ds.VirtualGripper.Select(v => v.VirtualGripperID));
                Assert.DoesNotContain(ds.GripperZone, z => z.VirtualGripperID == 1);
                Assert.Empty(ds.ZoneSensor);
                Assert.Single(tree.Nodes);
            }
        }

        [Fact]
        public void GripAreasAndSensorsAreAddedMovedAndRemovedInTheDefinitionViewAndFitTheForks()
        {
            using (var host = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                // A fixed-fork gripper of 1000 x 600, with the side wall at 600, forks 500 long, a
                // 100 pitch and a 40 width.
                host.Manager.AddNewGripper(8, Globals.GripperType.FixedFork, "Forks");
                PalletizationDataSet.GripperRow forks = host.Manager.DataSet.Gripper.FindByGripperID(8);
                forks.PositiveConstraintX = 1000;
                forks.PositiveConstraintY = 600;
                forks.SideWallPositionY = 600;
                forks.ForkLengthY = 500;
                forks.ForkPitchX = 100;
                forks.ForkWidthX = 40;
                GripperEditor editor = OpenEditor(host);
                View2DGripperDefinition view = ProgramWindow.Field<View2DGripperDefinition>(editor, "gripperDefinitionView");
                View2DContextGripperDefinition context = ProgramWindow.Field<View2DContextGripperDefinition>(editor, "gripperDefinitionContext");
                View2DControl control = ProgramWindow.Find<View2DControl>(editor, "view2DControl");

                // Adds a grip area from the definition view; the redraw comes before checking the
                // context's item list.
                Assert.True(view.CommandAddGripArea());
                control.Refresh();
                Assert.Single(context.gripper.listOfGripArea);

                // The grip area, covering the gripper, is dragged 200 mm along X: it then spans
                // whole forks and hangs from the side wall, as long as the forks.
                View2DItem area = context.gripper.listOfGripArea[0];
                double startX = area.CenterPositionX, startY = area.CenterPositionY;
                // World to screen: the control's centre is the context's centre, Scale is pixels
                // per millimetre, and Y is negated because screen Y grows downward.
                Func<double, int> screenX = x => (int)Math.Round(control.Width / 2.0 + (x - context.CenterPositionX) * context.Scale);
                Func<double, int> screenY = y => (int)Math.Round(control.Height / 2.0 - (y - context.CenterPositionY) * context.Scale);
                // Press, a move in place, a move 200 mm along X, and release, all at the area's
                // starting Y, through Control's protected mouse overrides.
                foreach (var step in new[] { Tuple.Create("OnMouseDown", 0), Tuple.Create("OnMouseMove", 0), Tuple.Create("OnMouseMove", 200), Tuple.Create("OnMouseUp", 200) })
                {
                    typeof(Control).GetMethod(step.Item1, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(MouseEventArgs) }, null)
                        .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, screenX(startX + step.Item2), screenY(startY), 0) });
                }
                PalletizationDataSet.GripAreaRow gripArea = host.Manager.DataSet.GripArea.Single(a => a.GripperID == 8);
                // Worked numbers: the centre moves from about 500 to 700, and the width of 940 = 9
                // × 100 pitch + 40 spans ten whole forks. The depth of 500 is the fork length, and
                // the centre Y of 350 = 600 − 500 / 2 hangs the area from the side wall.
                Assert.InRange(gripArea.CenterPositionX, 690, 710);
                Assert.Equal(940, gripArea.LX, 6);
                Assert.Equal(500, gripArea.LY, 6);
                Assert.Equal(350, gripArea.CenterPositionY, 6);

                Assert.True(view.CommandAddSensor());
                control.Refresh();
                Assert.Single(context.gripper.listOfSensors);

                // Both removals report success, and after a redraw the context lists neither item.
                Assert.True(view.CommandRemoveGripArea(gripArea));
                Assert.True(view.CommandRemoveSensor(host.Manager.DataSet.Sensor.Single(s => s.GripperID == 8)));
                control.Refresh();
                Assert.Empty(context.gripper.listOfGripArea);
                Assert.Empty(context.gripper.listOfSensors);
            }
        }

        [Fact]
        public void GrippersAreCopiedPastedAndDeletedWithTheirParts()
        {
            using (var host = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                PalletizationDataSet ds = host.Manager.DataSet;
                GripperEditor editor = OpenEditor(host);

                // Copy puts text on the clipboard that starts with the program's GUID header, and
                // paste reads it back as a new gripper.
                Assert.True(host.Editor.CanCopy());
                host.Editor.OnCommandCopy();
                Assert.StartsWith(Globals.ClipboardGuidHeader, Clipboard.GetText());
                host.Editor.OnCommandPaste();

                // The pasted gripper takes ID 4, next after 3.
                Assert.Equal(new[] { 3, 4 }, GripperIDs(editor));
                PalletizationDataSet.GripperRow copy = ds.Gripper.FindByGripperID(4);
                // The copy keeps the name, the suction type (1) and the 800 mm X constraint, and
                // brings along both grip areas, their zone links and the virtual gripper.
                Assert.Equal(new object[] { "Suction", 1, 800.0 }, new object[] { copy.Name, copy.Type, copy.PositiveConstraintX });
                Assert.Equal(2, ds.GripArea.Count(a => a.GripperID == 4));
                Assert.Equal(new[] { 1, 2 }, ds.ZoneGripArea.Where(a => a.GripperID == 4).Select(a => a.GripAreaID));
                Assert.Equal(new[] { "Both zones" }, ds.VirtualGripper.Where(v => v.GripperID == 4).Select(v => v.Name));

                // Answer returns the text of the question it answered, here the confirmation for
                // the copy selected after the paste.
                string question = Dialogs.Answer(DialogResult.Yes, host.Editor.OnCommandDelete);
                // The question is the confirmation key followed by the gripper name and " ?".
                Assert.Contains(ProgramWindow.Text("PatternGenerator_DeleteItemConfirmation") + "Suction ?", question);
                // Deleting the gripper also removes its grip areas, zones and zone grip areas.
                Assert.Equal(new[] { 3 }, GripperIDs(editor));
                Assert.DoesNotContain(ds.GripArea, a => a.GripperID == 4);
                Assert.DoesNotContain(ds.GripperZone, z => z.GripperID == 4);
                Assert.DoesNotContain(ds.ZoneGripArea, a => a.GripperID == 4);
            }
        }

        [Fact]
        public void GripperChangesReachTheOpenPatterns()
        {
            using (var host = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                PalletizationDataSet ds = host.Manager.DataSet;
                // Gripper 8 belongs to no cell, while the pattern opened on cell 1 uses gripper 3.
                host.Manager.AddNewGripper(8, Globals.GripperType.SuctionCup, "Other");
                PatternFileHelper pattern = host.AddPattern(PatternFixture.CellId).PatternFileHelper;
                int gripperChanges = 0, virtualGripperChanges = 0, projectChanges = 0;
                pattern.GripperChangedEvent += (sender, e) => gripperChanges++;
                pattern.VirtualGripperChangedEvent += (sender, e) => virtualGripperChanges++;
                host.EventAggregator.Subscribe<ProjectChangedEvent>(e => projectChanges++);

                PalletizationDataSet.GripperRow gripper = ds.Gripper.FindByGripperID(PatternFixture.GripperId);
                gripper.PositiveConstraintX = 900;
                host.Manager.AddNewGripArea(PatternFixture.GripperId);
                host.Manager.AddNewSensor(PatternFixture.GripperId);
                ds.Gripper.FindByGripperID(8).PositiveConstraintX = 900;
                // Four changes give three gripper events: the row edit, the grip area and the
                // sensor of gripper 3; the edit to gripper 8 is not counted.
                Assert.Equal(3, gripperChanges);

                // A virtual gripper with one zone, one zone grip area and one zone sensor is added
                // and then deleted, giving eight virtual gripper events. The project event counts
                // the changes of both phases.
                PalletizationDataSet.VirtualGripperRow virtualGripper = ds.VirtualGripper.AddVirtualGripperRow(1, gripper, "New");
                ds.GripperZone.AddGripperZoneRow(1, PatternFixture.GripperId, 1);
                ds.ZoneGripArea.AddZoneGripAreaRow(PatternFixture.GripperId, 1, 1, 3);
                ds.ZoneSensor.AddZoneSensorRow(PatternFixture.GripperId, 1, 1, 1);
                host.Manager.DeleteVirtualGripper(PatternFixture.GripperId, 1, true);
                Assert.Equal(8, virtualGripperChanges);
                Assert.Equal(12, projectChanges);
            }
        }

        [Fact]
        public void TheImportToolsGripperTableGivesTheSelectedGrippers()
        {
            using (var host = new ProgramWindow(PatternFixture.CreateDataSet()))
            {
                host.Manager.AddNewGripper(8, Globals.GripperType.FixedFork, "Forks");
                // A standalone gripper table is set up read-only and multi-select on the host
                // form; DoEvents lets it fill before rows are selected.
                var table = new GripperGridView { Dock = DockStyle.Fill };
                table.SetPatternFileManager(host.Manager);
                table.SetGUIStrings(new KeyNameResourceManager(), System.Globalization.CultureInfo.InvariantCulture);
                table.SetGridViewReadOnly();
                table.SetGridViewRowMultiSelect();
                host.Form.Controls.Add(table);
                table.BringToFront();
                Application.DoEvents();

                DataGridView grid = ProgramWindow.Find<DataGridView>(table, "gripperDataGridView");
                grid.ClearSelection();
                // Row 1 is gripper 8, after fixture gripper 3.
                grid.Rows[1].Selected = true;
                // With true only the selected rows count; with false every row does.
                Assert.Equal(new[] { 8 }, table.GetGrippersID(true).Select(g => g.GripperID));
                Assert.Equal(new[] { 3, 8 }, table.GetGrippersID(false).Select(g => g.GripperID));
                Assert.True(grid.Columns.Cast<DataGridViewColumn>().All(c => c.ReadOnly));
            }
        }
    }
}
