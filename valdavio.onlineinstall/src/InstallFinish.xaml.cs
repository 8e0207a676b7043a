/*
 * Last installer page; its button calls Application.Current.Shutdown, which ends the whole WPF
 * application.
 */
using System.Windows;
using System.Windows.Controls;

namespace valdavio.onlineinstall.component.ui.pages
{
    /// <summary>
    /// InstallFinish.xaml 的交互逻辑
    /// </summary>
    [valdavio.container.attr.client.IocComponent]
    public partial class InstallFinish : Page
    {
        public InstallFinish()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
