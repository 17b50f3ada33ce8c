// Stand-in for the plug-ins that the IDE loads: a text project, its lines edited, saved and built,
// at once its own group (GroupInfo), project data plug-in and build plug-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Keyence.AC.Ide.Core;

namespace Keyence.AC.Ide.TextPlugIn
{
    /// <summary>
    /// Plug-in of text projects: a project is its lines.
    /// </summary>
    public class TextProjectPlugIn : IGroupPlugIn, IProjectDataPlugIn, IBuildPlugIn
    {
        private String _groupName;
        private String[] _extensions;
        private Boolean _canOpenAnyFile;

        private IGroupPlugInHost _groupHost;
        private IProjectDataPlugInHost _dataHost;

        private List<String> _lines;
        private String _filePath;

        private Boolean _canInitialize = true;
        private Boolean _canCloseProject = true;
        private DataOperation[] _notifiedOperations;

        /// <summary>
        /// Initialize the plug-in.
        /// </summary>
        /// <param name="groupName">Name of its group.</param>
        /// <param name="canOpenAnyFile">True when its group opens any file.</param>
        /// <param name="extensions">Extensions of its project files.</param>
        public TextProjectPlugIn(String groupName, Boolean canOpenAnyFile, params String[] extensions)
        {
            _groupName = groupName;
            _canOpenAnyFile = canOpenAnyFile;
            _extensions = extensions;
        }

        #region Group plug-in

        /// <summary>
        /// Get the group info as it is now.
        /// </summary>
        public IPlugInGroupInfo GroupInfo
        {
            get { return new TextGroupInfo(_groupName, _extensions, _canOpenAnyFile); }
        }

        /// <summary>
        /// Get or Set whether Initialize succeeds.
        /// </summary>
        public Boolean CanInitialize
        {
            get { return _canInitialize; }
            set { _canInitialize = value; }
        }

        /// <summary>
        /// Initialize as group plug-in.
        /// </summary>
        public Boolean Initialize(IGroupPlugInHost host)
        {
            _groupHost = host;
            return _canInitialize;
        }

        /// <summary>
        /// Change the extensions of the project files, and ask the host to update the group info.
        /// </summary>
        /// <param name="extensions">The new extensions.</param>
        public void ChangeProjectFileExtensions(params String[] extensions)
        {
            _extensions = extensions;
            _groupHost.UpdateGroupInfo(this);
        }

        #endregion

        #region Project data plug-in

        /// <summary>
        /// Get the host that records the edits.
        /// </summary>
        public IProjectDataPlugInHost Host
        {
            get { return _dataHost; }
        }

        /// <summary>
        /// Get the lines of the project, null when none is open.
        /// </summary>
        public Object CurrentProjectRawData
        {
            get { return _lines; }
        }

        /// <summary>
        /// Get or Set whether the project can be closed.
        /// </summary>
        public Boolean CanCloseProject
        {
            get { return _canCloseProject; }
            set { _canCloseProject = value; }
        }

        /// <summary>
        /// Get the operations of the last undo or redo that the host told has ended.
        /// </summary>
        public DataOperation[] NotifiedOperations
        {
            get { return _notifiedOperations; }
        }

        /// <summary>
        /// Initialize as project data plug-in.
        /// </summary>
        public Boolean Initialize(IProjectDataPlugInHost host)
        {
            _dataHost = host;
            return _canInitialize;
        }

        /// <summary>
        /// Add a line at the end of the project, as one edit.
        /// </summary>
        /// <param name="line">The line.</param>
        public void AddLine(String line)
        {
            InsertLine(_lines.Count, line);
        }

        private void InsertLine(Int32 index, String line)
        {
            Int32 id = _dataHost.StartTransaction(_lines, this);
            _lines.Insert(index, line);
            DataOperation operation = new DataOperation();
            operation.Id = "InsertLine";
            operation.DataSource = _lines;
            operation.Operation = new KeyValuePair<Int32, String>(index, line);
            _dataHost.RegisterDataOperation(operation, this);
            _dataHost.EndTransaction(id);
        }

