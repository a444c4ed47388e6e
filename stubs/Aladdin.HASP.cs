// Stand-in for the Aladdin HASP hardware-key API (Aladdin.HASP): no key is ever present, so every login and query answers "key not found".
namespace Aladdin.HASP
{
    /// <summary>
    /// Result of a hardware-key call.
    /// </summary>
    public enum HaspStatus
    {
        StatusOk = 0,
        KeyNotFound = 1
    }

    /// <summary>
    /// A licensed feature on a hardware key, by its number.
    /// </summary>
    public class HaspFeature
    {
        private readonly int featureId;

        private HaspFeature(int featureId)
        {
            this.featureId = featureId;
        }

        public static HaspFeature FromFeature(int featureId)
        {
            return new HaspFeature(featureId);
        }
    }

    /// <summary>
    /// A session on the hardware key that holds a feature. No key is attached to this machine,
    /// so no session can be opened.
    /// </summary>
    public class Hasp
    {
        private readonly HaspFeature feature;

        public Hasp(HaspFeature feature)
        {
            this.feature = feature;
        }

        public HaspStatus Login(string vendorCode)
        {
            return HaspStatus.KeyNotFound;
        }

        /// <summary>
        /// Queries the attached keys. With no key attached there is nothing to describe: the
        /// info is left null and the status says no key was found.
        /// </summary>
        public static HaspStatus GetInfo(string scope, string format, string vendorCode, ref string info)
        {
            info = null;
            return HaspStatus.KeyNotFound;
        }
    }
}
