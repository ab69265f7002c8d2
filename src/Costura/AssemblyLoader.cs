/*
 * Serves assemblies that are embedded as compressed resources when the runtime cannot find them.
 * Attach runs at module load and hooks AppDomain.AssemblyResolve to ResolveAssembly.
 * ResolveAssembly first returns a matching assembly already loaded in the domain. Failing that, it
 * looks up the lowercase simple name in the tables filled by the static constructor, inflates the
 * resource and loads it from bytes, with symbols when a .pdb resource exists. Names that found
 * nothing are kept in nullCache, so later requests for them return null at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Costura
{
    internal static class AssemblyLoader
    {
        /// <summary>
        /// Keyed by the full requested name string, so the same simple name with another version or
        /// culture gets its own lookup.
        /// </summary>
        private static readonly Dictionary<string, bool> nullCache = new Dictionary<string, bool>();
        private static readonly Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> symbolNames = new Dictionary<string, string>();

        private static string CultureToString(CultureInfo culture)
        {
            if (culture == null) return "";
            return culture.Name;
        }

        /// <summary>
        /// Matches on simple name and culture only, ignoring case, version and public key token,
        /// and returns the first match in load order. A null culture compares as an empty name.
        /// </summary>
        private static Assembly ReadExistingAssembly(AssemblyName name)
        {
            var currentDomain = AppDomain.CurrentDomain;
            var loadedAssemblies = currentDomain.GetAssemblies();
            foreach (var assembly in loadedAssemblies)
            {
                var an = assembly.GetName();
                if (string.Equals(an.Name, name.Name, StringComparison.InvariantCultureIgnoreCase) && string.Equals(CultureToString(an.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }
            return null;
        }

        private static void CopyTo(Stream source, Stream destination)
        {
            var buffer = new byte[81920];
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) != 0)
                destination.Write(buffer, 0, read);
        }

        private static Stream LoadStream(string fullname)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            // Resources ending in .zip hold raw deflate data. The whole payload is inflated into a
            // MemoryStream and rewound to 0, so the caller can read it from the start after the
            // resource and deflate streams are disposed.
            if (fullname.EndsWith(".zip"))
            {
                using (var stream = executingAssembly.GetManifestResourceStream(fullname))
                using (var deflateStream = new DeflateStream(stream, CompressionMode.Decompress))
                {
                    var memStream = new MemoryStream();
                    CopyTo(deflateStream, memStream);

                    memStream.Position = 0;
                    return memStream;
                }
            }

            return executingAssembly.GetManifestResourceStream(fullname);
        }

        private static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }

            return null;
        }

        private static byte[] ReadStream(Stream stream)
        {
            // Relies on a stream with a known Length, such as the MemoryStream from LoadStream,
            // and reads it in a single call.
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        public static Assembly ResolveAssembly(string assemblyName)
        {
            if (nullCache.ContainsKey(assemblyName))
            {
                return null;
            }

            var requestedAssemblyName = new AssemblyName(assemblyName);
            var existingAssembly = ReadExistingAssembly(requestedAssemblyName);
            if (existingAssembly != null)
            {
                return existingAssembly;
            }

            var assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, requestedAssemblyName);
            if (assembly == null)
            {
                // The name is recorded before the fallback below, so later requests for this exact
                // string return null at the first check, whatever Assembly.Load does here.
                nullCache.Add(assemblyName, true);
                // Only names whose flags equal Retargetable exactly are passed to the default
                // loader.
                if (requestedAssemblyName.Flags == AssemblyNameFlags.Retargetable)
                {
                    assembly = Assembly.Load(requestedAssemblyName);
                }
            }
            return assembly;
        }

        private static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // Example: CE.Common with neutral culture becomes the key ce.common, which maps to
            // costura.ce.common.dll.zip. With culture fr it becomes fr.ce.common, which no table
            // holds, so null is returned.
            var name = requestedAssemblyName.Name.ToLowerInvariant();
            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                name = string.Format("{0}.{1}", requestedAssemblyName.CultureInfo.Name, name);
            }
            byte[] assemblyData;
            using (var stream = LoadStream(assemblyNames, name))
            {
                if (stream == null)
                {
                    return null;
                }
                assemblyData = ReadStream(stream);
            }
            // Symbols are optional. When a .pdb resource exists under the same key it is loaded
            // with the assembly; otherwise only the code bytes are loaded.
            using (var stream = LoadStream(symbolNames, name))
            {
                if (stream != null)
                {
                    var symbolData = ReadStream(stream);

                    return Assembly.Load(assemblyData, symbolData);
                }
            }
            return Assembly.Load(assemblyData);
        }

        /// <summary>
        /// Fills both tables with lowercase simple names as keys, and each of the six names has
        /// both a dll and a pdb resource.
        /// </summary>
        static AssemblyLoader()
        {
            
            assemblyNames.Add("ce.common", "costura.ce.common.dll.zip");
            symbolNames.Add("ce.common", "costura.ce.common.pdb.zip");
            assemblyNames.Add("ce.entities", "costura.ce.entities.dll.zip");
            symbolNames.Add("ce.entities", "costura.ce.entities.pdb.zip");
            assemblyNames.Add("ce.implementation", "costura.ce.implementation.dll.zip");
            symbolNames.Add("ce.implementation", "costura.ce.implementation.pdb.zip");
            assemblyNames.Add("ce.interface", "costura.ce.interface.dll.zip");
            symbolNames.Add("ce.interface", "costura.ce.interface.pdb.zip");
            assemblyNames.Add("ce.objectfactory", "costura.ce.objectfactory.dll.zip");
            symbolNames.Add("ce.objectfactory", "costura.ce.objectfactory.pdb.zip");
            assemblyNames.Add("enumandconstants", "costura.enumandconstants.dll.zip");
            symbolNames.Add("enumandconstants", "costura.enumandconstants.pdb.zip");
        }

        /// <summary>
        /// Attach the assembly loader. This should be run as soon as possible
        /// </summary>
        [ModuleInitializer]
        public static void Attach()
        {
            var currentDomain = AppDomain.CurrentDomain;
            // The handler fires only after normal probing fails, and it receives the full display
            // name, which becomes the nullCache key.
            currentDomain.AssemblyResolve += (s, e) => ResolveAssembly(e.Name);
        }
    }
}
