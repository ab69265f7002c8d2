/*
 * Builds WebAdministration commands from the selected application's name and runs each one in its
 * own PowerShell process, so every call imports the module again. The methods must run in this
 * order: pool, site, https binding, certificate, because each later command refers to what an
 * earlier one made. Each method returns true only when PowerShell exits with 0.
 */
using CE.Common;
using CE.Entities;
using CE.EnumAndConstants;
using CE.Interface;

namespace CE.Implementation
{
    /// <summary>
    /// Sets up the IIS site of the selected application through PowerShell's WebAdministration
    /// module. The application's name names the pool and the site.
    /// </summary>
    public class SetupIIS : ISetupIIS
    {
        private string SiteName
        {
            get
            {
                return StaticEntities.SelectedSite.ToString();
            }
        }

        private string HostName
        {
            get
            {
                // Lowercases the enum name, so a SelectedSite of Sales gives sales.local.
                return string.Format(Constants.HostNameFormat, SiteName.ToLowerInvariant());
            }
        }

        public bool AddAppPool()
        {
            return RunWebAdministration(string.Format("New-WebAppPool -Name '{0}'", SiteName));
        }

        public bool AddNewSite()
        {
            return RunWebAdministration(string.Format("New-Website -Name '{0}' -ApplicationPool '{0}' -PhysicalPath '{1}' -HostHeader '{2}'", SiteName, Constants.PhysicalPath, HostName));
        }

        public bool AddBinding()
        {
            return RunWebAdministration(string.Format("New-WebBinding -Name '{0}' -Protocol https -Port {1} -HostHeader '{2}'", SiteName, Constants.HttpsPort, HostName));
        }

        public bool AddCertificateToStore()
        {
            // Makes a self-signed certificate for the host name and attaches it by thumbprint to
            // the site's https binding, which must already exist.
            return RunWebAdministration(string.Format("$cert = New-SelfSignedCertificate -DnsName '{0}' -CertStoreLocation Cert:\\LocalMachine\\My; (Get-WebBinding -Name '{1}' -Protocol https).AddSslCertificate($cert.Thumbprint, 'My')", HostName, SiteName));
        }

        private static bool RunWebAdministration(string command)
        {
            return ProcessHelper.Execute(Constants.PowerShellCommand, string.Format(Constants.PowerShellArguments, Constants.WebAdministration + command));
        }
    }
}
