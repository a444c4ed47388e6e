/*
 * Holds one candidate pick of boxes by a virtual gripper and orders candidates through CompareTo,
 * so sorting a list puts the preferred pick first: more boxes, then fewer spare zones, then lower
 * orientation, then smaller absolute distance from the boxes' center, then larger X center.
 * ToString builds a localized one-line description and needs SetGUIStrings called beforehand,
 * since it reads the stored resource manager.
 */
using System.Collections.Generic;
using System;
using System.Resources;
using System.Globalization;
using WR = PatternGenerator.WinformExtensions;
namespace PatternGenerator.PatternFileManager
{
    public class GripperPickTableEntry : IComparable
    {        
        private ResourceManager resources;
        private CultureInfo culture;
        
        /// <summary>
        /// Gets or sets to set up number of box.
        /// </summary>
        public int nbBox;

        /// <summary>
        /// Number of gripper zones used; CompareTo ranks on nbZone minus nbBox, the zones left
        /// without a box.
        /// </summary>
        public int nbZone;
        /// <summary>
        /// Gets or sets to set up the orientation.
        /// </summary>
        public int orientation;                
        public int virtualGripperId;
        public string virtualGripperName;
        /// <summary>
        /// Added to the valid rectangle's center only when ToString prints it; the comparison uses
        /// the raw center.
        /// </summary>
        public double infeedConveyorOffsetX = 0.0;
        public double infeedConveyorOffsetY = 0.0;
        /// <summary>
        /// Gets or sets to set up the rectangle of valid position.        
        /// </summary>
        public WR.Rectangular rectOfValidPosition;
        public List<int> listOfBoxGripperZoneId;
        /// <summary>
        /// Compared by absolute value, so -3 and 3 rank the same.
        /// </summary>
        public double distanceFromBoxesCenter;

        public GripperPickTableEntry()
        {
        }

        public void SetGUIStrings(ResourceManager resources, CultureInfo culture)
        {
            this.resources = resources;
            this.culture = culture;
        }

        #region IComparable Membres

        public int CompareTo(object obj)
        {
            // An argument of any other type throws InvalidCastException here.
            GripperPickTableEntry scoreTest = (GripperPickTableEntry)obj;

            // Number of pieces is the first criterion
            if (scoreTest.nbBox != nbBox || nbBox == 0)
            {
                // Also reached when both counts are 0, which returns 0 and skips every later key.
                // Example: this 3 boxes, other 5 gives 2, so this sorts after the other.
                return scoreTest.nbBox - this.nbBox;
            }

            int my_nbzone_minus_nbbox = scoreTest.nbZone - scoreTest.nbBox;
            int input_zone_minus_nbbox = nbZone - nbBox;
            if (my_nbzone_minus_nbbox != input_zone_minus_nbbox)
            {
                // Example: this uses 4 zones for 3 boxes (1 spare), other 5 zones for 3 boxes (2
                // spare), giving 1 - 2 = -1, so this sorts first.
                return input_zone_minus_nbbox - my_nbzone_minus_nbbox;
            }

            // Orientation is the second criterion
            if (scoreTest.orientation != orientation)
            {
                return orientation - scoreTest.orientation;
            }

            // Distance from boxes center is the third criterion
            double distanceTest = scoreTest.distanceFromBoxesCenter;
            if (distanceTest < 0)
                distanceTest *= -1;
            double distanceCurrent = distanceFromBoxesCenter;
            if (distanceCurrent < 0)
                distanceCurrent *= -1;
            if (distanceCurrent != distanceTest)
            {
                // A positive result puts the entry farther from the center after the other.
                if (distanceTest - distanceCurrent < 0)
                {
                    return 1;
                }

                return -1;
            }

            // X position is the fourth criterion
            double distanceBetweenX = scoreTest.rectOfValidPosition.centerX - this.rectOfValidPosition.centerX;
            // X centers within the 5e-07 tolerance count as equal and fall through to 0; otherwise
            // the entry with the larger center X sorts first.
            if (WR.Calcul.CompareDouble( distanceBetweenX,0, 5e-07) != 0)
            {
                if (distanceBetweenX < 0)
                    return -1;
                return 1;
            }

            return 0;
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}={4}, {5}={6}, {7}={8}, {9}={10}", 
                nbBox,resources.GetString("PatternGenerator_Boxes",culture),virtualGripperName,
                resources.GetString("NortaZaStrings_Orientation",culture),orientation,
                resources.GetString("PatternGenerator_CenterX", culture),(rectOfValidPosition.centerX+infeedConveyorOffsetX).ToString("F1"),
                resources.GetString("PatternGenerator_CenterY", culture),(rectOfValidPosition.centerY+infeedConveyorOffsetY).ToString("F1"),
                resources.GetString("GripperEditor_ZonesNumber", culture),nbZone);
        }
        #endregion
    }
}
