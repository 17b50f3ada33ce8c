// Stand-in for the IDE base: what the IDE knows of one loaded plug-in.
using System;

namespace Keyence.AC.Ide.Base
{
    /// <summary>
    /// Information of a loaded plug-in.
    /// </summary>
    public class BasePlugInInfo
    {
        private Object _instance;

        /// <summary>
        /// Initialize with the plug-in object.
        /// </summary>
        /// <param name="instance">The plug-in object.</param>
        public BasePlugInInfo(Object instance)
        {
            _instance = instance;
        }

        /// <summary>
        /// Get the plug-in object.
        /// </summary>
        public Object Instance
        {
            get { return _instance; }
        }
    }
}
