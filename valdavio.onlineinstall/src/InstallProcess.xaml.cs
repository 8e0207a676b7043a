/*
 * Runs the install on background threads. StartInstall sets a shared flag, starts a looping scroll
 * of the install message, and then performs the install. The install clears the previous
 * installation, downloads a zip of program files into the chosen folder, and extracts it. It then
 * reads the product version, grants folder access, registers the app and creates a shortcut. Every
 * UI change goes through Dispatcher, and clearing the flag at the end stops the scroll loop.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows;
using System.Diagnostics;
using Microsoft.Win32;
using valdavio.common.util;
using valdavio.container.attr.client;
using valdavio.container.attr.custom;

namespace valdavio.onlineinstall.component.ui.pages
{
    [IocComponent]
    public partial class InstallProcess
    {
        /// <summary>
        /// Shared by the install thread and the scroll thread: it is set before ShowMsg starts so
        /// the loop runs, and Regist clears it when finished.
        /// </summary>
        private bool isInstall = false;

        /// <summary>
        /// Horizontal scroll offset in pixels, changed only by the scroll thread.
        /// </summary>
        private int showIndex = 0;

        [Resource]
        private MainWindow mainWindow;

        [Resource]
        private InstallFinish install_finish;

        public InstallProcess()
        {
            InitializeComponent();
        }

        public void StartInstall()
        {
            // Regist runs here rather than on the UI thread, so the window stays responsive while
            // it works. ShowMsg starts its own thread and returns at once.
            new Thread(() =>
            {
                isInstall = true;
                ShowMsg();
                Regist();
            }).Start();
        }

        /// <summary>
        /// 显示滚动信息
        /// </summary>
        public void ShowMsg()
        {
            new Thread(() =>
            {
                while (isInstall)
                {
                    // Each multiple of 550 pauses three seconds, so each 550-pixel segment stays
                    // still. Between pauses the offset moves 10 pixels every 13 ms: from 10 to 540
                    // takes 54 steps, about 0.7 s.
                    if (showIndex%550 == 0)
                    {
                        Thread.Sleep(3000);
                        // After eight segments (8 × 550 = 4400) the view jumps back to 0. The line
                        // below then moves it to 10.
                        if (showIndex == 4400)
                        {
                            showIndex = 0;
                            Dispatcher.Invoke(() => { showinstallmsg.ScrollToHorizontalOffset(showIndex); });
                        }
                    }
                    else
                    {
                        Thread.Sleep(13);
                    }
                    showIndex += 10;
                    Dispatcher.Invoke(() => { showinstallmsg.ScrollToHorizontalOffset(showIndex); });
                }
            }).Start();
        }

        /// <summary>
        /// 下载安装资源
        /// </summary>
        /// <param name="errmsg"></param>
        /// <returns></returns>
        private bool DownloadInstallResource(ref string errmsg)
        {
            try
            {
                if (string.IsNullOrEmpty(App.installPath))
                {
                    errmsg = "请选择安装路径";
                    return false;
                }
                // The zip is written inside the install folder and deleted after extraction.
                var zipPath = App.installPath + "\\resource.zip";
                using var fileStream = new FileStream(zipPath, FileMode.Create, FileAccess.Write);
                var param = "subject=QQpicWizard&fileName=resource.zip";
                using var httpRsp = HttpUtil.HttpPost("/file/srcdownload", param);
                if (httpRsp == null)
                {
                    MessageBox.Show("连接服务器超时,请检查网络！", "抠抠图像精灵");
                    Process.GetCurrentProcess().Kill();
                }
                // ContentLength is -1 when the server sends no length. The check below then keeps
                // progress at 0.
                var totalBytes = httpRsp.ContentLength;

                using (var ns = httpRsp.GetResponseStream())
                {
                    //设置超时时间
                    ns.ReadTimeout = 10000;

                    long currentDownloadCounter = 0;
                    const int readSize = 1024;
                    var buffer = new byte[readSize];
                    var bytes = ns.Read(buffer, 0, readSize);
                    while (bytes > 0)
                    {
                        currentDownloadCounter = currentDownloadCounter + bytes;
                        // Maps the download onto 0–95%. For example, 512,000 of 1,024,000 bytes
                        // gives 512000 × 95 / 1024000 = 47 (integer division).
                        var per = totalBytes > 0 ? currentDownloadCounter*95/totalBytes : 0;
                        ShowInstallMsg(per);

                        fileStream.Write(buffer, 0, bytes);
                        bytes = ns.Read(buffer, 0, readSize);
                    }
                }
                // The zip must be fully written and closed before ExtractToDirectory opens it. A
                // using var would only dispose the stream at the end of the method.
                fileStream.Flush();
                fileStream.Close();
                //解压文件
                System.IO.Compression.ZipFile.ExtractToDirectory(zipPath, App.installPath);
                var resourcePath = App.installPath + "\\resource";
                var dest = App.installPath;
                // Copies the contents of the extracted resource folder up into the install root,
                // then removes the zip and that folder.
                FileUtil.CopyAllToDir(resourcePath, dest);
                File.Delete(zipPath);
                FileUtil.DeleteDir(resourcePath);
                // Stops at 99 and leaves the last step to Regist, which sets 100 after
                // registration.
                ShowInstallMsg(99);
                return true;
            }
            catch (WebException)
            {
                MessageBox.Show("连接服务器超时,请检查网络！", "抠抠图像精灵");
                Process.GetCurrentProcess().Kill();
                return false;
            }
            catch (Exception)
            {
                // Any other failure, such as an extraction error, is reported back to Regist
                // through errmsg.
                errmsg = "下载资源异常";
                return false;
            }
        }

        /// <summary>
        /// 安装程序
        /// </summary>
        public void Regist()
        {
            #region 处理用户目录中的数据文件

            if (Directory.Exists(App.dataPath))
            {
                //上次安装残存的文件
            }

            #endregion

            //这一步的目的是删除用户上次的卸载项
            var oldinstallPath = Utils.getRegValue("InstallLocation", null);

            // A registry value from an earlier install means its run entry and shortcut are
            // removed before reinstalling.
            if (!string.IsNullOrEmpty((string) oldinstallPath))
            {
                Utils.DeleteRun();
                Thread.Sleep(100);
                Utils.DeleteShortcut();
                Thread.Sleep(100);
            }
            // Deletes the existing target folder so extraction starts in an empty directory.
            if (!string.IsNullOrEmpty(App.installPath) && Directory.Exists(App.installPath)) //强制删除已经安装的程序
            {
                FileUtil.DeleteDir(App.installPath);
            }

            if (!Directory.Exists(App.installPath)) Directory.CreateDirectory(App.installPath);
            var errmsg = "";
            var downloadResult = DownloadInstallResource(ref errmsg);
            if (!downloadResult)
            {
                //下载失败，给出提示
                mainWindow.ShowToast(errmsg);
                Process.GetCurrentProcess().Kill();
            }
            #region 获取软件版本

            //获取软件版本
            var fileVersion = FileVersionInfo.GetVersionInfo(App.installPath + "\\QQpicWizard.exe");
            // Reads the version from the extracted executable's file version resource.
            App.version = fileVersion.ProductVersion;

            #endregion

            #region 添加当前目录的写/读权限到当前用户

            //添加当前目录的写/读权限到当前用户
            Utils.AddSecurityControllToDir(App.installPath);

            #endregion

            #region 注册到系统

            //注册到系统
            Utils.AddAppReg();

            #endregion

            #region 创建桌面快捷方式

            //创建桌面快捷方式
            Utils.CreateShortcut();

            ShowInstallMsg(100);
            // Stops the scroll loop after its current pass. Navigation must go through Dispatcher
            // because this code runs on the install thread.
            isInstall = false;
            Dispatcher.Invoke(() => { mainWindow.switchpage.Navigate(install_finish); });

            #endregion
        }

        /// <summary>
        /// 显示安装百分比
        /// </summary>
        /// <param name="per"></param>
        private void ShowInstallMsg(long per)
        {
            // Invoke blocks the download loop until the UI has updated each chunk's progress.
            Dispatcher.Invoke(() =>
            {
                Progress.Value = per;
                install_msg.Text = "正在安装(" + per + "%)，请稍后...";
            });
        }
    }
}
