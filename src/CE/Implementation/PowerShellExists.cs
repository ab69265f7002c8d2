/*
 * Reports PowerShell as installed when its HKLM key exists and its Install value equals the boxed
 * integer 1; a string "1" fails the check.
 */
using CE.EnumAndConstants;
using CE.Interface;
using Microsoft.Win32;

namespace CE.Implementation
{
    public class PowerShellExists : IPowerShellExists
    {
        public bool IsPowershellExists()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(Constants.PowerShellKey))
            {
                return key != null && Equals(key.GetValue(Constants.PowerShellInstallValue), 1);
            }
        }
    }
}
