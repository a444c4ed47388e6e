namespace PatternGenerator.PatternFileManager
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Packages information
    /// </summary>
    public class PackagesInfo
    {
        /// <summary>
        /// Number of packages
        /// </summary>
        public int NumberOfPackages;

        /// <summary>
        /// List of packages in the pattern
        /// </summary>
        [XmlArrayItem("Package")]
        public List<Package> Packages;

        /// <summary>
        /// Initializes a new instance of the PackagesInfo class
        /// </summary>
        public PackagesInfo()
        {
        }
    }
}
