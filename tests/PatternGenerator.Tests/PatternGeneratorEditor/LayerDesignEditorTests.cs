/*
 * Works the layers design page of a pattern editor that the constructor opens on PatternFixture's
 * cell 1, along with the predefined layer style form. Toolbar buttons, and the key and mouse
 * overrides of the 2D view, are driven by reflection, then the pattern's layer styles and the
 * page's validation are checked. xUnit makes a new instance for each test, so every test gets its
 * own ProgramWindow from the field initializer, closed again in Dispose. Tests of predefined
 * styles work in a temporary copy of the shipped folder, add XML styles to it, and delete it at
 * the end.
 */
using System;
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

namespace PatternGenerator.Tests.PatternGeneratorEditor
{
    /// <summary>
    /// The layers design page of a new pattern with the fixture's box (400 x 300) and pallet
    /// (1200 x 800), as a user works it: its buttons, its list, and the keys and contextual menu
    /// of its 2D view.
    /// </summary>
    [Collection("WinForms")]
    public class LayerDesignEditorTests : IDisposable
    {
        readonly ProgramWindow host = new ProgramWindow(PatternFixture.CreateDataSet());
        readonly PatternEditor editor;
        readonly LayerDesignEditor design;
        readonly View2DControl view;

        public LayerDesignEditorTests()
        {
            editor = host.AddPattern(PatternFixture.CellId);
            PatternComponentsEditor components = editor.patternComponentsEditor;
            // Picks the first box, pallet, infeed and build station on the components page, then
            // switches to tab 1, the layers design page, before that page and its view are
            // fetched.
            ProgramWindow.Find<ComboBox>(components, "comboBoxBox").SelectedIndex = 0;
            ProgramWindow.Find<ComboBox>(components, "comboBoxPallet").SelectedIndex = 0;
            ProgramWindow.Find<ComboBox>(components, "comboBoxInfeedStation").SelectedIndex = 0;
            ProgramWindow.Find<ComboBox>(components, "comboBoxBuildStation").SelectedIndex = 0;
            ProgramWindow.Tabs(editor).SelectedIndex = 1;
            design = editor.layerDesignEditor;
            view = ProgramWindow.Find<View2DControl>(design, "view2DControl");
        }

        public void Dispose()
        {
            host.Dispose();
        }

        PatternFileHelper Pattern => editor.PatternFileHelper;

        void Button(string name)
        {
            // The toolbar item is found by its name; DoEvents lets the page update before the
            // asserts.
            ProgramWindow.Find<ToolStrip>(design, "toolStrip").Items[name].PerformClick();
            Application.DoEvents();
        }

        static void Raise(Control target, string method, EventArgs args)
        {
            // Looks up the protected Control override taking exactly the runtime type of args, so
            // a KeyEventArgs picks OnKeyUp(KeyEventArgs) and a MouseEventArgs the mouse overloads.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(target, new object[] { args });
        }

        void Key(Keys key)
        {
            // The view acts on key up; the refresh redraws it before the canvas is checked.
            Raise(view, "OnKeyUp", new KeyEventArgs(key));
            view.Refresh();
        }

