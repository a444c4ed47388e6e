/*
 * Holds the display texts of the 2D views as public static fields that start with English defaults
 * and can be replaced at runtime from a ResourceManager. Views read these fields when they build
 * menu items or labels, so a culture switch made through SetActiveCulture only affects text read
 * after the call. Several entries are composite format strings with {0}-style placeholders.
 */
using System;
using System.Text;
using System.Resources;
using System.Globalization;

namespace PatternGenerator.View2DItems
{
    public class View2DStrings
    {
        /// <summary>
        /// The private constructor prevents instances; every member is static.
        /// </summary>
        private View2DStrings() {}

        /// <summary>
        /// Overwrites the fields from the resource manager for the given culture, mostly under keys
        /// with the View2DStrings_ prefix. ResourceManager.GetString returns null when a key is
        /// absent from the culture and its fallbacks, so a missing resource replaces the English
        /// default with null instead of keeping it. strAddBag is never assigned here and keeps its
        /// default text. Nothing is synchronized, so calling this while views read the fields can
        /// leave a mix of old and new texts.
        /// </summary>
        public static void SetActiveCulture(ResourceManager resources, CultureInfo culture)
        {
            strTcp = resources.GetString("View2DStrings_Tcp", culture);
            strClamp1FixedPaddle = resources.GetString("View2DStrings_Clamp1FixedPaddle", culture);
            strClamp2FixedPaddle = resources.GetString("View2DStrings_Clamp2FixedPaddle", culture);
            strClamp1Paddle1 = resources.GetString("View2DStrings_Clamp1Paddle1", culture);
            strClamp1Paddle2 = resources.GetString("View2DStrings_Clamp1Paddle2", culture);
            strClamp2Paddle1 = resources.GetString("View2DStrings_Clamp2Paddle1", culture);
            strClamp2Paddle2 = resources.GetString("View2DStrings_Clamp2Paddle2", culture);
            strDeleteLayer = resources.GetString("View2DStrings_DeleteLayer", culture);
            strDefineApproachVector = resources.GetString("View2DStrings_DefineApproachVector", culture);
            strCycleNum = resources.GetString("View2DStrings_CycleNum", culture);
            strPlacementNum = resources.GetString("View2DStrings_PlacementNum", culture);
            strCycleNumPlacementNum = resources.GetString("View2DStrings_CycleNumPlacementNum", culture);
            strCyclePickIsValid = resources.GetString("View2DStrings_CyclePickIsValid", culture);
            strCyclePickIsInvalid = resources.GetString("View2DStrings_CyclePickIsInvalid", culture);
            strCyclePlacementIsValid = resources.GetString("View2DStrings_CyclePlacementIsValid", culture);
            strCycleCurrentlyPicking = resources.GetString("View2DStrings_CycleCurrentlyPicking", culture);
            strCycleCurrentlyMakingPlacement = resources.GetString("View2DStrings_CycleCurrentlyMakingPlacement", culture);

            strFeedBox = resources.GetString("View2DStrings_FeedBox", culture);
            strRemoveBox = resources.GetString("View2DStrings_RemoveBox", culture);
            strAddBox = resources.GetString("View2DStrings_AddBox", culture);
            strDeleteBox = resources.GetString("View2DStrings_DeleteBox", culture);
            strCenterOnPallet = resources.GetString("View2DStrings_CenterOnPallet", culture);
            strFlipInXAxis = resources.GetString("View2DStrings_FlipInXAxis", culture);
            strFlipInYAxis = resources.GetString("View2DStrings_FlipInYAxis", culture);
            strSetLabelsOut = resources.GetString("View2DStrings_SetLabelsOut", culture);

            strZoneOnBox = resources.GetString("View2DStrings_ZoneOnBox", culture);
            strCycleOnBox = resources.GetString("View2DStrings_CycleOnBox", culture);
            strPlacementOnBox = resources.GetString("View2DStrings_PlacementOnBox", culture);

            strAddGripArea = resources.GetString("View2DStrings_AddGripArea", culture);
            strRemoveGripArea = resources.GetString("View2DStrings_RemoveGripArea", culture);
            strAddSensor = resources.GetString("View2DStrings_AddSensor", culture);
            strRemoveSensor = resources.GetString("View2DStrings_RemoveSensor", culture);
            strGripperDisplayedFromBottom = resources.GetString("View2DStrings_GripperDisplayedFromBottom", culture);

            strClickToDropZone = resources.GetString("View2DStrings_ClickToDropZone", culture);
            strZoneDropped = resources.GetString("View2DStrings_ZoneDropped", culture);
            strGripAreaNum = resources.GetString("View2DStrings_GripAreaNum", culture);
            strSensorNum = resources.GetString("View2DStrings_SensorNum", culture);

            // From here on the lookups also resolve against the culture argument. The
            // pick-selection text reads a key from the PlaceSequencingEditor group.
            strPickSelections = resources.GetString("PlaceSequencingEditor_PickSelection", culture);

            strSideWallItem = resources.GetString("View2DStrings_SideWallItem", culture);
            strSideWallItem1 = resources.GetString("View2DStrings_SideWallItem1", culture);
            strSideWallItem2 = resources.GetString("View2DStrings_SideWallItem2", culture);

            strAddRow = resources.GetString("View2DStrings_AddRow", culture);
            strRemoveRow = resources.GetString("View2DStrings_RemoveRow", culture);
            strRotateRowBoxes = resources.GetString("View2DStrings_RotateRowBoxes", culture);
            // The key leaves out the OnInfeed part of the field name, so the resource file must
            // provide View2DStrings_RotateGripper.
            strRotateGripperOnInfeed = resources.GetString("View2DStrings_RotateGripper", culture);
        }

