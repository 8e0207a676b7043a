/*
 * Lets the user change the install folder. The text box starts with App.installPath, and the
 * button writes the edited text back to that static field before showing the InstallProcess page
 * and starting the install.
 */
using System.Windows;
using System.Windows.Controls;

namespace valdavio.onlineinstall.component.ui.pages
{
    /// <summary>
    /// InstallCustom.xaml 的交互逻辑：自定义安装目录
    /// </summary>
    [valdavio.container.attr.client.IocComponent]
    public partial class InstallCustom : Page
    {
        [valdavio.container.attr.custom.Resource]
        private MainWindow mainWindow;

        [valdavio.container.attr.custom.Resource]
        private InstallProcess install_process;

        public InstallCustom()
        {
            InitializeComponent();
            install_path.Text = App.installPath;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            App.installPath = install_path.Text;
            this.mainWindow.switchpage.Navigate(this.install_process);
            this.install_process.StartInstall();
        }
    }
}
