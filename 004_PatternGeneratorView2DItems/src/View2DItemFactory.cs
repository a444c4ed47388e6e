namespace PatternGenerator.View2DItems
{
    using PatternGenerator.PatternFileManager;
    using static PatternGenerator.PatternFileManager.Globals;
    using PatternGenerator.WinformExtensions;
    using System.Collections.Generic;

    /// <summary>
    /// Static factory that creates the 2D view items and re-applies new data to them. Each Create
    /// method builds placeholder items and then calls the matching Update method, so an item's
    /// geometry is defined in one place.
    /// </summary>
    public class View2DItemFactory
    {
        #region --- CONSTRUCTOR ---

        /// <summary>
        /// The private constructor means the factory is used only through its static members.
        /// </summary>
        private View2DItemFactory()
        {
        }

        #endregion

        public const int BoundaryItemThickness = 10;
        public const int SideWallItemThickness = 16;

        #region --- PALLETIZATION ITEM ---

        /// <summary>
        /// Creates a new package item containing bitmaps, sizes and usefull data from 
        /// the given data table package row.
        /// </summary>
        /// <param name="package">The database package containing the package data. Must not be null.</param>
        /// <param name="CenterPositionX">The X position of the package in the package view. [mm]</param>
        /// <param name="CenterPositionY">The Y position of the package in the package view. [mm]</param>
        /// <param name="CenterPositionZ">The Z position Level, from 0 to 100 in levels of 10 (10 levels). 
        /// Normally this value is 10 multiple of the level. 
        /// The level 0 is reserved for the pallet Items.</param>
        /// <param name="Orientation">The orientation of the item in the 2D View. Always the same as in the pattern line. [Degree]</param>
        /// <returns>A unique item inheriting the View2DItemPackage that extracts data from the package database row.</returns>
        public static View2DItemPackage CreatePackageItem(
            PalletizationDataSet.PackageRow package,
            double CenterPositionX,
            double CenterPositionY,
            double CenterPositionZ,
            int Orientation)
        {
            View2DItemPackage newItem = null;
            // Create the right package from the package type...
            switch (package.Type)
            {
                // Generic packages (like a box)...
                case 1:
                    newItem = new View2DItemBox(package, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, false);
                    break;
                // Tray packages (like a box with three flaps)...
                case 4:
                    newItem = new View2DItemBox(package, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, true);
                    break;
                // Pallet packages...
                case 2:
                    newItem = new View2DItemPallet(package, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation);
                    break;
                // Slip sheet packages...
                case 3:
                    newItem = new View2DItemSlipSheet(package, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation);
                    break;
                default:
                    throw new System.NotSupportedException("[View2DItemPackageFactory] Invalid Package Type: " + package.Type);
            }

            return newItem;
        }

        /// <summary>
        /// Creates a new package item containing bitmaps, sizes and usefull data from 
        /// the given data table package row.
        /// </summary>
        /// <param name="package">The database package containing the package data. Must not be null.</param>
        /// <param name="CenterPositionX">The X position of the package in the package view. [mm]</param>
        /// <param name="CenterPositionY">The Y position of the package in the package view. [mm]</param>
        /// <param name="CenterPositionZ">The Z position Level, from 0 to 100 in levels of 10 (10 levels). 
        /// Normally this value is 10 multiple of the level. 
        /// The level 0 is reserved for the pallet Items.</param>
        /// <param name="Orientation">The orientation of the item in the 2D View. Always the same as in the pattern line. [Degree]</param>
        /// <returns>A box squeleton item that shows only the edges of the package.</returns>
        public static View2DItemPackage CreateBoxSqueletonItem(
            PalletizationDataSet.PackageRow package,
            double CenterPositionX,
            double CenterPositionY,
            double CenterPositionZ,
            int Orientation)
        {
            View2DItemPackage newItem = new View2DItemBoxSqueleton(package, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation);
            return newItem;
        }

        public static void UpdatePackageItem(
            View2DItemPackage item,
            PalletizationDataSet.PackageRow package,
            double CenterPositionX,
            double CenterPositionY,
            double CenterPositionZ,
            int Orientation)
        {
            // Shorthand for updating with zero air gaps. The overlaps still come from the package
            // row.
            View2DItemFactory.UpdatePackageItem(
                item,
                package,
                CenterPositionX,
                CenterPositionY,
                CenterPositionZ,
                Orientation,
                0, 0, 0, 0, 0);
        }

        /// <summary>
        /// Updates an existing View2DItemPackage with given package data.
        /// </summary>
        /// <param name="item">The View2DItem to update.</param>
        /// <param name="package">The PackageRow of the package to use in the item.</param>
        /// <param name="CenterPositionX">The X position of the package in the package view. [mm]</param>
        /// <param name="CenterPositionY">The Y position of the package in the package view. [mm]</param>
        /// <param name="CenterPositionZ">The Z position Level, from 0 to 100 in levels of 10 (10 levels). 
        /// Normally this value is 10 multiple of the level. 
        /// The level 0 is reserved for the pallet Items.</param>
        /// <param name="Orientation">The orientation of the item in the 2D View. Normally the same as in the pattern. [Degree]</param>
        /// <param name="gapX">The airgap for the X dimension.</param>
        /// <param name="gapY">The airgap for the Y dimension.</param>
        /// <param name="TopOverlap">The top overlap. The value of the package row is used instead.</param>
        /// <param name="BottomOverlap">The bottom overlap. The value of the package row is used instead.</param>
        /// <param name="SidesOverlap">The sides overlap. The value of the package row is used instead.</param>
        public static void UpdatePackageItem(
            View2DItemPackage item,
            PalletizationDataSet.PackageRow package,
            double CenterPositionX,
            double CenterPositionY,
            double CenterPositionZ,
            int Orientation,
            double gapX,
            double gapY,
            double TopOverlap = 0,
            double BottomOverlap = 0,
            double SidesOverlap = 0)
        {
            // Size-related updates are switched off while several properties change together, then
            // switched back on at the end.
            item.EnableLXLYUpdate = false;
            item.CenterPositionX = CenterPositionX;
            item.CenterPositionY = CenterPositionY;
            item.CenterPositionZ = CenterPositionZ;
            if (package != null)
            {
                item.Length = package.LengthX;
                item.Width = package.WidthY;
            }
            item.Orientation = Orientation;
            // The overlaps are always taken from the package row. The overlap parameters are
            // ignored.
            item.SetPackage(package);
            item.AirGapX = gapX;
            item.AirGapY = gapY;
            if (package != null)
            {
                item.TopOverlap = package.OverlapTop;
                item.BottomOverlap = package.OverlapBottom;
                item.SidesOverlap = package.OverlapSides;
            }
            item.EnableLXLYUpdate = true;
        }

        /// <summary>
        /// Creates a new gripper item containing bitmaps, sizes and usefull data from 
        /// the given data table gripper row.
        /// </summary>
        /// <param name="palletizationDataSet">The database tables containing the data. Must not be null.</param>
        /// <param name="gripperInformation">The database gripper row containing the gripper data. Must not be null.</param>
        /// <param name="listOfGripAreas">Non-null list of grip area rows.</param>
        /// <param name="listOfSensors">Non-null list of sensor rows.</param>
        /// <param name="virtualGripper">The database virtual gripper row containing the virtual gripper data.</param>
        /// <param name="listOfGripperZones">The database list of gripper zone rows containing the gripper zone data.</param>
        /// <param name="infeedStationRow">The database infeed station row containing the infeed station data.</param>
        /// <param name="patternFileHelper">Access to information from the Cycle Tables.</param>
        /// <param name="layerStyleId">Information needed to calculate the package pass version</param>
        /// <param name="cycleId">Information needed to calculate the package pass version</param>
        /// <param name="CenterPositionX">The X position of the gripper in the package view. [mm]</param>
        /// <param name="CenterPositionY">The Y position of the gripper in the package view. [mm]</param>
        /// <param name="CenterPositionZ">The Z position Level, from 0 to 100 in levels of 10 (10 levels). 
        /// Normally this value is 10 multiple of the level. 
        /// The level 0 is reserved for the pallet Items.</param>
        /// <param name="Orientation">The orientation of the item in the 2D View. Normally the same as in the pattern. [Degree]</param>
        /// <param name="viewFromBottom">A falg if the gripper should be viewd from the bottom or the top.</param>
        /// <returns>A unique item inheriting the View2DItemGripper that extracts data from the package database row.</returns>
        public static View2DItemGripper CreateGripperItem(
            PalletizationDataSet palletizationDataSet,
            PalletizationDataSet.GripperRow gripperInformation,
            IEnumerable<PalletizationDataSet.GripAreaRow> listOfGripAreas,
            IEnumerable<PalletizationDataSet.SensorRow> listOfSensors, 
            PalletizationDataSet.VirtualGripperRow virtualGripper,
            IEnumerable<PalletizationDataSet.GripperZoneRow> listOfGripperZones,
            PalletizationDataSet.InfeedStationRow infeedStationRow,
            PatternFileHelper patternFileHelper,
            int layerStyleId,
            int cycleId,
            double CenterPositionX,
            double CenterPositionY,
            double CenterPositionZ,
            int Orientation,
            bool viewFromBottom)
        {
            View2DItemGripper newItem = null;

            // Create the right gripper from the gripper type...
            switch (gripperInformation.Type)
            {
                case 1: // Vacuum Suction Cup...
                    newItem = new View2DItemGripperVacuumSuctionCup(CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, viewFromBottom);
                    break;
                case 2: // Clamp Geometry 1...
                    newItem = new View2DItemGripperClampFixedEdge(CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, viewFromBottom);
                    break;
                case 3: // Clamp Geometry 2...
                    newItem = new View2DItemGripperClampMovingEdge(CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, viewFromBottom);
                    break;
                case 4: // Fork Geometry 1...
                    newItem = new View2DItemGripperForks(CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, viewFromBottom);
                    break;
                case 5: // Fork Geometry 2...
                    newItem = new View2DItemGripperForks(CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, viewFromBottom);
                    break;
                case 6: // Fork Geometry 3...
                    newItem = new View2DItemGripperForks(CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, viewFromBottom);
                    break;
                case 7: // Fork Geometry 4...
                    newItem = new View2DItemGripperForks(CenterPositionX, CenterPositionY, CenterPositionZ, Orientation, viewFromBottom);
                    break;
                default:
                    throw new System.NotSupportedException("[View2DItemGripperFactory.CreateGripperItem()] Invalid Gripper Type: " + gripperInformation.Type);
            }

            if (newItem != null)
            {
                // The dataset is attached before the update, which then fills in the gripper and
                // pick information.
                newItem.SetPalletizationDataset(palletizationDataSet);
                View2DItemFactory.UpdateGripperItem(newItem, gripperInformation, listOfGripAreas, listOfSensors, virtualGripper, listOfGripperZones, infeedStationRow, patternFileHelper, layerStyleId, cycleId, CenterPositionX, CenterPositionY, CenterPositionZ, Orientation);
            }

            return newItem;
        }

        /// <summary>
        /// Updates an existing View2DItemGripper
        /// </summary>
        /// <param name="gripperItem">The gripper item from View2DItem</param>
        /// <param name="gripperInformation">Gripper row from the database</param>
        /// <param name="listOfGripAreas">Non-null list of grip area rows.</param>
        /// <param name="listOfSensors">Non-null list of sensor rows.</param>
        /// <param name="CenterPositionX">The X position of the gripper in the package view. [mm]</param>
        /// <param name="CenterPositionY">The Y position of the gripper in the package view. [mm]</param>
        /// <param name="CenterPositionZ">The Z position Level, from 0 to 100 in levels of 10 (10 levels). 
        /// Normally this value is 10 multiple of the level. 
        /// The level 0 is reserved for the pallet Items.</param>
        /// <param name="Orientation">The orientation of the item in the gripper view. Normally always 0 degree. [Degree]</param>
        public static void UpdateGripperItem(
            View2DItemGripper gripperItem,
            PalletizationDataSet.GripperRow gripperInformation,
            IEnumerable<PalletizationDataSet.GripAreaRow> listOfGripAreas,
            IEnumerable<PalletizationDataSet.SensorRow> listOfSensors,
            double CenterPositionX,
            double CenterPositionY,
            double CenterPositionZ,
            int Orientation)
        {
            // Size-related updates are switched off while position, orientation and gripper data
            // change together.
            gripperItem.EnableLXLYUpdate = false;
            gripperItem.CenterPositionX = CenterPositionX;
            gripperItem.CenterPositionY = CenterPositionY;
            gripperItem.CenterPositionZ = CenterPositionZ;
            gripperItem.Orientation = Orientation;
            gripperItem.SetGripperInformation(gripperInformation, listOfGripAreas, listOfSensors);
            gripperItem.EnableLXLYUpdate = true;
        }

        public static void UpdateGripperItem(
            View2DItemGripper gripperItem,
            PalletizationDataSet.GripperRow gripperInformation,
            IEnumerable<PalletizationDataSet.GripAreaRow> listOfGripAreas,
            IEnumerable<PalletizationDataSet.SensorRow> listOfSensors,
            PalletizationDataSet.VirtualGripperRow virtualGripper,
            IEnumerable<PalletizationDataSet.GripperZoneRow> listOfGripperZones,
            PalletizationDataSet.InfeedStationRow infeedStationRow,
            PatternFileHelper patternFileHelper,
            int layerStyleId,
            int cycleId,
            double CenterPositionX,
            double CenterPositionY,
            double CenterPositionZ,
            int Orientation)
        {
            // Unlike the shorter overload, size updates are switched back on here before the
            // gripper and pick information are applied.
            gripperItem.EnableLXLYUpdate = false;
            gripperItem.CenterPositionX = CenterPositionX;
            gripperItem.CenterPositionY = CenterPositionY;
            gripperItem.CenterPositionZ = CenterPositionZ;
            gripperItem.Orientation = Orientation;
            gripperItem.EnableLXLYUpdate = true;
            gripperItem.SetGripperInformation(gripperInformation, listOfGripAreas, listOfSensors);
            gripperItem.SetVirtualGripperAndPickInformation(virtualGripper, listOfGripperZones, infeedStationRow,  patternFileHelper, layerStyleId, cycleId);
        }

        #endregion

        #region --- INFEED STATION ---

        /// <summary>
        /// Creates a static image for the infeed station based on a proto type image.
        /// </summary>
        /// <param name="station">The 2D view infeed station database row.</param>
        /// <param name="OriginX">The X origin start position of the infeed station. [mm]</param>
        /// <param name="OriginY">The Y origin start position of the infeed station. [mm]</param>
        /// <returns>A new static image item for the given infeed station.</returns>
        public static List<View2DItem> CreateInfeedStationItems(
            PalletizationDataSet.InfeedStationRow station,
            double OriginX,
            double OriginY,
            double OriginZ)
        {
            List<View2DItem> ListOfInfeedStationItems = new List<View2DItem>();

            View2DItemInfeedConveyor conveyorTop = null;
            View2DItemStaticImage topImage = null;
            View2DItemStaticImage bottomImage = null;

            // Station items are fixed scenery: they cannot be selected, moved or rotated, and they
            // hide their axis, coordinates and bounds.
            conveyorTop = new View2DItemInfeedConveyor(0, 0, 0, 0);
            conveyorTop.SelectionEnabled = false;
            conveyorTop.CollisionLayerMask = CollisionLayer.None;
            conveyorTop.MoveEnabled = false;
            conveyorTop.RotateEnabled90CW = false;
            conveyorTop.RotateEnabled90CCW = false;
            conveyorTop.RotateEnabled180 = false;
            conveyorTop.DisplayStatusInformation = false;
            conveyorTop.ShowAxis = View2DItemShowOption.Never;
            conveyorTop.ShowCoordinates = View2DItemShowOption.Never;
            conveyorTop.ShowBounds = View2DItemShowOption.Never;

            topImage = new View2DItemStaticImage(1, 1, 0, 0, 0, 0);
            topImage.Bitmap = BitmapFactory.InfeedStationTop;
            topImage.SelectionEnabled = false;
            topImage.CollisionLayerMask = CollisionLayer.None;
            topImage.MoveEnabled = false;
            topImage.RotateEnabled90CW = false;
            topImage.RotateEnabled90CCW = false;
            topImage.RotateEnabled180 = false;
            topImage.DisplayStatusInformation = false;
            topImage.ShowAxis = View2DItemShowOption.Never;
            topImage.ShowCoordinates = View2DItemShowOption.Never;
            topImage.ShowBounds = View2DItemShowOption.Never;
            topImage.InCollisionBitmap = BitmapFactory.InfeedStationTopRedA255;

            bottomImage = new View2DItemStaticImage(1, 1, 0, 0, 0, 0);
            bottomImage.Bitmap = BitmapFactory.InfeedStationBottom;
            bottomImage.SelectionEnabled = false;
            bottomImage.CollisionLayerMask = CollisionLayer.None;
            bottomImage.MoveEnabled = false;
            bottomImage.RotateEnabled90CW = false;
            bottomImage.RotateEnabled90CCW = false;
            bottomImage.RotateEnabled180 = false;
            bottomImage.DisplayStatusInformation = false;
            bottomImage.ShowAxis = View2DItemShowOption.Never;
            bottomImage.ShowCoordinates = View2DItemShowOption.Never;
            bottomImage.ShowBounds = View2DItemShowOption.Never;
            bottomImage.InCollisionBitmap = BitmapFactory.InfeedStationBottomRedA255;

            List<View2DItem> listOfBoundaryItems =
                CreateBoundaryItemsFromConstraint(
                    OriginX, OriginY, OriginZ,
                    station.NegativeConstraintX,
                    station.PositiveConstraintX,
                    station.NegativeConstraintY,
                    station.PositiveConstraintY);

            // The order of these additions is the index layout that UpdateInfeedStationItems casts
            // against. Reordering them breaks the casts.
            ListOfInfeedStationItems.Add(conveyorTop);
            ListOfInfeedStationItems.Add(topImage);
            ListOfInfeedStationItems.Add(bottomImage);
            ListOfInfeedStationItems.AddRange(listOfBoundaryItems);

            // Sets every position and size, since all items above were created at placeholder
            // values.
            UpdateInfeedStationItems(ListOfInfeedStationItems, station,  OriginX, OriginY, OriginZ);

            return ListOfInfeedStationItems;
        }

        /// <summary>
        /// Updates an existing static image item.
        /// </summary>
        /// <param name="listOfInfeedStationItems">The list of static image items.</param>
        /// <param name="station">The 2D view infeed station database row.</param>
        /// <param name="OriginX">The X origin start position of the infeed station. [mm]</param>
        /// <param name="OriginY">The Y origin start position of the infeed station. [mm]</param>
        public static void UpdateInfeedStationItems(
            List<View2DItem> listOfInfeedStationItems,
            PalletizationDataSet.InfeedStationRow station,
            double OriginX,
            double OriginY,
            double OriginZ)
        {
            View2DItemInfeedConveyor conveyorTop = (View2DItemInfeedConveyor)listOfInfeedStationItems[0];
            View2DItemStaticImage topImage = (View2DItemStaticImage)listOfInfeedStationItems[1];
            View2DItemStaticImage bottomImage = (View2DItemStaticImage)listOfInfeedStationItems[2];
            // The list layout must be exactly conveyor, top strip, bottom strip, then four
            // constraint strips, as built by CreateInfeedStationItems. GetRange throws if fewer
            // than seven items are present. It copies only the references, so updating the range
            // moves the items in the caller's list.
            List<View2DItem> listOfBoundaryItems = listOfInfeedStationItems.GetRange(3, 4);

            // The conveyor is placed so it starts at the origin. Its centre is half the positive X
            // constraint ahead of OriginX and half the station width above OriginY. The conveyor's
            // own length and width then come from SetInfeedStationInformation.
            conveyorTop.CenterPositionX = OriginX + station.PositiveConstraintX / 2;
            conveyorTop.CenterPositionY = OriginY + station.Width / 2;
            conveyorTop.SetInfeedStationInformation(station);

            // The top and bottom strips take the conveyor's length and 10% of its width, and sit
            // against its long edges. For a conveyor 600 wide centred at Y 300, each strip is 60
            // wide, centred at 630 and at -30.
            topImage.Length = conveyorTop.Length;
            topImage.Width = conveyorTop.Width * 0.1;
            topImage.CenterPositionX = conveyorTop.CenterPositionX;
            topImage.CenterPositionY = conveyorTop.CenterPositionY + conveyorTop.Width / 2 + topImage.Width / 2;
            // Every call resets both strips to no collision and their normal images before the
            // forkable-side rules below apply. This way a previous ForkableSide value does not
            // leak into the new state.
            topImage.CollisionLayerMask = CollisionLayer.None;
            topImage.Bitmap = BitmapFactory.InfeedStationTop;

            bottomImage.Length = conveyorTop.Length;
            bottomImage.Width = conveyorTop.Width * 0.1;
            bottomImage.CenterPositionX = conveyorTop.CenterPositionX;
            bottomImage.CenterPositionY = conveyorTop.CenterPositionY - conveyorTop.Width / 2 - bottomImage.Width / 2;
            bottomImage.CollisionLayerMask = CollisionLayer.None;
            bottomImage.Bitmap = BitmapFactory.InfeedStationBottom;

            // The strip on the side that cannot be forked becomes a conveyor-rolls collision item.
            // The forkable side's strip is blanked with the default bitmap. For any ForkableSide
            // value not listed here, both strips keep their images and no collision.
            if (station.ForkableSide == (byte)InfeedStationForkableSide.Top)
            {
                bottomImage.CollisionLayerMask = CollisionLayer.ConveyorRolls;
                topImage.CollisionLayerMask = CollisionLayer.None;
                topImage.Bitmap = BitmapFactory.DefaultBitmap;
            }
            else if (station.ForkableSide == (byte)InfeedStationForkableSide.Bottom)
            {
                topImage.CollisionLayerMask = CollisionLayer.ConveyorRolls;
                bottomImage.CollisionLayerMask = CollisionLayer.None;
                bottomImage.Bitmap = BitmapFactory.DefaultBitmap;
            }
            else if(station.ForkableSide == (byte)InfeedStationForkableSide.Both)
            {
                topImage.CollisionLayerMask = CollisionLayer.None;
                topImage.Bitmap = BitmapFactory.DefaultBitmap;
                bottomImage.CollisionLayerMask = CollisionLayer.None;
                bottomImage.Bitmap = BitmapFactory.DefaultBitmap;
            }
            UpdateBoundaryItemsFromConstraint(
                    listOfBoundaryItems,
                    OriginX, OriginY, OriginZ,
                    station.NegativeConstraintX,
                    station.PositiveConstraintX,
                    station.NegativeConstraintY,
                    station.PositiveConstraintY);
        }

        #endregion

        #region --- BUILD STATION ITEMS ---

        /// <summary>
        /// Creates a static image for the build station based on a proto type image.
        /// </summary>
        /// <param name="palletPackage">The Pallet package row. Must not be null.</param>
        /// <param name="station">The 2D view build station database row. Must not be null.</param>
        /// <param name="palletOverHang">The overhang of the wire bottom around the pallet package.</param>
        /// <param name="OriginX">The X origin start position of the infeed station. [mm]</param>
        /// <param name="OriginY">The Y origin start position of the infeed station. [mm]</param>
        /// <param name="OriginZ">The Z origin start position of the infeed station. [mm]</param>
        /// <returns>A new static image item for the given build station.</returns>
        public static List<View2DItem> CreateBuildStationItems(
            PalletizationDataSet.PackageRow palletPackage,
            PalletizationDataSet.BuildStationRow station,
            double palletOverHang,
            double OriginX,
            double OriginY,
            double OriginZ)
        {
            // The pallet is created at a 1 x 1 placeholder position with ItemLevelZ.None.
            // UpdateBuildStationItems sets its real size, orientation and position.
            View2DItem pallet = View2DItemFactory.CreatePackageItem(
                palletPackage,
                1, // LengthX
                1, // WidthY
                ItemLevelZ.None,
                0  // Orientation
                );
            pallet.DisplayStatusInformation = false;

            // Create the item for the wire bottom pallet...
            List<View2DItem> listOfBuildStationOverHang =
                View2DItemFactory.CreateBoundaryItemsFromItemOverHang(
                    pallet,
                    palletOverHang);

            List<View2DItem> listOfBuildStationItems = CreateBoundaryItemsFromConstraint(
                OriginX, OriginY, OriginZ,
                station.NegativeConstraintX,
                station.PositiveConstraintX,
                station.NegativeConstraintY,
                station.PositiveConstraintY);

            // The capacity of 9 matches the layout: one pallet, four overhang strips and four
            // constraint strips.
            List<View2DItem> listOfBuildStation = new List<View2DItem>(9);
            listOfBuildStation.Add(pallet);
            listOfBuildStation.AddRange(listOfBuildStationOverHang);
            listOfBuildStation.AddRange(listOfBuildStationItems);

            // The overhang strips were built around the placeholder pallet. This update re-centres
            // them after the pallet is moved.
            UpdateBuildStationItems(listOfBuildStation, palletPackage, station, palletOverHang, OriginX, OriginY, OriginZ);

            return listOfBuildStation;
        }

        /// <summary>
        /// Update the given list of build station item with the given information
        /// </summary>
        /// <param name="listOfBuildStationItems">The list of build station items.</param>
        /// <param name="palletPackage">The Pallet package row. Must not be null.</param>
        /// <param name="station">The 2D view build station database row.</param>
        /// <param name="palletOverHang">The overhang of the wire bottom around the pallet package.</param>
        /// <param name="OriginX">The X origin start position of the infeed station. [mm]</param>
        /// <param name="OriginY">The Y origin start position of the infeed station. [mm]</param>
        /// <param name="OriginZ">The Z origin start position of the infeed station. [mm]</param>
        public static void UpdateBuildStationItems(
            List<View2DItem> listOfBuildStationItems,
            PalletizationDataSet.PackageRow palletPackage,
            PalletizationDataSet.BuildStationRow station,
            double palletOverHang,
            double OriginX,
            double OriginY,
            double OriginZ)
        {
            // The list layout must be exactly the pallet, four overhang strips (indexes 1-4), then
            // four constraint strips (indexes 5-8), as built by CreateBuildStationItems.
            View2DItem pallet = listOfBuildStationItems[0];
            List<View2DItem> listOfBuildStationOverHang = listOfBuildStationItems.GetRange(1, 4);
            List<View2DItem> listOfBuildStationConstraints = listOfBuildStationItems.GetRange(5, 4);

            pallet.EnableLXLYUpdate = false;
            pallet.Length = palletPackage.LengthX;
            pallet.Width = palletPackage.WidthY;
            // In Tunnel orientation the pallet lies at 0 degrees with LengthX along X. Otherwise
            // it is turned 90 degrees and the half-dimensions swap, so that its corner stays at
            // the origin. A 1200 x 800 pallet at origin 0 is centred at (600, 400) in Tunnel
            // orientation, and at (400, 600) otherwise.
            if (station.Orientation == (byte)BuildStationOrientation.Tunnel)
            {
                pallet.Orientation = 0;
                pallet.CenterPositionX = OriginX + palletPackage.LengthX / 2;
                pallet.CenterPositionY = OriginY + palletPackage.WidthY / 2;
            }
            else
            {
                pallet.Orientation = 90;
                pallet.CenterPositionX = OriginX + palletPackage.WidthY / 2;
                pallet.CenterPositionY = OriginY + palletPackage.LengthX / 2;
            }
            pallet.EnableLXLYUpdate = true;

            // The overhang frame reads the pallet's centre and LX/LY. It must therefore run after
            // the pallet's size, orientation and position have been set above.
            View2DItemFactory.UpdateBoundaryItemsFromItemOverHang(
                listOfBuildStationOverHang,
                pallet,
                palletOverHang);

            UpdateBoundaryItemsFromConstraint(
                listOfBuildStationConstraints,
                OriginX, OriginY, OriginZ,
                station.NegativeConstraintX,
                station.PositiveConstraintX,
                station.NegativeConstraintY,
                station.PositiveConstraintY);
        }

        #endregion

        #region --- BOUNDARY ITEMS ---

        /// <summary>
        /// Builds four overhang strips (up, down, left, right, in that order) around the given
        /// item, at the item's Z level. They show blue normally and red when in collision on the
        /// OverHang layer. UpdateBoundaryItemsFromItemOverHang relies on this order.
        /// </summary>
        public static List<View2DItem> CreateBoundaryItemsFromItemOverHang(
            View2DItem item,
            double overHang)
        {
            List<View2DItem> listOfBoundaryItems = null;

            View2DItemStaticImage up = 
                new View2DItemStaticImage(1, 1, 0, 0, item.CenterPositionZ, 0);
            View2DItemStaticImage down = 
                new View2DItemStaticImage(1, 1, 0, 0, item.CenterPositionZ, 0);
            View2DItemStaticImage left =
                new View2DItemStaticImage(1, 1, 0, 0, item.CenterPositionZ, 0);
            View2DItemStaticImage right =
                new View2DItemStaticImage(1, 1, 0, 0, item.CenterPositionZ, 0);

            #region --- UP IMAGE PROPERTIES ---

            up.Bitmap = BitmapFactory.ConstraintBlueA200;
            up.InCollisionBitmap = BitmapFactory.ConstraintRedA255;
            up.SelectionEnabled = false;
            up.CollisionLayerMask = CollisionLayer.OverHang;
            up.MoveEnabled = false;
            up.RotateEnabled90CW = false;
            up.RotateEnabled90CCW = false;
            up.RotateEnabled180 = false;
            up.DisplayStatusInformation = false;
            up.ShowAxis = View2DItemShowOption.Never;
            up.ShowCoordinates = View2DItemShowOption.Never;
            up.ShowBounds = View2DItemShowOption.Never;

            #endregion

            #region --- DOWN IMAGE PROPERTIES ---

            down.Bitmap = BitmapFactory.ConstraintBlueA200;
            down.InCollisionBitmap = BitmapFactory.ConstraintRedA255;
            down.SelectionEnabled = false;
            down.CollisionLayerMask = CollisionLayer.OverHang;
            down.MoveEnabled = false;
            down.RotateEnabled90CW = false;
            down.RotateEnabled90CCW = false;
            down.RotateEnabled180 = false;
            down.DisplayStatusInformation = false;
            down.ShowAxis = View2DItemShowOption.Never;
            down.ShowCoordinates = View2DItemShowOption.Never;
            down.ShowBounds = View2DItemShowOption.Never;

            #endregion

            #region --- LEFT IMAGE PROPERTIES ---

            left.Bitmap = BitmapFactory.ConstraintBlueA200;
            left.InCollisionBitmap = BitmapFactory.ConstraintRedA255;
            left.SelectionEnabled = false;
            left.CollisionLayerMask = CollisionLayer.OverHang;
            left.MoveEnabled = false;
            left.RotateEnabled90CW = false;
            left.RotateEnabled90CCW = false;
            left.RotateEnabled180 = false;
            left.DisplayStatusInformation = false;
            left.ShowAxis = View2DItemShowOption.Never;
            left.ShowCoordinates = View2DItemShowOption.Never;
            left.ShowBounds = View2DItemShowOption.Never;

            #endregion

            #region --- RIGHT IMAGE PROPERTIES ---

            right.Bitmap = BitmapFactory.ConstraintBlueA200;
            right.InCollisionBitmap = BitmapFactory.ConstraintRedA255;
            right.SelectionEnabled = false;
            right.CollisionLayerMask = CollisionLayer.OverHang;
            right.MoveEnabled = false;
            right.RotateEnabled90CW = false;
            right.RotateEnabled90CCW = false;
            right.RotateEnabled180 = false;
            right.DisplayStatusInformation = false;
            right.ShowAxis = View2DItemShowOption.Never;
            right.ShowCoordinates = View2DItemShowOption.Never;
            right.ShowBounds = View2DItemShowOption.Never;

            #endregion

            listOfBoundaryItems = new List<View2DItem>(4);
            listOfBoundaryItems.Add(up);
            listOfBoundaryItems.Add(down);
            listOfBoundaryItems.Add(left);
            listOfBoundaryItems.Add(right);

            // Geometry is computed only in the Update method, so creating and updating always
            // produce the same layout. The 1 x 1 sizes passed to the constructors are
            // placeholders.
            UpdateBoundaryItemsFromItemOverHang(listOfBoundaryItems, item, overHang);

            return listOfBoundaryItems;
        }

        public static void UpdateBoundaryItemsFromItemOverHang(
            List<View2DItem> listOfBoundaryItems,
            View2DItem item,
            double overHang)
        {
            // The frame encloses the item grown by overHang on every side. An item with LX 1200,
            // LY 800 and overhang 25 gives an inner area of 1250 x 850. The top and bottom strips
            // are 1270 long, centred 425 + 5 above and below the item centre. The side strips are
            // centred 625 + 5 left and right of it.
            double LengthX = (item.LX + (2.0 * overHang));
            // LX/LY are used here rather than Length/Width.
            double WidthY = (item.LY + (2.0 * overHang));
            double Thickness = 10;
            double UpperLength = LengthX + (2 * Thickness);
            double UpperWidth = Thickness;
            double UpperPositionX = item.CenterPositionX;
            double UpperPositionY = item.CenterPositionY + WidthY / 2 + UpperWidth / 2;
            double LowerPositionY = item.CenterPositionY - WidthY / 2 - UpperWidth / 2;
            double LeftRightLength = Thickness;
            double LeftRightWidth = WidthY;
            double LeftRightPositionY = item.CenterPositionY;
            double LeftPositionX = item.CenterPositionX - LengthX / 2 - LeftRightLength / 2;
            double RightPositionX = item.CenterPositionX + LengthX / 2 + LeftRightLength / 2;

            View2DItem up = listOfBoundaryItems[0];
            up.Length = UpperLength;
            up.Width = UpperWidth;
            up.CenterPositionX = UpperPositionX;
            up.CenterPositionY = UpperPositionY;
            up.CenterPositionZ = item.CenterPositionZ;

            View2DItem down = listOfBoundaryItems[1];
            down.Length = UpperLength;
            down.Width = UpperWidth;
            down.CenterPositionX = UpperPositionX;
            down.CenterPositionY = LowerPositionY;
            down.CenterPositionZ = item.CenterPositionZ;

            View2DItem left = listOfBoundaryItems[2];
            left.Length = LeftRightLength;
            left.Width = LeftRightWidth;
            left.CenterPositionX = LeftPositionX;
            left.CenterPositionY = LeftRightPositionY;
            left.CenterPositionZ = item.CenterPositionZ;

            View2DItem right = listOfBoundaryItems[3];
            right.Length = LeftRightLength;
            right.Width = LeftRightWidth;
            right.CenterPositionX = RightPositionX;
            right.CenterPositionY = LeftRightPositionY;
            right.CenterPositionZ = item.CenterPositionZ;
        }


        /// <summary>
        /// Builds four red frame strips around a station's allowed area, extending
        /// NegativeConstraintX/Y behind the origin and PositiveConstraintX/Y ahead of it. The list
        /// order is fixed as up, down, then index 2 and index 3, and
        /// UpdateBoundaryItemsFromConstraint reads the strips back by index.
        /// </summary>
        private static List<View2DItem> CreateBoundaryItemsFromConstraint(
            double OriginX,
            double OriginY,
            double OriginZ,
            double NegativeConstraintX,
            double PositiveConstraintX,
            double NegativeConstraintY,
            double PositiveConstraintY)
        {
            List<View2DItem> listOfBoundaryItems = null;

            View2DItemStaticImage up = new View2DItemStaticImage(1, 1, 0, 0, 0, 0);
            View2DItemStaticImage down = new View2DItemStaticImage(1, 1, 0, 0, 0, 0);
            View2DItemStaticImage left = new View2DItemStaticImage(1, 1, 0, 0, 0, 0);
            View2DItemStaticImage right = new View2DItemStaticImage(1, 1, 0, 0, 0, 0);

            #region --- UP IMAGE PROPERTIES ---

            // Constraint strips use the red bitmap both normally and in collision, so a collision
            // does not change how they look.
            up.Bitmap = BitmapFactory.ConstraintRedA255;
            up.InCollisionBitmap = BitmapFactory.ConstraintRedA255;
            up.SelectionEnabled = false;
            up.CollisionLayerMask = CollisionLayer.Constraint;
            up.MoveEnabled = false;
            up.RotateEnabled90CW = false;
            up.RotateEnabled90CCW = false;
            up.RotateEnabled180 = false;
            up.DisplayStatusInformation = false;
            up.ShowAxis = View2DItemShowOption.Never;
            up.ShowCoordinates = View2DItemShowOption.Never;
            up.ShowBounds = View2DItemShowOption.Never;

            #endregion

            #region --- DOWN IMAGE PROPERTIES ---

            down.Bitmap = BitmapFactory.ConstraintRedA255;
            down.InCollisionBitmap = BitmapFactory.ConstraintRedA255;
            down.SelectionEnabled = false;
            down.CollisionLayerMask = CollisionLayer.Constraint;
            down.MoveEnabled = false;
            down.RotateEnabled90CW = false;
            down.RotateEnabled90CCW = false;
            down.RotateEnabled180 = false;
            down.DisplayStatusInformation = false;
            down.ShowAxis = View2DItemShowOption.Never;
            down.ShowCoordinates = View2DItemShowOption.Never;
            down.ShowBounds = View2DItemShowOption.Never;

            #endregion

            #region --- LEFT IMAGE PROPERTIES ---

            left.Bitmap = BitmapFactory.ConstraintRedA255;
            left.InCollisionBitmap = BitmapFactory.ConstraintRedA255;
            left.SelectionEnabled = false;
            left.CollisionLayerMask = CollisionLayer.Constraint;
            left.MoveEnabled = false;
            left.RotateEnabled90CW = false;
            left.RotateEnabled90CCW = false;
            left.RotateEnabled180 = false;
            left.DisplayStatusInformation = false;
            left.ShowAxis = View2DItemShowOption.Never;
            left.ShowCoordinates = View2DItemShowOption.Never;
            left.ShowBounds = View2DItemShowOption.Never;

            #endregion

            #region --- RIGHT IMAGE PROPERTIES ---

            right.Bitmap = BitmapFactory.ConstraintRedA255;
            right.InCollisionBitmap = BitmapFactory.ConstraintRedA255;
            right.SelectionEnabled = false;
            right.CollisionLayerMask = CollisionLayer.Constraint;
            right.MoveEnabled = false;
            right.RotateEnabled90CW = false;
            right.RotateEnabled90CCW = false;
            right.RotateEnabled180 = false;
            right.DisplayStatusInformation = false;
            right.ShowAxis = View2DItemShowOption.Never;
            right.ShowCoordinates = View2DItemShowOption.Never;
            right.ShowBounds = View2DItemShowOption.Never;

            #endregion

            listOfBoundaryItems = new List<View2DItem>(4);
            listOfBoundaryItems.Add(up);
            listOfBoundaryItems.Add(down);
            listOfBoundaryItems.Add(left);
            listOfBoundaryItems.Add(right);

            // The strips are created at 1 x 1 at the origin. Their real size and position come
            // only from this update, which is also what later edits call.
            UpdateBoundaryItemsFromConstraint(listOfBoundaryItems, OriginX, OriginY, OriginZ, NegativeConstraintX, PositiveConstraintX, NegativeConstraintY, PositiveConstraintY);

            return listOfBoundaryItems;

        }

        private static void UpdateBoundaryItemsFromConstraint(
            List<View2DItem> listOfBoundaryItems,
            double OriginX,
            double OriginY,
            double OriginZ,
            double NegativeConstraintX,
            double PositiveConstraintX,
            double NegativeConstraintY,
            double PositiveConstraintY)
        {
            // The frame's inner area spans from OriginX - NegativeConstraintX to OriginX +
            // PositiveConstraintX, and likewise on Y. For example, NegX 100 and PosX 500 at
            // OriginX 0 give an inner span of -100..500 and a LengthX of 600.
            double LengthX = (NegativeConstraintX + PositiveConstraintX);
            double WidthY = (NegativeConstraintY + PositiveConstraintY);
            double Thickness = 10;
            // The top and bottom strips are one Thickness longer at each end so they also cover
            // the corners. Continuing the example, the length is 620 and the strip runs from -110
            // to 510.
            double UpperLength = LengthX + (2 * Thickness);
            double UpperWidth = Thickness;
            // This is the strip's left end (OriginX - NegX - Thickness) plus half its length. In
            // the example, -100 - 10 + 310 = 200.
            double UpperPositionX = OriginX - NegativeConstraintX - Thickness + UpperLength / 2;
            // These strips sit just outside the Y limits. With NegY 50 and PosY 300, the up strip
            // is centred at 305 and the down strip at -55.
            double UpperPositionY = OriginY + PositiveConstraintY + UpperWidth / 2;
            double LowerPositionY = OriginY - NegativeConstraintY - UpperWidth / 2;
            double LeftRightLength = Thickness;
            double LeftRightWidth = WidthY;
            // The side strips span only the inner Y range, because the top and bottom strips
            // already cover the corners. With NegY 50 and PosY 300, the side width is 350, centred
            // at 125.
            double LeftRightPositionY = OriginY - NegativeConstraintY + LeftRightWidth / 2;
            // Index 2 is placed just beyond the positive X limit (500 + 5 = 505 in the example),
            // and index 3 just beyond the negative limit (-105). Keep this placement in mind when
            // addressing the strips by index.
            double LeftPositionX = OriginX + PositiveConstraintX + LeftRightLength / 2;
            double RightPositionX = OriginX - NegativeConstraintX - LeftRightLength / 2;

            View2DItem up = listOfBoundaryItems[0];
            up.Length = UpperLength;
            up.Width = UpperWidth;
            up.CenterPositionX = UpperPositionX;
            up.CenterPositionY = UpperPositionY;
            up.CenterPositionZ = OriginZ;

            View2DItem down = listOfBoundaryItems[1];
            down.Length = UpperLength;
            down.Width = UpperWidth;
            down.CenterPositionX = UpperPositionX;
            down.CenterPositionY = LowerPositionY;
            down.CenterPositionZ = OriginZ;

            View2DItem left = listOfBoundaryItems[2];
            left.Length = LeftRightLength;
            left.Width = LeftRightWidth;
            left.CenterPositionX = LeftPositionX;
            left.CenterPositionY = LeftRightPositionY;
            left.CenterPositionZ = OriginZ;

            View2DItem right = listOfBoundaryItems[3];
            right.Length = LeftRightLength;
            right.Width = LeftRightWidth;
            right.CenterPositionX = RightPositionX;
            right.CenterPositionY = LeftRightPositionY;
            right.CenterPositionZ = OriginZ;
        }

        #endregion
    }
}
