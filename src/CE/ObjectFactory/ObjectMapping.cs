/*
 * Builds one ObjectFactory with a class registered for every step interface, so callers get each
 * step by its interface through GetObject.
 */
using CE.Implementation;
using CE.Interface;

namespace CE.ObjectFactory
{
    public static class ObjectMapping
    {
        /// <summary>
        /// Builds the factory that maps each step interface to its class.
        /// </summary>
        public static ObjectFactory GetFactory()
        {
            // If an interface is left out here, GetObject throws KeyNotFoundException for it; if
            // one is registered twice, the last class wins.
            var factory = new ObjectFactory();
            factory.Register<IVisualStudioExists, VisualStudioExists>();
            factory.Register<IPowerShellExists, PowerShellExists>();
            factory.Register<IMapDrive, MapDrive>();
            factory.Register<IEnableIISFeatures, EnableIISFeatures>();
            factory.Register<IAtlantisDeveloperSetup, AtlantisDeveloperSetup>();
            factory.Register<IHostEntries, HostEntries>();
            factory.Register<IMachineConfig, MachineConfig>();
            factory.Register<ISetupIIS, SetupIIS>();
            return factory;
        }
    }
}
