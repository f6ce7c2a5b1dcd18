using System;
using System.Collections;
using System.IO;
using Xunit;

namespace AKASHIInstaller.Tests
{
    /// <summary>
    /// Under Mono, ApplicationData is $XDG_CONFIG_HOME; the users folder is three parents up.
    /// </summary>
    public class InstallerCustomActionTests
    {
        [Fact]
        public void UninstallRemovesBothAppFoldersFromEveryProfileAndNothingElse()
        {
            string users = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            foreach (string name in new[] { "Ann", "Bob" })
            {
                Directory.CreateDirectory(users + "/" + name + "/AppData/Local/AKASHIWindowsApp");
                Directory.CreateDirectory(users + "/" + name + "/AppData/Roaming/AKASHI");
            }
            Directory.CreateDirectory(users + "/Ann/AppData/Local/AKASHIWindowsApp/Nested");
            Directory.CreateDirectory(users + "/Ann/AppData/Local/Other");
            Directory.CreateDirectory(users + "/Carol");
            string readOnly = users + "/Ann/AppData/Local/AKASHIWindowsApp/Nested/file.txt";
            File.WriteAllText(readOnly, "x");
            File.SetAttributes(readOnly, FileAttributes.ReadOnly);
            File.WriteAllText(users + "/Ann/AppData/Local/Other/file.txt", "x");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", users + "/Ann/AppData/Roaming");

            new InstallerCustomAction().Uninstall(new Hashtable());

            foreach (string name in new[] { "Ann", "Bob" })
            {
                Assert.False(Directory.Exists(users + "/" + name + "/AppData/Local/AKASHIWindowsApp"));
                Assert.False(Directory.Exists(users + "/" + name + "/AppData/Roaming/AKASHI"));
            }
            Assert.True(File.Exists(users + "/Ann/AppData/Local/Other/file.txt"));
            Assert.True(Directory.Exists(users + "/Carol"));
            Directory.Delete(users, true);
        }

        [Fact]
        public void DeleteAllFilesThrowsAndUninstallSwallowsWhereTheUsersFolderIsUnknown()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", "/");
            var action = new InstallerCustomAction();

            Assert.ThrowsAny<Exception>(() => action.DeleteAllFiles());
            action.Uninstall(new Hashtable());
        }
    }
}
