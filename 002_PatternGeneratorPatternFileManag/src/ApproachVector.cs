/*
 * Plain X/Y pair that XmlSerializer reads and writes as public fields.
 */
namespace PatternGenerator.PatternFileManager
{
	public class ApproachVector
	{
		public double X;
		public double Y;
        public ApproachVector()
        {
        }
    }
}
