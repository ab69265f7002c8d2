/*
 * Holds the registry keys, command names, argument templates, file paths and IIS values that the
 * setup steps read. The calling step fills the {0} and {1} templates with string.Format. Paths
 * with %windir% are expanded with Environment.ExpandEnvironmentVariables before use.
 */
namespace CE.EnumAndConstants
{
    /// <summary>
    /// Fixed names, paths and commands of the setup steps.
    /// </summary>
    public static class Constants
    {
        public const string VisualStudioKey = @"SOFTWARE\Microsoft\VisualStudio\12.0";
        public const string PowerShellKey = @"SOFTWARE\Microsoft\PowerShell\1";
        /// <summary>
        /// PowerShellExists reads this value and accepts only the integer 1.
        /// </summary>
        public const string PowerShellInstallValue = "Install";

        public const string NetCommand = "net";
        /// <summary>
        /// MapDrive fills {0} with the password and {1} with the user name, in that order.
        /// </summary>
        public const string MapDriveArguments = @"use I: \\fileserver\Atlantis {0} /user:{1}";

        public const string PowerShellCommand = "powershell";
        /// <summary>
        /// {0} is the whole PowerShell script and sits inside double quotes, so the scripts
        /// SetupIIS builds quote their names with single quotes.
        /// </summary>
        public const string PowerShellArguments = "-NoProfile -ExecutionPolicy Bypass -Command \"{0}\"";
        public const string EnableIISFeatures = "Enable-WindowsOptionalFeature -Online -All -NoRestart -FeatureName IIS-WebServerRole,IIS-ASPNET45,IIS-ManagementConsole";

        public const string CmdCommand = "cmd";
        public const string DeveloperSetupArguments = @"/c I:\DeveloperSetup.bat";

        public const string HostsFile = @"%windir%\System32\drivers\etc\hosts";
        public static readonly string[] HostEntries = { "127.0.0.1 atlantis.local", "127.0.0.1 sales.local", "127.0.0.1 mobilesales.local" };

        public const string MachineConfigFile = @"%windir%\Microsoft.NET\Framework64\v4.0.30319\Config\machine.config";
        public const string EnvironmentKey = "Environment";
        public const string EnvironmentValue = "Local";
        public const string AtlantisUrlKey = "AtlantisUrl";
        public const string AtlantisUrlValue = "http://atlantis.local";

        public const string WebAdministration = "Import-Module WebAdministration; ";
        /// <summary>
        /// {0} is the lowercased site name, so MobileSales becomes mobilesales.local.
        /// </summary>
        public const string HostNameFormat = "{0}.local";
        public const string PhysicalPath = @"C:\inetpub\wwwroot";
        public const int HttpsPort = 443;
    }
}
