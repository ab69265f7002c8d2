/*
 * Appends the local host names to the hosts file again on every call and returns true unless the
 * write throws.
 */
using CE.EnumAndConstants;
using CE.Interface;
using System;
using System.IO;

namespace CE.Implementation
{
    public class HostEntries : IHostEntries
    {
        public bool AddHostEntry()
        {
            File.AppendAllLines(Environment.ExpandEnvironmentVariables(Constants.HostsFile), Constants.HostEntries);
            return true;
        }
    }
}
