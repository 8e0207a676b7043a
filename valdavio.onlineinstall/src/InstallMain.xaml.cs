/*
 * Start page of the installer: the install and custom-directory buttons only navigate the main
 * window's frame once the agreement checkbox is ticked, otherwise a toast asks for consent, while
 * the two agreement links load embedded HTML into a separate webview window. The four page and
 * window fields are filled by the container's resource injection, not by the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace valdavio.onlineinstall.component.ui.pages
{
    /// <summary>
    /// InstallMain.xaml 的交互逻辑
    /// </summary>
    [valdavio.container.attr.client.IocComponent()]
    public partial class InstallMain : Page
    {
        [valdavio.container.attr.custom.Resource]
        private MainWindow mainWindow;

        [valdavio.container.attr.custom.Resource]
        private InstallProcess install_process;

        [valdavio.container.attr.custom.Resource]
        private InstallCustom install_custom;

        [valdavio.container.attr.custom.Resource]
        private InstallWebview install_webview;

        public InstallMain()
        {
            InitializeComponent();
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (AgreeChoice.IsChecked == false)
            {
                mainWindow.ShowToast("请先同意《用户协议》和《隐私协议》");
            }
            else
            {
                // Shows the progress page first, then starts the install on that same injected
                // instance.
                this.mainWindow.switchpage.Navigate(this.install_process);
                this.install_process.StartInstall();
            }
        }

        private void ReadProtocal(object sender, RoutedEventArgs e)
        {
            // The button's Tag selects the action; a missing or non-numeric Tag makes this throw.
            int tag = int.Parse((sender as Button).Tag.ToString());
            // Tag 0 opens the custom-directory page, 1 the user agreement, 2 the privacy policy;
            // any other number does nothing.
            switch (tag)
            {
                //自定义目录
                case 0:
                    if (AgreeChoice.IsChecked == false)
                    {
                        mainWindow.ShowToast("请先同意《用户协议》和《隐私协议》");
                    }
                    else
                    {
                        this.mainWindow.switchpage.Navigate(this.install_custom);
                    }
                    break;
                //用户协议
                case 1:
                    {
                        string html = valdavio.onlineinstall.Properties.Resources.UserAgreement;
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        // The HTML is written as UTF-8 into memory; Flush pushes the buffered text
                        // into the stream, and resetting Position to 0 lets the browser read it
                        // from the start rather than the end.
                        System.IO.StreamWriter sw = new System.IO.StreamWriter(ms, System.Text.Encoding.UTF8);
                        sw.Write(html);
                        sw.Flush();
                        ms.Position = 0;
                        install_webview.CamWeb.NavigateToStream(ms);
                        // The one injected window serves both documents, so each click replaces
                        // its content.
                        install_webview.Show();
                    }
                    break;
                //隐私协议
                case 2:
                    // Same steps as the user agreement case, with the privacy HTML.
                    string html2 = valdavio.onlineinstall.Properties.Resources.PrivacyPolicy;

                    System.IO.MemoryStream ms2 = new System.IO.MemoryStream();
                    System.IO.StreamWriter sw2 = new System.IO.StreamWriter(ms2, System.Text.Encoding.UTF8);
                    sw2.Write(html2);
                    sw2.Flush();
                    ms2.Position = 0;
                    install_webview.CamWeb.NavigateToStream(ms2);
                    install_webview.Show();
                    break;
            }
        }
    }
}
