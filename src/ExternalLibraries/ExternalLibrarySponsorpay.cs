/*
 * Records a plugin descriptor for a bundled external library and its version, with an empty third
 * argument.
 */
namespace miberen
{
    [Plugin]
    public class ExternalLibrarySponsorpay
    {

        public static void RegisterPlugin()
        {
            galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("ExternalLibrary-Sponsorpay", "6.1.2", string.Empty));
        }
    }
}
