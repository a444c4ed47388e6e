/*
 * Drives the PlaceSequencingEditor and PalletBuildEditor pages of a PatternEditor through their
 * toolbar buttons, private fields and simulated mouse clicks. It checks the pattern through the
 * PatternFileHelper the pages share. Each test gets a fresh form, data set and pattern from the
 * constructor, and Dispose closes the form. Private members are reached by reflection: Field reads
 * a field, Click presses a tool strip item, ClickSequencingView turns a world position into a
 * screen click, and WithDialog answers a modal dialog while it is open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.PatternGeneratorEditor;
using PatternGenerator.Tests.PatternFileManager;
using PatternGenerator.View2DItems;
using PatternGenerator.WinformExtensions;
using Xunit;
using static PatternGenerator.Tests.PatternFileManager.PatternFixture;
using Manager = PatternGenerator.PatternFileManager.PatternFileManager;

namespace PatternGenerator.Tests.PatternGeneratorEditor
{
    /// <summary>
    /// The place sequencing and pallet build pages of a pattern editor, built and linked by
    /// PatternEditor as the program opens a pattern, on a shown form. The pattern has a layer
    /// style of two boxes side by side on the pallet.
    /// </summary>
    public sealed class PatternEditorPagesTests : IDisposable
    {
        private readonly Form form = new Form { ClientSize = new Size(1000, 700) };
        private readonly PatternFileHelper helper;
        private readonly PatternEditor patternEditor;
        /// <summary>
        /// Set through a ref argument by CommandAddNewBoxLayerStyle in the constructor.
        /// </summary>
        private readonly int layerStyleId;

        public PatternEditorPagesTests()
        {
            // Both are static set-up calls, made before any data or editor is built.
            Precision.SetCurrentUnit(Precision.DisplayUnits.Metric);
            BitmapFactory.Initialize(new Bitmap(16, 16, PixelFormat.Format32bppArgb), "en");
            PalletizationDataSet ds = CreateDataSet();
            var manager = new Manager();
            manager.SetGUIStrings(new KeyNameResourceManager(), CultureInfo.InvariantCulture);
            manager.SetProjectConfig(new ProjectConfiguration());
            manager.DataSet = ds;

            helper = CreatePattern(ds);
            int packageIndex = 0;
            // The helper's commands build the layer style and place two boxes at world positions
            // (200, 150) and (600, 150). These are the positions the sequencing test later clicks.
            helper.CommandAddNewBoxLayerStyle(ref layerStyleId, null);
            helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 200, 150, 0, 0, 0, 0, 0, 0);
            helper.CommandCanvasAddNewPackage(layerStyleId, ref packageIndex, 600, 150, 0, 0, 0, 0, 0, 0);

            patternEditor = new PatternEditor(helper.patternInfo.PatternFileID) { Dock = DockStyle.Fill };
            patternEditor.SetGUIStrings(new KeyNameResourceManager(), CultureInfo.InvariantCulture);
            patternEditor.SetPatternFileManager(manager);
            patternEditor.SetEventAggregator(new ControlsEventAggregator());
            form.Controls.Add(patternEditor);
            form.Show();
            // The helper is handed over after form.Show(), so the pages receive the pattern with
            // their controls already created.
            patternEditor.SetPatternFileHelper(helper);
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private static T Field<T>(object owner, string name)
        {
            // With these flags GetField finds only fields declared on the owner's runtime type,
            // not private fields of its base classes. A wrong name makes GetField return null, and
            // GetValue then throws.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void Click(object owner, string buttonName)
        {
            Field<ToolStripItem>(owner, buttonName).PerformClick();
        }

        /// <summary>
        /// Answers the modal dialog of type T that the action opens: the answer is given again
        /// while the dialog is open, until it returns true; then the dialog is closed.
        /// </summary>
        private static void WithDialog<T>(Action action, Func<T, bool> answer) where T : Form
        {
            Dialogs.Run(action, dialog =>
            {
                if (answer((T)dialog))
                {
                    dialog.Close();
                }
            });
        }

        /// <summary>
        /// A left click at a world position of the sequencing view.
        /// </summary>
        private void ClickSequencingView(double worldX, double worldY)
        {
            PlaceSequencingEditor page = patternEditor.placeSequencingEditor;
            View2D view = Field<View2D>(page, "view2DLayerStyleSequencing");
            Control control = Field<Control>(page, "sequencingControl");
            // Refreshed first so that the view's world-to-screen mapping matches what is drawn.
            control.Refresh();
            object[] screen = { worldX, worldY, 0, 0 };
            // Reflection writes the two out values back into the array, so screen[2] and screen[3]
            // hold the pixel position after the call.
            typeof(View2D).GetMethod("WorldToScreenCoordinates", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, screen);
            var args = new MouseEventArgs(MouseButtons.Left, 1, (int)screen[2], (int)screen[3], 0);
            foreach (string method in new[] { "OnMouseDown", "OnMouseUp" })
            {
                // Calls the protected handlers directly, a press and then a release at the same
                // point, with no real mouse input.
                typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
            }
            control.Refresh();
        }

        private View2DItem DropButton(int zone)
        {
            View2DContextLayerStyleSequencing context = Field<View2DContextLayerStyleSequencing>(patternEditor.placeSequencingEditor, "view2DContextLayerStyleSequencing");
            // The gripper's drop item whose ObjectData is the zone number; Single throws unless
            // exactly one item matches.
            return context.gripper.listOfZoneDropItems.Single(item => (int)item.ObjectData == zone);
        }

        [Fact]
        public void TheSequencingPageBuildsACycleAndItsPlacements()
        {
            PlaceSequencingEditor page = patternEditor.placeSequencingEditor;
            patternEditor.SetSelectedControlByName(page.Name);
            // The page opens on the pattern's only layer style.
            Assert.Equal(layerStyleId, page.SelectedLayerStyleId);

            // The new cycle picks both boxes; the rows and packages follow the commands and each
            // pick is validated as it is made.
            Click(page, "toolStripButtonAddCycle");
            // The first cycle is numbered 1, and its pick of two boxes is valid; an extra row then
            // doubles the pick to 4 and makes it invalid.
            Assert.Equal(1, page.SelectedCycleId);
            LayerBuildCycle cycle = helper.FindCycle(layerStyleId, 1);
            Assert.Equal(2, helper.GetRowsPackageCount(cycle.PickInformation.Rows));
            Assert.Equal(View2DStrings.strCyclePickIsValid, page.PickStatusText);
            Click(page, "toolStripButtonAddRow");
            Assert.Equal(4, helper.GetRowsPackageCount(cycle.PickInformation.Rows));
            Assert.NotEqual(View2DStrings.strCyclePickIsValid, page.PickStatusText);
            // Removing the row and a package, then adding one back, returns the pick to two boxes
            // and a valid status.
            Click(page, "toolStripButtonRemoveRow");
            Click(page, "toolStripButtonRemovePackage");
            Click(page, "toolStripButtonAddPackage");
            Assert.Equal(2, helper.GetRowsPackageCount(cycle.PickInformation.Rows));
            Assert.Equal(View2DStrings.strCyclePickIsValid, page.PickStatusText);

            // A click on a skeleton puts a box of the gripper on it, the other boxes and the
            // gripper following: the right one takes the first box, the left one brings the
            // gripper back where both boxes are on their places.
            ClickSequencingView(600, 150);
            // A click on the box at x 600 puts the placement at x 400. A click on the box at x 200
            // then moves it by the same 400, to x 0.
            Assert.Equal(new[] { 400.0, 300 }, new[] { helper.FindPlacement(layerStyleId, 1, 1).Coordinates.X, helper.FindPlacement(layerStyleId, 1, 1).Coordinates.Y });
            ClickSequencingView(200, 150);
            Placement first = helper.FindPlacement(layerStyleId, 1, 1);
            Assert.Equal(new[] { 0.0, 300 }, new[] { first.Coordinates.X, first.Coordinates.Y });
            Assert.Equal(View2DStrings.strCyclePlacementIsValid, page.PlacementStatusText);

            // Zone 1 drops its box; a new placement carries the other one, set to drop high with
            // an approach vector, and zone 2 drops it.
            View2DItem zone1 = DropButton(1);
            // Dropping with zone 1 places one box and leaves 1 to place.
            ClickSequencingView(zone1.CenterPositionX, zone1.CenterPositionY);
            Assert.Equal(1, helper.GetLayerStyleNumberOfBoxLeftToPlace(layerStyleId));
            Click(page, "toolStripButtonAddPlacement");
            // The new placement becomes the selected one and is numbered 2.
            Assert.Equal(2, page.SelectedPlacementId);
            Click(page, "toolStripButtonHighDrop");
            // The dialog sets the vector (-1, 1) and closes with OK on its first answer.
            WithDialog<PlacementApproachVectorForm>(() => Click(page, "toolStripButtonApproachVector"), dialog =>
            {
                dialog.ApproachX = -1;
                dialog.ApproachY = 1;
                dialog.DialogResult = DialogResult.OK;
                return true;
            });
            Placement second = helper.FindPlacement(layerStyleId, 1, 2);
            Assert.Equal(new[] { 1, -1, 1 }, new[] { second.HighDrop, (int)second.ApproachVector.X, (int)second.ApproachVector.Y });
            View2DItem zone2 = DropButton(2);
            ClickSequencingView(zone2.CenterPositionX, zone2.CenterPositionY);

            // After zone 2 drops its box, none is left and the whole pattern passes validation.
            Assert.Equal(0, helper.GetLayerStyleNumberOfBoxLeftToPlace(layerStyleId));
            Assert.Equal(View2DStrings.strCyclePlacementIsValid, page.PlacementStatusText);
            Assert.True(page.ValidatePatternFileData().Valid);
        }

        [Fact]
        public void TheChosenPickSetsTheCyclesPick()
        {
            PlaceSequencingEditor page = patternEditor.placeSequencingEditor;
            Click(page, "toolStripButtonAddCycle");
            GripperPickTableEntry chosen = null;

            WithDialog<PickSelectionForm>(() => Click(page, "toolStripButtonPickSelection"), dialog =>
            {
                ListBox picks = Field<ListBox>(dialog, "listBoxPicks");
                // An entry that picks a single box; the assertions then compare the cycle's pick
                // with this entry's center and orientation.
                chosen = picks.Items.Cast<GripperPickTableEntry>().First(entry => entry.nbBox == 1);
                picks.SelectedItem = chosen;
                dialog.DialogResult = DialogResult.OK;
                return true;
            });

            LayerBuildCycle cycle = helper.FindCycle(layerStyleId, 1);
            Assert.Equal(1, helper.GetRowsPackageCount(cycle.PickInformation.Rows));
            Assert.Equal(new[] { chosen.rectOfValidPosition.centerX, chosen.rectOfValidPosition.centerY, chosen.orientation },
                new[] { cycle.PickInformation.Coordinates.X, cycle.PickInformation.Coordinates.Y, cycle.PickInformation.Coordinates.Orientation });
        }

        [Fact]
        public void TheAutoSequencingDialogListsTheLayerStylesFound()
        {
            int listed = -1, afterReset = -1;
            bool searchEnded = false;
            WithDialog<AutoSequencingForm>(() => Click(patternEditor.placeSequencingEditor, "toolStripButtonAutoSequencing"), dialog =>
            {
                PatternFileHelper.LayerStyleResearchInfo searchInfo = helper.GetLayerStyleSearchInfo(layerStyleId);
                ListBox picks = Field<ListBox>(dialog, "listBoxPicks");
                // While no search thread exists yet, the search is started and the dialog is
                // answered again on a later call.
                if (searchInfo.thread == null)
                {
                    Field<Button>(dialog, "buttonStartSearch").PerformClick();
                    return false;
                }
                // Waits until the search thread reports that it has stopped.
                if (searchInfo.bThreadRunning)
                    return false;
                if (!searchEnded)
                {
                    // The last solutions reach the list through the form's message queue: count
                    // them on the next tick.
                    searchEnded = true;
                    return false;
                }
                listed = picks.Items.Count;
                Field<Button>(dialog, "buttonStopSearch").PerformClick();
                Field<Button>(dialog, "buttonResetSearch").PerformClick();
                // Reset empties the list, which is read right after the click.
                afterReset = picks.Items.Count;
                return true;
            });

            // Both boxes in one cycle, or one box in each of two cycles, in either order.
            Assert.Equal(3, listed);
            Assert.Equal(0, afterReset);
        }

        [Fact]
        public void ThePalletBuildPageStacksLayersAndDrawsThem()
        {
            int cycleIndex = 0;
            // The cycle and its two zone actions are made through the helper's commands, not
            // through the sequencing page.
            helper.CommandAddNewCycle(layerStyleId, VirtualGripperId, ref cycleIndex);
            helper.CommandCyclePlacementSetGripperZoneAction(layerStyleId, cycleIndex, 1, 1, 1);
            helper.CommandCyclePlacementSetGripperZoneAction(layerStyleId, cycleIndex, 1, 2, 1);
            PalletBuildEditor page = patternEditor.palletBuildEditor;
            patternEditor.SetSelectedControlByName(page.Name);
            Assert.Same(page, patternEditor.SelectedControl);
            ComboBox layerStyles = Field<ComboBox>(page, "comboBoxLayerStyle");
            ListBox layers = Field<ListBox>(page, "listBoxLayers");
            Label totalHeight = Field<Label>(page, "labelTotalHeight");
            int palletStyle = helper.GetPalletLayerStyle().LayerStyleIndex;

            // Adds the pallet layer style and then the box style twice, each one chosen in the
            // combo box before Add is pressed.
            foreach (int style in new[] { palletStyle, layerStyleId, layerStyleId })
            {
                layerStyles.SelectedItem = helper.FindLayerStyle(style);
                Field<Button>(page, "buttonAddLayer").PerformClick();
            }
            Assert.Equal(3, layers.Items.Count);
            // The total is 550 for three layers and 350 after one box layer is removed, so each
            // box layer adds 200 and the pallet layer 150.
            Assert.EndsWith(": 550", totalHeight.Text);
            Func<int, int> drawnPixels = count =>
            {
                // Counts the pixels of a 200 by 150 render that differ from white.
                using (Bitmap image = page.Get3DViewImage(200, 150))
                {
                    return Enumerable.Range(0, 200 * 150).Count(i => image.GetPixel(i % 200, i / 200).ToArgb() != Color.White.ToArgb());
                }
            };
            int threeLayers = drawnPixels(3);

            // Index 1 is the first box layer, so the pallet layer stays first.
            layers.SelectedIndex = 1;
            Field<Button>(page, "buttonRemoveLayer").PerformClick();
            Assert.Equal(new[] { palletStyle, layerStyleId }, helper.listOfLayers.Select(l => l.LayerStyleIndex));
            Assert.EndsWith(": 350", totalHeight.Text);
            // With fewer layers fewer pixels are drawn, but still at least one.
            Assert.InRange(drawnPixels(2), 1, threeLayers - 1);

            // A maximum below the build is kept and reported by the validation.
            Field<TextBox>(page, "textBoxMaxBuildHeight").Text = "300";
            // UpdateData(true) copies the text box into the pattern. The value 300 is kept even
            // though the build is 350 high, and validation reports it.
            page.UpdateData(true);
            Assert.Equal(300, helper.patternInfo.MaxBuildHeight);
            Assert.Equal("PatternFileHelper_HeightExceeded", page.ValidatePatternFileData().Message);

            string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(directory);
            try
            {
                // Single() expects only one image, for the box layer style. It is named after that
                // style's position in listOfLayerStyles plus one and has the requested size.
                page.SaveLayerStylesImages(Path.Combine(directory, "out"), 120, 90);
                string image = Directory.GetFiles(directory).Single();
                Assert.Equal("out_LS" + (helper.listOfLayerStyles.IndexOf(helper.FindLayerStyle(layerStyleId)) + 1) + ".png", Path.GetFileName(image));
                using (var bitmap = new Bitmap(image))
                {
                    Assert.Equal(new Size(120, 90), bitmap.Size);
                }
            }
            finally
            {
                // Removed with its contents even when an assertion fails.
                Directory.Delete(directory, true);
            }
        }
    }
}
