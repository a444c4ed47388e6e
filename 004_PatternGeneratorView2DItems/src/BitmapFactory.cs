/*
 * Builds, holds and caches the 2D view's sprite bitmaps and localized help images, all as static
 * fields. Initialize must run first: it loads PNG files from the Images folder, falls back to the
 * caller's default bitmap whenever a load throws, derives tinted or translucent variants by
 * cloning a loaded image and refilling its channels, and creates the empty box caches. After that,
 * each GetBox variant builds a box bitmap the first time a label-position byte is requested,
 * drawing label outlines with DrawLabelsOnBoxBitmap, and returns that cached instance on later
 * calls. GetApproachVector maps a unit step in x and y to one of the preloaded arrow images or the
 * red dot.
 */
using System.Collections.Generic;

using PatternGenerator.WinformExtensions;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PatternGenerator.View2DItems
{
    /// <summary>
    /// Static-only holder: callers read the public fields directly and call the getters, and
    /// nothing here is valid until Initialize has assigned it.
    /// </summary>
    public class BitmapFactory
    {
        #region Bitmaps
        /// <summary>
        /// Wraps the bitmap passed to Initialize and serves as the fallback for every image that
        /// fails to load; some fallbacks take this instance itself and others take a Clone of it.
        /// </summary>
        public static ExtendedBitmap DefaultBitmap;
        /// <summary>
        /// Loaded from Base.png, or a clone of DefaultBitmap on failure; every coloured Base
        /// variant below is cloned from it before Initialize applies FillA(0) to it.
        /// </summary>
        public static ExtendedBitmap BaseBitmap;

        /// <summary>
        /// The Base variants are each built once in Initialize; the suffix names the kept colour
        /// channel and the alpha value given to FillA (the gray one uses FillARGB with 48, 220,
        /// 220, 220).
        /// </summary>
        public static ExtendedBitmap BaseBitmapRedA255;
        public static ExtendedBitmap BaseBitmapRedA128;

        public static ExtendedBitmap BaseBitmapBlueA128;
        public static ExtendedBitmap BaseBitmapBlueA180;
        public static ExtendedBitmap BaseBitmapBlueA255;

        public static ExtendedBitmap BaseBitmapGreenA128;

        public static ExtendedBitmap BaseBitmapGrayA48;

        /// <summary>
        /// Loaded from ApproachVectorHelp.png; on failure it refers to the DefaultBitmap instance
        /// itself, not to a copy.
        /// </summary>
        public static ExtendedBitmap ApproachVectorHelpBitmap;

        /// <summary>
        /// Keyed by angle in degrees, with exactly the eight keys 0, 45, ..., 315 added in
        /// Initialize; only GetApproachVector reads it.
        /// </summary>
        private static Dictionary<int, ExtendedBitmap> ListOfArrows; // degres

        /// <summary>
        /// Returned by GetApproachVector for the zero step (0, 0), where no arrow direction exists.
        /// </summary>
        private static ExtendedBitmap RedDot;

        /// <summary>
        /// Template for every GetBox variant; each getter clones it before drawing or filling, so
        /// the template itself keeps no labels or tint.
        /// </summary>
        private static ExtendedBitmap Box;

        /// <summary>
        /// Cache for GetBox, keyed by the label-position byte; an entry is built on first request
        /// and the same instance is returned every later time, so all callers share it.
        /// </summary>
        private static Dictionary<byte, ExtendedBitmap> ListOfBox;

        /// <summary>
        /// Cache for GetTransparentBox; like the other box caches it is recreated empty by each
        /// call to Initialize.
        /// </summary>
        private static Dictionary<byte, ExtendedBitmap> ListOfTransparentBox;

        /// <summary>
        /// Each remaining box cache belongs to exactly one getter, and its name gives the colour
        /// and alpha that getter applies.
        /// </summary>
        private static Dictionary<byte, ExtendedBitmap> ListOfBoxA192;

        private static Dictionary<byte, ExtendedBitmap> ListOfBoxRedA96;

        private static Dictionary<byte, ExtendedBitmap> ListOfBoxRedA255;

        private static Dictionary<byte, ExtendedBitmap> ListOfBoxBlueA80;

        private static Dictionary<byte, ExtendedBitmap> ListOfBoxBlueA160;

        private static Dictionary<byte, ExtendedBitmap> ListOfBoxGreenA80;

        private static Dictionary<byte, ExtendedBitmap> ListOfBoxGreenA128;

        /// <summary>
        /// Clone of Box with FillA(70), made in Initialize; GetBoxSqueleton clones this rather than
        /// Box.
        /// </summary>
        private static ExtendedBitmap BoxSqueleton;

        private static Dictionary<byte, ExtendedBitmap> ListOfBoxSqueleton;

        /// <summary>
        /// Loaded from Pallet.png; TransparentPallet is cloned from it, so Pallet must be assigned
        /// first.
        /// </summary>
        public static ExtendedBitmap Pallet;

        /// <summary>
        /// Clone of Pallet with FillA(128).
        /// </summary>
        public static ExtendedBitmap TransparentPallet;

        public static ExtendedBitmap PalletSmall;

        /// <summary>
        /// Loaded from SlipSheet.png, or the DefaultBitmap instance itself on failure.
        /// </summary>
        public static ExtendedBitmap SlipSheet;

        public static ExtendedBitmap SlipSheetSmall;

        /// <summary>
        /// Clone of BagSmall with its Opacity property set to 1.0F.
        /// </summary>
        public static ExtendedBitmap TransparentBag;

        public static ExtendedBitmap BagSmall;

        /// <summary>
        /// Loaded from SlipSheetSmall.png and then refilled with 255, 192, 192, 192 through FillA,
        /// FillR, FillG and FillB; both Constraint colour variants and GripperForkRedA128 descend
        /// from it.
        /// </summary>
        public static ExtendedBitmap Constraint;

        public static ExtendedBitmap ConstraintBlueA200;

        public static ExtendedBitmap ConstraintRedA255;

        /// <summary>
        /// The infeed station and conveyor roll images get FillA(96) right after a successful load;
        /// their RedA255 variants are cloned from those results.
        /// </summary>
        public static ExtendedBitmap InfeedStation;

        public static ExtendedBitmap InfeedStationTop;

        public static ExtendedBitmap InfeedStationTopRedA255;

        public static ExtendedBitmap InfeedStationBottom;

        public static ExtendedBitmap InfeedStationBottomRedA255;

        public static ExtendedBitmap ConveyorRoll;

        public static ExtendedBitmap ConveyorRollRedA255;

        /// <summary>
        /// SuctionCupGripper is the source of the three translucent clones and the red clone below;
        /// SuctionCupGripperA128 actually receives FillA(140).
        /// </summary>
        public static ExtendedBitmap SuctionCupGripper;

        public static ExtendedBitmap SuctionCupGripperA128;

        public static ExtendedBitmap SuctionCupGripperA96;

        public static ExtendedBitmap SuctionCupGripperA48;

        public static ExtendedBitmap SuctionCupGripperRedA255;

        public static ExtendedBitmap SuctionCup;

        public static ExtendedBitmap SuctionCupBlueA128;

        /// <summary>
        /// GripperFork and GripperFork2 are clones of the two side-wall images, while
        /// GripperForkRedA128 is a clone of ConstraintRedA255.
        /// </summary>
        public static ExtendedBitmap GripperFork;

        public static ExtendedBitmap GripperFork2;

        public static ExtendedBitmap GripperForkRedA128;

        public static ExtendedBitmap GripperForkSideWall;

        public static ExtendedBitmap GripperForkSideWall2;

        /// <summary>
        /// The two Sensor variants are cloned from the first Sensor load; Initialize then assigns
        /// Sensor again from the same file.
        /// </summary>
        public static ExtendedBitmap Sensor;

        public static ExtendedBitmap SensorRedA255;

        public static ExtendedBitmap SensorBlueA128;

        /// <summary>
        /// Loaded from LayerStyleBase.png and then passed through FillARGB(128, 0, 0, 0) whether or
        /// not the load succeeded.
        /// </summary>
        public static ExtendedBitmap LayerStyleBase;

        public static ExtendedBitmap RobotIcon;

        #endregion Bitmaps

        #region help
        /// <summary>
        /// Help images chosen by the culture passed to Initialize; when loading fails, most of them
        /// get DefaultBitmap.Bitmap, but InfeedStationHelp and BuildStationHelp keep whatever value
        /// they already had, which is null on a first call.
        /// </summary>
        public static Image GripperPackageCenterControlHelp;
        public static Image SuctionCupGripperHelp;
        public static Image FixedEdgeClampGripperHelp;
        public static Image MovingEdgeClampGripperHelp;
        public static Image FixedForkGripperHelp;
        public static Image RetractableForkGripperHelp;
        public static Image VariableStrokeForkGripperHelp;
        public static Image BagGripperHelp;
        public static Image InfeedStationHelp;
        public static Image BuildStationHelp;   
        #endregion help
        #region Constructor

        /// <summary>
        /// Private and empty so no instance can be created; every member is static.
        /// </summary>
        private BitmapFactory()
        {
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Expects x and y each in -1..1 and returns the arrow whose key is the angle of (x, y)
        /// measured from +x toward +y; for example (1, 1) gives 45 and (-1, -1) gives 225. Any
        /// other value returns null, and calling this before Initialize throws because ListOfArrows
        /// is still null.
        /// </summary>
        public static ExtendedBitmap GetApproachVector(int x, int y)
        {
            // Stays null when x or y is outside -1..1, since no branch then assigns it.
            ExtendedBitmap bmp = null;

            // TryGetValue leaves bmp null if a key is absent, but Initialize always adds all eight
            // angles.
            if (x == -1)
            {
                // Left column: (-1, -1) maps to 225, (-1, 0) to 180 and (-1, 1) to 135.
                if (y == -1)
                    ListOfArrows.TryGetValue(225, out bmp);
                else if (y == 0)
                    ListOfArrows.TryGetValue(180, out bmp);
                else if (y == 1)
                    ListOfArrows.TryGetValue(135, out bmp);
            }
            else if (x == 0)
            {
                // Middle column: (0, -1) maps to 270 and (0, 1) to 90, and (0, 0) gets the red dot
                // instead of an arrow.
                if (y == -1)
                    ListOfArrows.TryGetValue(270, out bmp);
                else if (y == 0)
                    bmp = RedDot;
                else if (y == 1)
                    ListOfArrows.TryGetValue(90, out bmp);
            }
            else if (x == 1)
            {
                // Right column: (1, -1) maps to 315, (1, 0) to 0 and (1, 1) to 45.
                if (y == -1)
                    ListOfArrows.TryGetValue(315, out bmp);
                else if (y == 0)
                    ListOfArrows.TryGetValue(0, out bmp);
                else if (y == 1)
                    ListOfArrows.TryGetValue(45, out bmp);
            }

            // The returned bitmap is the shared dictionary instance, not a copy.
            return bmp;
        }

        /// <summary>
        /// Only bits 1, 2, 4 and 8 of labelPosition change the drawing (right, top, left and bottom
        /// label), yet the whole byte is the cache key; for example 1 and 17 produce identical
        /// images that are cached as two entries.
        /// </summary>
        public static ExtendedBitmap GetBox(byte labelPosition)
        {
            ExtendedBitmap bmp = null;

            if (!ListOfBox.TryGetValue(labelPosition, out bmp))
            {
                // Cloning keeps the Box template free of labels, so later positions and variants
                // start from a clean image.
                bmp = Box.Clone();
                DrawLabelsOnBoxBitmap(bmp, labelPosition);
                // Add runs only after a TryGetValue miss, so the same key is never added twice
                // within one Initialize cycle.
                ListOfBox.Add(labelPosition, bmp);
            }

            return bmp;
        }

        /// <summary>
        /// Clones the box, applies the given alpha, then draws the labels. The result is stored in
        /// its own cache, keyed only by label position, so TransparentValue is not part of the key.
        /// </summary>
        public static ExtendedBitmap GetTransparentBox(byte labelPosition, byte TransparentValue)
        {
            ExtendedBitmap bmp = null;

            // Because TransparentValue is not in the key, calling (3, 100) and then (3, 200)
            // returns the bitmap built with alpha 100 both times.
            if (!ListOfTransparentBox.TryGetValue(labelPosition, out bmp))
            {
                bmp = Box.Clone();
                // FillA runs before the labels are drawn, so the black label outlines are added
                // afterward and keep the pen's own colour.
                bmp.FillA(TransparentValue);
                DrawLabelsOnBoxBitmap(bmp, labelPosition);
                ListOfTransparentBox.Add(labelPosition, bmp);
            }

            return bmp;
        }

        /// <summary>
        /// Same lazy pattern as GetBox, with FillA(192) applied before the labels so the outlines
        /// are not affected by it.
        /// </summary>
        public static ExtendedBitmap GetBoxA192(byte labelPosition)
        {
            ExtendedBitmap bmp = null;

            if (!ListOfBoxA192.TryGetValue(labelPosition, out bmp))
            {
                // Cloned from Box, so the fixed alpha replaces that of the template copy only.
                bmp = Box.Clone();
                bmp.FillA(192);
                DrawLabelsOnBoxBitmap(bmp, labelPosition);
                ListOfBoxA192.Add(labelPosition, bmp);
            }

            return bmp;
        }

        /// <summary>
        /// Here the labels are drawn first and the fills come after, so the translucency and
        /// channel zeroing also reach the label outlines.
        /// </summary>
        public static ExtendedBitmap GetBoxRedA96(byte labelPosition)
        {
            ExtendedBitmap bmp = null;

            if (!ListOfBoxRedA96.TryGetValue(labelPosition, out bmp))
            {
                bmp = Box.Clone();
                DrawLabelsOnBoxBitmap(bmp, labelPosition);
                // With alpha 96 and green and blue cleared, the box keeps only its red channel;
                // black outlines stay black because all their channels are already zero.
                bmp.FillA(96);
                bmp.FillG((byte)0);
                bmp.FillB((byte)0);
                ListOfBoxRedA96.Add(labelPosition, bmp);
            }

            return bmp;
        }

        /// <summary>
        /// Same as GetBoxRedA96 except that FillA(255) makes the result fully opaque.
        /// </summary>
        public static ExtendedBitmap GetBoxRedA255(byte labelPosition)
        {
            ExtendedBitmap bmp = null;

            if (!ListOfBoxRedA255.TryGetValue(labelPosition, out bmp))
            {
                bmp = Box.Clone();
                DrawLabelsOnBoxBitmap(bmp, labelPosition);
                bmp.FillA(255);
                bmp.FillG((byte)0);
                bmp.FillB((byte)0);
                ListOfBoxRedA255.Add(labelPosition, bmp);
            }

            return bmp;
        }

        /// <summary>
        /// Unlike GetBoxBlueA160, the fills run before the labels here, so the outlines are drawn
        /// untouched on top of the blue box.
        /// </summary>
        public static ExtendedBitmap GetBoxBlueA80(byte labelPosition)
        {
            ExtendedBitmap bmp = null;

            if (!ListOfBoxBlueA80.TryGetValue(labelPosition, out bmp))
            {
                bmp = Box.Clone();
                bmp.FillA(80);
                // Clearing red and green leaves only the box's blue channel.
                bmp.FillR((byte)0);
                bmp.FillG((byte)0);
                DrawLabelsOnBoxBitmap(bmp, labelPosition);

                ListOfBoxBlueA80.Add(labelPosition, bmp);
            }

            return bmp;
        }

        /// <summary>
        /// The labels are drawn before FillA(160) and the channel clearing, so the outlines are
        /// made translucent with the rest of the box.
        /// </summary>
        public static ExtendedBitmap GetBoxBlueA160(byte labelPosition)
        {
            ExtendedBitmap bmp = null;

            if (!ListOfBoxBlueA160.TryGetValue(labelPosition, out bmp))
            {
                bmp = Box.Clone();
                DrawLabelsOnBoxBitmap(bmp, labelPosition);
                bmp.FillA(160);
                bmp.FillR((byte)0);
                bmp.FillG((byte)0);

                ListOfBoxBlueA160.Add(labelPosition, bmp);
            }

            return bmp;
        }

        /// <summary>
        /// The labels come first, then FillA(80) and clearing red and blue leave a translucent
        /// green box that includes the outlines.
        /// </summary>
        public static ExtendedBitmap GetBoxGreenA80(byte labelPosition)
        {
            ExtendedBitmap bmp = null;

            if (!ListOfBoxGreenA80.TryGetValue(labelPosition, out bmp))
            {
                bmp = Box.Clone();
                DrawLabelsOnBoxBitmap(bmp, labelPosition);
                bmp.FillA(80);
                bmp.FillR((byte)0);
                bmp.FillB((byte)0);
                ListOfBoxGreenA80.Add(labelPosition, bmp);
            }

            return bmp;
        }

        /// <summary>
        /// Same order as GetBoxGreenA80, but with alpha 128.
        /// </summary>
        public static ExtendedBitmap GetBoxGreenA128(byte labelPosition)
        {
            ExtendedBitmap bmp = null;

            if (!ListOfBoxGreenA128.TryGetValue(labelPosition, out bmp))
            {
                bmp = Box.Clone();
                DrawLabelsOnBoxBitmap(bmp, labelPosition);
                bmp.FillA(128);
                bmp.FillR((byte)0);
                bmp.FillB((byte)0);

                ListOfBoxGreenA128.Add(labelPosition, bmp);
            }

            return bmp;
        }

        /// <summary>
        /// Starts from BoxSqueleton, which Initialize already passed through FillA(70); FillA(80)
        /// then runs after the labels, so the outlines get the same alpha.
        /// </summary>
        public static ExtendedBitmap GetBoxSqueleton(byte labelPosition)
        {
            ExtendedBitmap bmp = null;

            if (!ListOfBoxSqueleton.TryGetValue(labelPosition, out bmp))
            {
                bmp = BoxSqueleton.Clone();
                DrawLabelsOnBoxBitmap(bmp, labelPosition);
                bmp.FillA(80);
                ListOfBoxSqueleton.Add(labelPosition, bmp);
            }

            return bmp;
        }

        /// <summary>
        /// Must run before any getter or field is used, and calling it again rebuilds every field
        /// and empties every box cache. Each file load has its own try/catch that falls back to
        /// DefaultBitmap; culture selects the help image language, where exactly "de", "ja", "es"
        /// or "pl" pick that file and any other value, including null or "de-DE", picks the English
        /// one.
        /// </summary>
        public static void Initialize(Bitmap defaultBitmap, string culture)
        {
            // Any exception not caught by an inner handler ends up in the outer catch, which
            // reports it and returns, so the fields after the failing step stay unassigned or keep
            // values from an earlier call.
            try
            {
                // Assigned first, because every fallback below refers to it.
                DefaultBitmap = new ExtendedBitmap(defaultBitmap);
                try
                {
                    // The relative path resolves against the process's current directory, not the
                    // executable's folder.
                    BaseBitmap = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Base.png"));
                }
                catch(Exception ex)
                {
                    ex.GetType();
                    // The fallback is a clone because BaseBitmap is later passed through FillA(0);
                    // the clone keeps that fill away from DefaultBitmap.
                    BaseBitmap = DefaultBitmap.Clone();
                }

                // BaseBitmap Red 255
                BaseBitmapRedA255 = BaseBitmap.Clone();
                // Each Base variant is cloned before FillA(0) runs on BaseBitmap; red variants
                // clear green and blue, blue variants clear red and green, and the green one
                // clears red and blue.
                BaseBitmapRedA255.FillA(255);
                BaseBitmapRedA255.FillG(0);
                BaseBitmapRedA255.FillB(0);

                // BaseBitmap Red 128
                BaseBitmapRedA128 = BaseBitmap.Clone();
                BaseBitmapRedA128.FillA(128);
                BaseBitmapRedA128.FillG(0);
                BaseBitmapRedA128.FillB(0);

                // BaseBitmap Blue 128
                BaseBitmapBlueA128 = BaseBitmap.Clone();
                BaseBitmapBlueA128.FillA(128);
                BaseBitmapBlueA128.FillR(0);
                BaseBitmapBlueA128.FillG(0);

                // BaseBitmap Blue 255
                BaseBitmapBlueA255 = BaseBitmap.Clone();
                BaseBitmapBlueA255.FillA(255);
                BaseBitmapBlueA255.FillR(0);
                BaseBitmapBlueA255.FillG(0);

                // BaseBitmap Blue 180
                BaseBitmapBlueA180 = BaseBitmap.Clone();
                BaseBitmapBlueA180.FillA(180);
                BaseBitmapBlueA180.FillR(0);
                BaseBitmapBlueA180.FillG(0);

                // BaseBitmap Green 128
                BaseBitmapGreenA128 = BaseBitmap.Clone();
                BaseBitmapGreenA128.FillA(128);
                BaseBitmapGreenA128.FillR(0);
                BaseBitmapGreenA128.FillB(0);


                // BaseBitmap Gray 48
                BaseBitmapGrayA48 = BaseBitmap.Clone();
                // A single FillARGB call sets all four channels: alpha 48 with an even light gray
                // of 220.
                BaseBitmapGrayA48.FillARGB(48, 220, 220, 220);

                // BaseBitmap
                BaseBitmap.FillA(0);

                try
                {
                    ApproachVectorHelpBitmap = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\ApproachVectorHelp.png"));
                }
                catch (Exception ex1)
                {
                    ex1.GetType();
                    ApproachVectorHelpBitmap = DefaultBitmap;
                }

                //Arrows
                ExtendedBitmap bmp = null;
                // The dictionary is created before any arrow is loaded, so a failed file still
                // produces an entry, holding DefaultBitmap.
                ListOfArrows = new Dictionary<int, ExtendedBitmap>();
                try
                {
                    // One file per 45-degree step; the variable bmp is reused, and each result is
                    // added under its angle before the next load overwrites bmp.
                    bmp = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Arrows\arrow0.png"));
                }
                catch (Exception ex2)
                {
                    ex2.GetType();
                    bmp = DefaultBitmap;
                }
                // Add throws on a duplicate key, but each of the eight angles is added once per
                // Initialize because the dictionary is new.
                ListOfArrows.Add(0, bmp);

                try
                {
                    bmp = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Arrows\arrow45.png"));
                }
                catch (Exception ex3)
                {
                    ex3.GetType();
                    bmp = DefaultBitmap;
                }
                ListOfArrows.Add(45, bmp);

                try
                {
                    bmp = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Arrows\arrow90.png"));
                }
                catch (Exception ex4)
                {
                    ex4.GetType();
                    bmp = DefaultBitmap;
                }
                ListOfArrows.Add(90, bmp);

                try
                {
                    bmp = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Arrows\arrow135.png"));
                }
                catch (Exception ex5)
                {
                    ex5.GetType();
                    bmp = DefaultBitmap;
                }
                ListOfArrows.Add(135, bmp);

                try
                {
                    bmp = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Arrows\arrow180.png"));
                }
                catch (Exception ex6)
                {
                    ex6.GetType();
                    bmp = DefaultBitmap;
                }
                ListOfArrows.Add(180, bmp);

                try
                {
                    bmp = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Arrows\arrow225.png"));
                }
                catch (Exception ex7)
                {
                    ex7.GetType();
                    bmp = DefaultBitmap;
                }
                ListOfArrows.Add(225, bmp);

                try
                {
                    bmp = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Arrows\arrow270.png"));
                }
                catch (Exception ex8)
                {
                    ex8.GetType();
                    bmp = DefaultBitmap;
                }
                ListOfArrows.Add(270, bmp);

                try
                {
                    bmp = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Arrows\arrow315.png"));
                }
                catch (Exception ex9)
                {
                    ex9.GetType();
                    bmp = DefaultBitmap;
                }
                ListOfArrows.Add(315, bmp);

                try
                {
                    // Used only for the zero step in GetApproachVector.
                    RedDot = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Arrows\RedDot.png"));
                }
                catch
                {
                    RedDot = DefaultBitmap;
                }


        

                //Box
                try
                {
                    // On failure Box refers to the DefaultBitmap instance itself; every getter
                    // clones Box before changing anything, so the box caches never write into it.
                    Box = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Box.png"));
                }
                catch
                {
                    Box = DefaultBitmap;
                }

                // All box caches are replaced with empty dictionaries here, so boxes built before
                // a repeat call to Initialize are no longer returned.
                ListOfBox = new Dictionary<byte, ExtendedBitmap>();

                ListOfTransparentBox = new Dictionary<byte, ExtendedBitmap>();

                ListOfBoxA192 = new Dictionary<byte, ExtendedBitmap>();

                ListOfBoxRedA96 = new Dictionary<byte, ExtendedBitmap>();

                ListOfBoxRedA255 = new Dictionary<byte, ExtendedBitmap>();

                ListOfBoxBlueA80 = new Dictionary<byte, ExtendedBitmap>();

                ListOfBoxBlueA160 = new Dictionary<byte, ExtendedBitmap>();

                ListOfBoxGreenA80 = new Dictionary<byte, ExtendedBitmap>();

                ListOfBoxGreenA128 = new Dictionary<byte, ExtendedBitmap>();

                // BoxSqueleton is made from Box after Box has been assigned, and it takes
                // FillA(70) on its own clone.
                BoxSqueleton = Box.Clone();
                BoxSqueleton.FillA(70);

                ListOfBoxSqueleton = new Dictionary<byte, ExtendedBitmap>();




                //Pallet
                try
                {
                    // Pallet must exist before TransparentPallet is cloned from it a few steps
                    // later.
                    Pallet = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Pallet.png"));
                }
                catch(Exception ex10)
                {
                    ex10.GetType();
                    Pallet = DefaultBitmap;
                }

                //Small Pallet
                try
                {
                    PalletSmall = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\PalletSmall.png"));
                }
                catch(Exception ex11)
                {
                    ex11.GetType();
                    PalletSmall = DefaultBitmap;
                }

                //Transparent Pallet
                TransparentPallet = Pallet.Clone();
                // Alpha 128 applies only to the clone, so Pallet keeps its loaded appearance.
                TransparentPallet.FillA(128);

                //Small Bag



                try
                {
                    // BagSmall must be assigned before TransparentBag is cloned from it.
                    BagSmall = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\BagSmall.png"));
                }
                catch (Exception ex12)
                {
                    ex12.GetType();
                    BagSmall = DefaultBitmap;
                }

                

                TransparentBag = BagSmall.Clone();
                // Sets the Opacity property of the clone; no channel fill is applied to this
                // bitmap.
                TransparentBag.Opacity = 1.0F;

                //Slip Sheet
                try
                {
                    SlipSheet = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\SlipSheet.png"));
                }
                catch (Exception ex13)
                {
                    ex13.GetType();
                    SlipSheet = DefaultBitmap;
                }



                //Small Slip Sheet
                try
                {
                    SlipSheetSmall = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\SlipSheetSmall.png"));
                }
                catch(Exception ex14)
                {
                    ex14.GetType();
                    SlipSheetSmall = DefaultBitmap;
                }

                //Constraint
                try
                {
                    // The constraint image is read from the same file as SlipSheetSmall; its
                    // colours are set by the fills that follow.
                    Constraint = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\SlipSheetSmall.png"));
                }
                catch(Exception ex15)
                {
                    ex15.GetType();
                    Constraint = DefaultBitmap;
                }

                // These four fills run outside the try, so they apply to whatever bitmap
                // Constraint now holds.
                Constraint.FillA(255);
                Constraint.FillR(192);
                Constraint.FillG(192);
                Constraint.FillB(192);

                // Constraint Red A255
                ConstraintRedA255 = Constraint.Clone();
                // The red variant refills all four channels on its own clone: alpha 255, red 192,
                // green and blue 0.
                ConstraintRedA255.FillA(255);
                ConstraintRedA255.FillR(192);
                ConstraintRedA255.FillG(0);
                ConstraintRedA255.FillB(0);

                // Constraint Blue A200
                ConstraintBlueA200 = Constraint.Clone();
                // The blue variant uses alpha 200 with only blue at 192.
                ConstraintBlueA200.FillA(200);
                ConstraintBlueA200.FillR(0);
                ConstraintBlueA200.FillG(0);
                ConstraintBlueA200.FillB(192);

                // Infeed Station

                try
                {
                    InfeedStation = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\InfeedStation.png"));
                    // FillA(96) is inside the try, so it applies only to a successfully loaded
                    // file and never to the DefaultBitmap fallback.
                    InfeedStation.FillA(96);
                }
                catch(Exception ex16)
                {
                    ex16.GetType();
                    InfeedStation = DefaultBitmap;
                }

                try
                {
                    InfeedStationTop = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\InfeedStationTop.png"));
                    InfeedStationTop.FillA(96);
                }
                catch (Exception ex17)
                {
                    ex17.GetType();
                    InfeedStationTop = DefaultBitmap;
                }

                // Cloned after FillA(96); its own FillA(255) then makes the red variant fully
                // opaque.
                InfeedStationTopRedA255 = InfeedStationTop.Clone();
                InfeedStationTopRedA255.FillA(255);
                InfeedStationTopRedA255.FillG(0);
                InfeedStationTopRedA255.FillB(0);

                try
                {
                    InfeedStationBottom = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\InfeedStationBottom.png"));
                    InfeedStationBottom.FillA(96);
                }
                catch (Exception ex18)
                {
                    ex18.GetType();
                    InfeedStationBottom = DefaultBitmap;
                }
              
                // Same pattern as the top image: clone the translucent bottom image, then force
                // alpha to 255 and clear green and blue.
                InfeedStationBottomRedA255 = InfeedStationBottom.Clone();
                InfeedStationBottomRedA255.FillA(255);
                InfeedStationBottomRedA255.FillG(0);
                InfeedStationBottomRedA255.FillB(0);

                // Conveyor Station

                try
                {
                    ConveyorRoll = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\ConveyorRoll.png"));
                    ConveyorRoll.FillA(96);
                }
                catch (Exception ex19)
                {
                    ex19.GetType();
                    ConveyorRoll = DefaultBitmap;
                }

                // Derived after FillA(96) has run on ConveyorRoll, and FillA(255) here restores
                // full opacity on the clone.
                ConveyorRollRedA255 = ConveyorRoll.Clone();
                ConveyorRollRedA255.FillA(255);
                ConveyorRollRedA255.FillG(0);
                ConveyorRollRedA255.FillB(0);

                //Suction Cup Gripper

                try
                {
                    SuctionCupGripper = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\SuctionCupVacuumGripper.png"));
                }
                catch (Exception ex20)
                {
                    ex20.GetType();
                    SuctionCupGripper = DefaultBitmap;
                }

                // Every gripper variant is a separate clone of SuctionCupGripper, so the alpha
                // values do not compound: 140, 96 and 48 apply to the source each time.
                SuctionCupGripperA128 = SuctionCupGripper.Clone();
                SuctionCupGripperA128.FillA(140);

                SuctionCupGripperA96 = SuctionCupGripper.Clone();
                SuctionCupGripperA96.FillA(96);

                SuctionCupGripperA48 = SuctionCupGripper.Clone();
                SuctionCupGripperA48.FillA(48);

                // Red variant: alpha 255 with green and blue cleared, the same recipe as the other
                // RedA255 fields.
                SuctionCupGripperRedA255 = SuctionCupGripper.Clone();
                SuctionCupGripperRedA255.FillA(255);
                SuctionCupGripperRedA255.FillG(0);
                SuctionCupGripperRedA255.FillB(0);

                try
                {
                    SuctionCup = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\SuctionCup.png"));
                }
                catch (Exception ex21)
                {
                    ex21.GetType();
                    SuctionCup = DefaultBitmap;
                }
           
                SuctionCupBlueA128 = SuctionCup.Clone();
                // FillA(128) runs before FilterRGB(true, 20), and SensorBlueA128 repeats the same
                // two calls in the same order.
                SuctionCupBlueA128.FillA(128);
                SuctionCupBlueA128.FilterRGB(true, 20);

                //Gripper Fork

           
                try
                {
                    GripperForkSideWall = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\SideWall.png"));
                }
                catch (Exception ex22)
                {
                    ex22.GetType();
                    GripperForkSideWall = DefaultBitmap;
                }

                // GripperFork is a clone of the side-wall image, so GripperForkSideWall must be
                // assigned first.
                GripperFork = GripperForkSideWall.Clone();

                // Cloned from ConstraintRedA255, so this line relies on the constraint block above
                // having run.
                GripperForkRedA128 = ConstraintRedA255.Clone();


                // Gripper Fork

                try
                {
                    GripperForkSideWall2 = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\SideWall2.png"));
                }
                catch (Exception ex23)
                {
                    ex23.GetType();
                    GripperForkSideWall2 = DefaultBitmap;
                }
                // GripperFork2 is taken from the second side-wall image in the same way.
                GripperFork2 = GripperForkSideWall2.Clone();


                //Sensor

                try
                {
                    Sensor = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Sensor.png"));
                }
                catch (Exception ex24)
                {
                    ex24.GetType();
                    Sensor = DefaultBitmap;
                }
             
                // Both Sensor variants are cloned from this first Sensor load.
                SensorBlueA128 = Sensor.Clone();
                SensorBlueA128.FillA(128);
                SensorBlueA128.FilterRGB(true, 20);

                SensorRedA255 = Sensor.Clone();
                SensorRedA255.FillA(255);
                SensorRedA255.FillG(0);
                SensorRedA255.FillB(0);

                //Sensor
                try
                {
                    // Assigns Sensor a second time after SensorBlueA128 and SensorRedA255 have
                    // been built.
                    Sensor = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\Sensor.png"));
                }
                catch (Exception ex25)
                {
                    ex25.GetType();
                    Sensor = DefaultBitmap;
                }

                //Layer Style Base

                try
                {
                    LayerStyleBase = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\LayerStyleBase.png"));
                }
                catch (Exception ex26)
                {
                    ex26.GetType();
                    // The fallback is a clone because FillARGB below runs outside the try; this
                    // keeps DefaultBitmap itself from being recoloured.
                    LayerStyleBase = DefaultBitmap.Clone();
                }

                // Sets alpha 128 with black RGB on every path through the try above.
                LayerStyleBase.FillARGB(128,0,0,0);

                //RobotIcon
                try
                {
                    RobotIcon = new ExtendedBitmap((Bitmap)Bitmap.FromFile(@".\Images\RobotIcon.png"));
                }
                catch
                {
                    // RobotIcon also falls back to a clone rather than the shared DefaultBitmap
                    // instance.
                    RobotIcon = DefaultBitmap.Clone();
                }

                #region help
                // The help paths have no leading ".\" but are still relative to the current
                // directory, and they are read with Image.FromFile rather than wrapped in
                // ExtendedBitmap.
                try
                {
                    // A C# switch on a null string matches no case and goes to default, so a null
                    // culture loads the English file.
                    switch (culture)
                    {
                        case "de":
                            GripperPackageCenterControlHelp = Image.FromFile(@"Images\PackageCenterControlHelp_de.png");
                            break;
                        case "ja":
                            GripperPackageCenterControlHelp = Image.FromFile(@"Images\PackageCenterControlHelp_ja.png");
                            break;
                        case "es":
                            GripperPackageCenterControlHelp = Image.FromFile(@"Images\PackageCenterControlHelp_es.png");
                            break;
                        case "pl":
                            GripperPackageCenterControlHelp = Image.FromFile(@"Images\PackageCenterControlHelp_pl.png");
                            break;
                        default:
                            GripperPackageCenterControlHelp = Image.FromFile(@"Images\PackageCenterControlHelp_en.png");
                            break;
                    }
                }
                catch
                {
                    // The help fields are Image, so the fallback is the Bitmap wrapped by
                    // DefaultBitmap, shared rather than copied.
                    GripperPackageCenterControlHelp = DefaultBitmap.Bitmap;
                }

                try
                {
                    switch (culture)
                    {
                        case "de":
                            SuctionCupGripperHelp = Image.FromFile(@"Images\SuctionCupGripperHelp_de.png");
                            break;
                        case "ja":
                            SuctionCupGripperHelp = Image.FromFile(@"Images\SuctionCupGripperHelp_ja.png");
                            break;
                        case "es":
                            SuctionCupGripperHelp = Image.FromFile(@"Images\SuctionCupGripperHelp_es.png");
                            break;
                        case "pl":
                            SuctionCupGripperHelp = Image.FromFile(@"Images\SuctionCupGripperHelp_pl.png");
                            break;
                        default:
                            SuctionCupGripperHelp = Image.FromFile(@"Images\SuctionCupGripperHelp_en.png");
                            break;
                    }
                }
                catch
                {
                    SuctionCupGripperHelp = DefaultBitmap.Bitmap;
                }

                try
                {
                    switch (culture)
                    {
                        case "de":
                            FixedEdgeClampGripperHelp = Image.FromFile(@"Images\FixedEdgeClampGripperHelp_de.png");
                            break;
                        case "ja":
                            FixedEdgeClampGripperHelp = Image.FromFile(@"Images\FixedEdgeClampGripperHelp_ja.png");
                            break;
                        case "es":
                            FixedEdgeClampGripperHelp = Image.FromFile(@"Images\FixedEdgeClampGripperHelp_es.png");
                            break;
                        case "pl":
                            FixedEdgeClampGripperHelp = Image.FromFile(@"Images\FixedEdgeClampGripperHelp_pl.png");
                            break;
                        default:
                            FixedEdgeClampGripperHelp = Image.FromFile(@"Images\FixedEdgeClampGripperHelp_en.png");
                            break;
                    }
                }
                catch
                {
                    FixedEdgeClampGripperHelp = DefaultBitmap.Bitmap;
                }

                try
                {
                    switch (culture)
                    {
                        case "de":
                            // The files for this field use the prefix MovingEdgesClampGripperHelp,
                            // which differs from the field name.
                            MovingEdgeClampGripperHelp = Image.FromFile(@"Images\MovingEdgesClampGripperHelp_de.png");
                            break;
                        case "ja":
                            MovingEdgeClampGripperHelp = Image.FromFile(@"Images\MovingEdgesClampGripperHelp_ja.png");
                            break;
                        case "es":
                            MovingEdgeClampGripperHelp = Image.FromFile(@"Images\MovingEdgesClampGripperHelp_es.png");
                            break;
                     
                        case "pl":
                            MovingEdgeClampGripperHelp = Image.FromFile(@"Images\MovingEdgesClampGripperHelp_pl.png");
                            break;
                        default:
                            MovingEdgeClampGripperHelp = Image.FromFile(@"Images\MovingEdgesClampGripperHelp_en.png");
                            break;
                    }
                }
                catch
                {
                    MovingEdgeClampGripperHelp = DefaultBitmap.Bitmap;
                }

                try
                {
                    switch (culture)
                    {
                        case "de":
                            FixedForkGripperHelp = Image.FromFile(@"Images\FixedForkGripperHelp_de.png");
                            break;
                        case "ja":
                            FixedForkGripperHelp = Image.FromFile(@"Images\FixedForkGripperHelp_ja.png");
                            break;
                        case "es":
                            FixedForkGripperHelp = Image.FromFile(@"Images\FixedForkGripperHelp_es.png");
                            break;                
                        case "pl":
                            FixedForkGripperHelp = Image.FromFile(@"Images\FixedForkGripperHelp_pl.png");
                            break;
                        default:
                            FixedForkGripperHelp = Image.FromFile(@"Images\FixedForkGripperHelp_en.png");
                            break;
                    }
                }
                catch
                {
                    FixedForkGripperHelp = DefaultBitmap.Bitmap;
                }

                try
                {
                    switch (culture)
                    {
                        case "de":
                            RetractableForkGripperHelp = Image.FromFile(@"Images\RetractableForkGripperHelp_de.png");
                            break;
                        case "ja":
                            RetractableForkGripperHelp = Image.FromFile(@"Images\RetractableForkGripperHelp_ja.png");
                            break;
                        case "es":
                            RetractableForkGripperHelp = Image.FromFile(@"Images\RetractableForkGripperHelp_es.png");
                            break;
                        case "pl":
                            RetractableForkGripperHelp = Image.FromFile(@"Images\RetractableForkGripperHelp_pl.png");
                            break;
                        default:
                            RetractableForkGripperHelp = Image.FromFile(@"Images\RetractableForkGripperHelp_en.png");
                            break;
                    }
                }
                catch
                {
                    RetractableForkGripperHelp = DefaultBitmap.Bitmap;
                }

                try
                {
                    switch (culture)
                    {
                        case "de":
                            VariableStrokeForkGripperHelp = Image.FromFile(@"Images\VariableStrokeForkGripperHelp_de.png");
                            break;
                        case "ja":
                            VariableStrokeForkGripperHelp = Image.FromFile(@"Images\VariableStrokeForkGripperHelp_ja.png");
                            break;
                        case "es":
                            VariableStrokeForkGripperHelp = Image.FromFile(@"Images\VariableStrokeForkGripperHelp_es.png");
                            break;
                        case "pl":
                            VariableStrokeForkGripperHelp = Image.FromFile(@"Images\VariableStrokeForkGripperHelp_pl.png");
                            break;
                        default:
                            VariableStrokeForkGripperHelp = Image.FromFile(@"Images\VariableStrokeForkGripperHelp_en.png");
                            break;
                    }
                }
                catch
                {
                    VariableStrokeForkGripperHelp = DefaultBitmap.Bitmap;
                }

                try
                {
                    switch (culture)
                    {
                        case "de":
                            BagGripperHelp = Image.FromFile(@"Images\BagGripperHelp_de.png");
                            break;
                        case "ja":
                            BagGripperHelp = Image.FromFile(@"Images\BagGripperHelp_ja.png");
                            break;
                        case "es":
                            BagGripperHelp = Image.FromFile(@"Images\BagGripperHelp_es.png");
                            break;
                        case "pl":
                            BagGripperHelp = Image.FromFile(@"Images\BagGripperHelp_pl.png");
                            break;
                        default:
                            BagGripperHelp = Image.FromFile(@"Images\BagGripperHelp_en.png");
                            break;
                    }
                }
                catch
                {
                    BagGripperHelp = DefaultBitmap.Bitmap;
                }

                // This block and the next have empty catch blocks, so when loading fails the field
                // keeps its earlier value rather than taking the default image.
                try
                {
                    switch (culture)
                    {
                        case "de":
                            InfeedStationHelp = Image.FromFile(@"Images\InfeedStationHelp_de.png");
                            break;
                        case "ja":
                            InfeedStationHelp = Image.FromFile(@"Images\InfeedStationHelp_ja.png");
                            break;
                        case "es":
                            InfeedStationHelp = Image.FromFile(@"Images\InfeedStationHelp_es.png");
                            break;
                        case "pl":
                            InfeedStationHelp = Image.FromFile(@"Images\InfeedStationHelp_pl.png");
                            break;
                        default:
                            InfeedStationHelp = Image.FromFile(@"Images\InfeedStationHelp_en.png");
                            break;
                    }
                }
                catch
                {
                    
                }

                try
                {
                    switch (culture)
                    {
                        case "de":
                            BuildStationHelp = Image.FromFile(@"Images\BuildStationHelp_de.png");
                            break;
                        case "ja":
                            BuildStationHelp = Image.FromFile(@"Images\BuildStationHelp_ja.png");
                            break;
                        case "es":
                            BuildStationHelp = Image.FromFile(@"Images\BuildStationHelp_es.png");
                            break;
                        case "pl":
                            BuildStationHelp = Image.FromFile(@"Images\BuildStationHelp_pl.png");
                            break;
                        default:
                            BuildStationHelp = Image.FromFile(@"Images\BuildStationHelp_en.png");
                            break;
                    }
                }
                catch
                {

                }

                #endregion help            

            }
            catch (Exception ex27)
            {
                // Shows the message and stack trace joined with nothing between them; Initialize
                // then returns normally, so the caller cannot tell from the call that setup
                // stopped partway.
                MessageBox.Show(ex27.Message + ex27.StackTrace);
            }
        }

        /// <summary>
        /// Produces a faint clone (FillA(10)) framed by four black bands of width w, which is 2% of
        /// the bitmap width and at least 1 pixel; for example, width 120 gives 2.4, truncated to 2,
        /// and width 40 gives 0.8, truncated to 0 and raised to 1.
        /// </summary>
        private static ExtendedBitmap CreateBoxSqueletonBitmap(ExtendedBitmap bmpBox)
        {
            ExtendedBitmap bmpBoxSqueleton = bmpBox.Clone();
            bmpBoxSqueleton.FillA(10);
            // The same w, taken from the width, sets the thickness of both the vertical and the
            // horizontal bands.
            int w = (int)(bmpBoxSqueleton.Bitmap.Width * 0.02);
            if (w < 1)
                w = 1;

            // The top and bottom bands span the full width, and the left and right bands span the
            // full height, so the corners are painted twice.
            bmpBoxSqueleton.Graphics.FillRectangle(Brushes.Black, 0, 0, bmpBoxSqueleton.Bitmap.Width, w);//up
            bmpBoxSqueleton.Graphics.FillRectangle(Brushes.Black, 0, 0, w, bmpBoxSqueleton.Bitmap.Height); // left
            bmpBoxSqueleton.Graphics.FillRectangle(Brushes.Black, bmpBoxSqueleton.Bitmap.Width - w, 0, w, bmpBoxSqueleton.Bitmap.Height); //right
            bmpBoxSqueleton.Graphics.FillRectangle(Brushes.Black, 0, bmpBoxSqueleton.Bitmap.Height - w, bmpBoxSqueleton.Bitmap.Width, w); //bottom
            return bmpBoxSqueleton;
        }

        /// <summary>
        /// Draws a one-pixel black outline for each set bit among the low four bits, with w at 10%
        /// of the width and h at 40% of the height. For a 100x100 box, w is 10 and h is 40: bit 1
        /// gives a 10x40 rectangle at (90, 30) on the right edge, bit 2 a 40x10 at (30, 0), bit 4 a
        /// 10x40 at (0, 30) and bit 8 a 40x10 at (30, 90), so labelPosition 5 draws the right and
        /// left labels.
        /// </summary>
        private static void DrawLabelsOnBoxBitmap(ExtendedBitmap bmp, byte labePosition)
        {
            // Draws directly on the bitmap that is passed in, so the caller's clone is changed in
            // place before it is cached.
            Graphics g = Graphics.FromImage(bmp.Bitmap);
            float w = bmp.Bitmap.Width * 0.1F;
            float h = bmp.Bitmap.Height * 0.4F;

            if ((labePosition & 1) != 0)
            {
                // Bit 1 draws a vertical label against the right edge, centred vertically by
                // (Height - h) / 2.
                g.DrawRectangle(Pens.Black, bmp.Bitmap.Width - w, (bmp.Bitmap.Height - h) / 2, w, h);
            }
            if ((labePosition & 2) != 0)
            {
                // Bit 2 draws a horizontal label against the top edge; its horizontal size is h,
                // which comes from the height, and its centring offset is (Width - h) / 2.
                g.DrawRectangle(Pens.Black, (bmp.Bitmap.Width - h) / 2, 0, h, w);
            }
            if ((labePosition & 4) != 0)
            {
                // Bit 4 mirrors bit 1 against the left edge at x = 0.
                g.DrawRectangle(Pens.Black, 0, (bmp.Bitmap.Height - h) / 2, w, h);
            }
            if ((labePosition & 8) != 0)
            {
                // Bit 8 mirrors bit 2 against the bottom edge at y = Height - w.
                g.DrawRectangle(Pens.Black, (bmp.Bitmap.Width - h) / 2, bmp.Bitmap.Height - w, h, w);
            }

        }
        #endregion Methods
    }
}
