/*
 * Holds the settings of a gripper (name, interference limits, clamp paddle values, fork values and
 * pick-control options) as fields exposed through attributed properties, for display in a property
 * grid. The constructor installs a dynamic type descriptor over the instance and then passes false
 * to its all-properties visibility call, so a fresh object starts with its properties hidden.
 * SetPropertiesStrings then replaces each property's display name and category with localized text
 * and gives it a numeric category id. The visibility methods switch properties on or off by name
 * through the same descriptor, so callers decide which fields a given gripper type shows.
 */
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using PatternGenerator.WinformExtensions;

using PatternGenerator.View2DItems;


namespace PatternGenerator.PatternGeneratorEditor
{
	#region public class GripperPropertyGrid

	/// <summary>
	/// PropertySorter is the type converter and each property carries a PropertyOrder value, so
	/// grid order comes from those numbers rather than declaration order; "GripperProperties" is
	/// the default property name given here.
	/// </summary>
	[TypeConverter(typeof(PropertySorter))]
	[DefaultProperty("GripperProperties")]
	public class GripperPropertyGrid
	{
		/// <summary>
		/// Set from the arguments of the last SetPropertiesStrings call; null until that method
		/// runs.
		/// </summary>
		ResourceManager resources;
		CultureInfo culture;
		/// <summary>
		/// Created once in the constructor; every label, category and visibility change goes
		/// through it by property-name string, so renaming a property also means changing every
		/// string that looks it up.
		/// </summary>
		DynamicCustomTypeDescriptor dynamicTypeDescriptor;

		/// <summary>
		/// Install must run first, because SetAllPropertiesVisibility dereferences
		/// dynamicTypeDescriptor; swapping the two lines would use an unassigned field.
		/// </summary>
		public GripperPropertyGrid()
		{
			dynamicTypeDescriptor = ProviderInstaller.Install(this);
			SetAllPropertiesVisibility(false);
		}




		/// <summary>
		/// Starts as an empty string rather than null, which matches its DefaultValue("").
		/// </summary>
		string name = string.Empty;
		/// <summary>
		/// The "Name" category in the attribute is replaced at runtime by the localized category
		/// that SetPropertiesStrings assigns, with CategoryId 1.
		/// </summary>
		[Category("Name")]
		[PropertyOrder(1)]
		[DefaultValue("")]
		public string Name
		{ get { return name; } set { name = value; } }

