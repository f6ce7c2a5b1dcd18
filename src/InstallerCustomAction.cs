using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Collections.Generic;

namespace AKASHIInstaller
{
    /// <summary>
    /// Custom Action for deleting files during uninstall.
    /// </summary>
    [RunInstaller(true)]
    public class InstallerCustomAction : Installer
    {
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);

            // Errors are swallowed so cleanup never makes the uninstall fail.
            try
            {
                DeleteAllFiles();
            }
            catch(Exception e)
            {
            }
        }

        private string LocalAppDataFolderName = "AKASHIWindowsApp";
        private string AppDataFolderName = "AKASHI";

        public void DeleteAllFiles()
        {
            string[] Users = Directory.GetDirectories(GetUserFolder());

            foreach (var user in Users)
            {
                // A failure in one profile, such as access denied, skips only that profile and the
                // loop continues.
                try
                {
                    string LocalAppPath = user + "/AppData/Local/"+ LocalAppDataFolderName;
                    Delete(LocalAppPath);

                    string AppDataPath = user + "/AppData/Roaming/"+ AppDataFolderName;
                    Delete(AppDataPath);
                }
                catch (Exception e)
                {

                }
            }
        }

        private string GetUserFolder()
        {
            // ApplicationData resolves to <profile>\AppData\Roaming, so three parents up gives the
            // folder holding every profile, e.g. C:\Users\Name\AppData\Roaming becomes C:\Users.
            return Directory.GetParent(Directory.GetParent(Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName).FullName).FullName;
        }

        private void Delete(string path)
        {
            if (!Directory.Exists(path))
                return;

            foreach (string file in Directory.GetFiles(path))
            {
                // Clearing attributes first lets read-only files be deleted; File.Delete throws on
                // them otherwise.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            foreach (string dir in Directory.GetDirectories(path))
            {
                Delete(dir);
            }

            // Non-recursive delete is enough here because files and subfolders were emptied above;
            // it throws if anything is left.
            Directory.Delete(path, false);
        }
    }
}
