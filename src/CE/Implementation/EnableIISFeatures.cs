/*
 * Turns on the IIS web server, ASP.NET 4.5 and management console features through PowerShell,
 * returning true on exit code 0.
 */
using CE.Common;
using CE.EnumAndConstants;
using CE.Interface;

namespace CE.Implementation
{
    public class EnableIISFeatures : IEnableIISFeatures
    {
        public bool SetupIIS()
        {
            return ProcessHelper.Execute(Constants.PowerShellCommand, string.Format(Constants.PowerShellArguments, Constants.EnableIISFeatures));
        }
    }
}
