/*
 * Records a plugin descriptor for a bundled external library and its version, with an empty third
 * argument.
 */
namespace miberen
{
    [Plugin]
    public class ExternalLibraryChartboost
    {
        public static void RegisterPlugin()
        {
            galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("ExternalLibrary-Chartboost", "4.1.1", string.Empty));
        }
    }
}
