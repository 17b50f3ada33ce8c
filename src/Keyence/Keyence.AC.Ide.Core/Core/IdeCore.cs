/*
 * Connects the IDE to its plug-ins. It caches group, build and project-data plug-ins and
 * initializes them. It routes build, open, create, save and close requests to the plug-ins of
 * whichever group claims the current file extension or is named explicitly. The current target
 * path and extension, the undo/redo stacks and the dirty count all live in one
 * ProjectDataPlugInHost that this class shares with the project-data plug-ins. SetPlugInInfoArray
 * must run before Init, because Init initializes only the plug-ins already cached and builds the
 * group list from them.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Globalization;

using Keyence.AC.Ide.Base;

namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// Core of the IDE which handles plug-ins and project data.
    /// </summary>
    public class IdeCore : IIdeCore, IGroupPlugInHost, IBuildPlugInHost
    {
        /// <summary>
        /// Subscribers are attached directly to the shared ProjectDataPlugInHost. They are called
        /// whenever a transaction ends, an undo or redo finishes, or the undo list is cleared.
        /// </summary>
        public event EventHandler<UndoListEventArgs> UndoListChanged
        {
            add { _projectDataPlugInHost.UndoListChanged += value; }
            remove { _projectDataPlugInHost.UndoListChanged -= value; }
        }

        ///////////////////
        //  Constants

        private const String PLUGIN_IF_MODECONTROL = "IControlModePlugIn";
        /// <summary>
        /// These interface names are the keys passed to IdeBase.MakePlugInInterfaceArray to decide
        /// which plug-ins go into each cache.
        /// </summary>
        private const String PLUGIN_IF_GROUP = "IGroupPlugIn";
        private const String PLUGIN_IF_BUILD = "IBuildPlugIn";
        private const String PLUGIN_IF_PROJECTDATA = "IProjectDataPlugIn";

        ///////////////////
        //  Member fields

        /// <summary>
        /// Base object that hold IDE.
        /// </summary>
        private IdeBase _ideBase;

        /// <summary>
        /// Project data plug-in host
        /// </summary>
        ProjectDataPlugInHost _projectDataPlugInHost = new ProjectDataPlugInHost();

        /////////
        //  cache stored plug-in

        /// <summary>
        /// Group plug-in array.
        /// </summary>
        private Collection<IGroupPlugIn> groupPlugInArray;
        /// <summary>
        /// Build plug-in array.
        /// </summary>
        private Collection<IBuildPlugIn> buildPlugInArray;
        /// <summary>
        /// Project data plug-in array.
        /// </summary>
        private Collection<IProjectDataPlugIn> projectDataPlugInArray;

        /// <summary>
        /// Plug-in group collection.
        /// </summary>
        private Collection<IPlugInGroupInfo> plugInGroupArray;

        #region initialization

        /// <summary>
        /// Default constructor of IdeCore
        /// </summary>
        public IdeCore()
        {
            DebugLogPrinter.WriteLine("IdeCore() - start -");

            this.groupPlugInArray = new Collection<IGroupPlugIn>();
            this.buildPlugInArray = new Collection<IBuildPlugIn>();
            this.projectDataPlugInArray = new Collection<IProjectDataPlugIn>();

            this.plugInGroupArray = new Collection<IPlugInGroupInfo>();

            DebugLogPrinter.WriteLine("IdeCore() - end -");
        }

        /// <summary>
        /// Initialize ide core, also initialize core plug-ins that depend on this IDE.
        /// </summary>
        /// <param name="ideBase">instance of IdeBase for initialization step</param>
        /// <returns>True when initialize success, otherwise false.</returns>
        public bool Init(IdeBase ideBase)
        {
            DebugLogPrinter.WriteLine("IdeCore.Init() - start -");

            // A null base leaves the core unconfigured and skips plug-in initialization.
            if (ideBase == null)
            {
                return false;
            }

            this._ideBase = ideBase;

            bool resultInit = InitializeCorePlugIns();

            // The group list is rebuilt even when a plug-in failed to initialize, so group lookups
            // still work while the false result goes back to the caller.
            GetPlugInGroups();

            DebugLogPrinter.WriteLine("IdeCore.Init() - end -");

            return resultInit;
        }

        /// <summary>
        /// Terminate cycle of ide core.
        /// </summary>
        public void Terminate()
        {
        }

        /// <summary>
        /// Hands each cache to IdeBase.MakePlugInInterfaceArray with the interface name it selects
        /// on. Init relies on these caches, so this must be called first.
        /// </summary>
        public void SetPlugInInfoArray(BasePlugInInfo[] plugInInfoArray)
        {
            IdeBase.MakePlugInInterfaceArray<IGroupPlugIn>(IdeCore.PLUGIN_IF_GROUP, plugInInfoArray, this.groupPlugInArray);
            IdeBase.MakePlugInInterfaceArray<IBuildPlugIn>(IdeCore.PLUGIN_IF_BUILD, plugInInfoArray, this.buildPlugInArray);
            IdeBase.MakePlugInInterfaceArray<IProjectDataPlugIn>(IdeCore.PLUGIN_IF_PROJECTDATA, plugInInfoArray, this.projectDataPlugInArray);
        }

        #endregion

        #region Project controlling

        public bool LoadWorkspace(String fileName)
        {
            throw new IdeApplicationException();
        }

        /// <summary>
        /// Runs one task end to end. It loads the target file into memory and picks a plug-in
        /// group. It lets the group's first project-data plug-in take the data, then runs the
        /// group's build plug-ins in list order. It returns false as soon as the data load or any
        /// build fails.
        /// </summary>
        public bool ExecuteTask(ExecuteInfo execInfo)
        {
            DebugLogPrinter.WriteLine("IdeCore.ExecuteTask() - start - : {0}", execInfo);

            // Path.GetExtension returns null for a null name. With no target project, the
            // extension stays null and the data stays empty, and the group comes from the name or
            // the any-file fallback.
            String projectFileName = GetTargetProjectFromExecInfo(execInfo);

            // When find target file name, load and initialize a instance of ProjectData.
            // Otherwise, the member of ProjectData is null.
            String fileExtension = Path.GetExtension(projectFileName);
            using (ProjectData projectData = new ProjectData(fileExtension))
            {
                if (projectFileName != null)
                {
                    projectData.LoadFromFile(projectFileName);
                }

                // Select group to process the file
                IPlugInGroupInfo group = null;
                // An explicit group name wins over extension matching. For example, TargetProject
                // "a.prj" with no group name looks up ".prj" case-insensitively.
                if (!String.IsNullOrEmpty(execInfo.PlugInGroup))
                {
                    group = GetGroupFromGroupname(execInfo.PlugInGroup);
                }
                else
                {
                    group = GetGroupFromTargetFileExtension(fileExtension);
                }
                // This is the last resort when neither the name nor the extension found a group: a
                // fixed default group name.
                if (group == null)
                {
                    // Try MDT
                    group = GetGroupFromGroupname("Keyence.AC.Mdt");
                }
                // The group filters the currently loaded plug-ins down to its own members. Both
                // loops below walk that list in the returned order.
                BasePlugInInfo[] plugIns = group.SelectGroupPlugIn(this._ideBase.GetLoadedPlugIns());

                if (!String.IsNullOrEmpty(execInfo.TargetProject))
                {
                    // Only the first project-data plug-in is offered the data. Success ends the
                    // search, and a refusal fails the whole task instead of trying the next one.
                    foreach (BasePlugInInfo plugInInfo in plugIns)
                    {
                        IProjectDataPlugIn dataPlugIn = plugInInfo.Instance as IProjectDataPlugIn;
                        if (dataPlugIn != null)
                        {
                            Boolean resultOfLoad = dataPlugIn.LoadProjectData(projectData);
                            if (resultOfLoad)
                            {
                                break;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }

                // Every build plug-in in the group runs, not just the first. The first Build
                // returning false skips the rest.
                foreach (BasePlugInInfo plugInInfo in plugIns)
                {
                    IBuildPlugIn buildPlugIn = plugInInfo.Instance as IBuildPlugIn;
                    if (buildPlugIn != null)
                    {
                        if (!buildPlugIn.Build())
                        {
                            return false;
                        }
                    }
                }
            }
            DebugLogPrinter.WriteLine("IdeCore.ExecuteTask() - end -");

            return true;
        }

        /// <summary>
        /// Returns the first group whose name equals groupName under a case-sensitive
        /// current-culture comparison, or null.
        /// </summary>
        private IPlugInGroupInfo GetGroupFromGroupname(String groupName)
        {
            IPlugInGroupInfo groupInfo = null;
            foreach (IPlugInGroupInfo group in this.plugInGroupArray)
            {
                if (String.Compare(group.GroupName, groupName, StringComparison.CurrentCulture) == 0)
                {
                    groupInfo = group;
                    break;
                }
            }
            return groupInfo;
        }

        /// <summary>
        /// Takes the first group, in plugInGroupArray order, whose project extensions include the
        /// extension, ignoring case. Failing that, it takes the first group flagged CanOpenAnyFile,
        /// and it returns null only when neither exists. A null extension matches no non-null
        /// entry, so it goes straight to the fallback.
        /// </summary>
        private IPlugInGroupInfo GetGroupFromTargetFileExtension(String extension)
        {
            IPlugInGroupInfo groupInfo = null;

            foreach (IPlugInGroupInfo group in this.plugInGroupArray)
            {
                String[] fileExtensionArray = group.GetProjectFileExtensions();
                foreach (String extensionOfPlugIn in fileExtensionArray)
                {
                    // Is data-file ?
                    if (String.Compare(extension, extensionOfPlugIn, true, CultureInfo.CurrentCulture) == 0)
                    {
                        groupInfo = group;
                        break;
                    }
                }
                // The inner break leaves only the extension loop, so this check is what stops
                // scanning further groups.
                if (groupInfo != null)
                {
                    break;
                }
            }

            if (groupInfo == null)
            {
                // Find the group that can open any file
                foreach (IPlugInGroupInfo group in this.plugInGroupArray)
                {
                    if (group.CanOpenAnyFile)
                    {
                        return group;
                    }
                }
            }
            return groupInfo;
        }

        /// <summary>
        /// Rebuilds the whole group list from every cached group plug-in, re-reading each
        /// GroupInfo.
        /// </summary>
        public void UpdateGroupInfo(IGroupPlugIn plugIn)
        {
            GetPlugInGroups();
        }

        public void UpdateBuildParameters(IBuildPlugIn plugIn)
        {
            throw new IdeApplicationException();
        }
        #endregion

        #region others
        /// <summary>
        /// Initializes group plug-ins, then build plug-ins, both with this core as host, and then
        /// project-data plug-ins with the shared ProjectDataPlugInHost. The first failure returns
        /// false, and every later plug-in stays uninitialized.
        /// </summary>
        private Boolean InitializeCorePlugIns()
        {
            foreach (IGroupPlugIn groupPlugIn in this.groupPlugInArray)
            {
                if (!groupPlugIn.Initialize(this))
                {
                    return false;
                }
            }

            foreach (IBuildPlugIn buildPlugIn in this.buildPlugInArray)
            {
                if (!buildPlugIn.Initialize(this))
                {
                    return false;
                }
            }

            foreach (IProjectDataPlugIn projectDataPlugIn in this.projectDataPlugInArray)
            {
                if (!projectDataPlugIn.Initialize(this._projectDataPlugInHost))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Refills the group list in group-cache order, which is the order both lookups search.
        /// </summary>
        private void GetPlugInGroups()
        {
            this.plugInGroupArray.Clear();
            foreach (IGroupPlugIn groupPlugIn in this.groupPlugInArray)
            {
                this.plugInGroupArray.Add(groupPlugIn.GroupInfo);
            }
        }

        /// <summary>
        /// Returns execInfo.TargetProject whether or not TargetWorkspace is set. The result may be
        /// null or empty.
        /// </summary>
        private static String GetTargetProjectFromExecInfo(ExecuteInfo execInfo)
        {
            if (execInfo.TargetWorkspace == null)
            {
                return execInfo.TargetProject;
            }
            else
            {
                return execInfo.TargetProject;
            }
        }

        #endregion

        #region Project justificated for IDE

        /// <summary>
        /// Tells every cached project-data plug-in, not only the current group's, to close its
        /// project. It then empties both stacks, forgets the target and zeroes the dirty count.
        /// With the extension cleared, IsCurrentProjectDirty reports false afterwards.
        /// </summary>
        public void CloseTargetData()
        {
            // Notify closing to project data plug-in which has project to modify.
            foreach (IProjectDataPlugIn dataPlugIn in this.projectDataPlugInArray)
            {
                dataPlugIn.CloseCurrentProject();
            }

            // clear undo list
            ClearUndoList();

            // close target file
            this._projectDataPlugInHost.CurrentTargetExtension = null;
            this._projectDataPlugInHost.CurrentTargetFilePath = null;
            ClearDirtyFlag();
        }

        /// <summary>
        /// This method is only for IdeShell
        /// </summary>
        public void OpenTargetFileFromExecInfo(ExecuteInfo execInfo)
        {
            // A missing name or an unreadable file returns silently and leaves the current target
            // unchanged.
            String projectFileName = GetTargetProjectFromExecInfo(execInfo);
            if (String.IsNullOrEmpty(projectFileName))
            {
                return;
            }

            String fileExtension = Path.GetExtension(projectFileName);

            using (ProjectData projectData = new ProjectData(fileExtension))
            {
                // Load target file
                if (projectData.LoadFromFile(projectFileName) == false)
                    return;

                // SetTargetData records the target only when a plug-in accepts the data, but the
                // two lines after it set path and extension either way. The undo list and dirty
                // count are not reset here.
                SetTargetData(projectData, fileExtension);

                this._projectDataPlugInHost.CurrentTargetExtension = fileExtension;
                this._projectDataPlugInHost.CurrentTargetFilePath = projectFileName;
            }
        }

        /// <summary>
        /// This method is only for IdeShell
        /// </summary>
        public void SetTargetData(ProjectData projectData, String extension)
        {
            // Does nothing for null data or for an extension no group claims.
            if (projectData == null)
                return;

            IPlugInGroupInfo group = GetGroupFromTargetFileExtension(extension);
            if (group == null)
                return;

            BasePlugInInfo[] plugIns = group.SelectGroupPlugIn(this._ideBase.GetLoadedPlugIns());

            // Offers the data to each project-data plug-in in turn. Unlike ExecuteTask, a refusal
            // moves on to the next one, and the first acceptance records the extension and the
            // data's file name as the target.
            foreach (BasePlugInInfo plugInInfo in plugIns)
            {
                IProjectDataPlugIn dataPlugIn = plugInInfo.Instance as IProjectDataPlugIn;
                if (dataPlugIn != null)
                {
                    if (dataPlugIn.LoadProjectData(projectData))
                    {
                        this._projectDataPlugInHost.CurrentTargetExtension = extension;
                        this._projectDataPlugInHost.CurrentTargetFilePath = projectData.DataFileName;
                        return;
                    }
                }
            }
            return;
        }
        #endregion

        #region Undo/Redo methods

        public bool RequestUndo()
        {
            if (this._projectDataPlugInHost == null)
                return false;
            return this._projectDataPlugInHost.RequestUndo();
        }

        public bool RequestRedo()
        {
            if (this._projectDataPlugInHost == null)
                return false;
            return this._projectDataPlugInHost.RequestRedo();
        }

        public Boolean CanUndo()
        {
            if (this._projectDataPlugInHost == null)
                return false;
            return this._projectDataPlugInHost.CanUndo();
        }

        public Boolean CanRedo()
        {
            if (this._projectDataPlugInHost == null)
                return false;
            return this._projectDataPlugInHost.CanRedo();
        }

        public void ClearUndoList()
        {
            if (this._projectDataPlugInHost != null)
                this._projectDataPlugInHost.ClearUndoList();
        }

        public void ClearDirtyFlag()
        {
            if (this._projectDataPlugInHost != null)
                this._projectDataPlugInHost.ClearDirtyFlag();
        }

        #endregion

        /// <summary>
        /// Makes a new, unsaved project current. The path is cleared and the extension set, so
        /// IsCurrentProjectDirty reports true until a save supplies a path. History and dirty count
        /// are reset before the first project-data plug-in gets the project. An unmatched extension
        /// changes nothing.
        /// </summary>
        public void SetCreatedNewProjectInfo(NewProjectCreatedInfo newProject)
        {
            if (newProject == null)
            {
                return;
            }

            IPlugInGroupInfo group = GetGroupFromTargetFileExtension(newProject.TargetExtension);
            if (group == null)
            {
                return;
            }

            this._projectDataPlugInHost.CurrentTargetFilePath = null;
            this._projectDataPlugInHost.CurrentTargetExtension = newProject.TargetExtension;

            ClearUndoList();
            ClearDirtyFlag();

            BasePlugInInfo[] plugIns = group.SelectGroupPlugIn(this._ideBase.GetLoadedPlugIns());
            foreach (BasePlugInInfo plugInInfo in plugIns)
            {
                IProjectDataPlugIn dataPlugIn = plugInInfo.Instance as IProjectDataPlugIn;
                if (dataPlugIn != null)
                {
                    dataPlugIn.SetCreatedNewProject(newProject);
                    return;
                }
            }

            return;
        }

        public String CurrentTargetFilePath
        {
            get { return _projectDataPlugInHost.CurrentTargetFilePath; }
        }


        public String CurrentTargetExtension
        {
            get { return _projectDataPlugInHost.CurrentTargetExtension; }
        }

        /// <summary>
        /// Returns the raw data of the first project-data plug-in in the current extension's group.
        /// It returns null when no group matches or the group has none.
        /// </summary>
        public Object CurrentProjectRawData
        {
            get
            {
                Object rawData = null;

                IPlugInGroupInfo group = GetGroupFromTargetFileExtension(this.CurrentTargetExtension);
                if (group == null)
                {
                    return null;
                }

                BasePlugInInfo[] plugIns = group.SelectGroupPlugIn(this._ideBase.GetLoadedPlugIns());

                foreach (BasePlugInInfo plugInInfo in plugIns)
                {
                    IProjectDataPlugIn dataPlugIn = plugInInfo.Instance as IProjectDataPlugIn;
                    if (dataPlugIn != null)
                    {
                        rawData = dataPlugIn.CurrentProjectRawData;
                        break;
                    }
                }

                return rawData;
            }
        }

        /// <summary>
        /// Records the saved path and extension, zeroes the dirty count, then informs the group's
        /// first project-data plug-in. The undo history survives a save.
        /// </summary>
        public void SetSavedProjectInfo(ProjectSaveInfo savedInfo)
        {
            if (savedInfo != null)
            {
                this._projectDataPlugInHost.CurrentTargetFilePath = savedInfo.TargetFilePath;
                this._projectDataPlugInHost.CurrentTargetExtension = savedInfo.TargetExtension;

                ClearDirtyFlag();

                IPlugInGroupInfo group = GetGroupFromTargetFileExtension(savedInfo.TargetExtension);
                BasePlugInInfo[] plugIns = group.SelectGroupPlugIn(this._ideBase.GetLoadedPlugIns());

                foreach (BasePlugInInfo plugInInfo in plugIns)
                {
                    IProjectDataPlugIn dataPlugIn = plugInInfo.Instance as IProjectDataPlugIn;
                    if (dataPlugIn != null)
                    {
                        dataPlugIn.SetSavedProject(savedInfo);
                        return;
                    }
                }
            }
            return;
        }


        /// <summary>
        /// The plug-in is told first and only then are history and dirty count cleared, so anything
        /// it registers while handling SetOpenedProject is discarded. A Dirty flag on the info then
        /// raises the count once, so the project starts out dirty.
        /// </summary>
        public void SetOpenedProjectInfo(OpenedProjectInfo openedProject)
        {
            if (openedProject == null)
            {
                return;
            }

            IPlugInGroupInfo group = GetGroupFromTargetFileExtension(openedProject.TargetExtension);
            BasePlugInInfo[] plugIns = group.SelectGroupPlugIn(this._ideBase.GetLoadedPlugIns());
            foreach (BasePlugInInfo plugInInfo in plugIns)
            {
                IProjectDataPlugIn dataPlugIn = plugInInfo.Instance as IProjectDataPlugIn;
                if (dataPlugIn != null)
                {
                    dataPlugIn.SetOpenedProject(openedProject);
                    break;
                }
            }

            ClearUndoList();
            ClearDirtyFlag();

            this._projectDataPlugInHost.CurrentTargetFilePath = openedProject.FilePath;
            this._projectDataPlugInHost.CurrentTargetExtension = openedProject.TargetExtension;

            if (openedProject.Dirty == true
                && this._projectDataPlugInHost != null)
            {
                this._projectDataPlugInHost.IncrementDirtyCount();
            }
        }


        /// <summary>
        /// There are three cases. No extension means nothing is open, so the result is false. An
        /// extension without a path means an unsaved new project, so the result is true even at a
        /// zero count. Otherwise the host's dirty count decides.
        /// </summary>
        public Boolean IsCurrentProjectDirty()
        {
            if (String.IsNullOrEmpty(this._projectDataPlugInHost.CurrentTargetExtension))
            {
                return false;
            }
            if (String.IsNullOrEmpty(this._projectDataPlugInHost.CurrentTargetFilePath))
            {
                return true;
            }
            return this._projectDataPlugInHost.IsCurrentProjectDirty;
        }

        /// <summary>
        /// Any project-data plug-in of the current group can veto closing via CanCloseProject; all
        /// of them are checked. With no matching group, nothing blocks the close.
        /// </summary>
        public Boolean RequestToCloseTargetData()
        {
            IPlugInGroupInfo group = GetGroupFromTargetFileExtension(this.CurrentTargetExtension);
            if (group == null)
            {
                return true;
            }

            BasePlugInInfo[] plugIns = group.SelectGroupPlugIn(this._ideBase.GetLoadedPlugIns());
            foreach (BasePlugInInfo plugInInfo in plugIns)
            {
                IProjectDataPlugIn dataPlugIn = plugInInfo.Instance as IProjectDataPlugIn;
                if (dataPlugIn != null)
                {
                    if (!dataPlugIn.CanCloseProject)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Forwards the pending save only to the first project-data plug-in of the matching group.
        /// </summary>
        public void NotifyStartToSaveProject(ProjectSaveInfo info)
        {
            if (info != null)
            {
                IPlugInGroupInfo group = GetGroupFromTargetFileExtension(info.TargetExtension);
                if (group == null)
                {
                    return;
                }
                BasePlugInInfo[] plugIns = group.SelectGroupPlugIn(this._ideBase.GetLoadedPlugIns());

                foreach (BasePlugInInfo plugInInfo in plugIns)
                {
                    IProjectDataPlugIn dataPlugIn = plugInInfo.Instance as IProjectDataPlugIn;
                    if (dataPlugIn != null)
                    {
                        dataPlugIn.NotifyStartToSaveProject(info);
                        return;
                    }
                }
            }
            return;
        }
    }
}
