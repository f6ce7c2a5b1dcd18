// Example host doing InstallUtil's part for /u: it uninstalls each [RunInstaller(true)] type of
// the assembly named by its first argument.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;

namespace UninstallHost
{
    /// <summary>
    /// Stand-in for the installer host.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes())
            {
                var runInstaller = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (runInstaller != null && runInstaller.RunInstaller)
                {
                    Console.WriteLine(type.FullName);
                    ((Installer)Activator.CreateInstance(type)).Uninstall(new Hashtable());
                }
            }
        }
    }
}
