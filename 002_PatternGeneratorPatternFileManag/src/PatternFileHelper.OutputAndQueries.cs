using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Resources;

namespace PatternGenerator.PatternFileManager
{
    using static PatternGenerator.PatternFileManager.Globals;

    #region PatternFileHelper

    public partial class PatternFileHelper
    {
        //move all package build IDs to start at 1 up to Max Build Id, or highest ID if < Max ID
        //similar with PackageIndex and StationIndex and GripperVirtualId and VirtualGripperIndex
        // and gripper recipe package index per gripper
        private void ConvertPatternFileIds(XmlPatternFile xmlPatternFile)
        {
            // definining flags for items that have not been renumbered
            //
            // first need max layer styles and max stations so we can allocate the array of flags
            bool[] packagesFlags;
            int count = xmlPatternFile.LayerStylesInfo.LayerStyles.Count();
            if (count > 0)
            {
                packagesFlags = new bool[count];
            }
            else
            {
                // A length of 1 keeps the array valid when there are no styles. With no styles the
                // inner loop never touches it.
                packagesFlags = new bool[1];
            }
            bool[] stationsFlags;
            int count2 = xmlPatternFile.StationsInfo.Stations.Count();
            if (count2 > 0)
            {
                stationsFlags = new bool[count2];
            }
            else
            {
                stationsFlags = new bool[1];
            }
            //
            // we will go through stations and layer styles using the package index because they are always there
            //      if set then force it and update all dependent stations and layer styles
            //
            int newid = 1;
            // first the packages and stations
            foreach (Package p in xmlPatternFile.PackagesInfo.Packages)
            {
                int stationCounter = 0;
                foreach (Station s in xmlPatternFile.StationsInfo.Stations)
                {
                    // Each station and layer style is converted at most once. Without the flag, a
                    // later package whose old index equals an already assigned new id would
                    // capture it a second time.
                    if (stationsFlags[stationCounter] == false)   // not already converted
                    {
                        if (s.PackageIndex == p.PackageIndex)
                        {
                            s.PackageIndex = newid;
                            stationsFlags[stationCounter] = true;
                        }
                    }
                    ++stationCounter;
                }
                // now the layer styles
                int stylesCounter = 0;
                foreach (LayerStyle ls in xmlPatternFile.LayerStylesInfo.LayerStyles)
                {
                    if (packagesFlags[stylesCounter] == false)  // not already converted
                    {
                        if (ls.PackageIndex == p.PackageIndex)
                        {
                            ls.PackageIndex = newid;
                            packagesFlags[stylesCounter] = true;
                        }
                    }
                    ++stylesCounter;
                }
                // the package last - it may be used by a layer style
                p.PackageIndex = newid++;
            }
            // now force all the station ids to be regular
            newid = 1;
            foreach (Station s in xmlPatternFile.StationsInfo.Stations)
            {
                s.StationIndex = newid++;
                // while we are at it, convert orientation from 0 or 2 to 0 or 90
                if (s.PackageOrientation == 2)
                {
                    s.PackageOrientation = 90;
                }
                else
                {
                    s.PackageOrientation = 0;
                }
            }
            //
            // define flags for gripper virtual ids and then go through layer style build cycles
            //
            int layersStylesCount = xmlPatternFile.LayerStylesInfo.LayerStyles.Count();
            int cyclesCount = 0;
            foreach (LayerStyle ls in xmlPatternFile.LayerStylesInfo.LayerStyles)
            {
                int ccount = ls.Cycles.Count();
                if (ccount > cyclesCount)
                {
                    cyclesCount = ccount;
                }
            }
            // When there are no layer styles or no cycles, the product is zero and virtual gripper
            // ids are left as they are.
            if (cyclesCount * layersStylesCount > 0)
            {
                bool[] gripperVirtualIdFlags = new bool[cyclesCount * layersStylesCount];
                newid = 1;
                foreach (VirtualGripper vg in xmlPatternFile.GripperInfo.VirtualGrippers)
                {
                    int layerstyleCounter = 0;
                    foreach (LayerStyle ls in xmlPatternFile.LayerStylesInfo.LayerStyles)
                    {
                        foreach (LayerBuildCycle c in ls.Cycles)
                        {
                            // The flag array is indexed by the running cycle counter across all
                            // layer styles. Once a cycle is renumbered it is never renumbered
                            // again by a later gripper whose old index happens to equal the new
                            // id. The array is sized max cycles times style count, so it always
                            // covers the total number of cycles.
                            if (gripperVirtualIdFlags[layerstyleCounter] == false)
                            {
                                if (c.VirtualGripperIndex == vg.VirtualGripperIndex)
                                {
                                    c.VirtualGripperIndex = newid;
                                    gripperVirtualIdFlags[layerstyleCounter] = true;
                                }
                            }
                            ++layerstyleCounter;
                        }
                    }
                    // The gripper's own index changes only after every cycle has been matched
                    // against its old value.
                    vg.VirtualGripperIndex = newid++;
                } //foreach (VirtualGripper vg
            }
            // convert the layer style ids on the layers to our new ids
            int numLayerStyles = xmlPatternFile.LayerStylesInfo.LayerStyles.Count();
            int numLayers = xmlPatternFile.BuildInfo.Layers.Count();
            // the pallet layer style is optional since a gripper can build on a pallet
            if (numLayers == 0) numLayers = 1;
            bool[] layerStyleLayerFlags = new bool[numLayers];
            int ls2 = 0;    // counter
            foreach (LayerStyle ls in xmlPatternFile.LayerStylesInfo.LayerStyles)
            {
                int layerCounter = 0;
                foreach (Layer l in xmlPatternFile.BuildInfo.Layers)
                {
                    if (layerStyleLayerFlags[layerCounter] == false)
                    {
                        if (l.LayerStyleIndex == ls.LayerStyleIndex)
                        {
                            l.LayerStyleIndex = ls2 + 1;
                            layerStyleLayerFlags[layerCounter] = true;
                        }
                    }
                    ++layerCounter;
                }
                ls.LayerStyleIndex = ls2 + 1;
                ++ls2;

                // inside a layer style we may need to renumber the packageInformation gripper package index
                // of each cycle: it runs on across the cycle's placements, as ClearUnwantedFields assigned it
                foreach (LayerBuildCycle c in ls.Cycles)
                {
                    int packageIndexA = 1;
                    foreach (Placement p in c.PlacementInformation.Placements)
                    {
                        foreach (PackageInfo pi in p.Packages)
                        {
                            pi.GripperPackageIndex = packageIndexA++;  // incremented here for convenience
                        }
                    }

                }
            }
        }

