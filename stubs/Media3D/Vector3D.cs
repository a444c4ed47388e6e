// Stand-in for WPF's System.Windows.Media.Media3D.Vector3D: the name only, for a using alias that nothing reads.
namespace System.Windows.Media.Media3D
{
    public struct Vector3D
    {
    }
}