        /// <summary>
        /// Take back an inserted line.
        /// </summary>
        public void UndoDataOperation(DataOperation dataOperation)
        {
            KeyValuePair<Int32, String> edit = (KeyValuePair<Int32, String>)dataOperation.Operation;
            _lines.RemoveAt(edit.Key);
        }

        /// <summary>
        /// Insert the line again, through the same edit as AddLine.
        /// </summary>
        public void RedoDataOperation(DataOperation dataOperation)
        {
            KeyValuePair<Int32, String> edit = (KeyValuePair<Int32, String>)dataOperation.Operation;
            InsertLine(edit.Key, edit.Value);
        }

        /// <summary>
        /// Read the lines of the project file.
        /// </summary>
        /// <returns>False when the project data holds no file.</returns>
        public Boolean LoadProjectData(ProjectData projectData)
        {
            if (projectData.DataFileName == null)
            {
                return false;
            }
            List<String> lines = new List<String>();
            projectData.DataStream.Position = 0;
            using (StreamReader reader = new StreamReader(projectData.DataStream, Encoding.UTF8, true, 1024, true))
            {
                for (String line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    lines.Add(line);
                }
            }
            _lines = lines;
            _filePath = projectData.DataFileName;
            return true;
        }

        /// <summary>
        /// Drop the project.
        /// </summary>
        public Boolean CloseCurrentProject()
        {
            _lines = null;
            _filePath = null;
            return true;
        }

        /// <summary>
        /// Take the lines of the new project.
        /// </summary>
        public void SetCreatedNewProject(NewProjectCreatedInfo newProject)
        {
            _lines = new List<String>((IEnumerable<String>)newProject.RawData);
            _filePath = null;
        }

        /// <summary>
        /// Take the lines of the opened project.
        /// </summary>
        public void SetOpenedProject(OpenedProjectInfo openedProject)
        {
            _lines = new List<String>((IEnumerable<String>)openedProject.RawData);
            _filePath = openedProject.FilePath;
        }

        /// <summary>
        /// Give the text to save, and write it to the file.
        /// </summary>
        public void NotifyStartToSaveProject(ProjectSaveInfo projectToSave)
        {
            String text = String.Join(Environment.NewLine, _lines);
            projectToSave.RawData = text;
            using (ProjectData projectData = new ProjectData(projectToSave.TargetExtension))
            {
                Byte[] bytes = Encoding.UTF8.GetBytes(text);
                projectData.DataStream.Write(bytes, 0, bytes.Length);
                projectData.SaveToFile(projectToSave.TargetFilePath);
            }
        }

        /// <summary>
        /// Take the path of the saved project.
        /// </summary>
        public void SetSavedProject(ProjectSaveInfo savedProject)
        {
            _filePath = savedProject.TargetFilePath;
        }

        /// <summary>
        /// Keep the operations that were undone.
        /// </summary>
        public void EndUndoTransaction(DataOperation[] operations)
        {
            _notifiedOperations = operations;
        }

        /// <summary>
        /// Keep the operations that were redone.
        /// </summary>
        public void EndRedoTransaction(DataOperation[] operations)
        {
            _notifiedOperations = operations;
        }

        #endregion

        #region Build plug-in

        /// <summary>
        /// Initialize as build plug-in.
        /// </summary>
        public Boolean Initialize(IBuildPlugInHost host)
        {
            return _canInitialize;
        }

        /// <summary>
        /// Write the lines of the project to the file beside it, its name ending in ".out".
        /// </summary>
        /// <returns>False when no project file is loaded.</returns>
        public Boolean Build()
        {
            if (_lines == null || _filePath == null)
            {
                return false;
            }
            File.WriteAllLines(_filePath + ".out", _lines);
            return true;
        }

        #endregion
    }
}
