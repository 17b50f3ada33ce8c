using System;


namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// Imformation about opened project.
    /// </summary>
    public class OpenedProjectInfo
    {
        private String _targetExtension;
        private Object _rawData;
        private String _filePath;
        private Boolean _dirty;

        /// <summary>
        /// Get or Set target extension.
        /// </summary>
        public String TargetExtension
        {
            get { return _targetExtension; }
            set { _targetExtension = value; }
        }

        /// <summary>
        /// Get or Set opened project raw data.
        /// </summary>
        /// <remarks>
        /// Raw data plug-in has the custom class that store the project data.
        /// </remarks>
        public Object RawData
        {
            get { return _rawData; }
            set { _rawData = value; }
        }

        /// <summary>
        /// Get or Set the project file path.
        /// </summary>
        public String FilePath
        {
            get { return _filePath; }
            set { _filePath = value;  }
        }

        /// <summary>
        /// Get or Set the dirty flag about the project imformation.
        /// </summary>
        public Boolean Dirty
        {
            get { return _dirty; }
            set { _dirty = value; }
        }
    }
}
