namespace PatternGenerator.PatternFileManager
{
    using System.Security.Cryptography;
    using System.Text;
    using System;

    /// <summary>
    /// This class contains simple value only
    /// </summary>
    public class Globals
    {
        /// <summary>
        /// Constant for sentinel protection vendor code
        /// </summary>
        public const string SentinelVendorCode = @"YOUR_SENTINEL_VENDOR_CODE";

        /// <summary>
        /// Conversion factor from millimeter to inch
        /// </summary>
        public const double MillimeterToInch = 0.03937007874015748;

        /// <summary>
        /// Conversion factor from kilogram to pound
        /// </summary>
        public const double KilogramToPound = 2.204622507095337;

        /// <summary>
        /// Header identifying data copied to the clipboard
        /// </summary>
        public const string ClipboardGuidHeader = "<E600A959-B587-4261-AD47-A1CA191166C7>";

        /// <summary>
        /// Maximum number of layer styles per pattern
        /// </summary>
        public const int MaxNumberOfLayerStylePerPattern = 10;

        /// <summary>
        /// Maximum number of boxes per layer
        /// </summary>
        public const int MaxNumberOfBoxesPerLayer = 1000;

        /// <summary>
        /// Enums for select gripper area's to use.
        /// </summary>
        public enum GripAreaForkSet
        {
            /// <summary>
            /// Use all gripper area's on zone
            /// </summary>
            Full,

            /// <summary>
            /// Use   Area 1 and 2 on zone
            /// </summary>
            Set1,

            /// <summary>
            /// Use Area 3 and 4 on zone
            /// </summary>
            Set2,

            /// <summary>
            /// The names the 2D gripper view gives to the sets above
            /// </summary>
            Fork = Full, Fork1 = Set1, Fork2 = Set2
        }

        /// <summary>
        /// Editor control type enumeration
        /// </summary>
        public enum EditorControlType : int
        {
            /// <summary>
            /// Packages control
            /// </summary>
            Packages = 0,

            /// <summary>
            /// Grippers controls
            /// </summary>
            Grippers,

            /// <summary>
            /// Cell component control
            /// </summary>
            Cell,

            /// <summary>
            /// Cell components
            /// </summary>
            CellComponents,

            /// <summary>
            /// Infeed station control
            /// </summary>
            InfeedStations,

            /// <summary>
            /// build station control
            /// </summary>
            BuildStations,

            /// <summary>
            /// Dispenser station control
            /// </summary>
            DispenserStations,

            /// <summary>
            /// Pattern control
            /// </summary>
            Pattern,

            /// <summary>
            /// Pattern component control
            /// </summary>
            PatternComponents,

            /// <summary>
            /// Gripper zoning control
            /// </summary>
            GripperZoning,

            /// <summary>
            /// Layer design control
            /// </summary>
            LayerDesign,

            /// <summary>
            /// Place sequencing control
            /// </summary>
            PlaceSequencing,

            /// <summary>
            /// Pallet build control
            /// </summary>
            PalletBuild,

            /// <summary>
            /// Bag control
            /// </summary>
            Bags,

            /// <summary>
            /// No editor control
            /// </summary>
            None = -1,

            /// <summary>
            /// The names the editors give to the controls above
            /// </summary>
            Table = Packages, GripperTable = Grippers, InfeedStation = InfeedStations, BuildStation = BuildStations, DispensingStation = DispenserStations,
            PatternTable = PatternComponents, Graphic = LayerDesign, Generic = PlaceSequencing, Tree = PalletBuild
        }

        /// <summary>
        /// Gripper type enumertation
        /// </summary>
        public enum GripperType : int
        {
            /// <summary>
            /// Any gripper type
            /// </summary>
            All = 0,

            /// <summary>
            /// Suction cup gripper type
            /// </summary>
            SuctionCup,

            /// <summary>
            /// Clamp with fixed edge gripper type
            /// </summary>
            ClampFixedEdge,

