// Stand-in for the IDE base: what the IDE asks the core to execute.
using System;

namespace Keyence.AC.Ide.Base
{
    /// <summary>
    /// Information of a task to execute.
    /// </summary>
    public class ExecuteInfo
    {
        private String _plugInGroup;
        private String _targetProject;
        private String _targetWorkspace;

        /// <summary>
        /// Get or Set the name of the plug-in group.
        /// </summary>
        public String PlugInGroup
        {
            get { return _plugInGroup; }
            set { _plugInGroup = value; }
        }

        /// <summary>
        /// Get or Set the project file.
        /// </summary>
        public String TargetProject
        {
            get { return _targetProject; }
            set { _targetProject = value; }
        }

        /// <summary>
        /// Get or Set the workspace file.
        /// </summary>
        public String TargetWorkspace
        {
            get { return _targetWorkspace; }
            set { _targetWorkspace = value; }
        }
    }
}