        // delete output file name - InfeedOffsetY
        // Layer style blank every thing here
        // package info blank somethings - colors are the main ones
        private void ClearUnwantedFields(XmlPatternFile xmlPatternFile)
        {
            xmlPatternFile.PatternInfo.DefineMaxBuild = 2;
            xmlPatternFile.PatternInfo.OutputFileName = String.Empty;
            xmlPatternFile.PatternInfo.InfeedOffsetY = Double.NaN;
            // now need to clear lots of values
            List<PackageInfo> packagesToRemove = new List<PackageInfo>();
            packagesToRemove.Clear();
            foreach (LayerStyle ls in xmlPatternFile.LayerStylesInfo.LayerStyles)
            {
                bool isValidLayerStyle = true;
                bool isBoxOrBagLayerStyle = IsBoxOrBagLayerStyle(ls);
                // A style that is not box or bag is kept only if some station of type 3 or 4 uses
                // its package. Any other such style loses all its cycles.
                if (isBoxOrBagLayerStyle == false)
                {
                    isValidLayerStyle = false;
                    foreach (Station s in xmlPatternFile.StationsInfo.Stations)
                    {
                        if ((s.StationType == 3) || (s.StationType == 4))
                        {
                            if (s.PackageIndex == ls.PackageIndex)
                            {
                                isValidLayerStyle = true;
                                break;  // foreach
                            }
                        }
                    }
                }
                // yes we do remove the valid info. if no station uses it. no cycles and nothing left in the libarry
                if (isValidLayerStyle == false)
                {
                    ls.Cycles.Clear();
                    ls.NumberOfCycles = 0;
                }
                else
                {
                    foreach (LayerBuildCycle lbc in ls.Cycles)
                    {
                        lbc.PickInformation.OrientationOfRows = -1;
                        int gripperPackageCounter;
                        foreach (Row r in lbc.PickInformation.Rows)
                        {
                            foreach (PackageInfo p in r.Packages)
                            {
                                p.GripperZoneAction = 0;
                            }
                            r.OrientationOfPackages = -1;
                        }
                        // The removal list is cleared per cycle but not per placement. Removing an
                        // item that is already gone from a later placement does nothing.
                        packagesToRemove.Clear();
                        // Gripper package indexes run on across all placements of a cycle. Row
                        // package indexes restart at 1 in each placement.
                        gripperPackageCounter = 1;
                        foreach (Placement p in lbc.PlacementInformation.Placements)
                        {
                            int packageCounter;
                            foreach (PackageInfo pi in p.Packages)
                            {
                                // In box or bag styles, placement packages with zone action 0 are
                                // dropped. The rest are reset to 0, so this test must come before
                                // the reset.
                                if ((pi.GripperZoneAction == 0) && isBoxOrBagLayerStyle)
                                {
                                    packagesToRemove.Add(pi);
                                }
                                else
                                {
                                    pi.GripperZoneAction = 0;
                                }
                                // Coordinates are nulled here.
                                // AddInfeedConveyorOffsetAndRoundPatternValues dereferences them,
                                // so it must run before this method.
                                pi.PackageCoordinates = null;
                            }
                            foreach (PackageInfo pi in packagesToRemove)
                            {
                                p.Packages.Remove(pi);
                            }
                            packageCounter = 1;
                            foreach (PackageInfo pi in p.Packages)
                            {
                                pi.RowPackageIndex = packageCounter++;
                                pi.GripperPackageIndex = gripperPackageCounter++;
                            }
                            p.NumberOfPackages = p.Packages.Count();
                        }
                    }
                }
                // PackageType is cleared here, but AddInfeedConveyorOffsetAndRoundPatternValues
                // reads PackageType. The order of the calls in ProduceOutputFile matters.
                ls.Canvas = null;
                ls.PackageType = 0;  // not used
            }
        }
        /// <summary>
        ///  Add infeed conveyor origin x and y value to all cycleInfo coordinate values (x and y).
        ///  EOC400-424  Allow number to have 4 decimal places only.      
        /// </summary>
        /// <param name="xmlPatternFile"></param>
        private void AddInfeedConveyorOffsetAndRoundPatternValues(XmlPatternFile xmlPatternFile)
        {
            Double offsetX;
            Double offsetY;
            if (xmlPatternFile.PackagesInfo.Packages != null)
            {
                foreach (Package p in xmlPatternFile.PackagesInfo.Packages)
                {
                    p.Weight = Math.Round(p.Weight, 4);
                }
            }
            offsetX = 0.0;
            offsetY = 0.0;
            int count = xmlPatternFile.LayerStylesInfo.LayerStyles.Count();
            foreach (LayerStyle ls in xmlPatternFile.LayerStylesInfo.LayerStyles)
            {
                foreach (LayerBuildCycle lbc in ls.Cycles)
                {
                    // add infeed conveyor infeed origin x-y value to cycle info
                    // in case of box style layer style
                    GetInfeedAlignmentOffset(ref offsetX, ref offsetY, lbc.PickInformation);
                    // reset the infeed align offset for none box layer style
                    if (!(ls.PackageType == 1 || ls.PackageType == 4))
                    {
                        offsetX = 0.0;
                        offsetY = 0.0;
                    }
                    lbc.PickInformation.Coordinates.X = Math.Round(lbc.PickInformation.Coordinates.X + offsetX, 4);
                    lbc.PickInformation.Coordinates.Y = Math.Round(lbc.PickInformation.Coordinates.Y + offsetY, 4);

                    //move packages if any
                    foreach (Row row in lbc.PickInformation.Rows)
                    {
                        foreach (PackageInfo p in row.Packages)
                        {
                            p.PackageCoordinates.X = Math.Round(p.PackageCoordinates.X + offsetX, 4);
                            p.PackageCoordinates.Y = Math.Round(p.PackageCoordinates.Y + offsetY, 4);
                        }
                    }
                    //move placements and rounding it to 4 decimals
                    foreach (Placement p in lbc.PlacementInformation.Placements)
                    {
                        p.Coordinates.X = Math.Round(p.Coordinates.X, 4);
                        p.Coordinates.Y = Math.Round(p.Coordinates.Y, 4);
                        foreach (PackageInfo pi in p.Packages)
                        {
                            pi.PackageCoordinates.X = Math.Round(pi.PackageCoordinates.X, 4);
                            pi.PackageCoordinates.Y = Math.Round(pi.PackageCoordinates.Y, 4);
                        }
                    }
                    
                        
                }

            }
        }

