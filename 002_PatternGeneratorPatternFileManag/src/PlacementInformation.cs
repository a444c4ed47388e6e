/*
 * Holds a placement count and list. Clear empties the list while keeping the same instance.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PatternGenerator.PatternFileManager
{
	public class PlacementInformation
	{
        /// <summary>
        /// Set independently of Placements. Clear resets it to 0 alongside emptying the list.
        /// </summary>
        public int NumberOfPlacements;

		[XmlArrayItem("Placement")]
		public List<Placement> Placements;
		public PlacementInformation()
		{
			this.NumberOfPlacements = 0;
			this.Placements = null;
		}

		public void Clear()
        {
			this.NumberOfPlacements = 0;
			if (this.Placements != null)
				this.Placements.Clear();
		}
	}
}