            /// <summary>
            /// Clamp with moving edge gripper type
            /// </summary>
            ClampMovingEdge,

            /// <summary>
            /// Fixed fork gripper type
            /// </summary>
            FixedFork,

            /// <summary>
            /// Retractable fork gripper type
            /// </summary>
            RetractableFork,

            /// <summary>
            /// Variable stroke fork gripper type
            /// </summary>
            VariableStrokeFork,

            /// <summary>
            /// Bag gripper type
            /// </summary>
            BagGripper,

            /// <summary>
            /// The names the menus, the project explorer, the 2D views and the pattern checks give to
            /// the types above. 2 and 3 are clamps, 4 to 6 forks (6 of variable stroke), and 7 has two
            /// fork sets, each with its own side wall.
            /// </summary>
            None = All, Standard = All,
            Vacuum = SuctionCup, VacuumGripper = SuctionCup, GRIPPER_VACUUM_CUPS = SuctionCup,
            ClampFixed = ClampFixedEdge, ClampGripperFixedEdge = ClampFixedEdge, MechanicalGripper = ClampFixedEdge, Clamps = ClampFixedEdge, GRIPPER_PNP = ClampFixedEdge,
            ClampGripperMovingEdge = ClampMovingEdge, MechanicalSideGripper = ClampMovingEdge, ADSA = ClampMovingEdge, GRIPPER_PADDLE_PALLET_FORKS = ClampMovingEdge,
            FixedForkGripper = FixedFork, ForkGripper = FixedFork, ForksConstantSensor = FixedFork, Forks = FixedFork, GRIPPER_PALLET_FORKS = FixedFork,
            RetractableForkGripper = RetractableFork, ForkGripperSimple = RetractableFork, ForksVariableSensor = RetractableFork, ForksHalfScrewOpened = RetractableFork, GRIPPER_PALLET_FORKS_V2 = RetractableFork,
            ForkGripperBidirectionnalFixe = VariableStrokeFork, ForksVariableNoSensor = VariableStrokeFork, ForksScrewOpened = VariableStrokeFork, GRIPPER_PALLET_FORKS_2 = VariableStrokeFork,
            ForkGripperMultiUnit = BagGripper, ForksMultipleFork1 = BagGripper, ForksCrab = BagGripper, GRIPPER_ROLLER_CYLINDER = BagGripper
        }

        /// <summary>
        /// Infeed feeding type enumeration
        /// </summary>
        public enum InfeedFeedType : int
        {
            /// <summary>
            /// Feed type single lengthwise row feeding
            /// </summary>
            SingleLengthwiseRow = 0,

            /// <summary>
            /// Feed type multiple lengthwise row feeding
            /// </summary>
            MultipleLengthwiseRow,

            /// <summary>
            /// Feed type multiple widthwise row feeding
            /// </summary>
            MultipleWidthwiseRow
        }

        /// <summary>
        /// Infeed station alignment type enumeration
        /// </summary>
        public enum InfeedStationAlignment : int
        {
            /// <summary>
            /// Align package to left side
            /// </summary>
            Left = 0,

            /// <summary>
            /// Align package to right side
            /// </summary>
            Right,

            /// <summary>
            /// Align package to center
            /// </summary>
            Center
        }

        /// <summary>
        /// Infeed station forkable side enumeration
        /// </summary>
        public enum InfeedStationForkableSide : int
        {
            /// <summary>
            /// Station have no forkable side
            /// </summary>
            None = 0,

            /// <summary>
            /// Station have a left forkable side
            /// </summary>
            Left,

            /// <summary>
            /// Station have a right forkable side
            /// </summary>
            Right,

            /// <summary>
            /// Both side is forkable
            /// </summary>
            Both,

            /// <summary>
            /// The names the 2D infeed view gives to the sides above (top of the view is the left side)
            /// </summary>
            Top = Left, Bottom = Right
        }

