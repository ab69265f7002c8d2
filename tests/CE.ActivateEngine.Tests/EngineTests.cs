/*
 * Runs the built program end to end once for each test. The test types a user name, password and
 * menu choice, then checks the printed step results and the hosts file, machine.config and
 * commands.log inside the machine folder. Run sets the machine field that Windows reads, so
 * Windows works only after Run.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace CE.ActivateEngine.Tests
{
    /// <summary>
    /// Starts the built program on a new stand-in Windows machine (stubs/windows) for each test
    /// and types the answers to its prompts.
    /// </summary>
    public class EngineTests
    {
        private static readonly string TestFolder = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Keeps everything before the last "tests" in the output folder, so
        /// /repo/tests/CE.ActivateEngine.Tests/bin/Debug/ gives /repo/.
        /// </summary>
        private static readonly string Root = TestFolder.Substring(0, TestFolder.LastIndexOf("tests"));
        /// <summary>
        /// Swaps the test project's part of the path for the program's, so that folder becomes
        /// /repo/src/CE/ActivateEngine/bin/Debug/, where the exe is expected.
        /// </summary>
        private static readonly string Program = Path.Combine(
            TestFolder.Replace(Path.Combine("tests", "CE.ActivateEngine.Tests"), Path.Combine("src", "CE", "ActivateEngine")), "CE.ActivateEngine.exe");

        private string machine;

        private string Windows(string file)
        {
            return Path.Combine(machine, "Windows", file);
        }

        /// <summary>
        /// Types the answers and returns what the program printed. A registry key named in
        /// missingKey (under SOFTWARE\Microsoft) is removed before the program reads it.
        /// </summary>
        private string Run(string choice, string missingKey = null)
        {
            // The script gets the whole mono command line as one argument.
            var start = new ProcessStartInfo(Path.Combine(Root, "stubs", "windows"), string.Format("mono \"{0}\"", Program))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                // The first printed line names the machine folder; the path starts at its first
                // slash, so any text before the slash is dropped.
                var line = process.StandardOutput.ReadLine();
                machine = line.Substring(line.IndexOf('/'));
                if (missingKey != null)
                {
                    // Registry keys are folders here with lowercase names, so deleting one with
                    // its contents makes the key absent.
                    Directory.Delete(Path.Combine(machine, "registry/LocalMachine/software/microsoft", missingKey), true);
                }
                // Answers the three prompts in order: user name, password, then menu choice.
                process.StandardInput.Write(string.Format("xyz@corpdomain\nSecret1\n{0}\n", choice));
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Replace("\r", "");
            }
        }

        [Fact]
        public void AtlantisRunsSevenStepsAndWritesTheSettings()
        {
            var output = Run("1");

            // The program folder must hold no DLL files, so the exe has to run with its
            // dependencies inside it.
            Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(Program), "*.dll"));
            for (var step = 1; step <= 7; step++)
            {
                Assert.Matches(string.Format(@"Step {0}: .*\n(.*\n)?True\n", step), output);
            }
            var hosts = File.ReadAllText(Windows("System32/drivers/etc/hosts"));
            // The hosts file starts with the localhost line, and the three entries follow it in
            // array order.
            Assert.Equal("127.0.0.1 localhost\n127.0.0.1 atlantis.local\n127.0.0.1 sales.local\n127.0.0.1 mobilesales.local\n", hosts);
            var machineConfig = File.ReadAllText(Windows("Microsoft.NET/Framework64/v4.0.30319/Config/machine.config"));
            Assert.Contains("<add key=\"Environment\" value=\"Local\" />", machineConfig);
            Assert.Contains("<add key=\"AtlantisUrl\" value=\"http://atlantis.local\" />", machineConfig);
            var commands = File.ReadAllText(Windows("commands.log"));
            Assert.Contains("net use I: ", commands);
            // The logged net command carries the typed password and then /user: with the typed
            // name, in the order MapDriveArguments sets.
            Assert.Contains(" Secret1 /user:xyz@corpdomain\n", commands);
        }

        [Theory]
        [InlineData("2", "Sales", "sales.local")]
        [InlineData("3", "MobileSales", "mobilesales.local")]
        public void SalesAndMobileSalesSetUpTheirSite(string choice, string site, string host)
        {
            var output = Run(choice);

            for (var step = 1; step <= 4; step++)
            {
                // Each of steps 7.1 to 7.4 prints exactly one line between its title and True.
                Assert.Matches(string.Format(@"Step 7\.{0}: .*\n.*\nTrue\n", step), output);
            }
            var commands = File.ReadAllText(Windows("commands.log"));
            Assert.Contains(string.Format("Import-Module WebAdministration; New-WebAppPool -Name '{0}'\n", site), commands);
            Assert.Contains(string.Format("New-Website -Name '{0}' -ApplicationPool '{0}' -PhysicalPath 'C:\\inetpub\\wwwroot' -HostHeader '{1}'\n", site, host), commands);
            Assert.Contains(string.Format("New-WebBinding -Name '{0}' -Protocol https -Port 443 -HostHeader '{1}'\n", site, host), commands);
            Assert.Contains(string.Format("New-SelfSignedCertificate -DnsName '{1}' -CertStoreLocation Cert:\\LocalMachine\\My; (Get-WebBinding -Name '{0}' -Protocol https).AddSslCertificate(", site, host), commands);
        }

        [Theory]
        [InlineData("1")]
        [InlineData("2")]
        public void PowerShellMissingStopsAfterStepTwo(string choice)
        {
            var output = Run(choice, "powershell");

            // A False at step 2 ends the run: no later step prints, the hosts file keeps only its
            // first line and no command is logged.
            Assert.Contains("Step 2: Is PowerShell exists\nFalse\n", output);
            Assert.DoesNotContain("Step 3", output);
            Assert.DoesNotContain("Step 7", output);
            Assert.Equal("127.0.0.1 localhost\n", File.ReadAllText(Windows("System32/drivers/etc/hosts")));
            Assert.False(File.Exists(Windows("commands.log")));
        }

        [Fact]
        public void VisualStudioMissingIsPrintedAndTheSetupGoesOn()
        {
            // A missing Visual Studio key only prints False, and the run still reaches step 7.
            var output = Run("1", "visualstudio");

            Assert.Contains("Step 1: Is Visual Studio exists\nFalse\n", output);
            Assert.Contains("Step 7: Add Atlantis entries in machine config\nTrue\n", output);
        }

        [Theory]
        [InlineData("Atlantis")]
        [InlineData("7")]
        public void OtherAnswersRunTheAtlantisSteps(string choice)
        {
            // An answer other than 2 or 3, whether text or an unlisted number, runs the Atlantis
            // steps with no IIS sub-steps.
            var output = Run(choice);

            Assert.Contains("Step 7: Add Atlantis entries in machine config\nTrue\n", output);
            Assert.DoesNotContain("Step 7.1", output);
        }
    }
}
