/*
 * Validates the state that PatternFileHelper holds for one pattern: its information, packages,
 * stations, cell and gripper, layer styles and pick cycles. Each Validate method runs its checks
 * in a fixed order and returns at the first failure. The failure is a ValidationResult with Valid
 * false and a message read from resourceManager in culture. A pass returns a valid result with an
 * empty message. ComparePackagesListWithDatabase compares a list of packages with the package rows
 * the helper holds and leaves a warning text in packagesInfoChangedWarning. ValidatePick checks
 * one cycle's virtual gripper chain in palletizationDataSet before its geometry.
 */
using System;
using System.Linq;

namespace PatternGenerator.PatternFileManager
{
	public partial class PatternFileHelper
	{
		/// <summary>
		/// Because the checks run in order, a pattern with both an empty version and an empty name
		/// reports only the version.
		/// </summary>
		public ValidationResult ValidatePatternInfo()
		{
		    // This passing result is returned only when no check fails; each failure builds and
		    // returns its own result.
		    ValidationResult validationResult = new ValidationResult(true, string.Empty);
		    // GENERAL INFORMATION
		    // Pattern is null
		    if (this.patternInfo == null)
		    {
		        // A null patternInfo has to stop here, since every later check reads its members.
		        string location = this.resourceManager.GetString("PatternFileHelper_NullPatternInfo", this.culture);
		        ValidationResult result = new ValidationResult(false, location);
		        return result;
		    }
		    // Pattern Version is null or empty
		    else if (string.IsNullOrEmpty(this.patternInfo.Version))
		    {
		        string location2 = this.resourceManager.GetString("PatternFileHelper_EmptyPatternVersion", this.culture);
		        ValidationResult result2 = new ValidationResult(false, location2);
		        return result2;
		    }
		    // Pattern DatabaseGUID is empty
		    else if (this.patternInfo.DatabaseGUID == System.Guid.Empty)
		    {
		        // A default Guid counts as a missing database GUID.
		        string location3 = this.resourceManager.GetString("PatternFileHelper_EmptyPatternDatabaseGUID", this.culture);
		        ValidationResult result3 = new ValidationResult(false, location3);
		        return result3;
		    }
		    // Pattern ID is null or empty
		    else if (string.IsNullOrEmpty(this.patternInfo.PatternID))
		    {
		        string location4 = this.resourceManager.GetString("PatternFileHelper_EmptyPatternID", this.culture);
		        ValidationResult result4 = new ValidationResult(false, location4);
		        return result4;
		    }
		    // Pattern Name is null or empty
		    else if (string.IsNullOrEmpty(this.patternInfo.PatternName))
		    {
		        string location5 = this.resourceManager.GetString("PatternFileHelper_EmptyPatternName", this.culture);
		        ValidationResult result5 = new ValidationResult(false, location5);
		        return result5;
		    }
		    return validationResult;
		}
		/// <summary>
		/// The box row is checked first, so when both rows are missing only the box message is
		/// shown.
		/// </summary>
		public ValidationResult ValidatePackagesInfo()
		{
		    ValidationResult validationResult = new ValidationResult(true, string.Empty);
		    // PACKAGES INFORMATION
		    // Box is null
		    if (this.boxPackageRow == null)
		    {
		        string location = this.resourceManager.GetString("PatternFileHelper_BoxNotDefined", this.culture);
		        ValidationResult result = new ValidationResult(false, location);
		        return result;
		    }
		    // Pallet is null
		    else if (this.palletPackageRow == null)
		    {
		        string location2 = this.resourceManager.GetString("PatternFileHelper_PalletNotDefined", this.culture);
		        ValidationResult result2 = new ValidationResult(false, location2);
		        return result2;
		    }
		    return validationResult;
		}
		/// <summary>
		/// A missing infeed or build station is an error. Dispenser gaps only give warnings, and
		/// only when warnDispenserNotDefined is set and a cell is known, because the station counts
		/// come from the cell.
		/// </summary>
		public ValidationResult ValidateStationsInfo()
		{
		    ValidationResult validationResult = new ValidationResult(true, string.Empty);
		    // Infeed Station is null
		    if (this.infeedStationInDataSet == null)
		    {
		        string location = this.resourceManager.GetString("PatternFileHelper_InfeedStationNotDefined", this.culture);
		        ValidationResult result = new ValidationResult(false, location);
		        return result;
		    }
		    // Build Station is null
		    else if (this.buildStationInDataSet == null)
		    {
		        string location2 = this.resourceManager.GetString("PatternFileHelper_BuildStationNotDefined", this.culture);
		        ValidationResult result2 = new ValidationResult(false, location2);
		        return result2;
		    }
            // Warning if no Dispenser defined
            if (this.warnDispenserNotDefined && this.cellInDataSet != null)
		    {
                // Pallet Dispenser is null
                if (this.cellInDataSet.NumberOfPalletDispensingStations > 0 && this.palletPackageRow != null && this.palletDispenserInDataSet == null)
                {
                    // This warning needs the cell to declare pallet dispensing stations and a
                    // pallet package row to be set; without a pallet row it is not raised.
                    string location = this.resourceManager.GetString("PatternFileHelper_PalletDispenserNotDefinedWarning", this.culture);
                    ValidationResult result = new ValidationResult(false, location, Globals.ResultType.Warn);
                    return result;
                }
                // At least one Slipsheet Dispenser not defined
                else if (this.cellInDataSet.NumberOfSlipsheetDispensingStations > 0 &&
                         (this.slipsheetDispenserInDataSet1 == null ||
                          (this.cellInDataSet.NumberOfSlipsheetDispensingStations > 1 && this.slipsheetDispenserInDataSet2 == null)))
                {
                    // Gives the first missing dispenser: 1 when the first is absent, even if the
                    // second is absent too, and 2 when only the second is. Example: a cell with 2
                    // slipsheet stations, dispenser 1 set and dispenser 2 null gives 2. The same
                    // number fills both format placeholders.
                    int noStationMissing = this.slipsheetDispenserInDataSet1 == null ? 1 : 2;
                    string location2 = System.String.Format(this.resourceManager.GetString("PatternFileHelper_SlipsheetDispenserNotDefinedWarning", this.culture), noStationMissing, noStationMissing);
                    // A warning still has Valid false; callers tell it from an error by its result
                    // type.
                    ValidationResult result2 = new ValidationResult(false, location2, Globals.ResultType.Warn);
                    return result2;
                }
            }
            return validationResult;
		}
		/// <summary>
		/// The gripper must be checked before the query, because the query reads
		/// gripperRow.GripperID.
		/// </summary>
		public ValidationResult ValidateCellInfo()
		{
		    ValidationResult validationResult = new ValidationResult(true, string.Empty);
		    // PATTERN CELL SETPOINTS
		    // Cell is null
		    if (this.cellInDataSet == null)
		    {
		        string location = this.resourceManager.GetString("PatternFileHelper_CellNotDefined", this.culture);
		        ValidationResult result = new ValidationResult(false, location);
		        return result;
		    }
		    // Gripper is null
		    if (this.gripperRow == null)
		    {
		        string location2 = this.resourceManager.GetString("PatternFileHelper_GripperNotDefined", this.culture);
		        ValidationResult result2 = new ValidationResult(false, location2);
		        return result2;
		    }
		    // Virtual Gripper not found
		    var vgq = from vg in this.palletizationDataSet.VirtualGripper
		              where vg.GripperID == this.gripperRow.GripperID
		              select vg;
		    // Count() runs the deferred query over the whole VirtualGripper table; any one
		    // matching row passes.
		    if (vgq.Count() == 0)
		    {
		        string location3 = this.resourceManager.GetString("PatternFileHelper_GrippeVirtualGripperNotDefined", this.culture);
		        ValidationResult result3 = new ValidationResult(false, location3);
		        return result3;
		    }
		    return validationResult;
		}
		/// <summary>
		/// The warning and the flag are reset first, so no text from an earlier call remains. Each
		/// kind's flag is ORed over all packages, so one differing package is enough to mark its
		/// kind. Package types other than 1 to 4 are not compared.
		/// </summary>
		public void ComparePackagesListWithDatabase(System.Collections.Generic.List<PatternGenerator.PatternFileManager.Package> packages, out bool isDifferent)
		{
		    this.packagesInfoChangedWarning = string.Empty;
		    isDifferent = false;
		    bool boxPackageDifferent = false;
		    bool palletPackageDifferent = false;
		    bool slipsheet1PackageDifferent = false;
		    bool slipsheet2PackageDifferent = false;
		    foreach (Package package in packages)
		    {
		        switch (package.PackageType)
		            {
		                case 1:
		                    if (this.ComparePackageWithDatabase(package, this.boxPackageRow))
		                    {
		                        boxPackageDifferent = true;
		                    }
		                    break;
                        // Type 4 is compared with boxPackageRow exactly as type 1 is.
                        case 4:
                            if (this.ComparePackageWithDatabase(package, this.boxPackageRow))
                            {
                                boxPackageDifferent = true;
                            }
                            break;
		                case 2:
		                    if (this.ComparePackageWithDatabase(package, this.palletPackageRow))
		                    {
		                        palletPackageDifferent = true;
		                    }
		                    break;
		                // A slipsheet package is matched by ProductID against slipsheet rows 1 and
		                // 2 separately. If both rows share its product ID, one difference marks
		                // both slipsheets. A package that matches neither row is not compared at
		                // all.
		                case 3:
		                    if (this.slipsheetPackageRow1 != null)
		                    {
		                        if (this.slipsheetPackageRow1.ProductID == package.ProductID)
		                        {
		                            if (this.ComparePackageWithDatabase(package, this.slipsheetPackageRow1))
		                            {
		                                slipsheet1PackageDifferent = true;
		                            }
		                        }
		                    }
		                    if (this.slipsheetPackageRow2 != null)
		                    {
		                        if (this.slipsheetPackageRow2.ProductID == package.ProductID)
		                        {
		                            if (this.ComparePackageWithDatabase(package, this.slipsheetPackageRow2))
		                            {
		                                slipsheet2PackageDifferent = true;
		                            }
		                        }
		                    }
		                    break;
		            }
		    }
		    if (boxPackageDifferent
		        || palletPackageDifferent
		        || slipsheet1PackageDifferent
		        || slipsheet2PackageDifferent)
		    {
		        // The warning is a heading followed by one "\n- name" per differing kind, in the
		        // order box, pallet, slipsheet 1, slipsheet 2. Example: if the box and slipsheet 2
		        // differ, the text is the heading, then the box line, then the slipsheet 2 line.
		        // isDifferent becomes true only here.
		        this.packagesInfoChangedWarning += this.resourceManager.GetString("PatternFileHelper_PatternPackagesChangedWarning", this.culture);
		        if (boxPackageDifferent)
		        {
		            this.packagesInfoChangedWarning += "\n- " + this.resourceManager.GetString("PatternGenerator_Box", this.culture);
		        }
		        if (palletPackageDifferent)
		        {
		            this.packagesInfoChangedWarning += "\n- " + this.resourceManager.GetString("PatternGenerator_Pallet", this.culture);
		        }
		        if (slipsheet1PackageDifferent)
		        {
		            this.packagesInfoChangedWarning += "\n- " + this.resourceManager.GetString("PatternComponentsEditor_Slipsheet1", this.culture);
		        }
		        if (slipsheet2PackageDifferent)
		        {
		            this.packagesInfoChangedWarning += "\n- " + this.resourceManager.GetString("PatternComponentsEditor_Slipsheet2", this.culture);
		        }
		        isDifferent = true;
		    }
		}
        /// <summary>
        /// Returns true at the first differing field. A null package or row returns false, which
        /// counts as no difference. Values are compared with exact !=, so 300.0 against 300.0000001
        /// counts as changed. Label position is compared only for types 1 and 4.
        /// </summary>
        private bool ComparePackageWithDatabase(PatternGenerator.PatternFileManager.Package package, PalletizationDataSet.PackageRow packageRow)
        {
            if (package != null && packageRow != null)
            {
                if (package.PackageName != packageRow.Name)
                {
                    return true;
                }
                if (package.LengthX != packageRow.LengthX)
                {
                    return true;
                }
                if (package.WidthY != packageRow.WidthY)
                {
                    return true;
                }
                if (package.HeightZ != packageRow.HeightZ)
                {
                    return true;
                }
                if (package.Weight != packageRow.Weight)
                {
                    return true;
                }
                if ((package.PackageType == 1 || package.PackageType == 4) && package.LabelPosition != packageRow.LabelPosition)
                {
                    return true;
                }
            }
            return false;
        }
		/// <summary>
		/// The three checks go from simplest to costliest. The canvas check relies on at least one
		/// box or bag style existing, and the collision check walks the canvases. layerStyleName
		/// receives the failing style's name by ref, and that name is formatted into the message.
		/// </summary>
		public ValidationResult ValidateLayerStylesInfo()
		{
		    string layerStyleName = System.String.Empty;

		    if (!this.ValidateAtLeastOneBoxLayerStyle())
		    {
		        string location = this.resourceManager.GetString("PatternFileHelper_LayerStyleMustBeDefined", this.culture);
		        ValidationResult result = new ValidationResult(false, location);
		        return result;
		    }
		    else if (!this.ValidateLayerStyleCanvas(ref layerStyleName))
		    {
		        string location = System.String.Format(this.resourceManager.GetString("PatternFileHelper_LayerStyleOneBoxMustBeDefined", this.culture), layerStyleName);
		        ValidationResult result = new ValidationResult(false, location);
		        return result;
		    }
            else if (!this.ValidateCanvasCollisionsAndOutsideOverHang(ref layerStyleName))
		    {
		        // The collision check also returns false, with the name still empty, when the
		        // build station or pallet row is missing; the message is then formatted with an
		        // empty name.
		        string location = System.String.Format(this.resourceManager.GetString("PatternFileHelper_LayerStyleCanvasCollision", this.culture), layerStyleName);
		        ValidationResult result = new ValidationResult(false, location);
		        return result;
		    }
		    return new ValidationResult(true, System.String.Empty);
		}
		/// <summary>
		/// An empty listOfLayerStyles gives false; only box or bag styles count.
		/// </summary>
		public bool ValidateAtLeastOneBoxLayerStyle()
		{
            foreach (LayerStyle layerStyle in this.listOfLayerStyles)
		    {
		        if (this.IsBoxOrBagLayerStyle(layerStyle))
                { 
                    return true;
                }
		    }
            return false;
		}
		/// <summary>
		/// Only box or bag styles are examined. The first one whose canvas has no package is named.
		/// An empty list gives true.
		/// </summary>
		public bool ValidateLayerStyleCanvas(ref string layerStyleName)
		{
            foreach (LayerStyle layerStyle in this.listOfLayerStyles)
		    {
                if (this.IsBoxOrBagLayerStyle(layerStyle))
                { 
                    LayerStyleCanvas canvas = layerStyle.Canvas;
                    if (canvas.ListOfPackages.Count() < 1)
                    {
                        layerStyleName = layerStyle.LayerStyleName;
                        return false;
                    }
                }
		    }
		    return true;
		}
		/// <summary>
		/// Builds two bounds. One is the build station's reach, taken from its constraints. The
		/// other is the pallet package plus overhang on each side. Every package of a box or bag
		/// style must lie inside both bounds, and no two packages may intersect once the overlap
		/// allowances are applied. patternInfo and boxPackageRow are read without a check, so they
		/// must be set.
		/// </summary>
		public bool ValidateCanvasCollisionsAndOutsideOverHang(ref string layerStyleName, int LayerStyleId = -1)
		{
		    if (this.buildStationInDataSet == null)
		    {
		        return false;
		    }
		    if (this.palletPackageRow == null)
		    {
		        return false;
		    }
		    PatternGenerator.WinformExtensions.Rectangular pallet = new PatternGenerator.WinformExtensions.Rectangular();
		    // Example: NegativeConstraintX 100 and PositiveConstraintX 1300 give length 1400 and
		    // centerX = 1400/2 - 100 = 600. With lx as the X extent, the rectangle runs from -100
		    // to 1300.
		    pallet.length = this.buildStationInDataSet.PositiveConstraintX + this.buildStationInDataSet.NegativeConstraintX;
		    pallet.width = this.buildStationInDataSet.PositiveConstraintY + this.buildStationInDataSet.NegativeConstraintY;
		    pallet.orientation = 0;
		    pallet.UpdateLXLY();
		    pallet.centerX = pallet.lx / 2.0 - this.buildStationInDataSet.NegativeConstraintX;
		    pallet.centerY = pallet.ly / 2.0 - this.buildStationInDataSet.NegativeConstraintY;
		    PatternGenerator.WinformExtensions.Rectangular palletOriented = new PatternGenerator.WinformExtensions.Rectangular();
		    // Example: a 1200 x 800 pallet with overhang 25 gives 1250 x 850. The rectangle is
		    // turned 90 when the build station's Orientation is 2.
		    palletOriented.length = this.palletPackageRow.LengthX + 2.0 * this.patternInfo.PalletOverhang;
		    palletOriented.width = this.palletPackageRow.WidthY + 2.0 * this.patternInfo.PalletOverhang;
		    if (this.buildStationInDataSet.Orientation == 2)
		    {
		        palletOriented.orientation = 90;
		    }
		    else
		    {
		        palletOriented.orientation = 0;
		    }
		    palletOriented.UpdateLXLY();
		    // Subtracting the overhang puts the lower edge at -overhang: lx 1250 and overhang 25
		    // give centre 600 and edges -25 and 1225.
		    palletOriented.centerX = palletOriented.lx / 2.0 - this.patternInfo.PalletOverhang;
		    palletOriented.centerY = palletOriented.ly / 2.0 - this.patternInfo.PalletOverhang;
		    // These two rectangles are reused for every package; only centre and orientation
		    // change. UpdateLXLY must follow each change so that lx and ly match the orientation.
		    PatternGenerator.WinformExtensions.Rectangular packRect1 = new PatternGenerator.WinformExtensions.Rectangular();
		    PatternGenerator.WinformExtensions.Rectangular packRect2 = new PatternGenerator.WinformExtensions.Rectangular();
		    packRect1.length = this.boxPackageRow.LengthX;
		    packRect1.width = this.boxPackageRow.WidthY;
		    packRect2.length = this.boxPackageRow.LengthX;
		    packRect2.width = this.boxPackageRow.WidthY;
		    double overlapTop = this.boxPackageRow.OverlapTop;
		    double overlapBottom = this.boxPackageRow.OverlapBottom;
		    double overlapSides = this.boxPackageRow.OverlapSides;
		    foreach (LayerStyle layerStyle in this.listOfLayerStyles)
		    {
		        if (this.IsBoxOrBagLayerStyle(layerStyle))
                {
                    // Validate only the Building Style received as parameter
                    if (LayerStyleId > 0)
                    {
                        // A positive LayerStyleId limits the check to the style with that
                        // LayerStyleIndex; the default -1, or 0, checks all styles.
                        if (layerStyle.LayerStyleIndex != LayerStyleId)
                        {
                            continue;
                        }
                    }
                    // The name is set before the packages are tested, so a false return names this
                    // style.
                    layerStyleName = layerStyle.LayerStyleName;
                    foreach (LayerStyleCanvasPackage package1 in layerStyle.Canvas.ListOfPackages)
                    {
                        // package inside of pallet
                        packRect1.centerX = package1.X;
                        packRect1.centerY = package1.Y;
                        packRect1.orientation = (int)package1.Orientation;
                        packRect1.UpdateLXLY();
                        // Negative Constraints
                        if (!PatternGenerator.WinformExtensions.Calcul.RectangularIsInside(packRect1, pallet, false))
                        {
                            return false;
                        }
                        // Positive Constraints
                        if (!PatternGenerator.WinformExtensions.Calcul.RectangularIsInside(packRect1, palletOriented, true))
                        {
                            return false;
                        }
                        // packages doesn't overlap
                        foreach (LayerStyleCanvasPackage package2 in layerStyle.Canvas.ListOfPackages)
                        {
                            // Reference equality skips only the package itself. Every other pair
                            // is tested in both orders, so n packages cost n(n-1) intersection
                            // tests. Two distinct packages at the same spot collide.
                            if (package2 == package1)
                            {
                                continue;
                            }
                            
                            packRect2.centerX = package2.X;
                            packRect2.centerY = package2.Y;
                            packRect2.orientation = (int) package2.Orientation; 
                            packRect2.UpdateLXLY();
                            
                            // The coordinates are copied into locals because
                            // GetOverlapseCoordinate takes them by ref and may rewrite them using
                            // the box overlaps and both orientations; packRect1 stays unchanged
                            // for the next pair.
                            double xC11 = package1.X;
                            double yC11 = package1.Y;
                            double lxC11 = packRect1.lx;
                            double lyC11 = packRect1.ly;
                            double xC12 = package2.X;
                            double yC12 = package2.Y;
                            double lxC12 = packRect2.lx;
                            double lyC12 = packRect2.ly;
                            PatternGenerator.WinformExtensions.Calcul.GetOverlapseCoordinate(ref xC11, ref yC11, ref lxC11, ref lyC11,
                                                                                        ref xC12, ref yC12, ref lxC12, ref lyC12,
                                                                                        package1.Orientation, package2.Orientation,
                                                                                        overlapTop, overlapBottom, overlapSides);

                            // Any intersection within the current intersect precision fails the
                            // whole check.
                            if (PatternGenerator.WinformExtensions.Calcul.Intersect2D(xC11, yC11, lxC11, lyC11,
                                                                                    xC12, yC12, lxC12, lyC12,
                                                                                    PatternGenerator.WinformExtensions.Precision.GetCurrentIntersectPrecision(),
                                                                                    0, 0, 0, 0, 0, 0))
                            {
                                return false;
                            }
                        }
                    }
                }
		    }
            // Cleared on success, so a caller does not show the name of the last style checked.
            layerStyleName = System.String.Empty;
            return true;
		}

