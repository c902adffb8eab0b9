/*
 * Exercises FileManipulation's INI access under the LorraVel root and its directory helpers for
 * creating, copying, clearing and deleting, each test on a fresh TempRoot. INI values are
 * addressed by a path type and a file name, which the class resolves to a folder under the root,
 * the settings type to Root/Settings. Every test disposes its FileManipulation instance in a using
 * block.
 */
using System.IO;
using Xunit;
using PathType = LorraVel.ManagedUtil.FileManipulation.MQS_PathType;

namespace LorraVel.ManagedUtil.Tests
{
    public class FileManipulationTests : TempRoot
    {
        [Fact]
        public void IniValuesAreWrittenAndReadUnderThePathTypesFolder()
        {
            using (var files = new FileManipulation())
            {
                Assert.False(files.DoesIniFileExist(PathType.MQS_PATHTYPE_SETTINGS, "VNSettings.ini"));
                // Before the file exists, a read returns the caller's default, 7 here.
                Assert.Equal(7, files.GetIntFromIniFile(PathType.MQS_PATHTYPE_SETTINGS, "VNSettings.ini", "Video", "Fps", 7));

                Assert.True(files.SetIntToIniFile(PathType.MQS_PATHTYPE_SETTINGS, "VNSettings.ini", "Video", "Fps", 25));
                Assert.True(files.SetIntToIniFile(PathType.MQS_PATHTYPE_SETTINGS, "VNSettings.ini", "Audio", "Volume", -3));
                // Writing Fps again replaces the 25 with 12 instead of adding a second key.
                Assert.True(files.SetIntToIniFile(PathType.MQS_PATHTYPE_SETTINGS, "VNSettings.ini", "Video", "Fps", 12));

                Assert.True(files.DoesIniFileExist(PathType.MQS_PATHTYPE_SETTINGS, "VNSettings.ini"));
                // Section and key match regardless of case, so video/FPS finds the Video/Fps
                // value.
                Assert.Equal(12, files.GetIntFromIniFile(PathType.MQS_PATHTYPE_SETTINGS, "VNSettings.ini", "video", "FPS", 0));
                Assert.Equal(-3, files.GetIntFromIniFile(PathType.MQS_PATHTYPE_SETTINGS, "VNSettings.ini", "Audio", "Volume", 0));
                // A key missing from an existing section still falls back to the default.
                Assert.Equal(4, files.GetIntFromIniFile(PathType.MQS_PATHTYPE_SETTINGS, "VNSettings.ini", "Audio", "Mute", 4));
                string path = null;
                Assert.True(files.GetLorravelFullPath(PathType.MQS_PATHTYPE_SETTINGS, "VNSettings.ini", ref path));
                Assert.Equal(Path.Combine(Root, "Settings", "VNSettings.ini"), path);
                Assert.True(File.Exists(path));
                // A path type outside the enumeration, 99 here, is rejected with false.
                Assert.False(files.GetLorravelFullPath((PathType)99, null, ref path));
                Assert.True(files.DoesIniFileExist(PathType.MQS_PATHTYPE_MACROS, null) == false);
            }
            // No Debug.ini was written in this root, so the debug setting returns its default of
            // 5.
            Assert.Equal(5, Debug.GetIntFromDebugIni("Debug", "Flags", 5));
        }

        [Fact]
        public void DirectoriesAreCreatedCopiedAndCleared()
        {
            string src = Path.Combine(Root, "src"), dst = Path.Combine(Root, "copy");
            using (var files = new FileManipulation())
            {
                // A missing parent stops CreateDirectory: a does not exist, so a/b fails, while
                // CreateDirectoryRecursively builds src and src/sub in one call.
                Assert.False(files.CreateDirectory(Path.Combine(Root, "a", "b"), false));
                Assert.True(files.CreateDirectoryRecursively(Path.Combine(src, "sub")));
                // With true an existing directory makes CreateDirectory fail; with false it
                // succeeds.
                Assert.False(files.CreateDirectory(src, true));
                Assert.True(files.CreateDirectory(src, false));
                File.WriteAllText(Path.Combine(src, "top.txt"), "1");
                File.WriteAllText(Path.Combine(src, "sub", "inner.txt"), "2");
                // This read-only file is what later blocks ClearDirectory when it is called with
                // false.
                File.SetAttributes(Path.Combine(src, "sub", "inner.txt"), FileAttributes.ReadOnly);

                Assert.True(files.CopyDirectory(src, dst, true, false));
                Assert.Equal("2", File.ReadAllText(Path.Combine(dst, "sub", "inner.txt")));
                // With true the copy fails because top.txt already exists in the copy; with false
                // it overwrites it.
                Assert.False(files.CopyFile(Path.Combine(src, "top.txt"), Path.Combine(dst, "top.txt"), true));
                Assert.True(files.CopyFile(Path.Combine(src, "top.txt"), Path.Combine(dst, "top.txt"), false));

                // Only files directly in the directory are removed; sub/inner.txt stays.
                Assert.True(files.ClearDirectoryHeadersOnly(dst));
                Assert.False(files.DoesFileExist(Path.Combine(dst, "top.txt")));
                Assert.True(files.DoesPathExist(Path.Combine(dst, "sub", "inner.txt")));

                Assert.True(files.IsPathReadOnly(Path.Combine(src, "sub", "inner.txt")));
                // Returns false and leaves the read-only file in place; with true that file is
                // cleared too, leaving src empty for DeleteEmptyDirectory.
                Assert.False(files.ClearDirectory(src, false));
                Assert.True(files.DoesFileExist(Path.Combine(src, "sub", "inner.txt")));
                Assert.True(files.ClearDirectory(src, true));
                Assert.True(files.IsDirectoryEmpty(src));
                Assert.True(files.DeleteEmptyDirectory(src));
                Assert.False(files.DoesDirectoryExist(src));

                // RemoveDirectory deletes dst together with its remaining subdirectory and file.
                Assert.True(files.RemoveDirectory(dst));
                Assert.False(files.DoesPathExist(dst));
            }
        }

        [Fact]
        public void DeleteDirectoryFilesStopsAtTheMaximum()
        {
            string dir = Path.Combine(Root, "many");
            Directory.CreateDirectory(dir);
            for (int i = 0; i < 5; i++)
                File.WriteAllText(Path.Combine(dir, i + ".dat"), "x");
            using (var files = new FileManipulation())
            {
                // A maximum of 2 removes two of the five files, leaving 3; a maximum of 0 removes
                // all that remain.
                Assert.True(files.DeleteDirectoryFiles(dir, 2, false));
                Assert.Equal(3, Directory.GetFiles(dir).Length);
                Assert.True(files.DeleteDirectoryFiles(dir, 0, false));
                Assert.Empty(Directory.GetFiles(dir));
                // A directory that does not exist gives false.
                Assert.False(files.DeleteDirectoryFiles(Path.Combine(Root, "missing"), 0, false));
            }
        }
    }
}
