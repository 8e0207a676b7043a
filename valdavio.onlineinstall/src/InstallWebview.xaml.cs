/*
 * Popup window for the agreement pages; its button hides rather than closes it, so the same
 * instance can be shown again.
 */
using System.Windows;
using System.Windows.Input;

namespace valdavio.onlineinstall.component.ui.pages
{
    /// <summary>
    /// InstallWebview.xaml 的交互逻辑
    /// </summary>
    [valdavio.container.attr.client.IocComponent]
    public partial class InstallWebview : Window
    {
        public InstallWebview()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A left-button drag anywhere on the window moves it.
            this.DragMove();
        }
    }
}
