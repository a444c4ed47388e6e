/*
 * Two pick validation results: none and BoxOutOfReach.
 */
#region Using Directives

using System.Windows;
using PatternGenerator.WinformExtensions;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

#endregion Using Directives

namespace PatternGenerator.PatternFileManager
{
    internal enum PickValidationResultCode
    {
        /// <summary>
        /// As the first member, none is 0, the enum's default value.
        /// </summary>
        none,
        BoxOutOfReach
    }
}