        /// <summary>
        /// These defaults apply until SetActiveCulture runs. As static field initializers, they are
        /// set before the type is first used.
        /// </summary>
        public static String strTcp = "TCP";
        public static String strClamp1FixedPaddle = "Clamp1FixedPaddle";
        public static String strClamp2FixedPaddle = "Clamp2FixedPaddle";
        public static String strClamp1Paddle1 = "Clamp1Paddle1";
        public static String strClamp1Paddle2 = "Clamp1Paddle2";
        public static String strClamp2Paddle1 = "Clamp2Paddle1";
        public static String strClamp2Paddle2 = "Clamp2Paddle2";
        public static String strDeleteLayer = "Delete Layer";
        public static String strDefineApproachVector = "Define Approach Vector";
        /// <summary>
        /// Single-placeholder counter: String.Format(strCycleNum, 7) gives "Cycle #7".
        /// strGripAreaNum and strSensorNum follow the same pattern without the # sign.
        /// </summary>
        public static String strCycleNum = "Cycle #{0}";
        public static String strPlacementNum = "Placement #{0}";
        /// <summary>
        /// The two placeholders are filled in order, so String.Format(strCycleNumPlacementNum, 2,
        /// 5) gives "Cycle #2 Placement #5". A translation that refers to an index beyond the
        /// supplied arguments makes String.Format throw a FormatException.
        /// </summary>
        public static String strCycleNumPlacementNum = "Cycle #{0} Placement #{1}";
        public static String strCyclePickIsValid = "Pick is valid";
        public static String strCyclePickIsInvalid = "Pick is invalid";
        public static String strCyclePlacementIsValid = "Placement is valid";
        public static String strCycleCurrentlyPicking = "Currently picking";
        public static String strCycleCurrentlyMakingPlacement = "Currently making placement";
        public static String strFeedBox = "Add Box";
        public static String strRemoveBox = "Remove Box";
        public static String strAddBox = "Add Box/Bag (insert)";
        /// <summary>
        /// No resource key is looked up for this field, so the English text is shown in every
        /// culture.
        /// </summary>
        public static String strAddBag = "Add Bag (insert)";
        public static String strDeleteBox = "Delete Box (del)";
        public static String strCenterOnPallet = "Center on pallet (c)";
        public static String strFlipInXAxis = "Flip in X axis (x)";
        public static String strFlipInYAxis = "Flip in Y axis (y)";
		public static String strSetLabelsOut = "Set Labels Out (o)";
        public static String strZoneOnBox = "zn:";
        public static String strCycleOnBox = "cy:";
        public static String strPlacementOnBox = "pl:";
        public static String strAddGripArea = "Add Grip Area";
        public static String strRemoveGripArea = "Remove Grip Area";
        public static String strAddSensor = "Add Sensor";
        public static String strRemoveSensor = "Remove Sensor";
        public static String strGripperDisplayedFromBottom = "Gripper Displayed From Bottom";
        /// <summary>
        /// Takes three placeholders: String.Format(strClickToDropZone, " ", " ", 4) gives "Click To
        /// Drop Zone4". A caller must therefore supply at least three arguments, or formatting
        /// throws.
        /// </summary>
        public static String strClickToDropZone = "Click{0}To Drop{1}Zone{2}";
        /// <summary>
        /// The literal newline splits the text, so formatting with 3 renders "Zone3" on one line
        /// and "Dropped" on the next.
        /// </summary>
        public static String strZoneDropped = "Zone{0}\nDropped";
        public static String strGripAreaNum = "GripArea{0}";
        public static String strSensorNum = "Sensor{0}";

        public static String strPickSelections = "Pick Selections";

        public static String strSideWallItem = "Sidewall";
        public static String strSideWallItem1 = "Sidewall1";
        public static String strSideWallItem2 = "Sidewall2";

        public static String strAddRow = "Add Row";
        public static String strRemoveRow = "Remove Row";
        public static String strRotateRowBoxes = "Rotate Boxes";
        public static String strRotateGripperOnInfeed = "Rotate Gripper On Infeed";
    }
}
