/*
 * Checks NumericUpDownBox's accept rule by building a box per case, setting its value and calling
 * its private ValidateNumericValue through reflection, so each case either passes or raises the
 * validator's own exception.
 */
using System;
using System.Reflection;
using PatternGenerator.WinformExtensions;
using Xunit;

namespace PatternGenerator.Tests.WinformExtensions
{
    /// <summary>
    /// xUnit runs test classes that share this collection name one after another, never in
    /// parallel.
    /// </summary>
    [Collection("WinForms")]
    public class NumericUpDownBoxTests
    {
        /// <summary>The check the dialog runs when it is closed with OK.</summary>
        static void Validate(AxGlobals.TypeDef type, decimal min, decimal max, decimal value)
        {
            using (NumericUpDownBox box = new NumericUpDownBox("Count", "Value:", type, min, max))
            {
                box.NumericUpDown = value;
                try
                {
                    typeof(NumericUpDownBox).GetMethod("ValidateNumericValue", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, null);
                }
                catch (TargetInvocationException e)
                {
                    // Rethrows the inner exception so Assert.Throws sees the validator's exception
                    // type rather than the reflection wrapper.
                    throw e.InnerException;
                }
            }
        }

        [Fact]
        public void OkAcceptsOnlyValuesOfTheRequestedTypeWithinTheLimits()
        {
            Validate(AxGlobals.TypeDef.UInt32, -5, 5000000000, 3000000000);
            Validate(AxGlobals.TypeDef.Double_Value, 0, 10, 2.5m);
            // 3000000000 lies within the limits but above Int32.MaxValue (2147483647), so only the
            // type rule can reject it.
            Assert.Throws<InvalidOperationException>(() => Validate(AxGlobals.TypeDef.Int32, -5, 5000000000, 3000000000));
            Assert.Throws<InvalidOperationException>(() => Validate(AxGlobals.TypeDef.Int32, 0, 10, 2.5m));
            Assert.Throws<InvalidOperationException>(() => Validate(AxGlobals.TypeDef.UInt32, -5, 10, -1));
            Assert.Throws<ArgumentOutOfRangeException>(() => Validate(AxGlobals.TypeDef.Int32, 0, 10, 11));
        }
    }
}
