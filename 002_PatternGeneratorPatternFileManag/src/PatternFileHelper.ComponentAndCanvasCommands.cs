/*
 * Implements the editing commands of a loaded pattern: station and dispenser ids, package ids,
 * pattern-level settings, layer styles, and the packages placed on a layer style's canvas. Most
 * commands return false when patternInfo is null, change a field or object, push id changes into
 * the dataset through the Sync... helpers, raise a LayerStyle event with a LayerStyleEventArgs,
 * and end with NotifyPatternChanged so listeners redraw. Canvas packages are addressed by 1-based
 * positions in Canvas.ListOfPackages, and the code keeps Canvas.NumberOfPackages equal to that
 * list's count after each add or remove. Moving canvas packages also moves the build-cycle
 * placements that drop a box at a package's old position, rotating their pickup coordinates,
 * packages and approach vectors by the same amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Schema;
using System.Data;

namespace PatternGenerator.PatternFileManager
{
    public partial class PatternFileHelper
    {
        #region Command

        /// <summary>
        /// Returns false only when no pattern is loaded, and returns true otherwise, even when the
        /// id is unchanged. A different id is always stored in the cellId field and announced, but
        /// it is written into patternInDataSet and synced only when it is positive.
        /// </summary>
        public bool CommandSetCell(int newCellID)
        {
            if (this.patternInfo == null)
            {
                return false;
            }
            if (this.cellId != newCellID)
            {
                this.cellId = newCellID;
                // For an id of 0 or below, the dataset keeps its previous CellID while the field
                // and the change notification already use the new value.
                if (this.cellId > 0)
                {
                    this.patternInDataSet.CellID = newCellID;
                    SyncCellWithDataset();
                }
                NotifyPatternChanged();
            }
            return true;
        }

        /// <summary>
        ///  execute the command : set the infeedStation 
        /// </summary>
        /// <param name="infeedStationId">
        /// new infeed station number
        ///</param>
        /// <returns> true if done </returns>
        public bool CommandSetInfeedStation(int infeedStationId)
        {
            // Returns false only when no pattern is loaded, and returns true otherwise.
            if (this.patternInfo == null)
            {
                return false;
            }
            // An unchanged id skips both the dataset sync and the change notification, so calling
            // this again with the same id has no side effects.
            if (this.infeedStationId != infeedStationId)
            {
                this.infeedStationId = infeedStationId;
                SyncInfeedStationWithDataset();
                NotifyPatternChanged();
            }
            return true;
        }

        /// <summary>
        /// execute the command : set the Place station 
        /// </summary>
        /// <param name="buildStationId">
        /// new build station number
        ///</param>
        /// <returns> true if done </returns>
        public bool CommandSetBuildStation( int buildStationId)
        {
            // Returns false only when no pattern is loaded, and returns true otherwise.
            if (this.patternInfo == null)
            {
                return false;
            }
            // An unchanged id causes neither a dataset sync nor a notification.
            if (this.buildStationId != buildStationId)
            {
                this.buildStationId = buildStationId;
                SyncBuildStationWithDataset();
                NotifyPatternChanged();
            }
            return true;
        }

        /// <summary>
        /// execute the command : set the pallet Dispenser 
        /// </summary>
        /// <param name="palletDispenserId">
        /// new pallet Dispenser id
        ///</param>
        /// <returns> true if done </returns>
        public bool CommandSetPalletDispenser( int palletDispenserId, bool bActiveWarningOnZero)
        {
            // Returns false only when no pattern is loaded, and returns true otherwise.
            if (this.patternInfo == null)
            {
                return false;
            }
            // Nothing happens for the same id, including the warning check below.
            if (this.palletDispenserId != palletDispenserId)
            {
                this.palletDispenserId = palletDispenserId;
                SyncPalletDispenserWithDataset();
                // The warning flag is only raised here and never cleared. Changing from 0 to a
                // real id leaves an earlier warning set.
                if ((palletDispenserId == 0) && (bActiveWarningOnZero))
                {
                    this.warnDispenserNotDefined = true;
                }
                NotifyPatternChanged();
            }
            return true;
        }

        /// <summary>
        /// execute the command : set the slipsheet 1 Dispenser 
        /// </summary>
        /// <param name="slipsheetDispenserId1">
        /// new slipsheet1 Dispenser id
        ///</param>
        /// <returns> true if done </returns>
        public bool CommandSetSlipsheetDispenser1( int slipsheetDispenserId1, bool bActiveWarningOnZero1)
        {
            // This setter has no change check and raises no notification. The field is assigned
            // and the dataset is synced on every call.
            if (this.patternInfo == null)
            {
                return false;
            }
            this.slipsheetDispenserId1 = slipsheetDispenserId1;
            // For id 0, the warning flag is overwritten by the caller's choice, so passing false
            // clears a warning set earlier. Nonzero ids leave the flag untouched.
            if (slipsheetDispenserId1 == 0)
            {
                this.warnDispenserNotDefined = bActiveWarningOnZero1;
            }
            SyncSlipsheetDispenser1WithDataset();
            return true;
        }

        /// <summary>
        /// execute the command : set the slipsheet 2 Dispenser 
        /// </summary>
        /// <param name="slipsheetDispenserId2">
        /// new slipsheet2 Dispenser id
        ///</param>
        /// <returns> true if done </returns>
        public bool CommandSetSlipsheetDispenser2( int slipsheetDispenserId2, bool bActiveWarningOnZero2)
        {
            // Works the same way as the slipsheet 1 setter: no change check, no notification, and
            // the sync runs on every call.
            if (this.patternInfo == null)
            {
                return false;
            }
            this.slipsheetDispenserId2 = slipsheetDispenserId2;
            // For id 0, the caller's flag replaces the current warning state. Nonzero ids leave it
            // alone.
            if (slipsheetDispenserId2 == 0)
            {
                this.warnDispenserNotDefined = bActiveWarningOnZero2;
            }
            SyncSlipsheetDispenser2WithDataset();
            return true;
        }

        /// <summary>
        /// execute the command : set the box package
        /// </summary>
        /// <param name="PackageId">
        /// new package id
        ///</param>
        /// <returns 
        /// > true if done </returns>
        public bool CommandSetBoxPackage(int PackageId)
        {
            // Returns false only when no pattern is loaded. The id is stored unconditionally, and
            // true is returned whether or not the sync reports a change.
            if (this.patternInfo == null)
            {
                return false;
            }
            boxPackageId = PackageId;
            // The box and pattern notifications fire only when SyncBoxWithDataset returns true.
            if (SyncBoxWithDataset() == true)
            {
                NotifyBoxChanged();
                NotifyPatternChanged();
            }
            return true;
        }

        /// <summary>
        /// execute the command : set the pallet package
        /// </summary>
        /// <param name="PackageId">
        /// new package id
        ///</param>
        /// <returns 
        /// > true if done </returns>
        public bool CommandSetPalletPackage(int PackageId)
        {
            // Returns false only when no pattern is loaded, and returns true otherwise.
            if (this.patternInfo == null)
            {
                return false;
            }

            // Any change of pallet package sets the dispenser warning, because a dispenser picked
            // for the old pallet may not suit the new one.
            if (palletPackageId != PackageId)
            {
                warnDispenserNotDefined = true;
            }

            palletPackageId = PackageId;
            // The sync runs with false as its argument. As with the box, notifications depend on
            // the sync reporting a change.
            if (SyncPalletWithDataset(false) == true)
            {
                NotifyBoxChanged();
                NotifyPatternChanged();
            }

            // The pallet layer style is created only once, on the first call that finds it
            // missing, and is registered in listOfLayerStyles. A null result from
            // CreatePalletLayerStyle is not added, and creation is retried on the next call.
            if (this.palletLayerStyle == null)
            {
                this.palletLayerStyle = this.CreatePalletLayerStyle();
                if (this.palletLayerStyle != null)
                {
                    this.listOfLayerStyles.Add(this.palletLayerStyle);
                }
            }

            // Runs on every call, even when the package id did not change.
            UpdatePalletLayerStyle();
            return true;
        }

        /// <summary>
        /// execute the command : set the slipsheet 1 package
        /// </summary>
        /// <param name="slipsheetPackageId1">
        /// new package id
        ///</param>
        /// <returns 
        /// > true if done </returns>
        public bool CommandSetSlipsheetPackage1(int slipsheetPackageId1, bool bUpdateLs, bool bSyncDataSet = false)
        {
            // Returns false without a pattern. There is no change check and no pattern
            // notification, and the optional bSyncDataSet flag is passed straight to the sync.
            if (this.patternInfo == null)
                return false;

            this.slipSheetPackageId1 = slipsheetPackageId1;

            SyncSlipsheet1WithDataset(bSyncDataSet);
            // The slipsheet 1 layer style is refreshed only when the caller asks for it.
            if (bUpdateLs == true)
                UpdateSlipsheetLayerStyle1();
            return true;
        }

        /// <summary>
        /// execute the command : set the slipsheet 2 package
        /// </summary>
        /// <param name="slipsheetPackageId2">
        /// new package id
        ///</param>
        /// <returns 
        /// > true if done </returns>
        public bool CommandSetSlipsheetPackage2(int slipsheetPackageId2, bool bUpdateLs, bool bSyncDataSet = false)
        {
            // Same flow as CommandSetSlipsheetPackage1, applied to the slipsheet 2 id, its sync
            // and its layer style.
            if (this.patternInfo == null)
                return false;

            this.slipSheetPackageId2 = slipsheetPackageId2;

            SyncSlipsheet2WithDataset(bSyncDataSet);

            if (bUpdateLs == true)
                UpdateSlipsheetLayerStyle2();


            return true;
        }

        /// <summary>
        /// execute the command : set the product labels out
        /// </summary>
        /// <param name="labelsOut">
        /// true if the product labels must be considered
        ///</param>
        /// <returns 
        /// > true if done </returns>
        public bool CommandSetProductLabelsOut(bool labelsOut)
        {
            // Returns true only when the stored value actually changed. Both a missing pattern and
            // an unchanged value return false, unlike the station setters, which return true when
            // nothing changed.
            if (patternInfo != null)
            {
                // ConsiderProductLabels is stored as a byte, and Convert.ToByte maps true to 1 and
                // false to 0. The comparison is made in that byte form.
                if (patternInfo.ConsiderProductLabels != System.Convert.ToByte(labelsOut))
                {
                    patternInfo.ConsiderProductLabels = System.Convert.ToByte(labelsOut);
                    NotifyBoxLabelsOutChanged();
                    NotifyPatternChanged();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// execute the command : set the pallet overhang
        /// </summary>
        /// <returns> true if done </returns>
        public bool CommandSetPalletOverhang(double overhang)
        {
            // Returns true only on a real change, and false when there is no pattern or the value
            // is unchanged.
            if (patternInfo != null)
            {
                // This is an exact double comparison, so any difference, however small, counts as
                // a change and triggers both notifications.
                if (patternInfo.PalletOverhang != overhang)
                {
                    patternInfo.PalletOverhang = overhang;
                    NotifyPalletOverhangChanged();
                    NotifyPatternChanged();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// execute the command : set the detector to stopper distance
        /// </summary>
        /// <returns> true if done </returns>
        public bool CommandSetInfeedStopperOffset(double offset)
        {
            // Returns true only when the offset differs exactly from the stored one. Otherwise it
            // returns false and sends no notification.
            if (patternInfo != null)
            {
                if (patternInfo.InfeedStopperOffset != offset)
                {
                    patternInfo.InfeedStopperOffset = offset;
                    NotifyInfeedStopperOffsetChanged();
                    NotifyPatternChanged();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// execute the command : set the approach vector magnitude
        /// </summary>
        /// <returns> true if done </returns>
        public bool CommandSetAppraochVectorMagnitude(double magnitude)
        {
            // Returns true only when the magnitude differs exactly from the stored value.
            if (patternInfo != null)
            {
                if (patternInfo.ApproachVectorMagnitude != magnitude)
                {
                    patternInfo.ApproachVectorMagnitude = magnitude;
                    NotifyApproachVectorMagnitudeChanged();
                    NotifyPatternChanged();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares each of the four stored values with its argument and copies over only the ones
        /// that differ. The two notifications are raised once, only if at least one value changed.
        /// Returns false when there is no pattern or when all four values match.
        /// </summary>
        public bool CommandSetUserDefinedData(string UserDefinedValue1, string UserDefinedValue2, string UserDefinedValue3, string UserDefinedValue4)
        {
            if (patternInfo != null)
            {
                bool changed = false;
                // Equals is called on the stored value, so each of the four stored values must be
                // non-null. A null argument simply compares unequal and is then stored.
                if (!patternInfo.UserDefinedValue1.Equals(UserDefinedValue1))
                {
                    patternInfo.UserDefinedValue1 = UserDefinedValue1;
                    changed = true;
                }
                if (!patternInfo.UserDefinedValue2.Equals(UserDefinedValue2))
                {
                    patternInfo.UserDefinedValue2 = UserDefinedValue2;
                    changed = true;
                }
                if (!patternInfo.UserDefinedValue3.Equals(UserDefinedValue3))
                {
                    patternInfo.UserDefinedValue3 = UserDefinedValue3;
                    changed = true;
                }
                if (!patternInfo.UserDefinedValue4.Equals(UserDefinedValue4))
                {
                    patternInfo.UserDefinedValue4 = UserDefinedValue4;
                    changed = true;
                }
                if (changed)
                {
                    NotifyUserDefinedDataChanged();
                    NotifyPatternChanged();
                    return true;
                }
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// execute le command : add a new box layer style
        /// </summary>
        /// <returns> true if done </returns>
        public bool CommandAddNewBoxLayerStyle(ref int newLayerStyleId, LayerStyle layerStyleToAdd)
        {
            // Both a loaded pattern and a box package row are required, because a generated style
            // takes its package id and type from that row.
            if (patternInfo == null)
                return false;

            if (boxPackageRow == null)
                return false;

            // The new index comes from FindNextLayerStyleID, and it is used whether the style is
            // generated or supplied by the caller.
            int newId = FindNextLayerStyleID();
            LayerStyle layerStyle = layerStyleToAdd;
            if (layerStyleToAdd == null)
            {
                // Generated name is the localized layer-style text followed by the index in
                // parentheses. For example, with newId 3 the name ends in "(3)".
                string name = (resourceManager.GetString("PlaceSequencingEditor_LayerStyle", culture) + "(" + newId.ToString() + ")");
                layerStyle = AllocateLayerStyle(newId, name, boxPackageRow.PackageID, boxPackageRow.Type);
            }
            else
            {
                // A supplied style keeps its own content, but its LayerStyleIndex is overwritten
                // with newId, so the caller's index is ignored.
                layerStyle = layerStyleToAdd;
                layerStyle.LayerStyleIndex = newId;
            }

            // The ref output is set before the style is added and the event is raised, so the
            // caller and the handlers see the same id.
            newLayerStyleId = newId;
            listOfLayerStyles.Add(layerStyle);

            if (LayerStyleAdded != null)
            {
                LayerStyleEventArgs eventArgs = new LayerStyleEventArgs();
                eventArgs.layerStyleId = newLayerStyleId;
                eventArgs.layerStyleEventType = LayerStyleEventType.Added;
                LayerStyleAdded(this, eventArgs);
            }
            NotifyPatternChanged();
            return true;
        }

        public bool CommandAddNewBoxLayerStyleFromCanvas(ref int newLayerStyleId, string name, LayerStyleCanvas layerStyleCanva)
        {
            // Requires a loaded pattern and a box package row, which supplies the package id and
            // type for the new style.
            if (patternInfo == null)
                return false;

            if (boxPackageRow == null)
                return false;

            int newId = FindNextLayerStyleID();

            // The caller's name is appended directly to the localized prefix, with no parentheses
            // or separator, unlike CommandAddNewBoxLayerStyle.
            string newName = (resourceManager.GetString("PlaceSequencingEditor_LayerStyle", culture) + name);
            LayerStyle layerStyle = AllocateLayerStyle(newId, newName, boxPackageRow.PackageID, boxPackageRow.Type);
            // The caller's canvas is assigned after allocation and replaces whatever canvas
            // AllocateLayerStyle set up.
            layerStyle.Canvas = layerStyleCanva;
            newLayerStyleId = newId;
            listOfLayerStyles.Add(layerStyle);

            if (LayerStyleAdded != null)
            {
                LayerStyleEventArgs eventArgs = new LayerStyleEventArgs();
                eventArgs.layerStyleId = newLayerStyleId;
                eventArgs.layerStyleEventType = LayerStyleEventType.Added;
                LayerStyleAdded(this, eventArgs);
            }
            NotifyPatternChanged();
            return true;
        }

        /// <summary>
        /// execute le command : Remove a layer style and the layers using it
        /// </summary>
        /// <param name="layerStyleId">
        /// the layer style to remove
        /// </param>
        /// <returns> true if done </returns>
        public bool CommandRemoveLayerStyle(int layerStyleId)
        {
            // Removes every layer that uses the style before removing the style itself. Returns
            // false when there is no pattern or the id is not found.
            if (patternInfo == null)
                return false;

            LayerStyle layerStyle = FindLayerStyle(layerStyleId);
            if (layerStyle != null)
            {
                int id = layerStyle.LayerStyleIndex;
                IEnumerable<Layer> layersUsingLayerStyle = from layer in listOfLayers where layer.LayerStyleIndex == id select layer;
                // ToList takes a snapshot of the matching layers, so the loop does not enumerate
                // listOfLayers while CommandRemoveLayer may be changing it.
                List<Layer> query = layersUsingLayerStyle.ToList<Layer>();
                foreach (Layer l in query)
                {
                    CommandRemoveLayer(l.LayerIndex);
                }

                // The style is removed only after its layers are gone, so no remaining layer
                // points to a missing style index.
                listOfLayerStyles.Remove(layerStyle);

                if (LayerStyleRemoved != null)
                {
                    LayerStyleEventArgs eventArgs = new LayerStyleEventArgs();
                    eventArgs.layerStyleId = layerStyleId;
                    eventArgs.layerStyleEventType = LayerStyleEventType.Removed;
                    LayerStyleRemoved(this, eventArgs);
                }
                NotifyPatternChanged();
                return true;
            }
            return false;
        }

        /// <summary>
        /// execute le command : set the LayerStyle Name
        /// </summary>
        /// <param name="layerStyleId">
        /// the layerStyleId to change the name
        /// </param>
        /// <returns> true if done </returns>
        public bool CommandSetLayerStyleName(int layerStyleId, string name)
        {
            // Returns false when there is no pattern or no style has this id. There is no change
            // check, so setting the same name still raises NameChanged and the pattern
            // notification.
            if (patternInfo == null)
                return false;

            LayerStyle layerStyle = FindLayerStyle(layerStyleId);
            if (layerStyle != null)
            {
                layerStyle.LayerStyleName = name;
                if (LayerStyleChanged != null)
                {
                    LayerStyleEventArgs eventArgs = new LayerStyleEventArgs();
                    eventArgs.layerStyleId = layerStyleId;
                    eventArgs.layerStyleEventType = LayerStyleEventType.NameChanged;
                    LayerStyleChanged(this, eventArgs);
                }
                NotifyPatternChanged();
                return true;
            }
            else
                return false;
        }

        public bool CommandCanvasAddNewPackage(int layerStyleId, ref int newPackageIndex, double centerX, double centerY, double orientation, double gapX, double gapY, double TopOverlap, double BottomOverlap, double SidesOverlap)
        {
            // Appends one package to the style's canvas. Returns false when there is no pattern or
            // no such style, and throws once the canvas already holds 1000 packages.
            if (patternInfo == null)
                return false;

            LayerStyle layerStyle = FindLayerStyle(layerStyleId);
            if (layerStyle != null)
            {
                // A canvas holds at most 1000 packages. At that count the localized message is
                // formatted with 1000, and an InvalidOperationException is thrown instead of
                // returning false.
                if (layerStyle.Canvas.ListOfPackages.Count >= 1000)
                {
                    string message = string.Format(resourceManager.GetString("LayerDesignEditor_AddBoxMaxReached", culture), 1000);
                    throw new InvalidOperationException(message);
                }
                // The new package's 1-based index is the old count plus one. For example, with 4
                // packages already present the new one gets index 5, which matches its position
                // after the append.
                int newId = layerStyle.Canvas.ListOfPackages.Count() + 1;

                LayerStyleCanvasPackage package = new LayerStyleCanvasPackage();
                package.X = centerX;
                package.Y = centerY;
                package.Orientation = orientation;
                package.GapX = gapX;
                package.GapY = gapY;
                package.TopOverlap = TopOverlap;
                package.BottomOverlap = BottomOverlap;
                package.SidesOverlap = SidesOverlap;

                layerStyle.Canvas.ListOfPackages.Add(package);

                // NumberOfPackages is kept equal to the list count after every add.
                layerStyle.Canvas.NumberOfPackages = layerStyle.Canvas.ListOfPackages.Count();

                newPackageIndex = newId;
                if (LayerStyleChanged != null)
                {
                    LayerStyleEventArgs eventArgs = new LayerStyleEventArgs();
                    eventArgs.layerStyleId = layerStyleId;
                    eventArgs.CanvasPackageId = newPackageIndex;
                    eventArgs.layerStyleEventType = LayerStyleEventType.CanvasPackageAdded;
                    LayerStyleChanged(this, eventArgs);
                }
                NotifyPatternChanged();
                return true;
            }
            else
                return false;
        }

        public bool CommandCanvasAddNewPackageNextToPackages(int layerStyleId, ref int newPackageIndex, IEnumerable<int> ListOfNeighborsPackageId, double gapX, double gapY, double TopOverlap, double BottomOverlap, double SidesOverlap)
        {
            // Computes a free spot next to the given neighbour packages and then adds the package
            // through CommandCanvasAddNewPackage, which performs the pattern check. If the style
            // or the box package row is missing, or the canvas is empty, the position and
            // orientation stay 0 and the package is requested at the origin.
            LayerStyle layerStyle = FindLayerStyle(layerStyleId);

            double newCenterX = 0;
            double newCenterY = 0;
            double newOrientation = 0;
            double placeWidth = 0;
            double placeLength = 0;
            bool bOrientationGet = false;

            if ((layerStyle != null) && (boxPackageRow != null))
            {
                // The 1000-package limit is checked here too, before any geometry is computed.
                if (layerStyle.Canvas.ListOfPackages.Count >= 1000)
                {
                    string message = string.Format(resourceManager.GetString("LayerDesignEditor_AddBoxMaxReached", culture), 1000);
                    throw new InvalidOperationException(message);
                }

                List<WinformExtensions.Rectangular> rectangulars = new List<WinformExtensions.Rectangular>();
                List<WinformExtensions.Rectangular> rectangularsNeigbors = new List<WinformExtensions.Rectangular>();

                int count = layerStyle.Canvas.ListOfPackages.Count();
                if (count > 0)
                {
                    foreach (LayerStyleCanvasPackage pg in layerStyle.Canvas.ListOfPackages)
                    {
                        // Every existing package becomes a rectangle with the box's LengthX and
                        // WidthY. Its orientation is truncated to an int, and the list order
                        // matches the 1-based canvas indices.
                        rectangulars.Add(new WinformExtensions.Rectangular(this.boxPackageRow.LengthX, this.boxPackageRow.WidthY, pg.X, pg.Y, 0, (int)pg.Orientation));
                    }

                    foreach (int i in ListOfNeighborsPackageId)
                    {
                        // Neighbour ids are 1-based, and ids outside 1..count are silently
                        // skipped.
                        if ((i > 0) && (i <= count))
                        {
                            WinformExtensions.Rectangular orgRect = rectangulars[i - 1];
                            WinformExtensions.Rectangular rect = new WinformExtensions.Rectangular(orgRect);
                            // Each neighbour rectangle is grown by the gap on both sides. For
                            // example, a 400 long box with gapX 5 becomes 410, so the surrounding
                            // box includes the air gaps.
                            rect.length += 2 * gapX;
                            rect.width += 2 * gapY;
                            rectangularsNeigbors.Add(rect);
                            // The new package copies the orientation of the first valid neighbour
                            // in the order given. Later neighbours do not change it.
                            if(!bOrientationGet)
                            {
                                bOrientationGet = true;
                                newOrientation = orgRect.orientation;
                            }
                        }
                    }



                    // Footprint of the new package including gaps on both sides. For example, a
                    // 400 x 300 box with gaps 5 and 5 gives 410 x 310.
                    double added_placeLength = this.boxPackageRow.LengthX + 2 * gapX;
                    double added_placeWidth = this.boxPackageRow.WidthY + 2 * gapY;

                    // At 90 or 270 degrees the footprint is swapped. The same box then needs 310
                    // along X and 410 along Y.
                    if ((newOrientation == 90) || (newOrientation == 270))
                    {
                        added_placeLength = this.boxPackageRow.WidthY + 2 * gapY;
                        added_placeWidth = this.boxPackageRow.LengthX + 2 * gapX;
                    }

                    // Returns the centre and the overall width and length of the box that encloses
                    // the inflated neighbours. These are the starting point for the four candidate
                    // positions.
                    WinformExtensions.Calcul.FindRectangularSurroundingItems(rectangularsNeigbors, ref newCenterX, ref newCenterY, ref placeWidth, ref placeLength);


                    // Tries four candidates in a fixed order: to the right (+X), to +Y, to the
                    // left (-X) and to -Y. Each one starts again from the enclosing centre.
                    for (int j = 0; j < 4; j++)
                    {
                        double testCenterX = newCenterX;
                        double testCenterY = newCenterY;

                        if (j == 0)
                        {
                            // Offset is half the enclosing size plus half the new footprint. For
                            // example, a centre X of 500, placeWidth 600 and added_placeLength 410
                            // give 500 + 300 + 205 = 1005.
                            testCenterX += placeWidth / 2;
                            testCenterX += added_placeLength / 2;
                        }
                        else if (j == 1)
                        {
                            testCenterY += placeLength / 2;
                            testCenterY += added_placeWidth / 2;
                        }
                        else if (j == 2)
                        {
                            testCenterX -= placeWidth / 2;
                            testCenterX -= added_placeLength / 2;
                        }
                        else if (j == 3)
                        {
                            testCenterY -= placeLength / 2;
                            testCenterY -= added_placeWidth / 2;
                        }

                        bool bItemInterect = false;
                        // Candidates are tested against every existing package at its plain box
                        // size, not grown by gaps, using the current intersect precision.
                        foreach (WinformExtensions.Rectangular rect in rectangulars)
                        {
                            if (WinformExtensions.Calcul.Intersect2D(rect, testCenterX, testCenterY, added_placeLength, added_placeWidth, WinformExtensions.Precision.GetCurrentIntersectPrecision()))
                            {
                                bItemInterect = true;
                                break;
                            }
                        }

                        // The first candidate that hits no package is taken.
                        if (!bItemInterect)
                        {
                            newCenterX = testCenterX;
                            newCenterY = testCenterY;
                            break;
                        }

                        // If all four candidates collide, the -Y candidate is used anyway, so the
                        // package is always added even when it overlaps.
                        if (j == 3)
                        {
                            newCenterX = testCenterX;
                            newCenterY = testCenterY;
                            break;
                        }
                    }

                }
            }
            return CommandCanvasAddNewPackage(layerStyleId, ref newPackageIndex, newCenterX, newCenterY, newOrientation, gapX, gapY, TopOverlap, BottomOverlap, SidesOverlap);
        }

        public bool CommandCanvasRemovePackage(int layerStyleId, int packageIndex)
        {
            // Removes by 1-based position. Returns false when there is no pattern, no such style,
            // or the index is outside 1..count.
            if (patternInfo == null)
                return false;

            LayerStyle layerStyle = FindLayerStyle(layerStyleId);
            if (layerStyle != null)
            {
                int index = packageIndex;
                int count = layerStyle.Canvas.ListOfPackages.Count();
                if ((index > 0) && (index <= count))
                {
                    // RemoveAt uses index - 1. Every package after it moves down one place, so its
                    // 1-based index drops by one. Callers holding later indices must refresh them.
                    layerStyle.Canvas.ListOfPackages.RemoveAt(index - 1);
                    layerStyle.Canvas.NumberOfPackages = layerStyle.Canvas.ListOfPackages.Count();
                    if (LayerStyleChanged != null)
                    {
                        LayerStyleEventArgs eventArgs = new LayerStyleEventArgs();
                        eventArgs.layerStyleId = layerStyleId;
                        eventArgs.CanvasPackageId = packageIndex;
                        eventArgs.layerStyleEventType = LayerStyleEventType.CanvasPackageRemoved;
                        LayerStyleChanged(this, eventArgs);
                    }
                    NotifyPatternChanged();
                    return true;
                }
            }
            return false;
        }

        public bool CommandCanvasRemovePackage(int layerStyleId, LayerStyleCanvasPackage package)
        {
            // Removes by object instead of by position. Returns false when there is no pattern, no
            // such style, or the package is not on this canvas.
            if (patternInfo == null)
                return false;

            LayerStyle layerStyle = FindLayerStyle(layerStyleId);
            if (layerStyle != null)
            {
                if (layerStyle.Canvas.ListOfPackages.Contains(package))
                {
                    // The 1-based index is taken before removal, so the event reports the position
                    // the package had.
                    int packageIndex = layerStyle.Canvas.ListOfPackages.IndexOf(package) + 1;
                    layerStyle.Canvas.ListOfPackages.Remove(package);
                    layerStyle.Canvas.NumberOfPackages = layerStyle.Canvas.ListOfPackages.Count();
                    if (LayerStyleChanged != null)
                    {
                        LayerStyleEventArgs eventArgs = new LayerStyleEventArgs();
                        eventArgs.layerStyleId = layerStyleId;
                        eventArgs.CanvasPackageId = packageIndex;
                        eventArgs.layerStyleEventType = LayerStyleEventType.CanvasPackageRemoved;
                        LayerStyleChanged(this, eventArgs);
                    }
                    NotifyPatternChanged();
                    return true;
                }
            }
            return false;
        }

        public bool CommandCanvasListOfPackageSetPlaceCoordinates(int layerStyleId, List<int> listOfPackageIndex, List<LayerStyleCanvasPackage> listOfCanvasPackage)
        {
            // Moves a batch of canvas packages and drags their placements along. Returns false
            // when there is no pattern, when fewer new positions than indices are given, or when
            // none of the indices is found.
            if (patternInfo == null)
                return false;

            // The new positions are paired with the indices by order, so there must be at least as
            // many positions as indices.
            if (listOfCanvasPackage.Count < listOfPackageIndex.Count)
                return false;

            // This list is shared by every UpdatePlaceSequencing call in the batch, so a placement
            // already moved for one package is not moved again for another package in the same
            // batch.
            List<Placement> listOfModifiedPlacements = new List<Placement>();

            double newPositionX;
            double newPositionY;
            double newOrientation;
            int countPackage = 0;
            foreach (int index in listOfPackageIndex)
            {
                // Only found packages advance countPackage. An index that matches nothing consumes
                // no entry, and the next found package takes the position that is still unused.
                LayerStyleCanvasPackage pdc = FindCanvasPackage(layerStyleId, index);
                if (pdc != null)
                {
                    newPositionX = listOfCanvasPackage[countPackage].X;
                    newPositionY = listOfCanvasPackage[countPackage].Y;
                    newOrientation = listOfCanvasPackage[countPackage].Orientation;

                    // Runs before the package gets its new values, because UpdatePlaceSequencing
                    // matches placements on the old X and Y and computes deltas from the old
                    // position and orientation.
                    UpdatePlaceSequencing(layerStyleId, pdc, newPositionX, newPositionY, newOrientation, listOfModifiedPlacements);
                    countPackage++;
                    pdc.X = newPositionX;
                    pdc.Y = newPositionY;
                    pdc.Orientation = newOrientation;

                    if (LayerStyleChanged != null)
                    {
                        LayerStyleEventArgs eventArgs = new LayerStyleEventArgs();
                        eventArgs.layerStyleId = layerStyleId;
                        eventArgs.CanvasPackageId = index;
                        eventArgs.layerStyleEventType = LayerStyleEventType.CanvasPackagePositionChanged;
                        LayerStyleChanged(this, eventArgs);
                    }
                }
            }

            if (countPackage > 0)
            {
                // After all moves, the approach vector of every placement in every cycle of this
                // style is recomputed, not only those of the placements that moved.
                LayerStyle layerStyle = FindLayerStyle(layerStyleId);
                if (layerStyle != null)
                {
                    foreach (LayerBuildCycle lbc in layerStyle.Cycles)
                    {
                        foreach (Placement p in lbc.PlacementInformation.Placements)
                        {
                            UpdatePlacementApproachVector(layerStyleId, lbc.CycleIndex, p.PlacementIndex);
                        }
                    }
                }


                if (LayerStyleChanged != null)
                {
                    LayerStyleEventArgs eventArgs = new LayerStyleEventArgs();
                    eventArgs.layerStyleId = layerStyleId;
                    eventArgs.layerStyleEventType = LayerStyleEventType.CanvasAllPackagePositionChanged;
                    LayerStyleChanged(this, eventArgs);
                }

                NotifyPatternChanged();
                return true;
            }
            else
                return false;
        }

        protected void UpdatePlaceSequencing(int layerStyleId, LayerStyleCanvasPackage pdc, double newPositionX, double newPositionY, double newOrientation, List<Placement> listOfModifiedPlacements)
        {
            // Finds placements in the style's cycles that drop a box at the package's old
            // position, and applies the package's move to them. Each match is translated by the
            // position delta and rotated about the old package centre by the orientation delta.
            LayerStyle currentLayerStyle = (from e in listOfLayerStyles where e.LayerStyleIndex == layerStyleId select e).FirstOrDefault();
            if (currentLayerStyle != null)
            {
                foreach (LayerBuildCycle lbc in currentLayerStyle.Cycles)
                {
                    foreach (Placement p in lbc.PlacementInformation.Placements)
                    {
                        // A placement already moved in this batch is skipped, so it is not moved
                        // twice.
                        if (listOfModifiedPlacements.Contains(p) == true)
                        {
                            continue;
                        }
                        foreach (PackageInfo pi in p.Packages)
                        {
                            if (pi.GripperZoneAction == WinformExtensions.eZoneAction.ZA_DROP_BOX)
                            {
                                // Positions match after rounding to one decimal. For example,
                                // 100.04 and 100.0 both become 100.0 and count as the same spot.
                                if ((Math.Round(pi.PackageCoordinates.X, 1) == Math.Round(pdc.X, 1))
                                    && (Math.Round(pi.PackageCoordinates.Y, 1) == Math.Round(pdc.Y, 1)))
                                {
                                    double deltaX = newPositionX - pdc.X;
                                    double deltaY = newPositionY - pdc.Y;
                                    double deltaOrientation = newOrientation - pdc.Orientation;
                                    // A negative delta is brought into 0..360. For example, a move
                                    // from 270 to 0 gives -270, which becomes 90.
                                    if (deltaOrientation < 0)
                                    {
                                        deltaOrientation += 360;
                                    }

                                    double newPickupCenterCoordX = p.Coordinates.X;
                                    double newPickupCenterCoordY = p.Coordinates.Y;
                                    double newPickupCenterCoordOrientation = p.Coordinates.Orientation;

                                    // The stored pickup point is the gripper TCP. It is converted
                                    // to the gripper centre so the rotation is applied to the
                                    // centre, and it is converted back below using the new
                                    // orientation.
                                    GetGripperCenterCoordFromTCP(this.gripperRow, ref newPickupCenterCoordX, ref newPickupCenterCoordY, newPickupCenterCoordOrientation);

                                    // Rotates about the old package centre by the delta truncated
                                    // to whole degrees, then adds the translation. The delta is
                                    // applied the same way to the contained packages below.
                                    WinformExtensions.Calcul.RotateAround(ref newPickupCenterCoordX, ref newPickupCenterCoordY, pdc.X, pdc.Y, (int)deltaOrientation);
                                    newPickupCenterCoordX += deltaX;
                                    newPickupCenterCoordY += deltaY;
                                    newPickupCenterCoordOrientation += deltaOrientation;
                                    newPickupCenterCoordOrientation %= 360;
                                    double newPickupCoordX = newPickupCenterCoordX;
                                    double newPickupCoordY = newPickupCenterCoordY;

                                    GetGripperTCPFromCenterCoord(this.gripperRow, ref newPickupCoordX, ref newPickupCoordY, newPickupCenterCoordOrientation);




                                    // The new TCP position is rounded to the configured precision
                                    // digits. The orientation is stored as computed, reduced
                                    // modulo 360.
                                    p.Coordinates.X = WinformExtensions.Precision.Round(newPickupCoordX, WinformExtensions.Precision.GetPrecisionDigits());
                                    p.Coordinates.Y = WinformExtensions.Precision.Round(newPickupCoordY, WinformExtensions.Precision.GetPrecisionDigits());
                                    p.Coordinates.Orientation = newPickupCenterCoordOrientation;
                                    listOfModifiedPlacements.Add(p);

                                    double packageX = 0.0;
                                    double packageY = 0.0;
                                    double packageOrientation = 0.0;
                                    // All packages in the matched placement move together with it,
                                    // not only the one that matched, so their arrangement relative
                                    // to the gripper stays the same.
                                    foreach (PackageInfo subpi in p.Packages)
                                    {
                                        packageX = subpi.PackageCoordinates.X;
                                        packageY = subpi.PackageCoordinates.Y;
                                        packageOrientation = subpi.PackageCoordinates.Orientation;

                                        WinformExtensions.Calcul.RotateAround(ref packageX, ref packageY, pdc.X, pdc.Y, (int)deltaOrientation);

                                        packageX += deltaX;
                                        packageY += deltaY;
                                        packageOrientation += deltaOrientation;
                                        packageOrientation %= 360.0;

                                        subpi.PackageCoordinates.X = WinformExtensions.Precision.Round(packageX, WinformExtensions.Precision.GetPrecisionDigits());
                                        subpi.PackageCoordinates.Y = WinformExtensions.Precision.Round(packageY, WinformExtensions.Precision.GetPrecisionDigits());
                                        subpi.PackageCoordinates.Orientation = packageOrientation;
                                    }

                                    // The approach vector is turned into a multiple of 45, rotated
                                    // by the delta, and turned back. For example, (1,0) is 0, plus
                                    // 90 gives 90, which becomes (0,1). An unrecognised vector
                                    // returns -1, and -1 plus 0 gives (0,0).
                                    int currentApproachVectorDirection = this.GetApproachVectorAngle((int)(p.ApproachVector.X), (int)(p.ApproachVector.Y));
                                    currentApproachVectorDirection += (int)deltaOrientation;
                                    currentApproachVectorDirection %= 360;

                                    int xVectorPos = 0;
                                    int yVectorPos = 0;
                                    this.GetApproachVectorCoord(currentApproachVectorDirection, ref xVectorPos, ref yVectorPos);
                                    p.ApproachVector.X = xVectorPos;
                                    p.ApproachVector.Y = yVectorPos;
                                    // The search stops at the first matching drop package, so a
                                    // placement is handled once even if several of its packages
                                    // match.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps an angle to a grid direction whose components are each -1, 0 or 1, counting
        /// counterclockwise from +X. For example, 135 gives (-1,1). Any angle that is not exactly
        /// one of the eight multiples of 45 from 0 to 315, including 360 and negative values,
        /// leaves (0,0).
        /// </summary>
        private void GetApproachVectorCoord(int angle, ref int x, ref int y)
        {
            x = 0;
            y = 0;
            if (angle == 0)
            {
                x = 1;
                y = 0;
            }
            else if (angle == 45)
            {
                x = 1;
                y = 1;
            }
            else if (angle == 90)
            {
                x = 0;
                y = 1;
            }
            else if (angle == 135)
            {
                x = -1;
                y = 1;
            }
            else if (angle == 180)
            {
                x = -1;
                y = 0;
            }
            else if (angle == 225)
            {
                x = -1;
                y = -1;
            }
            else if (angle == 270)
            {
                x = 0;
                y = -1;
            }
            else if (angle == 315)
            {
                x = 1;
                y = -1;
            }


        }

        /// <summary>
        /// Inverse of GetApproachVectorCoord. For example, (1,-1) gives 315. The zero vector, or
        /// any component outside -1..1, returns -1.
        /// </summary>
        private int GetApproachVectorAngle(int x, int y)
        {

            if (x == 0)
            {
                if (y == 0)
                {
                    return -1;
                }
                else if (y == 1)
                {
                    return 90;
                }
                else if (y == -1)
                {
                    return 270;
                }
            }
            else if (x == 1)
            {
                if (y == 0)
                {
                    return 0;
                }
                else if (y == 1)
                {
                    return 45;
                }
                else if (y == -1)
                {
                    return 315;
                }
            }
            else if (x == -1)
            {
                if (y == 0)
                {
                    return 180;
                }
                else if (y == 1)
                {
                    return 135;
                }
                else if (y == -1)
                {
                    return 225;
                }
            }
            return -1;
        }

        public bool CommandCanvasPackageSetAirGap(int layerStyleId, int packageIndex, double newGapX, double newGapY)
        {
            // Sets both gaps without a change check, so a found package always raises the gap
            // event and the pattern notification. Placements are not moved here. Returns false
            // when there is no pattern or no such package.
            if (patternInfo == null)
                return false;

            LayerStyleCanvasPackage pdc = FindCanvasPackage(layerStyleId, packageIndex);
            if (pdc != null)
            {
                pdc.GapX = newGapX;
                pdc.GapY = newGapY;

                if (LayerStyleChanged != null)
                {
                    LayerStyleEventArgs eventArgs = new LayerStyleEventArgs();
                    eventArgs.layerStyleId = layerStyleId;
                    eventArgs.CanvasPackageId = packageIndex;
                    eventArgs.layerStyleEventType = LayerStyleEventType.CanvasPackageGapChanged;
                    LayerStyleChanged(this, eventArgs);
                }
                NotifyPatternChanged();
                return true;
            }
            else
                return false;
        }

        public bool CommandCanvasPackageSetOverlap(int layerStyleId, int packageIndex, double newTopOverlap, double newBottomOverlap, double newSidesOverlap)
        {
            // Replaces all three overlap values at once without a change check. Returns false when
            // there is no pattern or no such package, and otherwise always notifies.
            if (patternInfo == null)
                return false;

            LayerStyleCanvasPackage pdc = FindCanvasPackage(layerStyleId, packageIndex);
            if (pdc != null)
            {
                pdc.TopOverlap = newTopOverlap;
                pdc.BottomOverlap = newBottomOverlap;
                pdc.SidesOverlap = newSidesOverlap;

                if (LayerStyleChanged != null)
                {
                    LayerStyleEventArgs eventArgs = new LayerStyleEventArgs();
                    eventArgs.layerStyleId = layerStyleId;
                    eventArgs.CanvasPackageId = packageIndex;
                    eventArgs.layerStyleEventType = LayerStyleEventType.CanvasPackageOverlapChanged;
                    LayerStyleChanged(this, eventArgs);
                }
                NotifyPatternChanged();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// execute le command : add a new cycle
        /// </summary>
        /// <returns> true if done </returns>
        public bool CommandAddNewCycle(int layerStyleId, int virtualGripperId, ref int newCycleIndex)
        {
            // Returns false without a pattern. Otherwise the looked-up style, which is null for an
            // unknown id, is passed to AddNewCycle, and that method decides the result and fills
            // newCycleIndex.
            if (patternInfo == null)
                return false;

            LayerStyle layerStyle = FindLayerStyle(layerStyleId);
            return AddNewCycle(layerStyle, virtualGripperId, ref newCycleIndex);
        }
        #endregion Command

    }

}