		/// <summary>
		/// The four interference limits share category id 2 at runtime; their grid labels end with
		/// the dimensionUnit passed to SetPropertiesStrings.
		/// </summary>
		double negativeConstraintX = 0;
		[Category("Dimensions")]
		[PropertyOrder(2)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double NegativeConstraintX
		{ get { return negativeConstraintX; } set { negativeConstraintX = value; } }

		double positiveConstraintX = 0;
		[Category("Dimensions")]
		[PropertyOrder(3)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double PositiveConstraintX
		{ get { return positiveConstraintX; } set { positiveConstraintX = value; } }

		double negativeConstraintY = 0;
		[Category("Dimensions")]
		[PropertyOrder(4)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double NegativeConstraintY
		{ get { return negativeConstraintY; } set { negativeConstraintY = value; } }

		double positiveConstraintY = 0;
		[Category("Dimensions")]
		[PropertyOrder(5)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double PositiveConstraintY
		{ get { return positiveConstraintY; } set { positiveConstraintY = value; } }


		/// <summary>
		/// The six paddle values for the two clamp paddles get category id 3 and a unit suffix on
		/// their labels.
		/// </summary>
		double paddle1StrokeY = 0;
		[Category("Clamp specific")]
		[PropertyOrder(6)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double Paddle1StrokeY
		{ get { return paddle1StrokeY; } set { paddle1StrokeY = value; } }

		double paddle1ThicknessY = 0;
		[Category("Clamp specific")]
		[PropertyOrder(7)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double Paddle1ThicknessY
		{ get { return paddle1ThicknessY; } set { paddle1ThicknessY = value; } }

		double paddle1PositionY = 0;
		[Category("Clamp specific")]
		[PropertyOrder(8)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double Paddle1PositionY
		{ get { return paddle1PositionY; } set { paddle1PositionY = value; } }

		double paddle2StrokeY = 0;
		[Category("Clamp specific")]
		[PropertyOrder(9)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double Paddle2StrokeY
		{ get { return paddle2StrokeY; } set { paddle2StrokeY = value; } }

		double paddle2ThicknessY = 0;
		[Category("Clamp specific")]
		[PropertyOrder(10)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double Paddle2ThicknessY
		{ get { return paddle2ThicknessY; } set { paddle2ThicknessY = value; } }

		double paddle2PositionY = 0;
		[Category("Clamp specific")]
		[PropertyOrder(11)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double Paddle2PositionY
		{ get { return paddle2PositionY; } set { paddle2PositionY = value; } }


		/// <summary>
		/// The fork values, sidewall positions and box height limits all get category id 4 at
		/// runtime and a unit suffix on their labels.
		/// </summary>
		double sidewallPositionY = 0;
		[Category("Fork specific")]
		[PropertyOrder(12)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double SidewallPositionY
		{ get { return sidewallPositionY; } set { sidewallPositionY = value; } }

		double forkMaxStrokeY = 0;
		[Category("Fork specific")]
		[PropertyOrder(13)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double ForkMaxStrokeY
		{ get { return forkMaxStrokeY; } set { forkMaxStrokeY = value; } }

		/// <summary>
		/// Its PropertyOrder (13) is the same value ForkMaxStrokeY carries.
		/// </summary>
		double forkLengthY = 0;
		[Category("Fork specific")]
		[PropertyOrder(13)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double ForkLengthY
		{ get { return forkLengthY; } set { forkLengthY = value; } }
		
		double forkMinStrokeY = 0;
		[Category("Fork specific")]
		[PropertyOrder(14)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double ForkMinStrokeY
		{ get { return forkMinStrokeY; } set { forkMinStrokeY = value; } }

		double sidewall2PositionY = 0;
		[Category("Fork specific")]
		[PropertyOrder(15)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double Sidewall2PositionY
		{ get { return sidewall2PositionY; } set { sidewall2PositionY = value; } }

		double fork2MaxStrokeY = 0;
		[Category("Fork specific")]
		[PropertyOrder(16)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double Fork2MaxStrokeY
		{ get { return fork2MaxStrokeY; } set { fork2MaxStrokeY = value; } }

		/// <summary>
		/// Its PropertyOrder (16) is the same value Fork2MaxStrokeY carries.
		/// </summary>
		double fork2LengthY = 0;
		[Category("Fork specific")]
		[PropertyOrder(16)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double Fork2LengthY
		{ get { return fork2LengthY; } set { fork2LengthY = value; } }
		
		double forkPitchX = 0;
		[Category("Fork specific")]
		[PropertyOrder(17)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double ForkPitchX
		{ get { return forkPitchX; } set { forkPitchX = value; } }

		double forkWidthX = 0;
		[Category("Fork specific")]
		[PropertyOrder(18)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double ForkWidthX
		{ get { return forkWidthX; } set { forkWidthX = value; } }

		double boxMaxHeightZ = 0;
		[Category("Fork specific")]
		[PropertyOrder(19)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double BoxMaxHeightZ
		{ get { return boxMaxHeightZ; } set { boxMaxHeightZ = value; } }

		double boxMinHeightZ = 0;
		[Category("Fork specific")]
		[PropertyOrder(20)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double BoxMinHeightZ
		{ get { return boxMinHeightZ; } set { boxMinHeightZ = value; } }

		/// <summary>
		/// Pick-control values get category id 5; their labels end with "(%)" instead of the
		/// dimension unit.
		/// </summary>
		double packageCenterControlX = 0;
		[Category("Pick Control")]
		[PropertyOrder(21)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double PackageCenterControlX
		{ get { return packageCenterControlX; } set { packageCenterControlX = value; } }

		double packageCenterControlY = 0;
		[Category("Pick Control")]
		[PropertyOrder(22)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(DoubleNumberConverter))]
		public double PackageCenterControlY
		{ get { return packageCenterControlY; } set { packageCenterControlY = value; } }

		/// <summary>
		/// Edited through BooleanNumberConverter instead of the standard boolean converter; its
		/// label gets no unit suffix.
		/// </summary>
		bool gripZoneFullCoverage = false;
		[Category("Pick Control")]
		[PropertyOrder(23)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(BooleanNumberConverter))]
		public bool GripZoneFullCoverage
		{ get { return gripZoneFullCoverage; } set { gripZoneFullCoverage = value; } }

		/// <summary>
		/// Same converter and category as GripZoneFullCoverage, and also shown without a unit.
		/// </summary>
		bool gripAreaSinglePackageCoverage = false;
		[Category("Pick Control")]
		[PropertyOrder(24)]
		[DefaultValue(0)]
		[TypeConverterAttribute(typeof(BooleanNumberConverter))]
		public bool GripAreaSinglePackageCoverage
		{ get { return gripAreaSinglePackageCoverage; } set { gripAreaSinglePackageCoverage = value; } }



		/// <summary>
		/// Each property name passed to GetProperty must match a declared property exactly.
		/// dimensionUnit is appended verbatim, so the caller supplies any spacing or brackets: a
		/// resource text "Neg. X" with dimensionUnit " (mm)" gives the label "Neg. X (mm)".
		/// ResourceManager.GetString returns null for a missing key, and C# concatenation treats
		/// null as empty, so that label becomes just the unit.
		/// </summary>
		public void SetPropertiesStrings(ResourceManager resources, CultureInfo culture, string dimensionUnit)
		{
			this.resources = resources;
			this.culture = culture;
			// Reassigned at the start of each group; every property set after that uses it until
			// the next reassignment.
			string CategoryName;
			CustomPropertyDescriptor prop;



			// The Name property goes under the category read from the "Description" resource key,
			// with id 1.
			CategoryName = resources.GetString("GripperEditor_PropertyCategoryDescription", culture);
			prop = dynamicTypeDescriptor.GetProperty("Name");
			prop.SetDisplayName(resources.GetString("PatternGenerator_Name", culture));
			prop.SetCategory(CategoryName);
			// CategoryId 1 to 5 matches the order of the groups in this method: name, dimensions,
			// clamp, fork, pick control.
			prop.CategoryId = 1;


			// The interference labels are read from InfeedStationEditor keys rather than
			// GripperEditor keys.
			CategoryName = resources.GetString("GripperEditor_PropertyCategoryDimensions", culture);
			prop = dynamicTypeDescriptor.GetProperty("NegativeConstraintX");
			prop.SetDisplayName(resources.GetString("InfeedStationEditor_NegXInterference", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 2;

			prop = dynamicTypeDescriptor.GetProperty("PositiveConstraintX");
			prop.SetDisplayName(resources.GetString("InfeedStationEditor_PosXInterference", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 2;

			prop = dynamicTypeDescriptor.GetProperty("NegativeConstraintY");
			prop.SetDisplayName(resources.GetString("InfeedStationEditor_NegYInterference", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 2;

			prop = dynamicTypeDescriptor.GetProperty("PositiveConstraintY");
			prop.SetDisplayName(resources.GetString("InfeedStationEditor_PosYInterference", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 2;




			// Starts the clamp group; all six paddle properties get this category and id 3.
			CategoryName = resources.GetString("GripperEditor_PropertyCategoryClampSpecific", culture);
			prop = dynamicTypeDescriptor.GetProperty("Paddle1StrokeY");
			prop.SetDisplayName(resources.GetString("GripperEditor_GripperPaddle1StrokeY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 3;

			prop = dynamicTypeDescriptor.GetProperty("Paddle1ThicknessY");
			prop.SetDisplayName(resources.GetString("GripperEditor_GripperPaddle1ThicknessY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 3;

			prop = dynamicTypeDescriptor.GetProperty("Paddle1PositionY");
			prop.SetDisplayName(resources.GetString("GripperEditor_GripperPaddle1PositionY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 3;

			prop = dynamicTypeDescriptor.GetProperty("Paddle2StrokeY");
			prop.SetDisplayName(resources.GetString("GripperEditor_GripperPaddle2StrokeY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 3;

			prop = dynamicTypeDescriptor.GetProperty("Paddle2ThicknessY");
			prop.SetDisplayName(resources.GetString("GripperEditor_GripperPaddle2ThicknessY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 3;

			prop = dynamicTypeDescriptor.GetProperty("Paddle2PositionY");
			prop.SetDisplayName(resources.GetString("GripperEditor_GripperPaddle2PositionY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 3;




			// Starts the fork group; the ten fork, sidewall and box properties below all get id 4.
			CategoryName = resources.GetString("GripperEditor_PropertyCategoryForkSpecific", culture);
			prop = dynamicTypeDescriptor.GetProperty("SidewallPositionY");
			prop.SetDisplayName(resources.GetString("GripperEditor_SidewallPositionY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 4;

			prop = dynamicTypeDescriptor.GetProperty("ForkMaxStrokeY");
			prop.SetDisplayName(resources.GetString("GripperEditor_ForkMaxStrokeY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 4;

			prop = dynamicTypeDescriptor.GetProperty("ForkLengthY");
			prop.SetDisplayName(resources.GetString("GripperEditor_ForkLengthY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 4;

			prop = dynamicTypeDescriptor.GetProperty("ForkMinStrokeY");
			prop.SetDisplayName(resources.GetString("GripperEditor_ForkMinStrokeY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 4;

			prop = dynamicTypeDescriptor.GetProperty("Sidewall2PositionY");
			prop.SetDisplayName(resources.GetString("GripperEditor_Sidewall2PositionY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 4;

			prop = dynamicTypeDescriptor.GetProperty("Fork2MaxStrokeY");
			prop.SetDisplayName(resources.GetString("GripperEditor_Fork2MaxStrokeY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 4;

			prop = dynamicTypeDescriptor.GetProperty("Fork2LengthY");
			prop.SetDisplayName(resources.GetString("GripperEditor_Fork2LengthY", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 4;

			prop = dynamicTypeDescriptor.GetProperty("ForkPitchX");
			prop.SetDisplayName(resources.GetString("GripperEditor_ForkPitchX", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 4;

			prop = dynamicTypeDescriptor.GetProperty("ForkWidthX");
			prop.SetDisplayName(resources.GetString("GripperEditor_ForkWidthX", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 4;

			prop = dynamicTypeDescriptor.GetProperty("BoxMaxHeightZ");
			prop.SetDisplayName(resources.GetString("GripperEditor_BoxMaxHeightZ", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 4;

			prop = dynamicTypeDescriptor.GetProperty("BoxMinHeightZ");
			prop.SetDisplayName(resources.GetString("GripperEditor_BoxMinHeightZ", culture) + dimensionUnit);
			prop.SetCategory(CategoryName);
			prop.CategoryId = 4;



			// Starts the pick-control group, id 5.
			CategoryName = resources.GetString("GripperEditor_PropertyCategoryPickControl", culture);
			prop = dynamicTypeDescriptor.GetProperty("PackageCenterControlX");
			// The literal "(%)" is appended with no leading space, so any spacing has to come from
			// the resource text.
			prop.SetDisplayName(resources.GetString("GripperEditor_PackageCenterControlX", culture) + "(%)");
			prop.SetCategory(CategoryName);
			prop.CategoryId = 5;

			prop = dynamicTypeDescriptor.GetProperty("PackageCenterControlY");
			prop.SetDisplayName(resources.GetString("GripperEditor_PackageCenterControlY", culture) + "(%)");
			prop.SetCategory(CategoryName);
			prop.CategoryId = 5;

			prop = dynamicTypeDescriptor.GetProperty("GripZoneFullCoverage");
			// The two boolean options get the resource text alone, with no unit.
			prop.SetDisplayName(resources.GetString("GripperEditor_GripZoneFullCoverage", culture));
			prop.SetCategory(CategoryName);
			prop.CategoryId = 5;

			prop = dynamicTypeDescriptor.GetProperty("GripAreaSinglePackageCoverage");
			prop.SetDisplayName(resources.GetString("GripperEditor_GripAreaSinglePackageCoverage", culture));
			prop.SetCategory(CategoryName);
			prop.CategoryId = 5;
		}


		/// <summary>
		/// Changes only the one named property; the name must match a declared property, as in
		/// SetPropertiesStrings.
		/// </summary>
		public void SetPropertiesVisibility(string property, bool visible)
		{
			CustomPropertyDescriptor prop = dynamicTypeDescriptor.GetProperty(property);
			prop.SetIsBrowsable(visible);
		}

		/// <summary>
		/// Applies the same flag to each name in array order; a repeated name is just set twice,
		/// and an empty array changes nothing.
		/// </summary>
		public void SetPropertiesVisibility(string[] properties, bool visible)
		{
			CustomPropertyDescriptor prop;

			foreach (string property in properties)
			{
				prop = dynamicTypeDescriptor.GetProperty(property);
				prop.SetIsBrowsable(visible);
			}
		}

		/// <summary>
		/// Hands the flag to the descriptor's own visibility call; the constructor uses it with
		/// false to hide properties before callers show the ones they need.
		/// </summary>
		public void SetAllPropertiesVisibility(bool visible)
		{
			dynamicTypeDescriptor.SetPropertiesVisibility(visible);
		}


	}

	#endregion


}