        /// <summary>
        /// Runs the same two containment checks as the collision check but skips the pairwise
        /// overlap test. InversePalletDimension swaps the pallet's sides before the overhang is
        /// added: 1200 x 800 with overhang 25 gives length 850 and width 1250.
        /// </summary>
        public bool ValidateCanvasOutsideOverHang(ref string layerStyleName, int LayerStyleId = -1, 
            bool InversePalletDimension = false, bool CenterBoxOverOverhang = false, 
            int palletLx = 0, int palletLy = 0)
		{
		    if (this.buildStationInDataSet == null)
		    {
		        return false;
		    }
		    if (this.palletPackageRow == null)
		    {
		        return false;
		    }
		    PatternGenerator.WinformExtensions.Rectangular pallet = new PatternGenerator.WinformExtensions.Rectangular();
		    pallet.length = this.buildStationInDataSet.PositiveConstraintX + this.buildStationInDataSet.NegativeConstraintX;
		    pallet.width = this.buildStationInDataSet.PositiveConstraintY + this.buildStationInDataSet.NegativeConstraintY;
		    pallet.orientation = 0;
		    pallet.UpdateLXLY();
		    pallet.centerX = pallet.lx / 2.0 - this.buildStationInDataSet.NegativeConstraintX;
		    pallet.centerY = pallet.ly / 2.0 - this.buildStationInDataSet.NegativeConstraintY;
		    PatternGenerator.WinformExtensions.Rectangular palletOriented = new PatternGenerator.WinformExtensions.Rectangular();
            if (!InversePalletDimension)
            {
                palletOriented.length = this.palletPackageRow.LengthX + 2.0 * this.patternInfo.PalletOverhang;
                palletOriented.width = this.palletPackageRow.WidthY + 2.0 * this.patternInfo.PalletOverhang;
            }
            else
            { // inverse dimension
                palletOriented.width = this.palletPackageRow.LengthX + 2.0 * this.patternInfo.PalletOverhang;
                palletOriented.length = this.palletPackageRow.WidthY + 2.0 * this.patternInfo.PalletOverhang;
            }
		    if (this.buildStationInDataSet.Orientation == 2)
		    {
		        palletOriented.orientation = 90;
		    }
		    else
		    {
		        palletOriented.orientation = 0;
		    }
		    palletOriented.UpdateLXLY();
            // This equals lx/2 - overhang from the collision check: (1250 - 50)/2 = 600 = 625 -
            // 25.
            palletOriented.centerX = (palletOriented.lx - 2.0 * this.patternInfo.PalletOverhang) / 2.0;
            palletOriented.centerY = (palletOriented.ly - 2.0 * this.patternInfo.PalletOverhang) / 2.0;
		    PatternGenerator.WinformExtensions.Rectangular packRect1 = new PatternGenerator.WinformExtensions.Rectangular();
		    PatternGenerator.WinformExtensions.Rectangular packRect2 = new PatternGenerator.WinformExtensions.Rectangular();
		    packRect1.length = this.boxPackageRow.LengthX;
		    packRect1.width = this.boxPackageRow.WidthY;
		    packRect2.length = this.boxPackageRow.LengthX;
		    packRect2.width = this.boxPackageRow.WidthY;
		    double overlapTop = this.boxPackageRow.OverlapTop;
		    double overlapBottom = this.boxPackageRow.OverlapBottom;
		    double overlapSides = this.boxPackageRow.OverlapSides;
		    foreach (LayerStyle layerStyle in this.listOfLayerStyles)
		    {
		        if (this.IsBoxOrBagLayerStyle(layerStyle))
                {
                    // Validate only the Building Style received as parameter
                    if (LayerStyleId > 0)
                    {
                        if (layerStyle.LayerStyleIndex != LayerStyleId)
                        {
                            continue;
                        }
                    }
                    layerStyleName = layerStyle.LayerStyleName;
                    foreach (LayerStyleCanvasPackage package1 in layerStyle.Canvas.ListOfPackages)
                    {
                        // package inside of pallet
                        packRect1.centerX = package1.X;
                        packRect1.centerY = package1.Y;
                        packRect1.orientation = (int)package1.Orientation;
                        packRect1.UpdateLXLY();
                        // Negative Constraints
                        if (!PatternGenerator.WinformExtensions.Calcul.RectangularIsInside(packRect1, pallet, false))
                        {
                            return false;
                        }
                        // Positive Constraints
                        if (!PatternGenerator.WinformExtensions.Calcul.RectangularIsInside(packRect1, palletOriented, true))
                        {
                            return false;
                        }
                    }
                }
		    }
            layerStyleName = System.String.Empty;
            return true;
		}

