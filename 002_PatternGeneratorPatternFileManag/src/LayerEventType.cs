/*
 * Layer add and remove event codes, kept as assignable static fields.
 */
namespace PatternGenerator.PatternFileManager
{
    public class LayerEventType
    {
        public static int Added = 0;
        public static int Removed = 1;
    }
}
