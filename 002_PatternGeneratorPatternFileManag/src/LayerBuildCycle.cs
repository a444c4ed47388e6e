/*
 * Groups one cycle's pick data and placement data with two integer indexes. XmlSerializer writes
 * each part as a named child element, and the constructor leaves both parts null until the caller
 * assigns them.
 */
using System.Xml.Serialization;

namespace PatternGenerator.PatternFileManager
{
	public class LayerBuildCycle 
	{
        public int CycleIndex;
        public int VirtualGripperIndex;
        
		[XmlElement("PickInformation")]
		public PickInformation PickInformation;
		
		[XmlElement("PlacementInformation")]
		public PlacementInformation PlacementInformation;

        public LayerBuildCycle()
        {
            this.CycleIndex = 0;
            this.VirtualGripperIndex = 0;
            this.PickInformation = null;
            this.PlacementInformation = null;
        }
	}
}
