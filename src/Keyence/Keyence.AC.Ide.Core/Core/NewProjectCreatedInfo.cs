using System;

namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// Imformation about created new project.
    /// </summary>
    public class NewProjectCreatedInfo
    {
        private String _targetExtension;
        private Object _rawData;

        /// <summary>
        /// Get or Set target extension.
        /// </summary>
        public String TargetExtension
        {
            get { return _targetExtension; }
            set { _targetExtension = value; }
        }

        /// <summary>
        /// Get or Set new project raw data.
        /// </summary>
        /// <remarks>
        /// Raw data plug-in has the custom class that store the project data.
        /// </remarks>
        public Object RawData
        {
            get { return _rawData; }
            set { _rawData = value; }
        }
    }
}
