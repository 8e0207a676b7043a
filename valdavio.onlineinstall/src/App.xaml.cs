using System;
using System.IO;
using System.Windows;
using valdavio.container;
using valdavio.onlineinstall.component.ui.pages;

namespace valdavio.onlineinstall
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 安装目录：当前用户的Programs目录，不需要管理员权限
        /// </summary>
        public static string installPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs", Utils.appName);

        public static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Utils.appName);

        public static string version;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            var container = IocContainer.GetInstance();
            // The container creates every window, so the main window is set here rather than
            // left to whichever window it happens to create first.
            container.onLoadComplete += cm =>
            {
                var mainWindow = (MainWindow)cm.GetByType(typeof(MainWindow));
                MainWindow = mainWindow;
                mainWindow.switchpage.Navigate(cm.GetByType(typeof(InstallMain)));
                mainWindow.Show();
            };
            container.LoadNameSpaces("valdavio.onlineinstall");
        }
    }
}