        void Mouse(MouseButtons button, double worldX, double worldY)
        {
            // The page's private context gives the centre and scale that map world millimetres to
            // view pixels, with Y negated for the screen.
            View2DContext context = (View2DContext)typeof(LayerDesignEditor).GetField("view2DContextLayerStyleDesign", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(design);
            int x = (int)Math.Round(view.Width / 2.0 + (worldX - context.CenterPositionX) * context.Scale);
            int y = (int)Math.Round(view.Height / 2.0 - (worldY - context.CenterPositionY) * context.Scale);
            // A press and a release at the same point make one click.
            Raise(view, "OnMouseDown", new MouseEventArgs(button, 1, x, y, 0));
            Raise(view, "OnMouseUp", new MouseEventArgs(button, 1, x, y, 0));
        }

        /// <summary>Right-clicks the world point and clicks the contextual menu's entry.</summary>
        void MenuCommand(double worldX, double worldY, string text)
        {
            Mouse(MouseButtons.Right, worldX, worldY);
            // The entry is found by its text. After the menu is closed, its protected OnMouseUp is
            // raised with a left button to stand in for the click.
            ToolStripItem entry = view.ContextualMenu.Items.Cast<ToolStripItem>().Single(it => it.Text == text);
            view.ContextualMenu.Close();
            typeof(ToolStripItem).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(entry, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            view.Refresh();
        }

        /// <summary>A temporary folder holding the shipped predefined layer styles.</summary>
        static string CopyOfPredefinedLayerStyles()
        {
            // A random folder name keeps each test's copy apart.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(LayerDesignEditor.PredefinedLayerStylesFolder))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            return folder;
        }

        [Fact]
        public void LayerStylesAndTheirBoxesAreEditedOnThePage()
        {
            Button("toolStripButtonAddLayerStyle");
            LayerStyle layerStyle = Pattern.listOfLayerStyles.Single(Pattern.IsBoxOrBagLayerStyle);
            Assert.Same(layerStyle, design.ListBoxLayerStyles.SelectedItem);
            Assert.Same(layerStyle, editor.placeSequencingEditor.ToolStripComboBoxLayerStyle.SelectedItem);

            // UpdateData(true) moves the typed name into the layer style, and the list shows the
            // new name.
            ProgramWindow.Find<TextBox>(design, "textBoxName").Text = "Columns";
            editor.UpdateData(true);
            Assert.Equal("Columns", layerStyle.LayerStyleName);
            Assert.Equal("Columns", design.ListBoxLayerStyles.Items[0].ToString());

            // The first box goes to the origin, half off the pallet; centred on it, it is inside.
            Key(Keys.Insert);
            string collision = string.Format(ProgramWindow.Text("PatternFileHelper_LayerStyleCanvasCollision"), "Columns");
            Assert.Contains(collision, design.ValidatePatternFileData().Message);
            // Select all, then C, puts the box at 600, 400, the centre of the 1200 x 800 pallet,
            // which clears the collision.
            design.OnCommandSelectAll();
            Key(Keys.C);
            Assert.True(design.ValidatePatternFileData().Valid);
            LayerStyleCanvasPackage first = layerStyle.Canvas.ListOfPackages[0];
            Assert.Equal(new[] { 600.0, 400 }, new[] { first.X, first.Y });

            // A box added 100 mm to the right of the first one (x 400 to 800) overlaps it.
            MenuCommand(900, 400, View2DStrings.strAddBox);
            Assert.Equal(2, layerStyle.Canvas.ListOfPackages.Count);
            Assert.Contains(collision, design.ValidatePatternFileData().Message);
            // The first box spans x 400 to 800, so x 1000 lies on the new box only; it is selected
            // and Delete removes it.
            Mouse(MouseButtons.Left, 1000, 400);
            Key(Keys.Delete);
            Assert.Single(layerStyle.Canvas.ListOfPackages);
            Assert.True(design.ValidatePatternFileData().Valid);

            // A second layer style is the one shown, here and on the place sequencing page.
            Button("toolStripButtonAddLayerStyle");
            LayerStyle second = Pattern.listOfLayerStyles.Where(Pattern.IsBoxOrBagLayerStyle).Last();
            Assert.Same(second, design.ListBoxLayerStyles.SelectedItem);
            Assert.Same(second, editor.placeSequencingEditor.ToolStripComboBoxLayerStyle.SelectedItem);
            // Removing the second style selects the first one again.
            Button("toolStripButtonRemoveLayerStyle");
            Assert.Same(layerStyle, design.ListBoxLayerStyles.SelectedItem);

            // With no box layer style left, validation asks for one.
            Button("toolStripButtonRemoveLayerStyle");
            Assert.Empty(Pattern.listOfLayerStyles.Where(Pattern.IsBoxOrBagLayerStyle));
            Assert.Empty(design.ListBoxLayerStyles.Items);
            Assert.Equal(ProgramWindow.Text("PatternFileHelper_LayerStyleMustBeDefined"), design.ValidatePatternFileData().Message);
        }

        [Fact]
        public void APredefinedLayerStyleBecomesALayerStyleOfThePattern()
        {
            // OK accepts the form's default selection.
            Dialogs.Answer(DialogResult.OK, () => Button("toolStripButtonPredefinedLayerStyle"));

            LayerStyle layerStyle = Pattern.listOfLayerStyles.Single(Pattern.IsBoxOrBagLayerStyle);
            // Resources return key names, so the name is the layer style key followed by 6B.
            Assert.Equal(ProgramWindow.Text("PlaceSequencingEditor_LayerStyle") + "6B", layerStyle.LayerStyleName);
            Assert.Same(layerStyle, design.ListBoxLayerStyles.SelectedItem);
            // Two rows of three boxes, centred on the pallet.
            Assert.Equal(new[] { 200.0, 600, 1000, 200, 600, 1000 }, layerStyle.Canvas.ListOfPackages.Select(p => p.X));
            Assert.Equal(new[] { 250.0, 250, 250, 550, 550, 550 }, layerStyle.Canvas.ListOfPackages.Select(p => p.Y));
            Assert.True(design.ValidatePatternFileData().Valid);
        }

        [Fact]
        public void APredefinedLayerStyleIsCentredOnThePalletPastItsOverhangAndGapXSpacesItsColumns()
        {
            // Worked numbers: three 400 boxes with a 20 gap take 1240, centred on 1200, so 20
            // hangs off each side, within the 25 overhang. The centres are 180, 600 and 1020; the
            // rows are unchanged.
            Pattern.CommandSetPalletOverhang(25);
            Dialogs.Answer(DialogResult.OK, () => Button("toolStripButtonPredefinedLayerStyle"),
                           form => ProgramWindow.Find<TextBox>(form, "textBoxGapX").Text = "20");

            LayerStyle layerStyle = Pattern.listOfLayerStyles.Single(Pattern.IsBoxOrBagLayerStyle);
            Assert.Equal(new[] { 180.0, 600, 1020, 180, 600, 1020 }, layerStyle.Canvas.ListOfPackages.Select(p => p.X));
            Assert.Equal(new[] { 250.0, 250, 250, 550, 550, 550 }, layerStyle.Canvas.ListOfPackages.Select(p => p.Y));
            // Each box of this unturned style keeps Gap X along its length and Gap Y along its width.
            Assert.All(layerStyle.Canvas.ListOfPackages, p => Assert.Equal(new[] { 20.0, 0 }, new[] { p.GapX, p.GapY }));
        }

        [Fact]
        public void NoPredefinedLayerStyleIsAddedWhenNoneIsSelectedAfterGapYChanges()
        {
            // Gap Y is changed and then the selection cleared, and the form is closed with OK.
            Dialogs.Answer(DialogResult.OK, () => Button("toolStripButtonPredefinedLayerStyle"), form =>
            {
                ProgramWindow.Find<TextBox>(form, "textBoxGapY").Text = "10";
                ProgramWindow.Find<ListView>(form, "layerStylesListView").SelectedItems.Clear();
                form.DialogResult = DialogResult.OK;
            });

            Assert.DoesNotContain(Pattern.listOfLayerStyles, Pattern.IsBoxOrBagLayerStyle);
        }

        [Fact]
        public void PredefinedLayerStylesThatDoNotFitThePalletAreLeftOutEvenNextToEachOther()
        {
            string folder = CopyOfPredefinedLayerStyles();
            // Three rows of three boxes (1200 x 900) fit the pallet (1200 x 800) in neither direction.
            foreach (string name in new[] { "Wide1", "Wide2" })
            {
                // Each copy of 6B changes only the row count, or the rows and columns, and reuses
                // 6B's image.
                File.WriteAllText(Path.Combine(folder, name + ".xml"), File.ReadAllText(Path.Combine(folder, "6B.xml")).Replace("<NumRows>2", "<NumRows>3"));
                File.Copy(Path.Combine(folder, "6B.png"), Path.Combine(folder, name + ".png"));
            }
            // Four rows of two boxes (800 x 1200) fit the pallet with its sides swapped, and stay.
            File.WriteAllText(Path.Combine(folder, "Tall.xml"), File.ReadAllText(Path.Combine(folder, "6B.xml")).Replace("<NumRows>2", "<NumRows>4").Replace("<NumCols>3", "<NumCols>2"));
            File.Copy(Path.Combine(folder, "6B.png"), Path.Combine(folder, "Tall.png"));

            using (PredefinedLayerStyleForm form = new PredefinedLayerStyleForm(folder, Pattern, new KeyNameResourceManager(), null))
            {
                form.SetBoxAndPalletDimensions(400, 300, 1200, 800, 0, 0, 0, 0);
                form.Show();
                // This count of 2, and the count of 1 when only a broken file is added, show the
                // shipped copy gives one style: both wide ones are dropped and Tall is kept.
                Assert.Equal(2, form.PredefinedLayerStyleCount);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ASegmentAlignedOnThePreviousSegmentsCentreIsCentredOnIt()
        {
            string folder = CopyOfPredefinedLayerStyles();
            // A row of three boxes, then one box below it on the row's centre.
            string segment = "<Segment><SegmentNum>{0}</SegmentNum><NumRows>1</NumRows><NumCols>{1}</NumCols><BaseRotation>0</BaseRotation><SpreadtoSegment>False</SpreadtoSegment>"
                           + "<SegmentAlignment>4</SegmentAlignment><ExtendSegmentInY>True</ExtendSegmentInY><ExtendInNegative>{2}</ExtendInNegative></Segment>";
            // Two segments: a row of three boxes, then a single box with ExtendInNegative set,
            // both with alignment 4.
            File.WriteAllText(Path.Combine(folder, "Centred.xml"), "<Root><PatternName>Centred</PatternName><NumLayers>1</NumLayers><Centered>True</Centered>"
                              + string.Format(segment, 1, 3, "False") + string.Format(segment, 2, 1, "True") + "</Root>");
            // 6B's image is reused and its XML removed, so Centred is the only style the form can
            // offer.
            File.Move(Path.Combine(folder, "6B.png"), Path.Combine(folder, "Centred.png"));
            File.Delete(Path.Combine(folder, "6B.xml"));

            using (PredefinedLayerStyleForm form = new PredefinedLayerStyleForm(folder, Pattern, new KeyNameResourceManager(), null))
            {
                form.SetBoxAndPalletDimensions(400, 300, 1200, 800, 0, 0, 0, 0);
                Dialogs.Answer(DialogResult.OK, () => form.ShowDialog());
                // Worked numbers: the two rows, 600 high, are centred on 800, giving Y 550 for the
                // row of three and 250 for the single box beneath it at the row's centre X of 600.
                Assert.Equal(new[] { 200.0, 600, 1000, 600 }, form.LayerStyleCanvas.ListOfPackages.Select(p => p.X));
                Assert.Equal(new[] { 550.0, 550, 550, 250 }, form.LayerStyleCanvas.ListOfPackages.Select(p => p.Y));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void APredefinedLayerStyleThatDoesNotValidateIsLeftOut()
        {
            string folder = CopyOfPredefinedLayerStyles();
            // The segment gives columns but no rows, so this style fails validation.
            File.WriteAllText(Path.Combine(folder, "NoRows.xml"), "<Root><PatternName>NoRows</PatternName><Segment><NumCols>2</NumCols></Segment></Root>");
            File.Copy(Path.Combine(folder, "6B.png"), Path.Combine(folder, "NoRows.png"));

            using (PredefinedLayerStyleForm form = new PredefinedLayerStyleForm(folder, Pattern, new KeyNameResourceManager(), null))
            {
                form.SetBoxAndPalletDimensions(400, 300, 1200, 800, 0, 0, 0, 0);
                form.Show();
                // Only the shipped style is counted; NoRows is left out.
                Assert.Equal(1, form.PredefinedLayerStyleCount);
            }
            Directory.Delete(folder, true);
        }
    }
}