    	/// <summary>
    	/// The result starts as "cycle not found" and is replaced only when FindCycle returns a
    	/// cycle.
    	/// </summary>
    	public ValidationResult ValidatePick(int layerStyleId, int cycleIndex)
		{
		    ValidationResult validationResult = new ValidationResult(false,
		                                                             this.resourceManager.GetString("PatternFileHelper_CycleNotFound", this.culture),
		                                                             string.Empty,
		                                                             0);
            LayerBuildCycle layerBuildCycle = this.FindCycle(layerStyleId, cycleIndex);
		    if (layerBuildCycle != null)
		    {
		        LayerStyle layerStyle = this.FindLayerStyle(layerStyleId);

		        // Check if the Virtual Gripper is valid (if it is defined in Database)
                ValidationResult validationResult2 = this.ValidatePickVirtualGripper(layerStyle, layerBuildCycle);
                if (!validationResult2.Valid)
                {
                    return validationResult2;
                }

		        // The cycle's pick rectangles are built and then checked by the overload that also
		        // takes the layer style.
		        PatternFileHelper.PickRectangulars pickRectangulars = CreatePickRectangulars(layerBuildCycle);
		        validationResult = this.ValidatePick(layerStyle, layerBuildCycle, pickRectangulars);
		    }
		    return validationResult;
		}

