// Stand-in for the IDE base: holds the plug-in objects its creator hands it (no assembly loading).
using System;
using System.Collections.ObjectModel;

namespace Keyence.AC.Ide.Base
{
    /// <summary>
    /// The IDE that hosts the core and its plug-ins.
    /// </summary>
    public class IdeBase
    {
        private BasePlugInInfo[] _loadedPlugIns;

        /// <summary>
        /// Initialize with the plug-ins that the IDE has loaded.
        /// </summary>
        /// <param name="plugIns">The plug-in objects.</param>
        public IdeBase(params Object[] plugIns)
        {
            _loadedPlugIns = Array.ConvertAll(plugIns, plugIn => new BasePlugInInfo(plugIn));
        }

        /// <summary>
        /// Get the information of every loaded plug-in.
        /// </summary>
        public BasePlugInInfo[] GetLoadedPlugIns()
        {
            return _loadedPlugIns;
        }

        /// <summary>
        /// Add to the collection the plug-ins whose type implements the interface of the given name.
        /// </summary>
        /// <param name="interfaceName">Name of the interface.</param>
        /// <param name="plugIns">The plug-ins to sort.</param>
        /// <param name="plugInArray">The collection to fill.</param>
        public static void MakePlugInInterfaceArray<T>(String interfaceName, BasePlugInInfo[] plugIns, Collection<T> plugInArray)
        {
            foreach (BasePlugInInfo plugInInfo in plugIns)
            {
                if (plugInInfo.Instance.GetType().GetInterface(interfaceName) != null)
                {
                    plugInArray.Add((T)plugInInfo.Instance);
                }
            }
        }
    }
}
