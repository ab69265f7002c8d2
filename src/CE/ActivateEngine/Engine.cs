/*
 * Drives a console setup for a developer machine. Program reads credentials and a site choice into
 * StaticEntities, then runs one of EngineBase's configuration chains. EngineBase gets each worker
 * from a shared object factory: the Visual Studio and PowerShell checks, drive mapping, IIS
 * features, a batch file, host entries, machine config and IIS site setup. Each step returns a
 * bool, and from the PowerShell check on, a step runs only if the one before it returned true; the
 * last flag is returned. Sales setup runs the whole Atlantis chain first and then adds IIS site
 * steps, and mobile sales reuses the Sales chain unchanged.
 */
using CE.Entities;
using CE.EnumAndConstants;
using CE.Interface;
using CE.ObjectFactory;
using System;

namespace CE.ActivateEngine
{
    public class EngineBase : IObjectBase
    {
        /// <summary>
        /// One factory shared by every instance, Program included, created when the class is first
        /// used; every property below reads from it.
        /// </summary>
        private static CE.ObjectFactory.ObjectFactory mapperObject
           = ObjectMapping.GetFactory();

        /// <summary>
        /// Each property calls GetObject on every read and keeps nothing, so the configuration
        /// methods fetch each worker at the moment its step runs.
        /// </summary>
        public IVisualStudioExists CheckVisual
        {
            get
            {
                return mapperObject.GetObject<IVisualStudioExists>();
            }
        }

        public IPowerShellExists CheckPowerShell
        {
            get
            {
                return mapperObject.GetObject<IPowerShellExists>();
            }
        }

        public IMapDrive MapDrive
        {
            get
            {
                return mapperObject.GetObject<IMapDrive>();
            }
        }


        public IEnableIISFeatures EnableIIS
        {
            get
            {
                return mapperObject.GetObject<IEnableIISFeatures>();
            }
        }

        public IAtlantisDeveloperSetup DeveloperSetup
        {
            get
            {
                return mapperObject.GetObject<IAtlantisDeveloperSetup>();
            }
        }


        public IHostEntries HostEntries
        {
            get
            {
                return mapperObject.GetObject<IHostEntries>();
            }
        }


        public ISetupIIS SetupIIS
        {
            get
            {
                return mapperObject.GetObject<ISetupIIS>();
            }
        }


        public IMachineConfig MachineConfig
        {
            get
            {
                return mapperObject.GetObject<IMachineConfig>();
            }
        }


        /// <summary>
        /// Runs up to seven steps, printing each label and its result. Only the current value of
        /// isSuccess gates the next step, so the first false result skips every later step and is
        /// the value returned.
        /// </summary>
        public bool ConfigureAtlantis()
        {
            bool isSuccess = false;
            Console.WriteLine("Step 1: Is Visual Studio exists");
            isSuccess = CheckVisual.IsVisualStudioExists();
            Console.WriteLine(isSuccess.ToString());
            Console.WriteLine("Step 2: Is PowerShell exists");
            // This assignment replaces the Visual Studio result, so only the PowerShell check
            // decides whether step 3 runs; the earlier result is printed and nothing more.
            isSuccess = CheckPowerShell.IsPowershellExists();
            Console.WriteLine(isSuccess.ToString());

            if (isSuccess)
            {
                Console.WriteLine("Step 3: Map I Drive");
                isSuccess = MapDrive.MapNetworkDrive();
                Console.WriteLine(isSuccess.ToString());
            }

            if (isSuccess)
            {
                Console.WriteLine("Step 4: Setup IIS");
                isSuccess = EnableIIS.SetupIIS();
                Console.WriteLine(isSuccess.ToString());
            }

            if (isSuccess)
            {
                Console.WriteLine("Step 5: Run Bat file for Developer Setup");
                isSuccess = DeveloperSetup.RunDeveloperBatFile();
                Console.WriteLine(isSuccess.ToString());
            }

            if (isSuccess)
            {
                Console.WriteLine("Step 6: Add host entries");
                isSuccess = HostEntries.AddHostEntry();
                Console.WriteLine(isSuccess.ToString());
            }

            if (isSuccess)
            {
                Console.WriteLine("Step 7: Add Atlantis entries in machine config");
                isSuccess = MachineConfig.AddAtlantisEntries();
                Console.WriteLine(isSuccess.ToString());
            }
            return isSuccess;
        }