        /// <summary>
        /// Follows the chain from the virtual gripper to its zones, then to each zone's grip-area
        /// links, then to the gripper's grip areas, and finally checks each picked package's zone.
        /// The first broken link is returned. Its second message gives the layer style name and the
        /// cycle index.
        /// </summary>
        private ValidationResult ValidatePickVirtualGripper(LayerStyle ls, LayerBuildCycle lbc)
		{
		    PalletizationDataSet.VirtualGripperRow vgr = this.GetVirtualGripperRow(lbc.VirtualGripperIndex);
		    if (vgr == null)
		    {
		        string location = this.resourceManager.GetString("PatternFileHelper_VirtualGripperNotFound", this.culture);
		        string location2 = System.String.Format(this.resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", this.culture), ls.LayerStyleName, lbc.CycleIndex);
		        ValidationResult result = new ValidationResult(false, location, location2);
		        return result;
		    }
		    // q is deferred and is enumerated again for each package further down, so each
		    // enumeration reads the GripperZone table as it is at that moment.
		    var q = from gz in this.palletizationDataSet.GripperZone where gz.GripperID == vgr.GripperID && gz.VirtualGripperID == vgr.VirtualGripperID select gz;
            foreach (PalletizationDataSet.GripperZoneRow gzr in q)
		    {
		        var q2 = from zgar in this.palletizationDataSet.ZoneGripArea where
                             zgar.GripperID == gzr.GripperID &&
                             zgar.VirtualGripperID == gzr.VirtualGripperID &&
                             zgar.GripperZoneID == gzr.GripperZoneID select zgar;
		        // A zone with no grip-area links has no ID to report, so the message is formatted
		        // with 0.
		        if (q2.Count() == 0)
		        {
                    string locationAux = this.resourceManager.GetString("PatternFileHelper_VirtualGripperZoneGripAreaNotFound", this.culture);
                    string location = System.String.Format(locationAux, 0);
                    string location2 = System.String.Format(this.resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", this.culture), ls.LayerStyleName, lbc.CycleIndex);
                    ValidationResult result = new ValidationResult(false, location, location2);
                    return result;
		        }
		        foreach (PalletizationDataSet.ZoneGripAreaRow zoneGripAreaRow in q2)
		        {
		            var q3 = from gar in this.palletizationDataSet.GripArea where gar.GripperID == zoneGripAreaRow.GripperID && gar.GripAreaID == zoneGripAreaRow.GripAreaID select gar;
                    // A link whose GripAreaID has no row for this gripper in GripArea fails and
                    // reports that ID.
                    if (q3.Count() == 0)
                    {
                        string locationAux = this.resourceManager.GetString("PatternFileHelper_VirtualGripperZoneGripAreaNotFound", this.culture);
                        string location = System.String.Format(locationAux, zoneGripAreaRow.GripAreaID);
                        string location2 = System.String.Format(this.resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", this.culture), ls.LayerStyleName, lbc.CycleIndex);
                        ValidationResult result = new ValidationResult(false, location, location2);
                        return result;
                    }
		        }
		    }
		    foreach (Row row in lbc.PickInformation.Rows)
		    {
		        foreach (PackageInfo packageInfo in row.Packages)
		        {
		            // Zone index 0 stands for no zone assigned and is not checked.
		            if (packageInfo.GripperZoneIndex != 0)
		            {
		                // This filter narrows q by GripperZoneID only; its other conditions repeat
		                // q's own.
		                var q2 = from gz in q where gz.GripperID == vgr.GripperID && gz.VirtualGripperID == vgr.VirtualGripperID && gz.GripperZoneID == packageInfo.GripperZoneIndex select gz;
                        if (q2.Count() == 0)
		                {
                            string locationAux = this.resourceManager.GetString("PatternFileHelper_VirtualGripperZoneNotFound", this.culture);
                            string location = System.String.Format(locationAux, packageInfo.GripperZoneIndex);
		                    string location2 = System.String.Format(this.resourceManager.GetString("PatternFileHelper_LayerStyleNumCycleNum", this.culture), ls.LayerStyleName, lbc.CycleIndex);
		                    ValidationResult result = new ValidationResult(false, location, location2);
		                    return result;
		                }
		            }
		        }
		    }
		    // Reached only when the virtual gripper exists, every zone has grip-area links that
		    // all resolve, and every assigned package zone exists.
		    return new ValidationResult(true, string.Empty);
		}
	}
}
