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
            string ann = users + "/Ann/AppData/", bob = users + "/Bob/AppData/";
            Directory.CreateDirectory(ann + "Local/AKASHIWindowsApp/Nested");
            Directory.CreateDirectory(ann + "Local/Other");
            Directory.CreateDirectory(ann + "Roaming/AKASHI");
            Directory.CreateDirectory(bob + "Roaming/AKASHI");
            // A file in a nested folder means deletion must be recursive.
            File.WriteAllText(ann + "Local/AKASHIWindowsApp/Nested/file.txt", "x");
            // With ApplicationData under Ann, the random temp folder becomes the users folder, so
            // Bob's folder is reached only by walking every profile.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ann + "Roaming");

            new InstallerCustomAction().Uninstall(new Hashtable());

            Assert.False(Directory.Exists(ann + "Local/AKASHIWindowsApp"));
            Assert.False(Directory.Exists(ann + "Roaming/AKASHI"));
            Assert.False(Directory.Exists(bob + "Roaming/AKASHI"));
            // Unrelated folders beside the app folder must survive.
            Assert.True(Directory.Exists(ann + "Local/Other"));
            Directory.Delete(users, true);
        }

        [Fact]
        public void DeleteAllFilesThrowsAndUninstallSwallowsWhereTheUsersFolderIsUnknown()
        {
            // "/" has no parents, so the users folder three levels up cannot be resolved.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", "/");
            var action = new InstallerCustomAction();

            Assert.ThrowsAny<Exception>(() => action.DeleteAllFiles());
            // Passes only if no exception escapes.
            action.Uninstall(new Hashtable());
        }
    }
}