        private void RemoveCyclesIfNumberOfCyclesIsZero(XmlPatternFile xmlPatternFile)
        {
            int count = xmlPatternFile.LayerStylesInfo.LayerStyles.Count();
            foreach (LayerStyle ls in xmlPatternFile.LayerStylesInfo.LayerStyles)
            {
                if (ls.NumberOfCycles == 0)
                {
                    // A null Cycles list rather than an empty one; any later loop over Cycles
                    // would throw.
                    ls.Cycles = null;
                }
            }
        }
        public string GetOutputFileName()
        {
            string outputfilename = patternInfo.ProductID + "," + patternInfo.PatternID + "," +
                patternInfo.CellID.ToString() + "," + patternInfo.BuildStationID.ToString();
            return outputfilename;
        }

        public XmlPatternFile ProduceOutputFile()
        {
            // before we can create an output file (pattern), we need to validate it to remove exceptions, good coding practice though ;-)
            ValidationResult validationResult = ValidateAll();
            // Warnings let the user choose to continue, and No returns null. Errors throw, so
            // callers must handle both null and an exception.
            if (!validationResult.Valid)
            {
                if (validationResult.Type == Globals.ResultType.Warn)
                {
                    DialogResult result = MessageBox.Show(validationResult.Message, validationResult.Sender,
                           MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (result == DialogResult.No)
                        return null;
                }
                else
                {
                    // we failed validation we need to cancel the save for now
                    throw new InvalidOperationException(validationResult.Message);
                }
            }
            // now that we have validated the pattern we can go ahead and write out a new pattern into the pattern 
            // folder on the generator share exactly as shown in the spec.
            XmlPatternFile xmlPatternFile = new XmlPatternFile();
            // The order of these steps matters. Offsets need coordinates and package types,
            // clearing nulls coordinates, and renumbering needs the final lists.
            AllocateMissingDataStructures(xmlPatternFile);
            SavePatternData(xmlPatternFile, true);
            // convert the pattern from delta style to absolute coordinate system for Robot2
            // (i.e. infeed conveyor based not box infeed sensor based).
            AddInfeedConveyorOffsetAndRoundPatternValues(xmlPatternFile);
            // we clear any fields not defined in the EAS to prevent enexpected operation
            ClearUnwantedFields(xmlPatternFile);
            // convert GUID identifiers to simple ordinal index numbers
            ConvertPatternFileIds(xmlPatternFile);


            // save a copy of the time the pattern was created
            xmlPatternFile.PatternInfo.Creation = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            return xmlPatternFile;
        }

        #region InternalData   
        /// <summary>
        /// Get the gripper row for this gripper(Read-only).
        /// </summary>
        public PalletizationDataSet.GripperRow GripperRow
        {
            get
            {
                return this.gripperRow;
            }
        }
        /// <summary>
        /// Given a virtual gripper id, returns the corresponding virtual gipper row.
        /// </summary>
        /// <param name="VirtualGripperId"></param>
        /// <returns>the corresponding virtual gripper row else null if not found.</returns>
        public PalletizationDataSet.VirtualGripperRow GetVirtualGripperRow(int VirtualGripperId)
        {
            PalletizationDataSet.VirtualGripperRow virtualGripper = null;
            IEnumerable<PalletizationDataSet.VirtualGripperRow> virtualGrippers =
                from v in this.palletizationDataSet.VirtualGripper
                where v.GripperID == this.gripperId && v.VirtualGripperID == VirtualGripperId
                select v;
            // Only the first match is returned when several rows share the gripper and virtual
            // gripper ids.
            if (virtualGrippers.Count() > 0)
            {
                virtualGripper = virtualGrippers.ElementAt(0);
            }
            return virtualGripper;
        }

        /// <summary>
        /// Gets the list of gripper areas that belong to this gripper in the palletization data set.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<PalletizationDataSet.GripAreaRow> GetGripperGripAreas()
        {
            return from ga in this.palletizationDataSet.GripArea where ga.GripperID == this.gripperId select ga;
        }
        /// <summary>
        /// Gets the list of sensors that belong to this gripper in the palletization data set.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<PalletizationDataSet.SensorRow> GetGripperSensors()
        {
            return from se in this.palletizationDataSet.Sensor where se.GripperID == this.gripperId select se;
        }

        /// <summary>
        /// Gets the list of virtual gripper rows associated to this gipper.
        /// </summary>
        /// <returns>an enumerable list of virtual gripper rows associated to this gripper.</returns>
        public IEnumerable<PalletizationDataSet.VirtualGripperRow> GetVirtualGripperRows()
        {
            return from v in this.palletizationDataSet.VirtualGripper where v.GripperID == this.gripperId select v;
        }
        /// <summary>
        /// Gets the list of virtual grippers associated to this gripper.
        /// </summary>
        /// <returns>a dictionary list of the virtual gripper ids and name.</returns>
        public Dictionary<int, string> GetVirtualGrippers()
        {
            // Distinct only removes identical id and name pairs. The same id with two names makes
            // ToDictionary throw.
            return (from v in
                        (from v in this.palletizationDataSet.VirtualGripper
                         where v.GripperID == this.gripperId
                         select v)
                    select new { VirtualGripperID = v.VirtualGripperID, Name = v.Name })
                    .Distinct().ToDictionary(e => e.VirtualGripperID, e => e.Name);
        }
        /// <summary>
        /// Given a virtual gripper id, returns the corresponding list of gripper zones.
        /// </summary>
        /// <param name="VirtualGripperId"></param>
        /// <returns>the list of gripper zones for the given virtual gripper.</returns>
        public IEnumerable<PalletizationDataSet.GripperZoneRow> GetVirtualGripperZones(int VirtualGripperId)
        {
            return from z in palletizationDataSet.GripperZone
                   where z.GripperID == this.gripperId
                          && z.VirtualGripperID == VirtualGripperId
                   select z;
        }
        #endregion


        /// <summary>
        /// create our default pallet style (no cycles and space left open for cycles) or null if no pallet defined in pallet dataset
        /// </summary>
        /// <remarks>null if pallet not defined in pallet dataset</remarks>
        /// <returns>this is the pallet layer style</returns>
        private LayerStyle CreatePalletLayerStyle()
        {
            LayerStyle ls = null;
            if (palletPackageRow != null)
            {
                int layerStyleid = FindNextLayerStyleID();
                string layerStyleName = string.Format(resourceManager.GetString("PatternFileHelper_PalletID", culture), palletPackageRow.ProductID);
                ls = AllocateLayerStyle(layerStyleid, layerStyleName, palletPackageRow.PackageID, palletPackageRow.Type);
                // The style holds exactly one cycle with one row, one pick package and one
                // placement package. UpdatePalletLayerStyle indexes element 0 of each.
                ls.NumberOfCycles = 1;
                LayerBuildCycle cycle = AllocateBuildCycle(1, 0);
                PackageInfo pi = new PackageInfo();
                pi.PackageCoordinates = new PackageCoordinates();
                cycle.PickInformation.NumberOfPackages = 1;
                cycle.PickInformation.NumberOfRows = 1;
                Row row = new Row();
                row.Packages = new List<PackageInfo>();
                cycle.PickInformation.Rows.Add(row);
                cycle.PickInformation.Rows[0].Packages.Add(pi);
                cycle.PickInformation.Rows[0].OrientationOfPackages = 0;
                cycle.PickInformation.Rows[0].RowIndex = 1;
                cycle.PickInformation.Rows[0].NumberOfPackagesInRow = 1;
                Placement p = AllocatePlacement(1);
                PackageInfo placementPi = new PackageInfo();
                placementPi.PackageCoordinates = new PackageCoordinates();
                p.Packages.Add(placementPi);
                p.NumberOfPackages = 1;
                cycle.PlacementInformation.Placements.Add(p);
                cycle.PlacementInformation.NumberOfPlacements = 1;
                ls.Cycles.Add(cycle);
            }
            return ls;
        }
        /// <summary>
        /// update the pallet layer style with data
        /// </summary>

        private void UpdatePalletLayerStyle()
        {
            if (palletPackageRow != null && buildStationInDataSet != null)
            {
                if (this.palletLayerStyle != null)
                {
                    PalletizationDataSet.PalletDispensingStationRow ps = this.palletDispenserInDataSet;
                    double pickX = 0.0;
                    double pickY = 0.0;
                    int orientation = 0;
                    if (ps != null)
                    {
                        // Orientation 2 from the dispenser means 90 degrees; anything else, or no
                        // dispenser, means 0. At 90 the pallet's X and Y halves swap.
                        orientation = ps.PalletOrientation == 2 ? 90 : 0;
                    }
                    if (orientation == 90)
                    {
                        pickX = palletPackageRow.WidthY / 2.0;
                        pickY = palletPackageRow.LengthX / 2.0;
                    }
                    else
                    {
                        pickX = palletPackageRow.LengthX / 2.0;
                        pickY = palletPackageRow.WidthY / 2.0;
                    }
                    LayerBuildCycle l = this.palletLayerStyle.Cycles[0];
                    // update the pick locations
                    l.PickInformation.Coordinates.X = pickX;
                    l.PickInformation.Coordinates.Y = pickY;
                    l.PickInformation.Coordinates.Orientation = orientation;
                    l.PickInformation.Rows[0].OrientationOfPackages = orientation;
                    l.PickInformation.Rows[0].RowIndex = 1;
                    l.PickInformation.Rows[0].NumberOfPackagesInRow = 1;
                    PackageInfo pi = l.PickInformation.Rows[0].Packages[0];
                    // A fresh coordinates object replaces the pick package's coordinates on every
                    // update. The placement package's coordinates are edited in place.
                    pi.PackageCoordinates = new PackageCoordinates();
                    pi.PackageCoordinates.X = pickX;
                    pi.PackageCoordinates.Y = pickY;
                    pi.PackageCoordinates.Orientation = orientation;
                    pi.GripperPackageIndex = 1;
                    pi.RowPackageIndex = 1;

                    // update the place locations
                    PalletizationDataSet.BuildStationRow bs = this.buildStationInDataSet;
                    orientation = 0;
                    if (bs != null)
                    {
                        orientation = bs.Orientation == 2 ? 90 : 0;
                    }
                    if (orientation == 90)
                    {
                        pickX = palletPackageRow.WidthY / 2.0;
                        pickY = palletPackageRow.LengthX / 2.0;
                    }
                    else
                    {
                        pickX = palletPackageRow.LengthX / 2.0;
                        pickY = palletPackageRow.WidthY / 2.0;
                    }

                    Placement p = l.PlacementInformation.Placements[0];
                    // update the place locations
                    p.Coordinates.X = pickX;
                    p.Coordinates.Y = pickY;
                    p.Coordinates.Orientation = orientation;
                    PackageInfo placementPi = p.Packages[0];
                    placementPi.PackageCoordinates.X = pickX;
                    placementPi.PackageCoordinates.Y = pickY;
                    placementPi.PackageCoordinates.Orientation = orientation;
                    placementPi.GripperPackageIndex = 1;
                    placementPi.RowPackageIndex = 1;
                    placementPi.GripperZoneAction = 1;

                    // update the properties
                    this.palletLayerStyle.PackageIndex = palletPackageRow.PackageID;
                    this.palletLayerStyle.LayerStyleName = string.Format(resourceManager.GetString("PatternFileHelper_PalletID", culture), palletPackageRow.ProductID);
                }
            }
        }
        /// <summary>
        /// create our default slipsheet style (no cycles and space left open for cycles) or null if no slip defined in pallet dataset
        /// </summary>
        private LayerStyle CreateSlipSheetLayerStyle(PalletizationDataSet.PackageRow slipsheetPackageRow)
        {
            LayerStyle ls = null;
            if (slipsheetPackageRow != null)
            {
                int layerStyleid = FindNextLayerStyleID();
                string layerStyleName = string.Format(resourceManager.GetString("PatternFileHelper_SlipsheetID", culture), slipsheetPackageRow.ProductID);
                ls = AllocateLayerStyle(layerStyleid, layerStyleName, slipsheetPackageRow.PackageID, slipsheetPackageRow.Type);
                ls.NumberOfCycles = 1;
                Row row = new Row();
                row.Packages = new List<PackageInfo>();
                LayerBuildCycle c = AllocateBuildCycle(1, 0);
                PackageInfo pi = new PackageInfo();
                pi.PackageCoordinates = new PackageCoordinates();
                c.PickInformation.NumberOfPackages = 1;
                c.PickInformation.NumberOfRows = 1;
                c.PickInformation.Rows.Add(row);
                c.PickInformation.Rows[0].Packages.Add(pi);
                c.PickInformation.Rows[0].OrientationOfPackages = 0;
                c.PickInformation.Rows[0].RowIndex = 1;
                c.PickInformation.Rows[0].NumberOfPackagesInRow = 1;
                Placement p = AllocatePlacement(1);
                PackageInfo placementPi = new PackageInfo();
                placementPi.PackageCoordinates = new PackageCoordinates();
                p.Packages.Add(placementPi);
                p.NumberOfPackages = 1;
                c.PlacementInformation.Placements.Add(p);
                c.PlacementInformation.NumberOfPlacements = 1;
                ls.Cycles.Add(c);
            }
            return ls;
        }
        /// <summary>
        /// update the slipsheet 1 layer style with the data
        /// </summary>
        private void UpdateSlipsheetLayerStyle1()
        {
            if (this.slipsheetPackageRow1 != null)
            {
                if (this.slipSheetLayerStyle1 == null)
                {
                    LayerStyle l = CreateSlipSheetLayerStyle(slipsheetPackageRow1);
                    if (l != null)
                    {
                        this.slipSheetLayerStyle1 = l;
                        listOfLayerStyles.Add(l);
                    }
                }
            }
            else
            {
                if (this.slipSheetLayerStyle1 != null)
                {
                    this.listOfLayerStyles.Remove(this.slipSheetLayerStyle1);
                    this.slipSheetLayerStyle1 = null;
                }
            }
            // Data is refreshed even after the style was removed. The update then finds no style
            // and does nothing.
            UpdateSlipSheetLayerStylesData(0);
        }
        /// <summary>
        /// update the slipsheet 2 layer style with data
        /// </summary>
        private void UpdateSlipsheetLayerStyle2()
        {
            if (this.slipsheetPackageRow2 != null )
            {
                if (this.slipSheetLayerStyle2 == null)
                {
                    LayerStyle l = CreateSlipSheetLayerStyle(slipsheetPackageRow2);
                    if (l != null)
                    {
                        this.slipSheetLayerStyle2 = l;
                        listOfLayerStyles.Add(l);
                    }
                }
            }
            else
            {
                if (this.slipSheetLayerStyle2 != null)
                {
                    this.listOfLayerStyles.Remove(this.slipSheetLayerStyle2);
                    this.slipSheetLayerStyle2 = null;
                }
            }
            UpdateSlipSheetLayerStylesData(1);
        }

        private void UpdateSlipSheetLayerStylesData(int slipsheetIndex)
        {
            // Index 1 selects slipsheet 2, and any other value selects slipsheet 1.
            PalletizationDataSet.PackageRow p = slipsheetIndex == 1 ? this.slipsheetPackageRow2 : this.slipsheetPackageRow1;
            if (p != null && palletPackageRow != null && buildStationInDataSet != null)
            {
                PalletizationDataSet.SlipsheetDispensingStationRow ss = null;
                // The dispenser is matched by slipsheet package id. Dispenser 1 wins if both
                // match.
                if (slipsheetDispenserInDataSet1 != null)
                {
                    if (slipsheetDispenserInDataSet1.SlipsheetPackageID == p.PackageID)
                    {
                        ss = slipsheetDispenserInDataSet1;
                    }
                }
                if(ss == null)
                {
                    if (slipsheetDispenserInDataSet2 != null)
                    {
                        if (slipsheetDispenserInDataSet2.SlipsheetPackageID == p.PackageID)
                        {
                            ss = slipsheetDispenserInDataSet2;
                        }
                    }
                }
                double pickX = 0.0;
                double pickY = 0.0;
                int orientation = 0;
                
                if (ss != null)
                {
                    orientation = ss.SlipsheetOrientation == 2 ? 90 : 0;
                }
                if (orientation == 90)
                {
                    pickX = p.WidthY / 2.0;
                    pickY = p.LengthX / 2.0;
                }
                else
                {
                    pickX = p.LengthX / 2.0;
                    pickY = p.WidthY / 2.0;
                }
                LayerStyle l = null;
                if (slipsheetIndex == 1)
                {
                    if (this.slipSheetLayerStyle2 != null )
                    {
                        if (slipSheetLayerStyle2.Cycles.Count > 0)
                        {
                            l = this.slipSheetLayerStyle2;
                        }
                    }
                }
                else
                {
                    if (this.slipSheetLayerStyle1 != null)
                    {
                        // A slipsheet style with no cycles is left untouched.
                        if(slipSheetLayerStyle1.Cycles.Count >0)
                        {
                            l = this.slipSheetLayerStyle1;
                        }
                    }
                }
                if (l != null)
                {
                    LayerBuildCycle c = l.Cycles[0];
                    // update the pick locations
                    c.PickInformation.Coordinates.X = pickX;
                    c.PickInformation.Coordinates.Y = pickY;
                    c.PickInformation.Coordinates.Orientation = orientation;
                    Row r = c.PickInformation.Rows[0];
                    r.OrientationOfPackages = orientation;
                    r.RowIndex = 1;
                    r.NumberOfPackagesInRow = 1;
                    PackageInfo pi = r.Packages[0];
                    pi.PackageCoordinates = new PackageCoordinates();
                    pi.PackageCoordinates.X = pickX;
                    pi.PackageCoordinates.Y = pickY;
                    pi.PackageCoordinates.Orientation = orientation;
                    pi.GripperPackageIndex = 1;
                    pi.RowPackageIndex = 1;

                    // update the place locations
                    double productPickX = 0.0;
                    double productPickY = 0.0;

                    // The slipsheet is placed centred on the pallet, not on the slipsheet's own
                    // size, using the build station orientation.
                    PalletizationDataSet.BuildStationRow bs = this.buildStationInDataSet;
                    orientation = 0;
                    if (bs != null)
                    {
                        orientation = bs.Orientation == 2 ? 90 : 0;
                    }
                    if (orientation == 90)
                    {
                        productPickX = palletPackageRow.WidthY / 2.0;
                        productPickY = palletPackageRow.LengthX / 2.0;
                    }
                    else
                    {
                        productPickX = palletPackageRow.LengthX / 2.0;
                        productPickY = palletPackageRow.WidthY / 2.0;
                    }
                    Placement placement = c.PlacementInformation.Placements[0];
                    // update the place locations
                    placement.Coordinates.X = productPickX;
                    placement.Coordinates.Y = productPickY;
                    placement.Coordinates.Orientation = orientation;
                    PackageInfo placementPi = placement.Packages[0];
                    placementPi.PackageCoordinates.X = productPickX;
                    placementPi.PackageCoordinates.Y = productPickY;
                    placementPi.PackageCoordinates.Orientation = orientation;
                    placementPi.GripperPackageIndex = 1;
                    placementPi.RowPackageIndex = 1;
                    placementPi.GripperZoneAction = 1;

                    // update the properties
                    l.PackageIndex = p.PackageID;
                    l.LayerStyleName = string.Format(resourceManager.GetString("PatternFileHelper_SlipsheetID", culture), p.ProductID);

                }
            }
        }
        /// <summary>
        /// remove invalid layers, may happen if layer style dependancy deleted
        /// </summary>
        public void ValidateLayersAgainstLayerStyleAndUpdate()
        {
            List<Layer> removalList = new List<Layer>();
            foreach (Layer layer in listOfLayers)
            {
                if (FindLayerStyle(layer.LayerStyleIndex) == null)
                {
                    removalList.Add(layer);
                }
            }
            foreach (Layer layer in removalList)
            {
                listOfLayers.Remove(layer);
            }
            // Layer indexes are made contiguous from 1 in list order after invalid layers are
            // removed.
            int counter = 1;
            // now implicitly renumber the layer order for cycle (layers are in order of assignment based on printing algorithm)
            foreach (Layer l in listOfLayers)
            {
                l.LayerIndex = counter++;
            }
        }
        /// <summary>
        /// get the layer style with a given ID
        /// </summary>
        public LayerStyle FindLayerStyle(int layerStyleId)
        {
            LayerStyle ls = listOfLayerStyles.FirstOrDefault(e => e.LayerStyleIndex == layerStyleId);
            return ls;
        }
        /// <summary>
        /// get the pallet layer style or null
        /// </summary>
        public LayerStyle GetPalletLayerStyle()
        {
            LayerStyle ls = listOfLayerStyles.FirstOrDefault(e => (int)e.PackageType == (int)PackageType.CustomPallet);
            return ls;
        }
        /// <summary>
        /// test to see if this is a box or bag layer style
        /// </summary>
        public bool IsBoxOrBagLayerStyle(LayerStyle ls)
        {
            if ((ls.PackageType == (int)PackageType.Box) || (ls.PackageType == (int)PackageType.Bag))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// test to see if this is a bag layer style
        /// </summary>
        public bool IsBagLayerStyle(LayerStyle ls)
        {
            if (ls.PackageType == (int)PackageType.Bag)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// test to see if this is a slipsheet layer style
        /// </summary>
        public bool IsSlipSheetLayerStyle(LayerStyle ls)
        {
            if (ls.PackageType == (int)PackageType.Slipsheet)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// get the canvas package we expect as a input source
        /// </summary>
        private LayerStyleCanvasPackage FindCanvasPackage(int layerStyleId, int packageIndex)
        {
            int styleId = layerStyleId;
            LayerStyle ls = FindLayerStyle(layerStyleId);
            if (ls != null)
            {
                int index = packageIndex;
                // Canvas is nulled in exported files, so this throws if used on such a style.
                int count = ls.Canvas.ListOfPackages.Count();
                // Package and cycle indexes are 1 based. Zero or values above the count give null.
                if ((index > 0) && (index <= count))
                {
                    return ls.Canvas.ListOfPackages[index - 1];
                }
            }
            return null;
        }
        /// <summary>
        /// check to see if the layer style has cycles that are boxes
        /// </summary>
        public bool ContainsBoxCycles()
        {
            // we assume no cycles which will end the foreach loop if true so if no items, no cycle based box items
            foreach (LayerStyle ls in listOfLayerStyles.Where(e => (e.PackageType == (int)PackageType.Box ||
                (e.PackageType == (int)PackageType.Bag))))
            {
                if (ls.Cycles.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// get the cycle requested (cycleIndex)
        /// </summary>
        public LayerBuildCycle FindCycle(int layerStyleId, int cycleIndex)
        {
            if (patternInfo == null) return null;
            LayerStyle ls = FindLayerStyle(layerStyleId);
            if (ls != null)
            {
                int index = cycleIndex;
                int count = ls.Cycles.Count();
                if ((index > 0) && (index <= count))
                {
                    return ls.Cycles[index - 1];
                }
            }
            return null;
        }


        /// <summary>
        /// check the given gripping cycle against the criteria of being able to be added or not
        /// </summary>
        /// <param name="layerStyleId">layer id</param>
        /// <param name="cycleIndex">gripper cycle</param>
        /// <returns>returns boolean value indicating if the gripper cycle can have a another 
        /// package added to it's infeed station acquiring geometry</returns>
        public bool QueryCyclePickPackageCanBeAdded(int layerStyleId, int cycleIndex)
        {
            // Row edits are refused once any box of the cycle has been placed.
            if (GetCycleNumberOfBoxPlaced(layerStyleId, cycleIndex) != 0) return false;

            bool returnValue = false;
            if ((boxPackageRow != null) && (infeedStationInDataSet != null) && (GripperRow != null))
            {
                // get the cycle
                LayerBuildCycle l = FindCycle(layerStyleId, cycleIndex);
                if ((l != null) && (l.PickInformation.Rows != null))
                {
                    int rowCount = l.PickInformation.Rows.Count;
                    // An empty cycle can always take its first package.
                    if (rowCount == 0)
                    {
                        return true;
                    }
                    // get the last row
                    Row r = l.PickInformation.Rows.Last();
                    // figure out the maximum number of boxes in a row at the infeed station
                    int num = GetInfeedRowMaxNumberOfBox(r.OrientationOfPackages);
                    // check the maximum of the row and/or the fit required on the layer
                    int current = r.Packages.Count();
                    if (current < num)
                    {
                        LayerStyle ls = FindLayerStyle(layerStyleId);
                        int left = GetLayerStyleNumberOfBoxLeftToPlace(ls);
                        // The last row may grow only while it is below both the infeed row limit
                        // and the boxes still left to place in the style.
                        if (current < left)
                        {
                            returnValue = true;
                        }
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// check the given gripping cycle against the criteria of being able to be removed or not
        /// </summary>
        /// <param name="layerStyleId">layer id</param>
        /// <param name="cycleIndex">gripper cycle</param>
        /// <returns>returns boolean value indicating if the gripper cycle can have a 
        /// package removed from it's infeed station acquiring geometry</returns>
        public bool QueryCyclePickPackageCanBeRemoved(int layerStyleId, int cycleIndex)
        {
            if (GetCycleNumberOfBoxPlaced(layerStyleId, cycleIndex) != 0) return false;

            bool returnValue = false;
            if ((boxPackageRow != null) && (infeedStationInDataSet != null) && (GripperRow != null))
            {
                // get the cycle
                LayerBuildCycle l = FindCycle(layerStyleId, cycleIndex);
                if ((l != null) && (l.PickInformation.Rows != null))
                {
                    int rowCount = l.PickInformation.Rows.Count;
                    if (rowCount == 0)
                    {
                        return false;
                    }
                    // get the last row
                    Row r = l.PickInformation.Rows.Last();
                    // figure out the maximum number of boxes in a row at the infeed station
                    int num = GetInfeedRowMaxNumberOfBox(r.OrientationOfPackages);
                    // check the maximum of the row and/or the fit required on the layer
                    int current = r.Packages.Count();
                    // A row keeps at least one package; removing the last one goes through row
                    // removal instead.
                    if (current > 1)
                    {
                        returnValue = true;
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Determines if a row can be removed from the given gripping cycle
        /// </summary>
        /// <param name="layerStyleId"></param>
        /// <param name="cycleIndex"></param>
        /// <returns></returns>
        public bool QueryCycleRowCanBeRemoved(int layerStyleId, int cycleIndex)
        {
            if (GetCycleNumberOfBoxPlaced(layerStyleId, cycleIndex) != 0) return false;

            bool returnValue = false;
            if ((boxPackageRow != null) && (infeedStationInDataSet != null) && (GripperRow != null))
            {
                // get the cycle
                LayerBuildCycle l = FindCycle(layerStyleId, cycleIndex);
                if ((l != null) && (l.PickInformation.Rows != null))
                {
                    int rowCount = l.PickInformation.Rows.Count;
                    // At least one row is always kept.
                    if (rowCount > 1)
                    {
                        returnValue = true;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// determines the maximum number of boxes that fit on the infeedstation in a row that have been oriented in a certain way
        /// </summary>
        /// <param name="orientation">orentation of the row</param>
        /// <returns>maximum number of box that fit on the infeed station in a row, 
        /// taking the orientation of the row into account</returns>
        private int GetInfeedRowMaxNumberOfBox(int orientation)
        {

            int returnValue = 0;
            if ((boxPackageRow != null) && (infeedStationInDataSet != null) && (GripperRow != null))
            {

                // figure out what the max number of boxes per row is based on the required orientation
                double boxDimension = 0.0;
                // At 90 or 270 degrees the box lies along the row by its WidthY. Every other
                // orientation value uses LengthX.
                if ((orientation == 90) || (orientation == 270))
                {
                    boxDimension = boxPackageRow.WidthY;
                }
                else
                {
                    boxDimension = boxPackageRow.LengthX;
                }
                // A zero box dimension would divide by zero, so the method returns 0 boxes per row
                // in that case.
                if (boxDimension != 0.0)
                {
                    double epsilon = 2.0;
                    double gripperDimension = GripperRow.PositiveConstraintX + GripperRow.NegativeConstraintX;
                    // The extra box allows a row to overhang the gripper by one box. When the
                    // gripper span is an exact multiple of the box size (remainder under
                    // 0.000001), only one extra is allowed. Example: span 1000, box 300 gives
                    // floor 3 + 2 = 5 boxes, 1500. Span 900, box 300 gives 3 + 1 = 4 boxes, 1200.
                    if ((gripperDimension % boxDimension) < 0.000001)
                    {
                        epsilon = 1.0;
                    }
                    double gripperSegment = (Math.Floor(gripperDimension / boxDimension) + epsilon) * boxDimension;
                    // The segment is clipped to the infeed station's positive X constraint. The
                    // infeed length can therefore lower the count below the gripper-based figure.
                    if (infeedStationInDataSet.PositiveConstraintX < gripperSegment)
                    {
                        gripperSegment = infeedStationInDataSet.PositiveConstraintX;
                    }
                    // The cast truncates. Example: a clipped segment of 1000 with box 300 gives 3
                    // boxes, not 3.33.
                    returnValue = (int)(gripperSegment / boxDimension);
                }
            }
            return returnValue;
        }
    }
    #endregion
}
