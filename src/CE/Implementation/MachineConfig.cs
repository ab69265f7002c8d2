/*
 * Loads machine.config from the 64-bit .NET 4 folder, finds or creates appSettings under the root
 * element, adds the Environment and AtlantisUrl settings and saves the file back to the same path.
 */
using CE.EnumAndConstants;
using CE.Interface;
using System;
using System.Xml;

namespace CE.Implementation
{
    public class MachineConfig : IMachineConfig
    {
        /// <summary>
        /// Adds the Atlantis keys to appSettings in machine.config, making appSettings when there is none.
        /// </summary>
        public bool AddAtlantisEntries()
        {
            var path = Environment.ExpandEnvironmentVariables(Constants.MachineConfigFile);
            var document = new XmlDocument();
            document.Load(path);
            // Only a direct child of the root element counts, so an appSettings nested deeper is
            // not found and a new one is appended.
            var appSettings = document.DocumentElement.SelectSingleNode("appSettings");
            if (appSettings == null)
            {
                appSettings = document.DocumentElement.AppendChild(document.CreateElement("appSettings"));
            }
            AddSetting(appSettings, Constants.EnvironmentKey, Constants.EnvironmentValue);
            AddSetting(appSettings, Constants.AtlantisUrlKey, Constants.AtlantisUrlValue);
            document.Save(path);
            return true;
        }

        /// <summary>
        /// Appends a new add element without looking for an existing one, so a second run leaves
        /// two entries for each key.
        /// </summary>
        private static void AddSetting(XmlNode appSettings, string key, string value)
        {
            var setting = appSettings.OwnerDocument.CreateElement("add");
            setting.SetAttribute("key", key);
            setting.SetAttribute("value", value);
            appSettings.AppendChild(setting);
        }
    }
}
