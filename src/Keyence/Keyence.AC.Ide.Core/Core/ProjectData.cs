using System;

using System.IO;

using Keyence.AC.Ide.Base;

namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// Project data.
    /// </summary>
    /// <remarks>
    /// Project data contain project data stream and data file information.
    /// Ide core pass a instance of class ProjectData to project data plug-in.
    /// </remarks>
    public class ProjectData : IDisposable
    {
        private MemoryStream _dataStream;
        private String _dataFileName;
        private String _targetExtension;

        /// <summary>
        /// Get project data stream.
        /// </summary>
        public MemoryStream DataStream
        {
            get { return _dataStream; }
        }
        /// <summary>
        /// Get project data file name.
        /// </summary>
        public String DataFileName
        {
            get { return _dataFileName; }
        }
        /// <summary>
        /// Get or Set target extension.
        /// </summary>
        public String TargetExtension
        {
            get { return _targetExtension; }
            set { _targetExtension = value; }
        }

        /// <summary>
        /// Default constructor, initialize member fields.
        /// </summary>
        public ProjectData(String targetExtension)
        {
            // The stream exists from construction and stays empty until loaded; the extension may
            // be null.
            _targetExtension = targetExtension;

            _dataStream = new MemoryStream();
        }

        /// <summary>
        /// Lad project data from specified file.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>True when the load operation success, otherwise false when exception occurs.</returns>
        public Boolean LoadFromFile(String fileName)
        {
            try
            {
                // A null or empty name throws an ArgumentException, and a missing or locked file
                // an IOException or UnauthorizedAccessException. Each returns false and keeps the
                // previous content and file name.
                using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    Byte[] buffer = new Byte[fileStream.Length];
                    // A single Read is made, and the stream is sized to the bytes it actually
                    // returned rather than the reported file length.
                    int length = fileStream.Read(buffer, 0, (int)fileStream.Length);	// read whole file stream to memory
                    _dataStream.SetLength(length);
                    _dataStream.Position = 0;
                    // Write leaves Position at the end, for example 512 for a 512-byte file, so
                    // readers must rewind first.
                    _dataStream.Write(buffer, 0, length);

                    // Set only after a successful copy.
                    _dataFileName = fileName;
                }
            }
            catch (IOException exception)
            {
                DebugLogPrinter.WriteLine(exception.Message);
                return false;
            }
            catch (UnauthorizedAccessException exception)
            {
                DebugLogPrinter.WriteLine(exception.Message);
                return false;
            }
            catch (ArgumentException exception)
            {
                DebugLogPrinter.WriteLine(exception.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Save project data to specified file.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>True when the save operation success, otherwise false when exception occurs.</returns>
        public Boolean SaveToFile(String fileName)
        {
            try
            {
                // After Dispose the stream is null and saving returns false.
                if (_dataStream == null) return false;

                // FileMode.Create overwrites an existing file from scratch.
                using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    Byte[] buffer = new Byte[_dataStream.Length];
                    // Copies from position 0 whatever the current Position, and leaves Position at
                    // the end.
                    _dataStream.Position = 0;
                    _dataStream.Read(buffer, 0, (int)_dataStream.Length);	// write whole memory stream to file
                    fileStream.Write(buffer, 0, buffer.Length);
                }
            }
            catch (IOException exception)
            {
                DebugLogPrinter.WriteLine(exception.Message);
                return false;
            }
            catch (UnauthorizedAccessException exception)
            {
                DebugLogPrinter.WriteLine(exception.Message);
                return false;
            }
            catch (ArgumentException exception)
            {
                DebugLogPrinter.WriteLine(exception.Message);
                return false;
            }
            return true;
        }

        #region "dispose"

        /// <summary>
        /// Release resource.
        /// </summary>
        /// <remarks>
        /// Use this method as finalize method.
        /// </remarks>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalize.
        /// </summary>
        ~ProjectData()
        {
            Dispose(false);
        }

        /// <summary>
        /// Release resource impletation.
        /// </summary>
        /// <param name="disposing">True when caller call user's finalize method (Dispose), otherwise false.</param>
        protected virtual void Dispose(bool disposing)
        {
            // release my resources
            if (disposing)
            {
                // Only the managed stream is released, and only on the Dispose path; the finalizer
                // call does nothing. Afterwards DataStream returns null.
                if (_dataStream != null)
                {
                    _dataStream.Dispose();
                    _dataStream = null;
                }
            }
        }
        #endregion
    }
}
