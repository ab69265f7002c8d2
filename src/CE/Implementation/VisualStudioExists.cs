using CE.EnumAndConstants;
using CE.Interface;
using Microsoft.Win32;

namespace CE.Implementation
{
    public class VisualStudioExists : IVisualStudioExists
    {
        /// <summary>
        /// Visual Studio 2013 registers its key in the 32-bit view of the registry.
        /// </summary>
        public bool IsVisualStudioExists()
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var key = baseKey.OpenSubKey(Constants.VisualStudioKey))
            {
                return key != null;
            }
        }
    }
}
