namespace PatternGenerator.PatternFileManager
{
    using System;

    /// <summary>
    /// Station
    /// </summary>
    public class Station
    {
        /// <summary>
        /// station index in the pattern, index begin at 1
        /// </summary>
        public int StationIndex;

        /// <summary>
        /// The type of station
        /// </summary>
        public int StationType;

        /// <summary>
        /// Station  id in the database
        /// </summary>
        public int StationID;

        /// <summary>
        /// Station name
        /// </summary>
        public string StationName;

        /// <summary>
        /// Index of the package used by station
        /// </summary>
        public int PackageIndex;

        /// <summary>
        /// Orientation of the package on the pallet
        /// </summary>
        public int PackageOrientation;

        /// <summary>
        /// Total product width
        /// </summary>
        public double InfeedWidth;

        /// <summary>
        /// Infeed Alignment mode
        /// </summary>
        public int InfeedAlignment;

        /// <summary>
        /// Initializes a new instance of the Station class
        /// </summary>
        public Station()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Station class
        /// </summary>
        public Station(int StationType)
        {
            // StationIndex, StationID and PackageIndex remain 0 and StationName stays null.
            this.StationType = StationType;
        }

        /// <summary>
        /// Initializes a new instance of the Station class
        /// </summary>
        public Station(int StationID, string stationName, int StationType, int packageID, int packageOrientation)
        {
            // The packageID argument is stored as PackageIndex, the package's index in the
            // pattern.
            SetStation(StationID, stationName, StationType, packageID, packageOrientation);
        }

        /// <summary>
        /// Initializes a new instance of the Station class
        /// </summary>
        public void SetStation(int StationID, string stationName, int StationType, int packageID, int packageOrientation)
        {
            // InfeedWidth and InfeedAlignment are left unchanged. Use the seven-argument overload
            // to set them.
            this.StationID = StationID;
            this.StationName = stationName;
            this.StationType = StationType;
            this.PackageIndex = packageID;
            this.PackageOrientation = packageOrientation;
        }

        /// <summary>
        /// Initializes a new instance of the Station class
        /// </summary>
        public void SetStation(int StationID, string stationName, int StationType, int packageID, int packageOrientation, double InfeedWidth, int InfeedAlignment)
        {
            this.StationID = StationID;
            this.StationName = stationName;
            this.StationType = StationType;
            this.PackageIndex = packageID;
            this.PackageOrientation = packageOrientation;
            this.InfeedWidth = InfeedWidth;
            this.InfeedAlignment = InfeedAlignment;
        }

        /// <summary>
        /// Initializes a new instance of the Station class
        /// </summary>
        public void SetStation(Station station)
        {
            // This copies neither StationIndex, InfeedWidth nor InfeedAlignment.
            this.StationID = station.StationID;
            this.StationName = station.StationName;
            this.StationType = station.StationType;
            this.PackageIndex = station.PackageIndex;
            this.PackageOrientation = station.PackageOrientation;
        }
    }
}
