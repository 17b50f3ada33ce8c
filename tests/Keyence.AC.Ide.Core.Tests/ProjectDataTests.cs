/*
 * Checks that ProjectData sends bytes through its stream to a file and back unchanged, and that
 * paths it cannot read or write give false instead of an exception. Each test gets its own temp
 * folder, which Dispose deletes.
 */
using System;
using System.IO;

using Keyence.AC.Ide.Core;
using Xunit;

namespace Keyence.AC.Ide.Core.Tests
{
    public class ProjectDataTests : IDisposable
    {
        private String _folder = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void SaveToFileThenLoadFromFileGivesSameBytes()
        {
            // 250 is above 127, so the round trip also shows that high bytes pass through
            // unchanged.
            Byte[] bytes = { 1, 2, 3, 250 };
            String path = Path.Combine(_folder, "a.prj");
            using (ProjectData saved = new ProjectData(".prj"))
            {
                saved.DataStream.Write(bytes, 0, bytes.Length);
                Assert.True(saved.SaveToFile(path));
            }
            using (ProjectData loaded = new ProjectData(".prj"))
            {
                Assert.True(loaded.LoadFromFile(path));
                Assert.Equal(bytes, loaded.DataStream.ToArray());
                Assert.Equal(path, loaded.DataFileName);
            }
        }

        [Fact]
        public void FileThatCannotBeReadOrWrittenGivesFalse()
        {
            using (ProjectData projectData = new ProjectData(".prj"))
            {
                Assert.False(projectData.LoadFromFile(Path.Combine(_folder, "missing.prj")));
                // The folder itself is a directory, not a file, so reading it fails.
                Assert.False(projectData.LoadFromFile(_folder));    // a path that is denied to read
                // A failed load leaves DataFileName null.
                Assert.Null(projectData.DataFileName);
                // Parent folders that do not exist make the save return false.
                Assert.False(projectData.SaveToFile(Path.Combine(_folder, "no", "such", "folder.prj")));
            }
        }
    }
}