        /// <summary>
        /// Build station orientation enumeration: the value 2 turns the pallet by 90 degrees
        /// </summary>
        public enum BuildStationOrientation : byte
        {
            /// <summary>
            /// Pallet length along X
            /// </summary>
            Tunnel = 0
        }

        /// <summary>
        /// Product orientation type enumeration
        /// </summary>
        public enum ProductOrientation : int
        {
            /// <summary>
            /// No product orientation, product x is align with station axis x
            /// </summary>
            Deg_0 = 0,

            /// <summary>
            /// Product is rotated 90 degree along z axis, product x axis is align with negative station axis y
            /// </summary>
            Deg_90 = 90,

            /// <summary>
            /// Product is rotated 180 degree along z axis, product x axis is align with negative station axis x
            /// </summary>
            Deg_180 = 180,

            /// <summary>
            /// Product is rotated 270 degree along z axis, product x axis is align with was positive station axis y
            /// </summary>
            Deg_270 = 270
        }

        /// <summary>
        /// Project explorer node type
        /// </summary>
        public enum ProjectExplorerNodeType : int
        {
            /// <summary>
            /// Project node
            /// </summary>
            Project = 0,

            /// <summary>
            /// Packages node
            /// </summary>
            Packages,

            /// <summary>
            /// Boxes node
            /// </summary>
            Boxes,

            /// <summary>
            /// Pallets node
            /// </summary>
            Pallets,

            /// <summary>
            /// Slipsheets node
            /// </summary>
            Slipsheets,

            /// <summary>
            /// Grippers node
            /// </summary>
            Grippers,

            /// <summary>
            /// Cells node
            /// </summary>
            Cells,

            /// <summary>
            /// Cell node
            /// </summary>
            Cell,

            /// <summary>
            /// Infeed stations node
            /// </summary>
            InfeedStations,

            /// <summary>
            /// Build stations node
            /// </summary>
            BuildStations,

            /// <summary>
            /// Dispenser stations node
            /// </summary>
            DispenserStations,

            /// <summary>
            /// Patterns node
            /// </summary>
            Patterns,

            /// <summary>
            /// Pattern node
            /// </summary>
            Pattern,

            /// <summary>
            /// Bags node
            /// </summary>
            Bags,

            /// <summary>
            /// Tool file node
            /// </summary>
            ToolFile,

            /// <summary>
            /// The names the editor, the menus and the explorer's tests give to the nodes above
            /// </summary>
            PackageFolder = Packages, BoxPackageFolder = Boxes, PalletPackageFolder = Pallets, SlipsheetPackageFolder = Slipsheets, BoxPackageExtra = Bags,
            GripperFolder = Grippers, InfeedStation = InfeedStations, BuildStation = BuildStations, DispensingStations = DispenserStations,
            DispensingStationFolder = DispenserStations, PatternFile = Pattern
        }

        /// <summary>
        /// Quantity type enumeration
        /// </summary>
        public enum Quantity : int
        {
            /// <summary>
            /// Dimensions quantity
            /// </summary>
            Dimensions = 0,

            /// <summary>
            /// Weight quantity
            /// </summary>
            Weight,

            /// <summary>
            /// The names the package grid gives to the quantities above
            /// </summary>
            Length = Dimensions, Mass = Weight
        }

        /// <summary>
        /// Result type enumeration
        /// </summary>
        public enum ResultType : int
        {
            /// <summary>
            /// Debug result type
            /// </summary>
            Debug = 0,

            /// <summary>
            /// Info result type
            /// </summary>
            Info,

            /// <summary>
            /// Warning result type
            /// </summary>
            Warn,

            /// <summary>
            /// Error result type
            /// </summary>
            Error,

            /// <summary>
            /// The name the pattern editor gives to Warn
            /// </summary>
            WARNING = Warn
        }

        /// <summary>
        /// Package type enumeration
        /// </summary>
        public enum PackageType : int
        {
            /// <summary>
            /// Any package type
            /// </summary>
            All = 0,

