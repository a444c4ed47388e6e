/*
 * Checks that a class with the PropertySorter converter and an installed
 * DynamicCustomTypeDescriptor shows a property grid only the properties switched visible. It also
 * checks that those rows come ordered by PropertyOrder and carry the display names and categories
 * set on the descriptor. GridRows asks the object's converter for browsable properties the way the
 * grid does, so it sees both the descriptor's visibility and the sorter's order. The second test
 * checks that the number converters format and parse grid text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using PatternGenerator.WinformExtensions;
using Xunit;

namespace PatternGenerator.Tests.WinformExtensions
{
    public class PropertyGridTests
    {
        // Decorated as 003's GripperPropertyGrid: class-level PropertySorter, PropertyOrder (declared
        // out of order, one order shared as by ForkMaxStrokeY/ForkLengthY), number converters, and the
        // descriptor installed in the ctor.
        [TypeConverter(typeof(PropertySorter))]
        public class Sample
        {
            public DynamicCustomTypeDescriptor Descriptor;
            /// <summary>
            /// The descriptor is installed first and every property starts hidden, so each test
            /// must switch visibility on before rows appear.
            /// </summary>
            public Sample() { Descriptor = ProviderInstaller.Install(this); Descriptor.SetPropertiesVisibility(false); }

            /// <summary>
            /// Declared first but with the highest order, so sorting has to move it to the end.
            /// </summary>
            [Category("Pick")] [PropertyOrder(23)] [TypeConverter(typeof(BooleanNumberConverter))]
            public bool Coverage { get; set; }

            [Category("Name")] [PropertyOrder(1)]
            public string Name { get; set; }

            [Category("Fork")] [PropertyOrder(13)] [TypeConverter(typeof(DoubleNumberConverter))]
            public double MaxStroke { get; set; }

            /// <summary>
            /// Shares order 13 with MaxStroke, and the test expects MaxStroke, declared first, to
            /// stay ahead.
            /// </summary>
            [Category("Fork")] [PropertyOrder(13)] [TypeConverter(typeof(DoubleNumberConverter))]
            public double Length { get; set; }

            [Category("Dimensions")] [PropertyOrder(2)] [TypeConverter(typeof(DoubleNumberConverter))]
            public double Constraint { get; set; }
        }

        static PropertyDescriptorCollection GridRows(object value)
        {
            // What the PropertyGrid asks of the object's converter.
            return TypeDescriptor.GetConverter(value).GetProperties(null, value, new Attribute[] { BrowsableAttribute.Yes });
        }

        [Fact]
        public void GridShowsOnlyVisiblePropertiesInOrderWithLabelsAndCategoryOrder()
        {
            Sample sample = new Sample();
            // Nothing is browsable yet, so the grid gets no rows.
            Assert.Empty(GridRows(sample).Cast<PropertyDescriptor>());

            foreach (string name in new[] { "Name", "MaxStroke", "Length", "Coverage" })
            {
                sample.Descriptor.GetProperty(name).SetIsBrowsable(true);
            }
            string[] categories = { "Description", "Dimensions", "Fork specific", "Pick control" };
            int id = 1;
            // Constraint gets category id 2 but stays hidden, so Dimensions never appears among
            // the shown categories.
            foreach (string name in new[] { "Name", "Constraint", "MaxStroke", "Coverage" })
            {
                CustomPropertyDescriptor property = sample.Descriptor.GetProperty(name);
                property.SetCategory(categories[id - 1]);
                property.CategoryId = id++;
            }
            sample.Descriptor.GetProperty("Length").SetCategory("Fork specific");
            sample.Descriptor.GetProperty("Length").CategoryId = 3;
            sample.Descriptor.GetProperty("Length").SetDisplayName("Fork length (mm)");

            PropertyDescriptorCollection rows = GridRows(sample);
            // Rows follow PropertyOrder 1, 13, 13, 23, not declaration order.
            Assert.Equal(new[] { "Name", "MaxStroke", "Length", "Coverage" }, rows.Cast<PropertyDescriptor>().Select(p => p.Name));
            // The grid's own alphabetical sort must keep that order.
            Assert.Equal(new[] { "Name", "MaxStroke", "Length", "Coverage" }, rows.Sort().Cast<PropertyDescriptor>().Select(p => p.Name));
            Assert.Equal("Fork length (mm)", rows["Length"].DisplayName);
            // Category names sort (as the grid sorts them) in CategoryId order, and read as set.
            string[] shown = rows.Cast<PropertyDescriptor>().Select(p => p.Category).Distinct().ToArray();
            // With category ids 1, 3 and 4 shown, ordinal sorting of the reported names must match
            // their first-seen order.
            Assert.Equal(shown, shown.OrderBy(c => c, StringComparer.Ordinal));
            // Leading tab characters are ignored when comparing the reported category with the
            // name passed to SetCategory.
            Assert.Equal("Pick control", rows["Coverage"].Category.TrimStart('\t'));
        }

        [Fact]
        public void NumberConvertersShowAndReadGridText()
        {
            Sample sample = new Sample();
            // The stray digit in the last place must not reach the grid text, which the converter
            // shows as 12.3.
            sample.Length = 12.300000000000001;
            PropertyDescriptor length = sample.Descriptor.GetProperty("Length");
            PropertyDescriptor coverage = sample.Descriptor.GetProperty("Coverage");

            Assert.Equal("12.3", length.Converter.ConvertToString(null, CultureInfo.InvariantCulture, length.GetValue(sample)));
            // BooleanNumberConverter maps false to 0 and true to 1, and reads them back the same
            // way.
            Assert.Equal("0", coverage.Converter.ConvertToString(null, CultureInfo.InvariantCulture, false));
            Assert.Equal(true, coverage.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, "1"));
            Assert.Equal(false, coverage.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, "0"));
        }
    }
}
