/*
 * Holds the working copy of one palletizing pattern: ids and dataset rows for the box, pallet,
 * slipsheets, cell, stations and gripper, plus its layer styles and layers. Create,
 * CreateFromPatternFile and Load each produce an XmlPatternFile, pass it to
 * AllocateMissingDataStructures and then LoadPatternData, which picks ids out of the package and
 * station lists, sorts the layer styles into slots, copies the layers and finishes with
 * SyncWithDataset and UpdateBuildHeightAndWeight. Save goes the other way: SavePatternData
 * rebuilds an XmlPatternFile from the dataset rows and lists, and XmlSerializerTool writes it out.
 * The bToOutputFile flag chooses between the pattern-file form, which keeps empty slipsheet slots,
 * and a form that adds virtual grippers and drops those slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.PatternFileManager
{
    public partial class PatternFileHelper
    {
        /// <summary>
        /// Gives the dataset passed to the constructor; no method here replaces it afterwards.
        /// </summary>
        public PalletizationDataSet PalletizationDataSet { get { return palletizationDataSet; } }

        /// <summary>
        /// Reads boxPackageId, which LoadPatternData sets to the PackageIndex of the first box-type
        /// package in the file; 0 means none was found.
        /// </summary>
        public int BoxId { get { return boxPackageId; } }

        /// <summary>
        /// The setter only writes the field; the next LoadPatternData overwrites it from
        /// PatternInfo.CellID.
        /// </summary>
        public int CellId { get { return cellId; } set { cellId = value; } }

        public int GripperId { get { return gripperId; } set { gripperId = value; } }

        public int InfeedStationId { get { return infeedStationId; } }

        public int BuildStationId { get { return buildStationId; } }

        public int PalletId { get { return palletPackageId; } }

        /// <summary>
        /// These setters change only the ids; SavePatternData writes slipsheet packages from
        /// slipsheetPackageRow1 and slipsheetPackageRow2, not from these values.
        /// </summary>
        public int SlipsheetId1 { get { return slipSheetPackageId1; } set { slipSheetPackageId1 = value; } }

        public int SlipsheetId2 { get { return slipSheetPackageId2; } set { slipSheetPackageId2 = value; } }

        /// <summary>
        /// Change notifications for subscribers; none of the methods in this file raises them.
        /// </summary>
        public event EventHandler<EventArgs> BoxChangedEvent;
        public event EventHandler<EventArgs> PalletChangedEvent;
        public event EventHandler<EventArgs> SlipsheetChangedEvent;
        public event EventHandler<EventArgs> GripperChangedEvent;
        public event EventHandler<EventArgs> VirtualGripperChangedEvent;
        public event EventHandler<EventArgs> CellChangedEvent;
        public event EventHandler<EventArgs> InfeedStationChangedEvent;
        public event EventHandler<EventArgs> BuildStationChangedEvent;
        public event EventHandler<EventArgs> BoxLabelsOutChangedEvent;
        public event EventHandler<EventArgs> PalletOverhangChangedEvent;
        public event EventHandler<EventArgs> InfeedStopperOffsetChangedEvent;
        public event EventHandler<EventArgs> ApproachVectorMagnitudeChangedEvent;
        public event EventHandler<EventArgs> UserDefinedDataChangedEvent;
        public event EventHandler<EventArgs> PatternChanged;
        public event LayerStyleEventHandler LayerStyleAdded;
        public event LayerStyleEventHandler LayerStyleRemoved;
        public event LayerStyleEventHandler LayerStyleChanged;
        public event LayerEventHandler LayerAdded;
        public event LayerEventHandler LayerRemoved;

        /// <summary>
        /// Keyed by LayerStyle instance, so an entry belongs to one specific style object.
        /// </summary>
        private System.Collections.Generic.Dictionary<LayerStyle, LayerStyleResearchInfo> dictionnaryOfLayerStyleResearchInfo = new System.Collections.Generic.Dictionary<LayerStyle, LayerStyleResearchInfo>();
        private List<GripperPickTableEntry> listOfGripperPickTableEntry = null;
        private int virtualGripperIdFilter = 0;
        private PickInformation pickInformationFilter = null;
        private LayerBuildCycle lastAddedCycle = null;
        /// <summary>
        /// Cosine of 45 degrees, the square root of two divided by two, kept as a constant.
        /// </summary>
        private double cos45 = 0.7071067811865476;

        private PalletizationDataSet palletizationDataSet = null;
        /// <summary>
        /// Ids use 0 to mean "not assigned"; LoadPatternData resets them to 0 before scanning so
        /// values from a previous pattern cannot survive.
        /// </summary>
        private int patternFileId = 0;
        private int boxPackageId = 0;
        private int bagPackageId = 0;
        private int palletPackageId = 0;
        private int slipSheetPackageId1 = 0;
        private int slipSheetPackageId2 = 0;
        private int palletDispenserId = 0;
        private int slipsheetDispenserId1 = 0;
        private int slipsheetDispenserId2 = 0;
        /// <summary>
        /// A null patternInfo marks "no pattern loaded": Create and CreateFromPatternFile act only
        /// while it is null, and LoadPatternData points it at the loaded file's PatternInfo.
        /// </summary>
        public PatternInfo patternInfo = null;
        public PalletizationDataSet.PatternRow patternInDataSet = null;
        public PalletizationDataSet.PackageRow boxPackageRow = null;
        public PalletizationDataSet.PackageRow palletPackageRow = null;
        public PalletizationDataSet.PackageRow slipsheetPackageRow1 = null;
        public PalletizationDataSet.PackageRow slipsheetPackageRow2 = null;
        public PalletizationDataSet.CellRow cellInDataSet = null;
        /// <summary>
        /// SavePatternData fills GripperInfo only while this row is non-null.
        /// </summary>
        private PalletizationDataSet.GripperRow gripperRow = null;
        public PalletizationDataSet.InfeedStationRow infeedStationInDataSet = null;
        public PalletizationDataSet.BuildStationRow buildStationInDataSet = null;
        public PalletizationDataSet.PalletDispensingStationRow palletDispenserInDataSet = null;
        public PalletizationDataSet.SlipsheetDispensingStationRow slipsheetDispenserInDataSet1 = null;
        public PalletizationDataSet.SlipsheetDispensingStationRow slipsheetDispenserInDataSet2 = null;

        /// <summary>
        /// Both lists start null; the constructor calls Clear on them right after Allocate, so
        /// Allocate has to have created them or construction throws.
        /// </summary>
        public System.Collections.Generic.List<LayerStyle> listOfLayerStyles = null;
        public LayerStyle palletLayerStyle = null;
        public LayerStyle slipSheetLayerStyle1 = null;
        public LayerStyle slipSheetLayerStyle2 = null;
        public System.Collections.Generic.List<Layer> listOfLayers = null;

        public double TotalBuildWeight = 0;
        public double TotalBuildHeight = 0;

        public bool warnDispenserNotDefined = false;

        /// <summary>
        /// Leaves the helper empty: no pattern, no rows and zero ids, ready for Create,
        /// CreateFromPatternFile or Load.
        /// </summary>
        public PatternFileHelper(PalletizationDataSet palletizationDataSet, ProjectConfiguration config)
        {
            // Must run first, because the Clear calls at the end dereference the lists.
            Allocate();
            this.palletizationDataSet = palletizationDataSet;
            projectConfig = config;
            patternInfo = null;
            boxPackageRow = null;
            palletPackageRow = null;
            cellInDataSet = null;
            buildStationInDataSet = null;
            infeedStationInDataSet = null;
            boxPackageId = 0;
            palletPackageId = 0;
            cellId = 0;
            infeedStationId = 0;
            buildStationId = 0;
            listOfLayerStyles.Clear();
            listOfLayers.Clear();
        }

        /// <summary>
        /// Appends, without clearing, one rectangle per PackageInfo, taking center and orientation
        /// from its coordinates and size from the box row. Output order equals input order, so
        /// rectangle i stands for package i, which CreateLayerStyleBoxesAndSqueletonsRectangulars
        /// relies on.
        /// </summary>
        private void CreatePackageInfoRectangulars(List<Rectangular> listOfPackageRect, List<PackageInfo> listOfPackageInfo)
        {
            double length = 1.0;
            double width = 1.0;
            // Without a box row every rectangle falls back to 1 by 1.
            if (boxPackageRow != null)
            {
                length = boxPackageRow.LengthX;
                width = boxPackageRow.WidthY;
            }
            foreach (PackageInfo packageInfo in listOfPackageInfo)
            {
                Rectangular rect = new Rectangular();
                rect.centerX = packageInfo.PackageCoordinates.X;
                rect.centerY = packageInfo.PackageCoordinates.Y;
                rect.orientation = (int)packageInfo.PackageCoordinates.Orientation;
                rect.length = length;
                rect.width = width;
                rect.UpdateLXLY();
                listOfPackageRect.Add(rect);
            }
        }

        /// <summary>
        /// Same construction as CreatePackageInfoRectangulars, but from canvas packages, and each
        /// rectangle also keeps its source package in tag so a match can be traced back to the
        /// canvas entry.
        /// </summary>
        private void CreateLayerStyleCanvaRectangulars(List<Rectangular> listOfPackageRect, List<LayerStyleCanvasPackage> listOfPatternDataCoordinates)
        {
            double length = 1.0;
            double width = 1.0;
            if (boxPackageRow != null)
            {
                length = boxPackageRow.LengthX;
                width = boxPackageRow.WidthY;
            }
            foreach (LayerStyleCanvasPackage canvasPackage in listOfPatternDataCoordinates)
            {
                Rectangular rect = new Rectangular();
                rect.centerX = canvasPackage.X;
                rect.centerY = canvasPackage.Y;
                rect.orientation = (int)canvasPackage.Orientation;
                rect.length = length;
                rect.width = width;
                rect.UpdateLXLY();
                rect.tag = canvasPackage;
                listOfPackageRect.Add(rect);
            }
        }

        /// <summary>
        /// Pairs placed packages with canvas positions. listOfBoxSqueleton receives every canvas
        /// package as a rectangle; then, for each gripper-zone package in each placement of each
        /// cycle, the first matching skeleton is removed and the placement rectangle goes to
        /// listOfBoxes. Each skeleton matches at most once, so the skeletons left over are canvas
        /// positions that no placed package covered. Example: canvas with 4 packages and placements
        /// holding 3 matching gripper-zone packages leaves 1 skeleton and 3 boxes.
        /// </summary>
        private void CreateLayerStyleBoxesAndSqueletonsRectangulars(LayerStyle layerStyle, List<Rectangular> listOfBoxSqueleton, List<Rectangular> listOfBoxes)
        {
            // With no box row neither list is touched.
            if (boxPackageRow != null)
            {
                CreateLayerStyleCanvaRectangulars(listOfBoxSqueleton, layerStyle.Canvas.ListOfPackages);
                foreach (LayerBuildCycle cycle in layerStyle.Cycles)
                {
                    List<Rectangular> placementRects = new List<Rectangular>();
                    foreach (Placement placement in cycle.PlacementInformation.Placements)
                    {
                        // Cleared for each placement so that placementRects[packageIndex] lines up
                        // with placement.Packages[packageIndex].
                        placementRects.Clear();
                        CreatePackageInfoRectangulars(placementRects, placement.Packages);
                        int numPackages = placement.Packages.Count();
                        PackageInfo packageInfo = null;
                        for (int packageIndex = 0; packageIndex < numPackages; packageIndex++)
                        {
                            packageInfo = placement.Packages[packageIndex];
                            // Only packages with GripperZoneAction equal to 1 are matched; the
                            // rest of the placement's rectangles are built but ignored.
                            if (packageInfo.GripperZoneAction == 1)
                            {
                                // Orientation must also match when product labels are considered
                                // and the box has a nonzero label position, or when the box has
                                // any top or bottom overlap. This dereferences patternInfo, so a
                                // pattern must be loaded once such a package exists.
                                bool considerOrientation = (patternInfo.ConsiderProductLabels == 1 && boxPackageRow.LabelPosition != 0)
                                    || boxPackageRow.OverlapTop > 0.0 || boxPackageRow.OverlapBottom > 0.0;
                                foreach (Rectangular squeleton in listOfBoxSqueleton)
                                {
                                    // Calcul.RectangularIsMatching gets the orientation flag and
                                    // 1.0 as its last argument.
                                    if (Calcul.RectangularIsMatching(placementRects[packageIndex], squeleton, considerOrientation, 1.0))
                                    {
                                        listOfBoxes.Add(placementRects[packageIndex]);
                                        // Removing from the list being enumerated is only possible
                                        // because the break follows at once; a further iteration
                                        // would throw InvalidOperationException.
                                        listOfBoxSqueleton.Remove(squeleton);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must be called before Create, which formats the new pattern name through resourceManager
        /// and culture.
        /// </summary>
        public void SetGUIStrings(System.Resources.ResourceManager resourceManager, System.Globalization.CultureInfo culture)
        {
            // These two fields are the state later lookups use; each GetString call below discards
            // its result.
            this.resourceManager = resourceManager;
            this.culture = culture;
            this.resourceManager.GetString("PatternFileHelper_LayersExceedMaxHeight", this.culture);
            this.resourceManager.GetString("PatternFileHelper_LayersExceedMaxWeight", this.culture);
            this.resourceManager.GetString("PatternFileHelper_MaxLayersReached", this.culture);
            this.resourceManager.GetString("PatternFileHelper_NewPatternArg", this.culture);
            this.resourceManager.GetString("PatternFileHelper_PalletLayerStyle", this.culture);
            this.resourceManager.GetString("PatternFileHelper_SlipsheetLayerStyle", this.culture);
            this.resourceManager.GetString("PatternFileHelper_NewLayerStyle", this.culture);
            this.resourceManager.GetString("PatternFileHelper_NullPatternInfo", this.culture);
            this.resourceManager.GetString("PatternFileHelper_EmptyPatternVersion", this.culture);
            this.resourceManager.GetString("PatternFileHelper_EmptyPatternDatabaseGUID", this.culture);
            this.resourceManager.GetString("PatternFileHelper_EmptyPatternID", this.culture);
            this.resourceManager.GetString("PatternFileHelper_EmptyPatternName", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BoxNotDefined", this.culture);
            this.resourceManager.GetString("PatternFileHelper_PalletNotDefined", this.culture);
            this.resourceManager.GetString("PatternFileHelper_InfeedStationNotDefined", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BuildStationNotDefined", this.culture);
            this.resourceManager.GetString("PatternFileHelper_CellNotDefined", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GripperNotDefined", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GrippeVirtualGripperNotDefined", this.culture);
            this.resourceManager.GetString("PatternFileHelper_LayerStyleMustBeDefined", this.culture);
            this.resourceManager.GetString("PatternFileHelper_LayerStyleOneBoxMustBeDefined", this.culture);
            this.resourceManager.GetString("PatternFileHelper_LayerStyleCanvasCollision", this.culture);
            this.resourceManager.GetString("PatternFileHelper_CycleNotFound", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GripperCollisionWithConstraint", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GripperClampsCollisionWithConstraint", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConstraint", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConveyorRolls", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithConveyorSide", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GripperSidewallCollisionWithConstraint", this.culture);
            this.resourceManager.GetString("PatternFileHelper_PickNeedAtLeastOneBox", this.culture);
            this.resourceManager.GetString("PatternFileHelper_PickBoxBadOrientation", this.culture);
            this.resourceManager.GetString("PatternFileHelper_PickBoxBadPosition", this.culture);
            this.resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BoxesCollisionWithConstraint", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BoxesCollisionWithBoxes", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BoxesCollisionWithClamps", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BoxesCollisionWithSidewall", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BoxSharedMoreOneZone", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BoxInterferringWithGripperZone", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BoxOutOfReach", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BoxNeedIntersectEnough", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GripperZoneNotCovered", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BoxesTooSmallForGripper", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BoxesTooBigForGripper", this.culture);
            this.resourceManager.GetString("PatternFileHelper_PlacementNotFound", this.culture);
            this.resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNumPlacementNum", this.culture);
            this.resourceManager.GetString("PatternFileHelper_BoxesNotMatchSkeleton", this.culture);
            this.resourceManager.GetString("PatternFileHelper_PlaceSequencingNotFinished", this.culture);
            this.resourceManager.GetString("PatternFileHelper_InvalidInfeedStation", this.culture);
            this.resourceManager.GetString("PatternFileHelper_InvalidBuildStation", this.culture);
            this.resourceManager.GetString("PatternFileHelper_InvalidGripper", this.culture);
            this.resourceManager.GetString("PatternFileHelper_LayerStyleOneBuildCycle", this.culture);
            this.resourceManager.GetString("PatternFileHelper_LayerStyleNum", this.culture);
            this.resourceManager.GetString("PatternFileHelper_NoLayer", this.culture);
            this.resourceManager.GetString("PatternFileHelper_HeightExceeded", this.culture);
            this.resourceManager.GetString("PatternFileHelper_WeightExceeded", this.culture);
            this.resourceManager.GetString("PatternFileHelper_VirtualGripperNotFound", this.culture);
            this.resourceManager.GetString("PatternFileHelper_VirtualGripperZoneNotFound", this.culture);
            this.resourceManager.GetString("PatternFileHelper_VirtualGripperZoneGripAreaNotFound", this.culture);
            this.resourceManager.GetString("PatternFileHelper_PackageCenterControlX", this.culture);
            this.resourceManager.GetString("PatternFileHelper_PackageCenterControlY", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GripperForksCollisionWithBoxes", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GripperForksConstraintCollisionWithBoxes", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GripperForksConstraintCollisionWithConstraint", this.culture);
            this.resourceManager.GetString("PatternFileHelper_GripAreaMoreOneBox", this.culture);
        }

        /// <summary>
        /// Starts a brand-new pattern in the given cell, adds its row to the Pattern table and
        /// loads it as the current pattern. Returns false, changing nothing, when a pattern is
        /// already loaded or there is no dataset.
        /// </summary>
        public bool Create(int cellID)
        {
            bool created = false;
            // patternInfo being null is the "nothing loaded" condition.
            if (patternInfo == null && palletizationDataSet != null)
            {
                XmlPatternFile xmlPatternFile = new XmlPatternFile();

                xmlPatternFile.PatternInfo = new PatternInfo();
                // Reads the first row of the Database table, so that table needs at least one row
                // with a GUID string that Guid can parse.
                xmlPatternFile.PatternInfo.DatabaseGUID = new Guid(palletizationDataSet.Database.Rows[0]["GUID"].ToString());
                // Local time in sortable form, such as year-month-day, a literal T, then 24-hour
                // hours, minutes and seconds.
                xmlPatternFile.PatternInfo.Creation = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
                xmlPatternFile.PatternInfo.PC_SoftwareVersion = PalletizationDataSet.CurrentPCVersion.ToString(3);
                xmlPatternFile.PatternInfo.Version = PalletizationDataSet.CurrentVersion.ToString(3);
                // The default approach vector magnitude depends on the project's dimension unit:
                // 100.0 for millimeters and 127.0 for any other unit.
                if (projectConfig.Units[Globals.Quantity.Dimensions] == Globals.Unit.Millimeter)
                {
                    xmlPatternFile.PatternInfo.ApproachVectorMagnitude = 100.0;
                }
                else
                {
                    xmlPatternFile.PatternInfo.ApproachVectorMagnitude = 127.0;
                }
                xmlPatternFile.PatternInfo.UserDefinedValue1 = "0";
                xmlPatternFile.PatternInfo.UserDefinedValue2 = "0";
                xmlPatternFile.PatternInfo.UserDefinedValue3 = "0";
                xmlPatternFile.PatternInfo.UserDefinedValue4 = "0";
                xmlPatternFile.PatternInfo.MaxBuildHeight = projectConfig.MaxBuildHeight;
                xmlPatternFile.PatternInfo.MaxBuildWeight = projectConfig.MaxBuildWeight;
                PalletizationDataSet.CellRow cellRow;
                // A positive cellID selects that cell; 0 or a negative value falls back to the
                // first row of the Cell table.
                if (cellID > 0)
                {
                    cellRow = palletizationDataSet.Cell.FindByCellID(cellID);
                }
                else
                {
                    cellRow = palletizationDataSet.Cell.FirstOrDefault();
                }
                // Adding the row gives it its PatternFileID; the "New Pattern" name is a
                // placeholder overwritten just below.
                PalletizationDataSet.PatternRow patternRow = palletizationDataSet.Pattern.AddPatternRow(cellRow, "New Pattern", @".\Patterns");
                // The name comes from the localized format string with the new PatternFileID as
                // its argument.
                string name = string.Format(resourceManager.GetString("PatternFileHelper_NewPatternArg", culture), patternRow.PatternFileID);
                patternRow.Name = name;
                // The id is appended with no separator, so for id 12 the path becomes
                // .\Patterns12.
                patternRow.Path += patternRow.PatternFileID.ToString();
                xmlPatternFile.PatternInfo.PatternFileID = patternRow.PatternFileID;
                xmlPatternFile.PatternInfo.PatternID = patternRow.PatternFileID.ToString();
                xmlPatternFile.PatternInfo.PatternName = patternRow.Name;
                xmlPatternFile.PatternInfo.CellID = patternRow.CellID;

                // The new file carries PatternInfo but no packages, stations, layer styles or
                // layers, so LoadPatternData leaves every package and station id at 0.
                AllocateMissingDataStructures(xmlPatternFile);
                LoadPatternData(xmlPatternFile);
                created = true;
            }
            return created;
        }

        /// <summary>
        /// Starts a new pattern in the given cell as a copy of another helper's current pattern.
        /// The source is serialized into a fresh XmlPatternFile, identity fields are replaced with
        /// those of a newly added Pattern row, and the result is loaded here. Returns false,
        /// changing nothing, when this helper already holds a pattern or has no dataset.
        /// </summary>
        public bool CreateFromPatternFile(int cellID, PatternFileHelper helper)
        {
            bool created = false;
            // Only the target helper is checked; helper must have a loaded pattern, since its
            // patternInfo is read below.
            if (patternInfo == null && palletizationDataSet != null)
            {
                XmlPatternFile xmlPatternFile = new XmlPatternFile();
                // Runs before helper.SavePatternData, which adds to the file's package, station,
                // layer style and layer lists.
                AllocateMissingDataStructures(xmlPatternFile);
                // bToOutputFile is false, so the copy keeps empty slipsheet package and dispenser
                // slots and carries no virtual grippers.
                helper.SavePatternData(xmlPatternFile, false);

                // Version, creation time and database GUID are restamped, while the rest of
                // PatternInfo, such as the approach vector and user values, stays as copied from
                // the source.
                xmlPatternFile.PatternInfo.DatabaseGUID = new Guid(palletizationDataSet.Database.Rows[0]["GUID"].ToString());
                xmlPatternFile.PatternInfo.Creation = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
                xmlPatternFile.PatternInfo.PC_SoftwareVersion = PalletizationDataSet.CurrentPCVersion.ToString(3);
                xmlPatternFile.PatternInfo.Version = PalletizationDataSet.CurrentVersion.ToString(3);
                PalletizationDataSet.CellRow cellRow;
                if (cellID > 0)
                {
                    cellRow = palletizationDataSet.Cell.FindByCellID(cellID);
                }
                else
                {
                    cellRow = palletizationDataSet.Cell.FirstOrDefault();
                }
                PalletizationDataSet.PatternRow patternRow = palletizationDataSet.Pattern.AddPatternRow(cellRow, "New Pattern", @".\Patterns");
                // The copy's name is the source name plus the new id in parentheses: a source
                // named Pallet A with new id 7 gives "Pallet A (7)".
                string name = helper.patternInfo.PatternName + " (" + patternRow.PatternFileID.ToString() + ")";
                patternRow.Name = name;
                patternRow.Path += patternRow.PatternFileID.ToString();
                xmlPatternFile.PatternInfo.PatternFileID = patternRow.PatternFileID;
                xmlPatternFile.PatternInfo.PatternID = patternRow.PatternFileID.ToString();
                xmlPatternFile.PatternInfo.PatternName = patternRow.Name;
                // When the target cell differs from the source's, the source's stations cannot
                // apply to it, so the cell is switched and all stations and the build-station
                // reference are dropped; LoadPatternData then leaves every station id at 0.
                if (xmlPatternFile.PatternInfo.CellID != patternRow.CellID)
                {
                    xmlPatternFile.PatternInfo.CellID = patternRow.CellID;
                    xmlPatternFile.PatternInfo.CellName = cellRow.Name;
                    xmlPatternFile.PatternInfo.BuildStationID = 0;
                    xmlPatternFile.PatternInfo.BuildStationName = string.Empty;
                    xmlPatternFile.StationsInfo.Stations.Clear();
                }
                // The copy becomes this helper's current pattern.
                LoadPatternData(xmlPatternFile);
                created = true;
            }
            return created;
        }

        /// <summary>
        /// Replaces the current pattern with the contents of an XML pattern file. It returns true
        /// on every path that returns, whatever the package comparison reports.
        /// </summary>
        public bool Load(string filePath)
        {
            XmlPatternFile xmlPatternFile = new XmlPatternFile();
            object objXmlPatternFile = xmlPatternFile;
            // The file is deserialized into the object passed by ref, which is then cast back to
            // XmlPatternFile.
            XmlSerializerTool.DeserializeXmlFileToObject(filePath, ref objXmlPatternFile);
            xmlPatternFile = (XmlPatternFile)objXmlPatternFile;
            // Runs before LoadPatternData on the deserialized object, the same order Create and
            // CreateFromPatternFile use.
            AllocateMissingDataStructures(xmlPatternFile);
            LoadPatternData(xmlPatternFile);
            bool bPlreSaved = false;
            // Runs after LoadPatternData, so the new pattern is already loaded when the file's
            // packages are compared with the database.
            ComparePackagesListWithDatabase(xmlPatternFile.PackagesInfo.Packages, out bPlreSaved);
            return true;
        }

        /// <summary>
        /// Makes the given file the current pattern. patternInfo becomes the file's own PatternInfo
        /// object, not a new one. Ids, style slots and lists are rebuilt from scratch;
        /// SyncWithDataset and UpdateBuildHeightAndWeight run last, so they see the complete new
        /// state.
        /// </summary>
        private void LoadPatternData(XmlPatternFile xmlPatternFile)
        {
            patternInfo = xmlPatternFile.PatternInfo;
            patternFileId = xmlPatternFile.PatternInfo.PatternFileID;
            cellId = xmlPatternFile.PatternInfo.CellID;
            
            // All four package ids are reset so a file missing one of these packages leaves it at
            // 0 instead of keeping the previous pattern's value.
            boxPackageId = 0;
            palletPackageId = 0;
            slipSheetPackageId1 = 0;
            slipSheetPackageId2 = 0;
            int iSlip = 0;
            // First match wins for box, of either cardboard type, and for pallet, and the first
            // two slipsheets fill slots 1 and 2 in file order; later ones are ignored. Example:
            // packages box 5, slipsheet 9, box 6, slipsheet 11, slipsheet 14 give box 5, slipsheet
            // ids 9 and 11. Because 0 also means "not found", a first box with PackageIndex 0
            // leaves the slot open for a later box.
            foreach (var package in xmlPatternFile.PackagesInfo.Packages)
            {
                if ((package.PackageType == PalletizationDataSet.PackageTypeEnum.CARDBOARD_BOX || package.PackageType == PalletizationDataSet.PackageTypeEnum.CARDBOARD_BOX_ECONOMICAL) && boxPackageId == 0)
                {
                    boxPackageId = package.PackageIndex;
                }
                else if (package.PackageType == PalletizationDataSet.PackageTypeEnum.PALLET && palletPackageId == 0)
                {
                    palletPackageId = package.PackageIndex;
                }
                else if (package.PackageType == PalletizationDataSet.PackageTypeEnum.SLIPSHEET && iSlip == 0)
                {
                    slipSheetPackageId1 = package.PackageIndex;
                    iSlip++;
                }
                else if (package.PackageType == PalletizationDataSet.PackageTypeEnum.SLIPSHEET && iSlip == 1)
                {
                    slipSheetPackageId2 = package.PackageIndex;
                    iSlip++;
                }
            }
            // Stations follow the same first-match rule, with slipsheet dispensers filling two
            // slots in file order; iSlip is reset so the slot count restarts.
            buildStationId = 0;
            infeedStationId = 0;
            palletDispenserId = 0;
            slipsheetDispenserId1 = 0;
            slipsheetDispenserId2 = 0;
            iSlip = 0;
            foreach (var station in xmlPatternFile.StationsInfo.Stations)
            {
                if (station.StationType == PalletizationDataSet.StationTypeEnum.BUILD_STATION && buildStationId == 0)
                {
                    buildStationId = station.StationID;
                }
                else if (station.StationType == PalletizationDataSet.StationTypeEnum.INFEED && infeedStationId == 0)
                {
                    infeedStationId = station.StationID;
                }
                else if (station.StationType == PalletizationDataSet.StationTypeEnum.PALLET_DISP && palletDispenserId == 0)
                {
                    palletDispenserId = station.StationID;
                }
                else if (station.StationType == PalletizationDataSet.StationTypeEnum.SLIPSHEET_DISP && iSlip == 0)
                {
                    slipsheetDispenserId1 = station.StationID;
                    iSlip++;
                }
                else if (station.StationType == PalletizationDataSet.StationTypeEnum.SLIPSHEET_DISP && iSlip == 1)
                {
                    slipsheetDispenserId2 = station.StationID;
                    iSlip++;
                }
            }
            // Style slots are cleared so styles from the previous pattern cannot stay assigned.
            palletLayerStyle = null;
            slipSheetLayerStyle1 = null;
            slipSheetLayerStyle2 = null;
            listOfLayerStyles.Clear();
            iSlip = 0;
            // Every style, including pallet and slipsheet styles, goes into listOfLayerStyles in
            // file order; the slots only point at some of them.
            foreach (LayerStyle layerStyle in xmlPatternFile.LayerStylesInfo.LayerStyles)
            {
                // Unlike the package scan there is no guard here, so with several pallet styles
                // the last one wins.
                if (layerStyle.PackageType == PalletizationDataSet.PackageTypeEnum.PALLET)
                {
                    palletLayerStyle = layerStyle;
                }
                else if (layerStyle.PackageType == PalletizationDataSet.PackageTypeEnum.SLIPSHEET)
                {
                    // The first slipsheet style fills slot 1 and every later one overwrites slot
                    // 2: styles A, B, C give slot 1 A and slot 2 C.
                    if (iSlip == 0)
                    {
                        slipSheetLayerStyle1 = layerStyle;
                    }
                    else
                    {
                        slipSheetLayerStyle2 = layerStyle;
                    }
                    iSlip++;
                }
                listOfLayerStyles.Add(layerStyle);
            }
            // Only the file's layers remain in the list afterwards.
            listOfLayers.Clear();
            foreach (Layer layer in xmlPatternFile.BuildInfo.Layers)
            {
                listOfLayers.Add(layer);
            }
            // Called only after the ids, style slots and lists above are filled.
            SyncWithDataset();
            UpdateBuildHeightAndWeight();
        }

        /// <summary>
        /// Writes the current pattern to fileName and returns true on every path that returns.
        /// </summary>
        public bool Save(string fileName)
        {
            XmlPatternFile xmlPatternFile = new XmlPatternFile();
            AllocateMissingDataStructures(xmlPatternFile);
            // bToOutputFile is false, so the file gets empty slipsheet slots where no slipsheet
            // row is set and no virtual grippers.
            SavePatternData(xmlPatternFile, false);
            XmlSerializerTool.SerializeObjectToXmlFile(fileName, xmlPatternFile);
            
            return true;
        }

        /// <summary>
        /// Builds the file form of the current pattern. Packages are written as box, pallet,
        /// slipsheet 1, slipsheet 2, and stations as build, infeed, pallet dispenser, slipsheet
        /// dispensers 1 and 2, matching the first-match order LoadPatternData reads them back in.
        /// The Number fields are set from list counts. Returns true on every path that returns.
        /// </summary>
        private bool SavePatternData(XmlPatternFile xmlPatternFile, bool bToOutputFile)
        {
            // A new PatternInfo is built from patternInfo, so a pattern must be loaded; only the
            // version strings are replaced here.
            xmlPatternFile.PatternInfo = new PatternInfo(patternInfo);
            xmlPatternFile.PatternInfo.PC_SoftwareVersion = PalletizationDataSet.CurrentPCVersion.ToString(3);
            xmlPatternFile.PatternInfo.Version = PalletizationDataSet.CurrentVersion.ToString(3);
            // package
            if (boxPackageRow != null)
            {
                // The box row also supplies ProductID and ProductName for PatternInfo.
                Package package0 = new Package();
                package0.SetPackage(boxPackageRow.PackageID, boxPackageRow.ProductID, (int)boxPackageRow.Type, boxPackageRow.Name,
                    boxPackageRow.LengthX, boxPackageRow.WidthY, boxPackageRow.HeightZ, boxPackageRow.Weight, boxPackageRow.Acceleration, boxPackageRow.Velocity,
                    boxPackageRow.LabelPosition);
                xmlPatternFile.PackagesInfo.Packages.Add(package0);
                xmlPatternFile.PatternInfo.ProductID = boxPackageRow.ProductID;
                xmlPatternFile.PatternInfo.ProductName = boxPackageRow.Name;
            }
            if (palletPackageRow != null)
            {
                // The pallet package is written only when its row is set.
                Package package1 = new Package();
                package1.SetPackage(palletPackageRow.PackageID, palletPackageRow.ProductID, (int)palletPackageRow.Type, palletPackageRow.Name,
                    palletPackageRow.LengthX, palletPackageRow.WidthY, palletPackageRow.HeightZ, palletPackageRow.Weight, palletPackageRow.Acceleration, palletPackageRow.Velocity,
                    palletPackageRow.LabelPosition);
                xmlPatternFile.PackagesInfo.Packages.Add(package1);
            }
            // With no first slipsheet and bToOutputFile false, an empty SLIPSHEET package keeps
            // slot 1 occupied, so on reload a second slipsheet still lands in slot 2 instead of
            // moving up to slot 1.
            if (slipsheetPackageRow1 != null)
            {
                Package package2 = new Package();
                package2.SetPackage(slipsheetPackageRow1.PackageID, slipsheetPackageRow1.ProductID, (int)slipsheetPackageRow1.Type, slipsheetPackageRow1.Name,
                    slipsheetPackageRow1.LengthX, slipsheetPackageRow1.WidthY, slipsheetPackageRow1.HeightZ, slipsheetPackageRow1.Weight, slipsheetPackageRow1.Acceleration, slipsheetPackageRow1.Velocity,
                    slipsheetPackageRow1.LabelPosition);
                xmlPatternFile.PackagesInfo.Packages.Add(package2);
            }
            else if(!bToOutputFile)
            {
                Package package2 = new Package();
                package2.PackageType = PalletizationDataSet.PackageTypeEnum.SLIPSHEET;
                xmlPatternFile.PackagesInfo.Packages.Add(package2);
            }
            // No placeholder is written for the second slipsheet, since no later package depends
            // on its position.
            if (slipsheetPackageRow2 != null)
            {
                Package package3 = new Package();
                package3.SetPackage(slipsheetPackageRow2.PackageID, slipsheetPackageRow2.ProductID, (int)slipsheetPackageRow2.Type, slipsheetPackageRow2.Name,
                    slipsheetPackageRow2.LengthX, slipsheetPackageRow2.WidthY, slipsheetPackageRow2.HeightZ, slipsheetPackageRow2.Weight, slipsheetPackageRow2.Acceleration, slipsheetPackageRow2.Velocity,
                    slipsheetPackageRow2.LabelPosition);
                xmlPatternFile.PackagesInfo.Packages.Add(package3);
            }
            // Counted after every add above, placeholders included.
            xmlPatternFile.PackagesInfo.NumberOfPackages = xmlPatternFile.PackagesInfo.Packages.Count;
            // station
            if (cellInDataSet != null)
            {
                // Without a cell row, the cell id and name copied from patternInfo stay as they
                // were.
                xmlPatternFile.PatternInfo.CellID = cellInDataSet.CellID;
                xmlPatternFile.PatternInfo.CellName = cellInDataSet.Name;
            }
            if (buildStationInDataSet != null)
            {
                // The build station carries the pallet package id and its orientation; the last
                // two arguments are 0.
                Station station = new Station();
                station.SetStation(buildStationInDataSet.StationID, buildStationInDataSet.Name, (int)PalletizationDataSet.StationTypeEnum.BUILD_STATION, palletPackageId,
                    (int)buildStationInDataSet.Orientation, 0, 0);
                xmlPatternFile.StationsInfo.Stations.Add(station);
                xmlPatternFile.PatternInfo.BuildStationID = buildStationInDataSet.StationID;
                xmlPatternFile.PatternInfo.BuildStationName = buildStationInDataSet.Name;
            }
            if (infeedStationInDataSet != null)
            {
                // The infeed station carries the box package id, its width and its alignment, with
                // 0 for orientation.
                Station station = new Station();
                station.SetStation(infeedStationInDataSet.StationID, infeedStationInDataSet.Name, (int)PalletizationDataSet.StationTypeEnum.INFEED, boxPackageId,
                    0, infeedStationInDataSet.Width, infeedStationInDataSet.Alignment);
                xmlPatternFile.StationsInfo.Stations.Add(station);
            }
            if (palletDispenserInDataSet != null)
            {
                // The pallet dispenser carries the pallet package id and the pallet orientation.
                PalletizationDataSet.PalletDispensingStationRow stationRow = palletDispenserInDataSet;
                Station station = new Station();
                station.SetStation(stationRow.StationID, stationRow.Name, (int)PalletizationDataSet.StationTypeEnum.PALLET_DISP, palletPackageId,
                    (int)stationRow.PalletOrientation, 0, 0);
                xmlPatternFile.StationsInfo.Stations.Add(station);
            }
            if (slipsheetDispenserInDataSet1 != null)
            {
                PalletizationDataSet.SlipsheetDispensingStationRow stationRow = slipsheetDispenserInDataSet1;
                Station station = new Station();
                // Slipsheet dispensers carry their own SlipsheetPackageID from the station row,
                // not the pattern's slipsheet ids.
                station.SetStation(stationRow.StationID, stationRow.Name, (int)PalletizationDataSet.StationTypeEnum.SLIPSHEET_DISP, stationRow.SlipsheetPackageID,
                    (int)stationRow.SlipsheetOrientation, 0, 0);
                xmlPatternFile.StationsInfo.Stations.Add(station);
            }
            else if (!bToOutputFile)
            {
                // The same slot-keeping placeholder as for the first slipsheet package, so a
                // second dispenser stays in slot 2 after reload.
                Station station = new Station();
                station.StationType = PalletizationDataSet.StationTypeEnum.SLIPSHEET_DISP;
                xmlPatternFile.StationsInfo.Stations.Add(station);
            }
            if (slipsheetDispenserInDataSet2 != null)
            {
                PalletizationDataSet.SlipsheetDispensingStationRow stationRow = slipsheetDispenserInDataSet2;
                Station station = new Station();
                station.SetStation(stationRow.StationID, stationRow.Name, (int)PalletizationDataSet.StationTypeEnum.SLIPSHEET_DISP, stationRow.SlipsheetPackageID,
                    (int)stationRow.SlipsheetOrientation, 0, 0);
                xmlPatternFile.StationsInfo.Stations.Add(station);
            }
            // Counted after every add above, placeholders included.
            xmlPatternFile.StationsInfo.NumberOfStations = xmlPatternFile.StationsInfo.Stations.Count;
            // gripper
            if (gripperRow != null)
            {
                // The grip area and sensor counts are written with the gripper's id, name, type
                // and X/Y constraints.
                int numGripAreas = GetGripperGripAreas().Count();
                int numSensors = GetGripperSensors().Count();
                xmlPatternFile.GripperInfo.Gripper.SetGripper(gripperRow.GripperID, gripperRow.Name, gripperRow.Type,
                    numGripAreas, numSensors, gripperRow.NegativeConstraintX, gripperRow.PositiveConstraintX, gripperRow.NegativeConstraintY, gripperRow.PositiveConstraintY);
            }
            if (bToOutputFile)
            {
                // Virtual grippers, with their zones, are written only in the output-file form.
                IEnumerable<PalletizationDataSet.VirtualGripperRow> virtualGripperRows = GetVirtualGripperRows();
                foreach (PalletizationDataSet.VirtualGripperRow virtualGripperRow in virtualGripperRows)
                {
                    VirtualGripper virtualGripper = AllocateVirtualGripper(virtualGripperRow.VirtualGripperID, virtualGripperRow.Name);
                    FillVirtualGripperZones(virtualGripper, virtualGripperRow);
                    xmlPatternFile.GripperInfo.VirtualGrippers.Add(virtualGripper);
                }
                xmlPatternFile.GripperInfo.NumberOfVirtualGrippers = xmlPatternFile.GripperInfo.VirtualGrippers.Count;
            }
            foreach (LayerStyle layerStyle in listOfLayerStyles)
            {
                // Each style is added through CloneLayerStyle instead of the object held in
                // listOfLayerStyles.
                xmlPatternFile.LayerStylesInfo.LayerStyles.Add(CloneLayerStyle(layerStyle));
            }
            xmlPatternFile.LayerStylesInfo.NumberOfLayerStyles = xmlPatternFile.LayerStylesInfo.LayerStyles.Count;
            if (bToOutputFile)
            {
                xmlPatternFile.GripperInfo.NumberOfVirtualGrippers = xmlPatternFile.GripperInfo.VirtualGrippers.Count;
            }
            foreach (Layer layer in listOfLayers)
            {
                // Each written layer carries only its LayerIndex and LayerStyleIndex.
                Layer newLayer = new Layer();
                newLayer.LayerIndex = layer.LayerIndex;
                newLayer.LayerStyleIndex = layer.LayerStyleIndex;
                xmlPatternFile.BuildInfo.Layers.Add(newLayer);
            }
            // Counted after every layer has been added.
            xmlPatternFile.BuildInfo.NumberOfLayers = xmlPatternFile.BuildInfo.Layers.Count;

            if (bToOutputFile)
            {
                // In the output-file form InfeedOffsetY is set to NaN, replacing the value copied
                // from patternInfo.
                xmlPatternFile.PatternInfo.InfeedOffsetY = double.NaN;
            }
            return true;
        }
    }
}