            /// <summary>
            /// Package of type box
            /// </summary>
            Box = 1,

            /// <summary>
            /// Package of type pallet
            /// </summary>
            Pallet = 2,

            /// <summary>
            /// Package of type slip
            /// </summary>
            Slipsheet = 3,

            /// <summary>
            /// Package of type bag
            /// </summary>
            Bag = 4,

            /// <summary>
            /// The names the main form, the editors and the pattern helper give to the types above
            /// </summary>
            None = All, BoxExtra = Bag, CustomPallet = Pallet,

            /// <summary>
            /// The names the layer style images give to the package type of a layer style
            /// </summary>
            BoxLayer = Box, BagLayer = Bag, SlipSheetLayer = Slipsheet
        }

        /// <summary>
        /// Station type enumeration
        /// </summary>
        public enum StationType : int
        {
            /// <summary>
            /// Build station type
            /// </summary>
            Build = 1,

            /// <summary>
            /// Infeed station type
            /// </summary>
            Infeed = 2,

            /// <summary>
            /// Pallet dispenser station type
            /// </summary>
            PalletDispenser = 3,

            /// <summary>
            /// Slipsheet dispenser station type
            /// </summary>
            SlipsheetDispenser = 4
        }

        /// <summary>
        /// Orientation enumeration
        /// </summary>
        public enum Orientation : int
        {
            /// <summary>
            /// Length on x
            /// </summary>
            LengthOnX = 1,

            /// <summary>
            /// Length on y
            /// </summary>
            LengthOnY = 2,
        }

        /// <summary>
        /// Overlap enumeration
        /// </summary>
        public enum OverLapseType : int
        {
            /// <summary>
            /// Box on top of pallet overlap dimension
            /// </summary>
            OverlapTop = 0,

            /// <summary>
            /// Box on bottom of pallet overlap dimension
            /// </summary>
            OverlapBottom,

            /// <summary>
            /// Box on sides of pallet overlap dimension
            /// </summary>
            OverlapSides,
        }

        /// <summary>
        /// Unit enumeration
        /// </summary>
        public enum Unit : int
        {
            /// <summary>
            /// Millimeter unit of length
            /// </summary>
            Millimeter = 0,

            /// <summary>
            /// Inch unit of length
            /// </summary>
            Inch,

            /// <summary>
            /// Kilogram unit of mass
            /// </summary>
            Kilogram,

            /// <summary>
            /// Pound unit of mass
            /// </summary>
            Pound,

            /// <summary>
            /// The names the package grid gives to the length units above
            /// </summary>
            Metric = Millimeter, Imperial = Inch
        }

        /// <summary>
        /// Cell editor mode
        /// </summary>
        public enum CellEditorMode : int
        {
            /// <summary>
            /// Edit the components of a cell
            /// </summary>
            Edit = 0,

            /// <summary>
            /// Change the number of stations of a cell
            /// </summary>
            ChangeNSS
        }

        /// <summary>
        /// Product gap control type
        /// </summary>
        public enum ProductGapControl : int
        {
            /// <summary>
            /// Use regular product gaps
            /// </summary>
            Regular = 1,

            /// <summary>
            /// Disable product gaps in place routine
            /// </summary>
            NoGaps = 2,

            /// <summary>
            /// Utilize a custom product gap
            /// </summary>
            Custom = 3,
        }

        /// <summary>
        /// User defined data type
        /// </summary>
        public enum UserDefinedDataType : int
        {
            /// <summary>
            /// For initialize the variable
            /// </summary>
            None = 0,

            /// <summary>
            /// For interger
            /// </summary>
            Integer = 1,

            /// <summary>
            /// For boolean
            /// </summary>
            Boolean = 2,

            /// <summary>
            /// For double
            /// </summary>
            Double = 3,

            /// <summary>
            /// For string
            /// </summary>
            String = 4,
        }