        /// <summary>
        /// Returns false without touching IIS if any Atlantis step failed. Otherwise it runs the
        /// pool, site, binding and certificate steps in that order, each only after the previous
        /// one returned true.
        /// </summary>
        public bool ConfigureSales()
        {
            bool isSuccess = false;
            isSuccess = ConfigureAtlantis();
            if (isSuccess)
            {
                Console.WriteLine("Step 7: Setup IIS");
                Console.WriteLine("Step 7.1: Add Application Pool");
                isSuccess = SetupIIS.AddAppPool();
                Console.WriteLine(isSuccess.ToString());
                if (isSuccess)
                {
                    Console.WriteLine("Step 7.2: Add New Site");
                    isSuccess = SetupIIS.AddNewSite();
                    Console.WriteLine(isSuccess.ToString());
                }

                if (isSuccess)
                {
                    Console.WriteLine("Step 7.3: Add Binding");
                    isSuccess = SetupIIS.AddBinding();
                    Console.WriteLine(isSuccess.ToString());
                }

                if (isSuccess)
                {
                    Console.WriteLine("Step 7.4: Add Certificate To Store");
                    isSuccess = SetupIIS.AddCertificateToStore();
                    Console.WriteLine(isSuccess.ToString());
                }
            }
            return isSuccess;
        }
        /// <summary>
        /// Has no steps of its own: mobile sales setup is exactly the Sales chain.
        /// </summary>
        public bool ConfigureMobileSales()
        {
            return ConfigureSales();
        }
    }
    class Program : EngineBase
    {
        static void Main(string[] args)
        {
            new Program().StartEngine();
            // Waits for Enter so the console stays open and the step results can be read.
            Console.ReadLine();
        }
        /// <summary>
        /// The user name and password are stored in the static StaticEntities fields before any
        /// configuration step runs.
        /// </summary>
        void StartEngine()
        {
            Console.WriteLine("Please enter your user name like {corpdomain\\xyz}");
            StaticEntities.Username = Console.ReadLine();
            Console.WriteLine("Please enter your password");
            StaticEntities.Password = Console.ReadLine();

            Console.WriteLine("Which Application you would like to configure?");
            Console.WriteLine(" 1. Atlantis \n 2. Sales \n 3. Mobile Sales");
            Console.WriteLine("Enter your choice as 1 or 2 or 3");

            int SelectedSite = 0;
            // Input that is not an integer selects Atlantis. Any integer is cast to
            // ConfigureSiteEnum without a range check, so a number that matches neither Sales nor
            // MobileSales falls to the final branch and runs the Atlantis chain.
            bool isSuccess = int.TryParse(Console.ReadLine(), out SelectedSite);
            if (!isSuccess)
            {
                StaticEntities.SelectedSite = ConfigureSiteEnum.Atlantis;
            }
            else
            {
                StaticEntities.SelectedSite = (ConfigureSiteEnum)SelectedSite;
            }

            if (StaticEntities.SelectedSite == ConfigureSiteEnum.Sales)
            {
                Console.WriteLine("Make sure you have the latest code on Sales");
                // The returned bool is not checked here, so the physical path reminder prints
                // whether or not the steps succeeded.
                new EngineBase().ConfigureSales();
                Console.WriteLine("Change the physical path in IIS to appropriate mapped local folder");
            }
            else if (StaticEntities.SelectedSite == ConfigureSiteEnum.MobileSales)
            {
                Console.WriteLine("Make sure you have the latest code on Mobile Sale, IDP, MYA, Cart and resources");
                new EngineBase().ConfigureMobileSales();
                Console.WriteLine("Change the physical path in IIS to appropriate mapped local folder");
            }
            else
            {
                new EngineBase().ConfigureAtlantis();
            }
        }
    }
}
