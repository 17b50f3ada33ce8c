// Stand-in for a plug-in group: the group of the text-project plug-in, as it was when asked.
using System;
using System.Collections.Generic;

using Keyence.AC.Ide.Base;
using Keyence.AC.Ide.Core;

namespace Keyence.AC.Ide.TextPlugIn
{
    /// <summary>
    /// Group info of the text-project plug-ins of one group name.
    /// </summary>
    public class TextGroupInfo : IPlugInGroupInfo
    {
        private String _groupName;
        private String[] _extensions;
        private Boolean _canOpenAnyFile;

        /// <summary>
        /// Initialize the group info.
        /// </summary>
        /// <param name="groupName">Group name.</param>
        /// <param name="extensions">Extensions of the project files.</param>
        /// <param name="canOpenAnyFile">True when the group opens any file.</param>
        public TextGroupInfo(String groupName, String[] extensions, Boolean canOpenAnyFile)
        {
            _groupName = groupName;
            _extensions = extensions;
            _canOpenAnyFile = canOpenAnyFile;
        }

        /// <summary>
        /// Get the group name.
        /// </summary>
        public String GroupName
        {
            get { return _groupName; }
        }

        /// <summary>
        /// Get the project type.
        /// </summary>
        public String ProjectType
        {
            get { return "Text"; }
        }

        /// <summary>
        /// Get the text-project plug-ins of this group name.
        /// </summary>
        /// <param name="allPlugIns">The loaded plug-ins.</param>
        public BasePlugInInfo[] SelectGroupPlugIn(BasePlugInInfo[] allPlugIns)
        {
            List<BasePlugInInfo> plugIns = new List<BasePlugInInfo>();
            foreach (BasePlugInInfo plugInInfo in allPlugIns)
            {
                TextProjectPlugIn plugIn = plugInInfo.Instance as TextProjectPlugIn;
                if (plugIn != null && plugIn.GroupInfo.GroupName == _groupName)
                {
                    plugIns.Add(plugInInfo);
                }
            }
            return plugIns.ToArray();
        }

        /// <summary>
        /// Get the extensions of the project files.
        /// </summary>
        public String[] GetProjectFileExtensions()
        {
            return _extensions;
        }

        /// <summary>
        /// Get whether the group opens any file.
        /// </summary>
        public Boolean CanOpenAnyFile
        {
            get { return _canOpenAnyFile; }
        }
    }
}
