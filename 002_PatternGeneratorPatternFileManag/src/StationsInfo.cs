namespace PatternGenerator.PatternFileManager
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Stations information
    /// </summary>
    public class StationsInfo
    {
        /// <summary>
        /// Number of stations
        /// </summary>
        public int NumberOfStations;

        /// <summary>
        /// List of stations in the pattern
        /// </summary>
        [XmlArrayItem("Station")]
        public List<Station> Stations;

        /// <summary>
        /// Initializes a new instance of the StationsInfo class
        /// </summary>
        public StationsInfo()
        {
        }
    }
}
