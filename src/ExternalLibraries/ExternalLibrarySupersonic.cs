/*
 * Records a plugin descriptor for a bundled external library and its version, with an empty third
 * argument.
 */
namespace miberen
{
    [Plugin]
    public class ExternalLibrarySupersonic
    {
        public static void RegisterPlugin()
        {
            galrerel.PluginRegistry.RegisterPlugin(new galrerel.PluginDescriptor("ExternalLibrary-Supersonic", "5.3.0", string.Empty));
        }
    }
}
