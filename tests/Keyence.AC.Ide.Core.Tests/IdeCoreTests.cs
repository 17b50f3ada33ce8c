/*
 * Tests IdeCore with the text-project plug-in. Each test builds an IdeBase, hands its plug-in info
 * to the core and calls Init, the same order Program.Main uses, and then drives the core through
 * its public calls. xUnit builds a new instance for each test, so every test gets its own temp
 * folder and a fresh plug-in, and Dispose deletes the folder with its contents. The plug-in's Host
 * property lets tests reach the data host directly to nest transactions, cap the undo count or
 * change the dirty count.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Keyence.AC.Ide.Base;
using Keyence.AC.Ide.Core;
using Keyence.AC.Ide.TextPlugIn;
using Xunit;

namespace Keyence.AC.Ide.Core.Tests
{
    /// <summary>
    /// The jobs of IdeCore, joined to the stand-in plug-in as the example joins it.
    /// </summary>
    public class IdeCoreTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own folder, so file names such as robot.txt can repeat across tests
        /// without clashing.
        /// </summary>
        private String _folder = Directory.CreateTempSubdirectory().FullName;
        /// <summary>
        /// One plug-in that is its own Keyence.AC.Mdt group, with a ".txt" extension; the
        /// group-selection theory builds its own plug-ins instead.
        /// </summary>
        private TextProjectPlugIn _plugIn = new TextProjectPlugIn("Keyence.AC.Mdt", false, ".txt");

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Init runs only after SetPlugInInfoArray, and its result is asserted, so a later failure
        /// cannot come from a start the core refused.
        /// </summary>
        private static IdeCore Start(params Object[] plugIns)
        {
            IdeBase ideBase = new IdeBase(plugIns);
            IdeCore core = new IdeCore();
            core.SetPlugInInfoArray(ideBase.GetLoadedPlugIns());
            Assert.True(core.Init(ideBase));
            return core;
        }

        private String WriteProject(String fileName, params String[] lines)
        {
            String path = Path.Combine(_folder, fileName);
            File.WriteAllLines(path, lines);
            return path;
        }

        private static ExecuteInfo Task(String targetProject, String plugInGroup)
        {
            ExecuteInfo execInfo = new ExecuteInfo();
            execInfo.TargetProject = targetProject;
            execInfo.PlugInGroup = plugInGroup;
            return execInfo;
        }

        /// <summary>
        /// The FilePath is never written to disk; the lines reach the plug-in only through RawData,
        /// which the plug-in copies into a new List in SetOpenedProject.
        /// </summary>
        private OpenedProjectInfo Open(IdeCore core, Boolean dirty, params String[] lines)
        {
            OpenedProjectInfo opened = new OpenedProjectInfo();
            opened.TargetExtension = ".txt";
            opened.FilePath = Path.Combine(_folder, "opened.txt");
            opened.RawData = lines;
            opened.Dirty = dirty;
            core.SetOpenedProjectInfo(opened);
            return opened;
        }

        private IdeCore StartWithOpenProject(params String[] lines)
        {
            IdeCore core = Start(_plugIn);
            Open(core, false, lines);
            return core;
        }

        /// <summary>
        /// The plug-in keeps its lines as a List&lt;String&gt; and returns that list as
        /// CurrentProjectRawData, which is why this cast holds.
        /// </summary>
        private static List<String> Lines(IdeCore core)
        {
            return (List<String>)core.CurrentProjectRawData;
        }

        [Fact]
        public void StartInitializesPlugInsWithTheirHosts()
        {
            Start(_plugIn);

            // Host is set only by Initialize(IProjectDataPlugInHost), so a non-null value shows
            // the core called that overload.
            Assert.NotNull(_plugIn.Host);
        }

        [Fact]
        public void StartFailsForNullIdeBaseOrRefusingPlugIn()
        {
            Assert.False(new IdeCore().Init(null));

            // With CanInitialize false, all three Initialize overloads return false, so Init has
            // to fail.
            _plugIn.CanInitialize = false;
            IdeBase ideBase = new IdeBase(_plugIn);
            IdeCore core = new IdeCore();
            core.SetPlugInInfoArray(ideBase.GetLoadedPlugIns());
            Assert.False(core.Init(ideBase));
        }

        [Fact]
        public void ExecuteTaskLoadsAndBuildsProject()
        {
            String path = WriteProject("robot.txt", "MOVE P1", "MOVE P2");
            IdeCore core = Start(_plugIn);

            Assert.True(core.ExecuteTask(Task(path, null)));
            // Build writes the lines to the project path plus ".out", so robot.txt yields
            // robot.txt.out.
            Assert.Equal(new[] { "MOVE P1", "MOVE P2" }, File.ReadAllLines(path + ".out"));
        }

        /// <summary>
        /// Rows: the named group "Text" wins over the .mdt extension; with no name, a.txt picks
        /// Text by its extension; a.log matches no extension and goes to the group that opens any
        /// file; without that group it falls back to Keyence.AC.Mdt; an unknown name also falls
        /// back to Keyence.AC.Mdt, even though a.txt matches Text.
        /// </summary>
        [Theory]
        [InlineData("Text", "a.mdt", "Text", true)]
        [InlineData(null, "a.txt", "Text", true)]
        [InlineData(null, "a.log", "Any", true)]
        [InlineData(null, "a.log", "Keyence.AC.Mdt", false)]
        [InlineData("Unknown", "a.txt", "Keyence.AC.Mdt", true)]
        public void ExecuteTaskSelectsGroupByNameExtensionAnyFileThenMdt(String groupName, String fileName, String expected, Boolean withAnyFileGroup)
        {
            List<TextProjectPlugIn> plugIns = new List<TextProjectPlugIn>();
            plugIns.Add(new TextProjectPlugIn("Keyence.AC.Mdt", false, ".mdt"));
            plugIns.Add(new TextProjectPlugIn("Text", false, ".txt"));
            if (withAnyFileGroup)
            {
                plugIns.Add(new TextProjectPlugIn("Any", true));
            }
            IdeCore core = Start(plugIns.ToArray());

            Assert.True(core.ExecuteTask(Task(WriteProject(fileName, "line"), groupName)));
            // Each plug-in is its own group, so only the plug-in of the chosen group holds loaded
            // lines and the rest stay null.
            foreach (TextProjectPlugIn plugIn in plugIns)
            {
                Assert.Equal(plugIn.GroupInfo.GroupName == expected, plugIn.CurrentProjectRawData != null);
            }
        }

        [Fact]
        public void ExecuteTaskFailsWhenProjectCannotLoadOrBuildFails()
        {
            IdeCore core = Start(_plugIn);

            Assert.False(core.ExecuteTask(Task(Path.Combine(_folder, "missing.txt"), null)));
            // A null target has no file to load, and Build returns false without a file path.
            Assert.False(core.ExecuteTask(Task(null, null)));
        }

        [Fact]
        public void OpenTargetFileGivesFileToDataPlugInAndMissingFileOpensNothing()
        {
            IdeCore core = Start(_plugIn);

            core.OpenTargetFileFromExecInfo(Task(Path.Combine(_folder, "missing.txt"), null));
            // A file that cannot be loaded leaves both the path and the raw data null rather than
            // half set.
            Assert.Null(core.CurrentTargetFilePath);
            Assert.Null(core.CurrentProjectRawData);

            String path = WriteProject("robot.txt", "MOVE P1");
            core.OpenTargetFileFromExecInfo(Task(path, null));
            Assert.Equal(path, core.CurrentTargetFilePath);
            Assert.Equal(".txt", core.CurrentTargetExtension);
            Assert.Equal(new[] { "MOVE P1" }, Lines(core));
        }

        [Fact]
        public void NewProjectClearsUndoListAndCountsAsDirty()
        {
            IdeCore core = StartWithOpenProject();
            // This edit leaves an undo step, so the assertion below shows that the new project
            // clears it.
            _plugIn.AddLine("edit");

            NewProjectCreatedInfo newProject = new NewProjectCreatedInfo();
            newProject.TargetExtension = ".txt";
            newProject.RawData = new[] { "NEW" };
            core.SetCreatedNewProjectInfo(newProject);

            Assert.Equal(new[] { "NEW" }, Lines(core));
            Assert.Null(core.CurrentTargetFilePath);
            Assert.False(core.CanUndo());
            // The new project counts as dirty even though no edit was made to it.
            Assert.True(core.IsCurrentProjectDirty());
        }

        [Fact]
        public void OpenedProjectSetsPathAndDirtyState()
        {
            IdeCore core = StartWithOpenProject("A");
            _plugIn.AddLine("edit");

            // Reopening with Dirty true drops the undo step from the first project; reopening the
            // same lines with Dirty false then reads as clean.
            OpenedProjectInfo opened = Open(core, true, "B");

            Assert.Equal(new[] { "B" }, Lines(core));
            Assert.Equal(opened.FilePath, core.CurrentTargetFilePath);
            Assert.Equal(".txt", core.CurrentTargetExtension);
            Assert.False(core.CanUndo());
            Assert.True(core.IsCurrentProjectDirty());

            Open(core, false, "B");
            Assert.False(core.IsCurrentProjectDirty());
        }

        [Fact]
        public void SaveWritesPlugInDataAndClearsDirtyState()
        {
            IdeCore core = StartWithOpenProject("MOVE P1");
            _plugIn.AddLine("MOVE P2");

            ProjectSaveInfo info = new ProjectSaveInfo();
            info.TargetFilePath = Path.Combine(_folder, "saved.txt");
            info.TargetExtension = ".txt";
            // Notify comes first: the plug-in joins its lines with NewLine into RawData and writes
            // their UTF-8 bytes through ProjectData. SetSavedProjectInfo then takes the new path
            // and clears the dirty state.
            core.NotifyStartToSaveProject(info);
            core.SetSavedProjectInfo(info);

            Assert.Equal(new[] { "MOVE P1", "MOVE P2" }, File.ReadAllLines(info.TargetFilePath));
            Assert.Equal("MOVE P1" + Environment.NewLine + "MOVE P2", info.RawData);
            Assert.Equal(info.TargetFilePath, core.CurrentTargetFilePath);
            Assert.False(core.IsCurrentProjectDirty());
        }

        [Fact]
        public void CloseIsRefusedWhilePlugInCannotCloseThenClearsProject()
        {
            IdeCore core = StartWithOpenProject("A");
            _plugIn.AddLine("edit");

            _plugIn.CanCloseProject = false;
            // Asking to close only reports the plug-in's CanCloseProject; nothing is dropped until
            // CloseTargetData.
            Assert.False(core.RequestToCloseTargetData());
            _plugIn.CanCloseProject = true;
            Assert.True(core.RequestToCloseTargetData());

            core.CloseTargetData();
            Assert.Null(_plugIn.CurrentProjectRawData);
            Assert.Null(core.CurrentTargetFilePath);
            Assert.Null(core.CurrentTargetExtension);
            Assert.False(core.CanUndo());
            Assert.False(core.IsCurrentProjectDirty());
        }

        [Fact]
        public void UndoAndRedoAnEditAndTellThePlugIn()
        {
            IdeCore core = StartWithOpenProject("A");
            List<UndoListEventArgs> changes = new List<UndoListEventArgs>();
            // Events are recorded in order: index 0 comes from AddLine's transaction and index 1
            // from the undo.
            core.UndoListChanged += (sender, e) => changes.Add(e);

            _plugIn.AddLine("B");
            Assert.True(changes[0].CanUndo());
            Assert.True(core.RequestUndo());
            Assert.Equal(new[] { "A" }, Lines(core));
            DataOperation[] undone = _plugIn.NotifiedOperations;
            Assert.Equal("InsertLine", Assert.Single(undone).Id);
            Assert.True(changes[1].CanRedo());
            Assert.False(core.CanUndo());

            Assert.True(core.RequestRedo());
            Assert.Equal(new[] { "A", "B" }, Lines(core));
            // NotSame shows that redo hands the plug-in a new array and does not reuse the one
            // from the undo.
            Assert.NotSame(undone, _plugIn.NotifiedOperations);
            Assert.Equal("InsertLine", Assert.Single(_plugIn.NotifiedOperations).Id);
            Assert.False(core.CanRedo());

            core.ClearUndoList();
            Assert.False(core.CanUndo());
            Assert.False(changes[changes.Count - 1].CanUndo());
        }

        [Fact]
        public void NestedTransactionsMakeOneStepUndoneLastFirst()
        {
            IdeCore core = StartWithOpenProject();
            // The outer transaction holds both AddLine calls, each with its own inner transaction,
            // so one undo takes back both. Order matters because UndoDataOperation removes by
            // index: B at 1, then A at 0. Removing A first would leave [B], and RemoveAt(1) would
            // throw.
            Int32 id = _plugIn.Host.StartTransaction(core.CurrentProjectRawData, _plugIn);
            _plugIn.AddLine("A");
            _plugIn.AddLine("B");
            _plugIn.Host.EndTransaction(id);

            Assert.True(core.RequestUndo());
            Assert.Empty(Lines(core));
            Assert.False(core.CanUndo());
            Assert.True(core.RequestRedo());
            Assert.Equal(new[] { "A", "B" }, Lines(core));
        }

        [Fact]
        public void MaxTransactionCountKeepsNewestSteps()
        {
            IdeCore core = StartWithOpenProject();
            // With a cap of 2, the three steps lose the oldest (A), so two undos remove C and B
            // and a third has nothing left.
            _plugIn.Host.MaxTransactionCount = 2;
            _plugIn.AddLine("A");
            _plugIn.AddLine("B");
            _plugIn.AddLine("C");

            Assert.True(core.RequestUndo());
            Assert.True(core.RequestUndo());
            Assert.False(core.RequestUndo());
            Assert.Equal(new[] { "A" }, Lines(core));
        }

        [Fact]
        public void EditsMadeWhileRedoingAreNotRecorded()
        {
            // Redo calls InsertLine, which opens a transaction and registers an operation again.
            // If that were recorded as a new step, the single undo below would not leave CanUndo
            // false with the redo still available.
            IdeCore core = StartWithOpenProject();
            _plugIn.AddLine("A");

            Assert.True(core.RequestUndo());
            Assert.True(core.RequestRedo());
            Assert.True(core.RequestUndo());
            Assert.False(core.CanUndo());
            Assert.True(core.CanRedo());
            Assert.Empty(Lines(core));
        }

        [Fact]
        public void UpdateGroupInfoMakesCoreSelectByNewGroupInfo()
        {
            IdeCore core = Start(_plugIn);
            String path = WriteProject("robot.prg", "MOVE P1");

            // The plug-in swaps its extensions and calls the group host's UpdateGroupInfo.
            // GroupInfo is built anew on each read, so the core sees ".prg" only if it reads the
            // group info again.
            _plugIn.ChangeProjectFileExtensions(".prg");
            core.OpenTargetFileFromExecInfo(Task(path, null));

            Assert.Equal(new[] { "MOVE P1" }, Lines(core));
        }

        [Fact]
        public void DirtyStateFollowsEditsUndoRedoAndCounts()
        {
            IdeCore core = StartWithOpenProject();
            Assert.False(core.IsCurrentProjectDirty());

            _plugIn.AddLine("A");
            Assert.True(core.IsCurrentProjectDirty());
            core.RequestUndo();
            // Undoing back to the opened state reads as clean, and redoing the edit reads as dirty
            // again.
            Assert.False(core.IsCurrentProjectDirty());
            core.RequestRedo();
            Assert.True(core.IsCurrentProjectDirty());
            core.ClearDirtyFlag();
            Assert.False(core.IsCurrentProjectDirty());

            // The dirty count can mark the project dirty without an edit, and one decrement makes
            // it clean again.
            _plugIn.Host.IncrementDirtyCount();
            Assert.True(core.IsCurrentProjectDirty());
            _plugIn.Host.DecrementDirtyCount();
            Assert.False(core.IsCurrentProjectDirty());
        }
    }
}
