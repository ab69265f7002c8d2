/*
 * Runs the developer batch file from drive I: through cmd /c and returns true when it exits with
 * 0.
 */
using CE.Common;
using CE.EnumAndConstants;
using CE.Interface;

namespace CE.Implementation
{
    public class AtlantisDeveloperSetup : IAtlantisDeveloperSetup
    {
        public bool RunDeveloperBatFile()
        {
            return ProcessHelper.Execute(Constants.CmdCommand, Constants.DeveloperSetupArguments);
        }
    }
}
