/*
 * Exercises the updater's download dialog against a small HttpListener on the loopback that serves
 * 300000 seeded random bytes. It also tests the main form's update check with the default web
 * proxy pointed at a closed port. Server picks a free port, streams each known file in 64 KB
 * chunks on a background thread, and answers 404 for any other path. WithDownloadForm runs a modal
 * dialog on the test thread while a Windows Forms timer, ticking inside that modal loop, finds the
 * download form and clicks its buttons. The download tests then compare the written file with the
 * served bytes, or check that Cancel left it partly written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using BulkSMSMailLoader;
using QUARITIX.Downloader;
using Xunit;

namespace BulkSMS.Tests
{
    /// <summary>
    /// The updater dialogs and the update check against an HTTP server on 127.0.0.1.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// 300000 bytes span five chunks of the server: four of 65536 bytes and one of 37856.
        /// </summary>
        readonly byte[] setup = new byte[300000];

        public UpdaterTests()
        {
            Directory.CreateDirectory(dir);
            // A fixed seed gives the same bytes on every run.
            new Random(3).NextBytes(setup);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // Serves each path with its bytes on 127.0.0.1, chunkDelay ms between 64 KB chunks; stops when disposed or after 60 s.
        sealed class Server : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            /// <summary>
            /// Closes the listener after 60 s, which ends the serving thread even if a test never
            /// disposes the server.
            /// </summary>
            readonly System.Threading.Timer stopper;
            public readonly string Root;

            public Server(Dictionary<string, byte[]> files, int chunkDelay)
            {
                // The root ends in '/', as HttpListener prefixes must; files are looked up by the
                // request's absolute path, such as /BulkSMSSetup.exe.
                Root = "http://127.0.0.1:" + FreePort() + "/";
                listener.Prefixes.Add(Root);
                listener.Start();
                stopper = new System.Threading.Timer(_ => listener.Close(), null, 60000, Timeout.Infinite);
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            // GetContext blocks until a request arrives and throws once the
                            // listener is closed, which the outer catch turns into the end of the
                            // thread.
                            HttpListenerContext c = listener.GetContext();
                            byte[] body;
                            if (!files.TryGetValue(c.Request.Url.AbsolutePath, out body))
                            {
                                c.Response.StatusCode = 404;
                                c.Response.Close();
                                continue;
                            }
                            // The length is set before any of the body is written, so the client
                            // knows the full size.
                            c.Response.ContentLength64 = body.Length;
                            // A client that disconnects mid-body makes Write throw; that request
                            // is dropped and the loop waits for the next one.
                            try
                            {
                                for (int i = 0; i < body.Length; i += 65536)
                                {
                                    c.Response.OutputStream.Write(body, i, Math.Min(65536, body.Length - i));
                                    // With chunkDelay 300, the 300000-byte file takes about 1.5 s:
                                    // five chunks, each followed by a 300 ms pause.
                                    Thread.Sleep(chunkDelay);
                                }
                                c.Response.Close();
                            }
                            catch (Exception) { }
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                // Stops the 60 s timer and closes the listener at once, ending the serving thread.
                stopper.Dispose();
                listener.Close();
            }
        }

        static int FreePort()
        {
            // Port 0 lets the system choose an unused port; the listener is then stopped so
            // HttpListener can bind that port.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Runs show() on this thread; each 100 ms act(open download form) may click its buttons. After 30 s every open form is closed.
        static void WithDownloadForm(Action show, Action<SingleDownloaderForm> act)
        {
            // After 30 s every open form is closed, so a stuck download cannot hang the test run.
            DateTime deadline = DateTime.Now.AddSeconds(30);
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
            closer.Tick += delegate
            {
                // Tick runs inside the modal loop of show(), so the download form can be found and
                // acted on while ShowDialog blocks.
                SingleDownloaderForm f = Application.OpenForms.OfType<SingleDownloaderForm>().FirstOrDefault();
                if (f != null && f.Visible)
                    act(f);
                if (DateTime.Now > deadline)
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                        open.Close();
            };
            closer.Start();
            try { show(); }
            finally { closer.Dispose(); }
        }

        static Button FormButton(Form f, string text)
        {
            // First throws when no direct child button has exactly that text.
            return f.Controls.OfType<Button>().First(b => b.Text == text);
        }

        [Fact]
        public void UpdaterDownloadsTheFileIntoTheChosenFolder()
        {
            using (Server server = new Server(new Dictionary<string, byte[]> { { "/BulkSMSSetup.exe", setup } }, 0))
            {
                frmUpdateSMS update = new frmUpdateSMS(server.Root + "BulkSMSSetup.exe", dir, false);
                // OK is clicked only once it is enabled; the tick repeats every 100 ms until then.
                WithDownloadForm(() => update.ShowDialog(), f =>
                {
                    Button ok = FormButton(f, "OK");
                    if (ok.Enabled)
                        ok.PerformClick();
                });

                // The file lands in the chosen folder under the same name as in the URL, byte for
                // byte.
                Assert.True(update.DownloadCompleted);
                Assert.Equal(Path.Combine(dir, "BulkSMSSetup.exe"), update.DownloadingTo);
                Assert.Equal(setup, File.ReadAllBytes(update.DownloadingTo));
            }
        }

        [Fact]
        public void CancelStopsTheUpdaterDownload()
        {
            using (Server server = new Server(new Dictionary<string, byte[]> { { "/BulkSMSSetup.exe", setup } }, 300))
            {
                string file = Path.Combine(dir, "BulkSMSSetup.exe");
                frmUpdateSMS update = new frmUpdateSMS(server.Root + "BulkSMSSetup.exe", dir, false);
                WithDownloadForm(() => update.ShowDialog(), f =>
                {
                    // Cancel is clicked as soon as any bytes are on disk.
                    if (File.Exists(file) && new FileInfo(file).Length > 0)
                        FormButton(f, "Cancel").PerformClick();
                });
                // Waiting 2 s outlasts the roughly 1.5 s an uncancelled transfer needs, so a
                // download that kept going would reach full length and fail the range check.
                Thread.Sleep(2000);

                Assert.False(update.DownloadCompleted);
                // The file must hold some bytes, but fewer than all 300000.
                Assert.InRange(new FileInfo(file).Length, 1, setup.Length - 1);
            }
        }

        [Fact]
        public void UpdateCheckFromTheMenuSaysWhenTheUpdateServerCannotBeReached()
        {
            // The vendor's URL goes through the proxy setting, here a closed port on 127.0.0.1. (Under the test host
            // Application.StartupPath is the host's folder, which has no local update file, so only this branch is reached.)
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + FreePort());
            List<string> seen = new List<string>();
            try
            {
                // Answer's callback records each message form it is given as its caption plus the
                // value of its private msgbox_text field.
                using (GalteDor.frmMainSMSMailEditor f = FormAccess.Window())
                using (FormAccess.Answer(form =>
                {
                    seen.Add(form.Text + ": " + FormAccess.Get<string>(form, "msgbox_text"));
                    return false;
                }))
                    FormAccess.Call(f, "menuHelp_CheckForUpdate_ItemClick", null, null);
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
            // Exactly one message is expected: the No Updates box with the unreachable-server
            // text.
            Assert.Equal(new[] { "No Updates: Ours servers are not available for now. Please make sure you are connected to the Internet and try again." }, seen);
        }
    }
}