        /// <summary>
        /// Convert string to dimension unit enum
        /// </summary>
        /// <param name="unit">unit as string</param>
        /// <returns>unit enumeration</returns>
        public static Unit DimensionUnitFromString(string unit)
        {
            // Enum.Parse is case sensitive and also accepts numeric strings, so "1" yields Inch
            // and an out-of-range number such as "7" is returned as an undefined Unit instead of
            // falling back. Null, empty or unknown names throw and land in the catch.
            try
            {
                // This parses against the whole Unit enum, so a weight name such as "Kilogram" is
                // accepted here and returned as a dimension unit. Callers get no check that the
                // result is a length unit.
                return (Unit)Enum.Parse(typeof(Unit), unit);
            }
            catch (Exception)
            {
                // Millimeter is the fallback for any parse failure, including null input. It
                // matches the default dimension unit set in ProjectConfiguration.
                return Unit.Millimeter;
            }
        }

        /// <summary>
        /// Convert string to weight unit enum
        /// </summary>
        /// <param name="unit">unit as string</param>
        /// <returns>unit enumeration</returns>
        public static Unit WeightUnitFromString(string unit)
        {
            // This has the same parse rules as DimensionUnitFromString. A length name such as
            // "Inch" parses successfully and is returned unchanged.
            try
            {
                return (Unit)Enum.Parse(typeof(Unit), unit);
            }
            catch (Exception)
            {
                // Kilogram is the fallback on any failure. It matches the default weight unit in
                // ProjectConfiguration.
                return Unit.Kilogram;
            }
        }

        /// <summary>
        /// Convert string to user defined data type enum
        /// </summary>
        /// <param name="unit">unit as string</param>
        /// <returns>unit enumeration</returns>
        public static UserDefinedDataType UserDefinedDataTypeUnitFromString(string unit)
        {
            // A numeric string parses to that value even when it names no member, for example "9"
            // becomes (UserDefinedDataType)9.
            try
            {
                UserDefinedDataType returnVal = (UserDefinedDataType)Enum.Parse(typeof(UserDefinedDataType), unit);
                return returnVal;
            }
            catch (Exception)
            {
                // None (0) marks a value that could not be parsed, the same value used to
                // initialise unset types.
                return UserDefinedDataType.None;
            }
        }

        /// <summary>
        /// Convert string to boolean value
        /// </summary>
        /// <param name="valeur">string to convert</param>
        /// <returns>boolean value of the string, True if string equal 1</returns>
        public static bool BooleanValueFromString(string valeur)
        {
            // A null argument throws NullReferenceException inside the try and so returns false.
            try
            {
                // The "TRUE" test uses ToUpper without Trim, so " true" is false while " 1 " is
                // true. ToUpper follows the current culture.
                if (valeur.ToUpper().Equals("TRUE") || valeur.Trim().Equals("1"))
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Get int from boolean
        /// </summary>
        /// <param name="valeur">valeur as boolean</param>
        /// <returns>value as integer</returns>
        public static int IntValueValueFromBoolean(bool valeur)
        {
            // This is the inverse of BooleanValueFromString for the values it writes: 1 reads back
            // as true and 0 as false.
            return valeur ? 1 : 0;
        }
        /// <summary>
        /// Returns the Base64 text of a SHA-256 digest, always 44 characters for the 32-byte hash.
        /// The same input always gives the same output.
        /// </summary>
        public static string ShaHash(string ValueToHash)
        {
            // "@" is appended before hashing, so the result differs from a plain SHA-256 of the
            // input. Encoding.ASCII turns every non-ASCII character into '?', so inputs differing
            // only in such characters hash alike. A null input gives the hash of "@" alone.
            byte[] bytes = Encoding.ASCII.GetBytes(ValueToHash + "@");
            // SHA256Managed is IDisposable; the using block releases it after the single hash.
            using (SHA256Managed sha256hash = new SHA256Managed())
            {
                var hash = sha256hash.ComputeHash(bytes);
                return Convert.ToBase64String(hash);
            }
        }
    }
}
