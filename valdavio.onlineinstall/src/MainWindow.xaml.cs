/*
 * Main installer window; ShowToast shows a message in the toast element for three seconds.
 */
using System.Threading.Tasks;
using System.Windows;
using valdavio.container.attr.client;

namespace valdavio.onlineinstall
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    [IocComponent]
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 在页面上显示几秒提示信息，可在任意线程调用
        /// </summary>
        public void ShowToast(string msg)
        {
            // Dispatcher.Invoke runs the update on the UI thread, so worker threads can call
            // ShowToast.
            Dispatcher.Invoke(() =>
            {
                toast_msg.Text = msg;
                toast.Visibility = Visibility.Visible;
            });
            // The delayed continuation runs on a pool thread, so hiding the toast also goes
            // through the dispatcher.
            Task.Delay(3000).ContinueWith(t => Dispatcher.Invoke(() => { toast.Visibility = Visibility.Collapsed; }));
        }
    }
}
