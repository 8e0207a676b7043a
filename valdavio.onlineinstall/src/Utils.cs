/*
 * Registers the app for the current user: an uninstall entry under HKEY_CURRENT_USER, a desktop
 * shortcut made through the WScript.Shell COM object, and full control of a folder for the current
 * account. ExePath and ShortcutPath are computed on each access, so they follow any change to
 * App.installPath.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace valdavio.onlineinstall
{
    /// <summary>
    /// 注册表卸载项、桌面快捷方式和目录权限
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// 程序名：安装目录中exe的文件名
        /// </summary>
        public const string appName = "QQpicWizard";

        private const string uninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + appName;

        private static string ExePath => Path.Combine(App.installPath, appName + ".exe");

        private static string ShortcutPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), appName + ".lnk");

        public static object getRegValue(string name, object defaultValue)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(uninstallKey))
            {
                // Returns defaultValue both when the key is absent and when the value is missing.
                return key == null ? defaultValue : key.GetValue(name, defaultValue);
            }
        }

        public static void AddAppReg()
        {
            // CreateSubKey opens the key if it already exists, so a reinstall overwrites the
            // values.
            using (var key = Registry.CurrentUser.CreateSubKey(uninstallKey))
            {
                key.SetValue("DisplayName", appName);
                // App.version must be set first, because RegistryKey.SetValue throws on a null
                // value.
                key.SetValue("DisplayVersion", App.version);
                key.SetValue("InstallLocation", App.installPath);
                key.SetValue("DisplayIcon", ExePath);
            }
        }

        /// <summary>
        /// 删除卸载项
        /// </summary>
        public static void DeleteRun()
        {
            // Passing false means a missing key is not an error.
            Registry.CurrentUser.DeleteSubKeyTree(uninstallKey, false);
        }

        public static void CreateShortcut()
        {
            // The COM object is late-bound through dynamic, so member names are checked only at
            // run time.
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
            dynamic shortcut = shell.CreateShortcut(ShortcutPath);
            shortcut.TargetPath = ExePath;
            shortcut.WorkingDirectory = App.installPath;
            shortcut.Save();
        }

        public static void DeleteShortcut()
        {
            // File.Delete does not throw when the shortcut is already gone.
            File.Delete(ShortcutPath);
        }

        /// <summary>
        /// 当前用户对目录完全控制，子目录和文件继承
        /// </summary>
        public static void AddSecurityControllToDir(string dir)
        {
            var info = new DirectoryInfo(dir);
            var security = info.GetAccessControl();
            // The rule is added to the folder's existing ACL rather than replacing it, and takes
            // effect only when SetAccessControl writes the ACL back.
            security.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
            info.SetAccessControl(security);
        }
    }
}
