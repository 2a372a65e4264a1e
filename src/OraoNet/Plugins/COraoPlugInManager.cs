/*
 * Finds plug-in types once per process: the first read of Instance builds the single manager,
 * whose constructor scans the executable's folder for DLLs and records every type implementing
 * IOraoPlugIn. CComputer reads AvailablePlugIns to construct and start one instance of each type
 * per machine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Orao.Net.Plugins
{
    /// <summary>
    /// Singleton
    /// </summary>
    public class COraoPlugInManager
    {

        private static COraoPlugInManager instance;

        #region singleton
        public static COraoPlugInManager Instance
        {
            get 
            {
                if (instance == null)
                {
                    instance = new COraoPlugInManager();
                }
                return instance;
            }
        }
        #endregion

        List<Type> availablePlugIns = new List<Type>();

        private COraoPlugInManager()
        {
            // Every DLL next to the executable is loaded, including the emulator's own libraries;
            // a file that fails to load or reflect is passed over.
            string[] files = Directory.GetFiles(Path.GetDirectoryName(Application.ExecutablePath), "*.dll");

            foreach (string file in files)
            {
                Type[] types;
                try
                {
                    Assembly a = Assembly.LoadFrom(file);
                    types = a.GetTypes();
                }
                catch (Exception)
                {
                    continue;
                }

                foreach (Type t in types)
                {
                    // Matching uses the interface's full name string, and types are added in the
                    // order they are found.
                    if (t.GetInterface("Orao.Net.Plugins.IOraoPlugIn") != null)
                    {
                        availablePlugIns.Add(t);
                    }
                }
            }
        }

        /// <summary>
        /// The live list is returned, so a change made by any caller affects every machine built
        /// afterwards.
        /// </summary>
        public List<Type> AvailablePlugIns
        {
            get { return availablePlugIns; }
        }
    }
}
