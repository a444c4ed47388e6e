/*
 * Keeps the user-interface text of the extension as public static string fields that start with
 * English defaults; SetActiveCulture overwrites most of them with entries read from a
 * ResourceManager for one culture. The fields are process-wide shared state: code that reads a
 * field gets the value it holds at that moment, so text already copied into a control keeps the
 * earlier language until it is read again. Call SetActiveCulture before building any UI that
 * should show the chosen language.
 */
using System;
using System.Text;
using System.Resources;
using System.Globalization;

namespace PatternGenerator.WinformExtensions
{
	public class NortaZaStrings
	{
		// Action library strings 
		public static string strOK = "Ok";
		public static string strCancel = "Cancel";
		public static string strLabelScale = "Scale :"; 
		public static string strRotateView = "Rotate View";
		public static string strPositionX = "Position X:";
		public static string strPositionY = "Position Y:";
		public static string strMoveItems = "Move Item(s)";
		public static string strDistanceX = "Distance X:";
		public static string strDistanceY = "Distance Y:";
		public static string strGapX = "Gap X:";
		public static string strGapY = "Gap Y:";
		public static string strSetNewDimensions = "Set new Dimensions";
		public static string strLengthX = "Length X:";
		public static string strWidthY = "Width Y:";
		public static string strResize = "Resize";
		public static string strRotateItems = "Rotate Item(s) (r)";
		public static string strSetItemPosition = "Set Item Position";
		public static string strAlignItemTop = "Align Item(s) Top";
		public static string strAlignItemBottom = "Align Item(s) Bottom";
		public static string strAlignItemLeft = "Align Item(s) Left";
		public static string strAlignItemRight = "Align Item(s) Right";
		public static string strSetItemGapX = "Set Item Gap X";
		public static string strSetItemGapY = "Set Item Gap Y";
		/// <summary>
		/// strOK, strCancel, strXAxis and strYAxis are not reloaded by SetActiveCulture, so they
		/// keep these English values whatever culture is chosen.
		/// </summary>
		public static string strXAxis = "X";
		public static string strYAxis = "Y";
		public static string strOrigin = "Origin(x,y)";
		public static string strOrientation = "Orientation";
		public static string strDegrees = "deg.";

		// Action library strings
		public static string strLabelButtonOK = "Ok";
		public static string strLabelButtonCancel = "Cancel";

		/// <summary>
		/// These templates are meant for String.Format with {0} as the limit value; a translated
		/// resource must keep the {0} placeholder or the limit is dropped, and a malformed brace
		/// makes String.Format throw FormatException.
		/// </summary>
		public static string strValueMustBeLowerThan = "Value must be lower than {0}";
		public static string strValueMustBeGreaterThan = "Value must be greater than {0}";
		public static string strValueMustBeUInt32 = "Value must be a 32-bit unsigned integer.";
		public static string strValueMustBeInt32 = "Value must be a 32-bit integer.";	
		public static string strSupportOnly32BitPng = "Only 32 bits ARGB images (.png) are supported.";
			
		public static string strCloseTabConfirmation = "Are you sure you want to close {0} tab ?";
		public static string strConfirmClose = "Confirm Close";
        public static string strLX = "LX";
        public static string strLY = "LY";

		/// <summary>
		/// Private so the class is never instantiated; every member is static.
		/// </summary>
		private NortaZaStrings()
		{
		}

        /// <summary>
        /// Each key is "NortaZaStrings_" followed by the field name without its str prefix, looked
        /// up in the given culture with the ResourceManager's usual fallback to parent cultures and
        /// the neutral resources. When a key is found nowhere, GetString returns null and the field
        /// becomes null, replacing the English default rather than keeping it. A null culture means
        /// the current UI culture of the thread.
        /// </summary>
        public static void SetActiveCulture(ResourceManager resources, CultureInfo culture)
        {
            strLabelScale = resources.GetString("NortaZaStrings_LabelScale", culture);
            strRotateView = resources.GetString("NortaZaStrings_RotateView", culture);
            strPositionX = resources.GetString("NortaZaStrings_PositionX", culture);
            strPositionY = resources.GetString("NortaZaStrings_PositionY", culture);
            strMoveItems = resources.GetString("NortaZaStrings_MoveItems", culture);
            strDistanceX = resources.GetString("NortaZaStrings_DistanceX", culture);
            strDistanceY = resources.GetString("NortaZaStrings_DistanceY", culture);
            strSetNewDimensions = resources.GetString("NortaZaStrings_SetNewDimensions", culture);
            strLengthX = resources.GetString("NortaZaStrings_LengthX", culture);
            strWidthY = resources.GetString("NortaZaStrings_WidthY", culture);
            strResize = resources.GetString("NortaZaStrings_Resize", culture);
            strRotateItems = resources.GetString("NortaZaStrings_RotateItems", culture);
            strSetItemPosition = resources.GetString("NortaZaStrings_SetItemPosition", culture);
            strAlignItemTop = resources.GetString("NortaZaStrings_AlignItemTop", culture);
            strAlignItemBottom = resources.GetString("NortaZaStrings_AlignItemBottom", culture);
            strAlignItemLeft = resources.GetString("NortaZaStrings_AlignItemLeft", culture);
            strAlignItemRight = resources.GetString("NortaZaStrings_AlignItemRight", culture);
            strSetItemGapX = resources.GetString("NortaZaStrings_SetItemGapX", culture);
            strSetItemGapY = resources.GetString("NortaZaStrings_SetItemGapY", culture);
            strGapX = resources.GetString("NortaZaStrings_GapX", culture);
            strGapY = resources.GetString("NortaZaStrings_GapY", culture);
            // ResourceManager lookups are case-sensitive by default, so the resource names must
            // match these keys exactly, case included.
            strLX = resources.GetString("NortaZaStrings_LX", culture);
            strLY = resources.GetString("NortaZaStrings_LY", culture);

            strOrigin = resources.GetString("NortaZaStrings_Origin", culture);
            strOrientation = resources.GetString("NortaZaStrings_Orientation", culture);
            // The key here ends in Degree, not Degrees, so the resource file must use that exact
            // name.
            strDegrees = resources.GetString("NortaZaStrings_Degree", culture);


            strLabelButtonOK = resources.GetString("NortaZaStrings_LabelButtonOK", culture);
            strLabelButtonCancel = resources.GetString("NortaZaStrings_LabelButtonCancel", culture);

            strValueMustBeLowerThan = resources.GetString("NortaZaStrings_ValueMustBeLowerThan", culture);
            strValueMustBeGreaterThan = resources.GetString("NortaZaStrings_ValueMustBeGreaterThan", culture);
            strValueMustBeUInt32 = resources.GetString("NortaZaStrings_ValueMustBeUInt32", culture);
            strValueMustBeInt32 = resources.GetString("NortaZaStrings_ValueMustBeInt32", culture);
            strSupportOnly32BitPng = resources.GetString("NortaZaStrings_SupportOnly32BitPng", culture);
            strCloseTabConfirmation = resources.GetString("NortaZaStrings_CloseTabConfirmation", culture);
            strConfirmClose = resources.GetString("NortaZaStrings_ConfirmClose", culture);
        }

	}
}
