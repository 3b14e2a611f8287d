/*
 * Records a plugin descriptor naming a bundled external library and its version, with an empty
 * third argument.
 */
namespace miberen
{
    [Plugin]
    public class ExternalLibraryGooglePlayServices
    {
        public static void RegisterPlugin()
        {
            galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("ExternalLibrary-GooglePlayServices", "5.0.89", string.Empty));
        }
    }
}
