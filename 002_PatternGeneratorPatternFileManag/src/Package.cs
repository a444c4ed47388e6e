namespace PatternGenerator.PatternFileManager
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Package
    /// </summary>
    public class Package
    {
        /// <summary>
        /// Package index in the pattern, index begin at 1
        /// </summary>
        public int PackageIndex;

        /// <summary>
        /// Product id to which belong the package
        /// </summary>
        public string ProductID;

        /// <summary>
        /// Package name
        /// </summary>
        public string PackageName;

        /// <summary>
        /// Package type. Package types (box, pallet or slipsheet)
        /// </summary>
        public int PackageType;

        /// <summary>
        /// Package length dimension in x
        /// </summary>
        public double LengthX;
        /// <summary>
        /// Package width dimension in y
        /// </summary>
        public double WidthY;
        /// <summary>
        /// Package height dimension in z
        /// </summary>
        public double HeightZ;

        /// <summary>
        /// Package weight
        /// </summary>
        public double Weight;

        /// <summary>
        /// Package acceleration in %
        /// </summary>
        public double Acceleration;

        /// <summary>
        /// Package velocity in %
        /// </summary>
        public double Velocity;

        /// <summary>
        /// Package Label Position
        /// </summary>
        public byte LabelPosition;

        /// <summary>
        /// A box can stick out of the pallet on top by overlap dimension
        /// </summary>
        [XmlIgnore]
        public double OverlapTop;

        /// <summary>
        /// A box can stick out of the pallet on bottom by overlap dimension
        /// </summary>
        [XmlIgnore]
        public double OverlapBottom;

        /// <summary>
        /// A box can stick out of the pallet sides by overlap dimension
        /// </summary>
        [XmlIgnore]
        public double OverlapSides;

        /// <summary>
        /// Initializes a new instance of the Package class
        /// </summary>
        public Package()
        {
            // The overlap fields are XmlIgnore, so they are zeroed here but never saved to or
            // loaded from the file.
            PackageIndex = 0;
            ProductID = string.Empty;
            PackageType = 0;
            PackageName = string.Empty;
            LengthX = 0;
            WidthY = 0;
            HeightZ = 0;
            Weight = 0;
            Acceleration = 0;
            Velocity = 0;
            LabelPosition = 0;
            OverlapTop = 0;
            OverlapBottom = 0;
            OverlapSides = 0;
        }

        /// <summary>
        /// Initializes a new instance of the Package class
        /// </summary>
        /// <param name="PackageType">Type of the package </param>
        public Package(int PackageType)
        {
            // Only the type is set. The strings stay null instead of empty as in the default
            // constructor, and all numbers are 0.
            this.PackageType = PackageType;
        }

        /// <summary>
        /// Initializes a new instance of the Package class
        /// </summary>
        public Package(int packageIndex, string productID, int type, string name, double length, double width, double height, double weight, double acceleration, double velocity, byte labelPosition)
        {
            // The overlap values are not set here and remain 0.
            SetPackage(packageIndex, productID, type, name, length, width, height, weight, acceleration, velocity,labelPosition);
        }

        /// <summary>
        /// Initializes a new instance of the Package class
        /// </summary>
        public Package(Package package)
        {
            // Copies every serialized field, but not the overlap values, which stay 0.
            SetPackage(package);
        }

        /// <summary>
        /// Initializes a new instance of the Package class
        /// </summary>
        public void SetPackage(int packageIndex, string productID, int type, string name, double length, double width, double height, double weight, double acceleration, double velocity, byte labelPosition)
        {
            this.PackageIndex = packageIndex;
            this.ProductID = productID;
            this.PackageType = type;
            this.PackageName = name;
            this.LengthX = length;
            this.WidthY = width;
            this.HeightZ = height;
            this.Weight = weight;
            this.Acceleration = acceleration;
            this.Velocity = velocity;
            this.LabelPosition = labelPosition;
        }

        /// <summary>
        /// Initializes a new instance of the Package class
        /// </summary>
        public void SetPackage(Package package)
        {
            // The overlap fields keep their current values; they are not copied.
            this.PackageIndex = package.PackageIndex;
            this.ProductID = package.ProductID;
            this.PackageType = package.PackageType;
            this.PackageName = package.PackageName;
            this.LengthX = package.LengthX;
            this.WidthY = package.WidthY;
            this.HeightZ = package.HeightZ;
            this.Weight = package.Weight;
            this.Acceleration = package.Acceleration;
            this.Velocity = package.Velocity;
            this.LabelPosition = package.LabelPosition;
        }
    }
}
