/*
 * Starts the Python update server script as a child process on a free port, serving a temp folder
 * filled with an ad link, an ad image, a program file with an old write time and a sound set
 * installer, then points the UpdateServer app setting at it. Each test opens the main window
 * through FormHost and checks the ad, Upgrade Check, Sound Download or server-down path by control
 * text, images and colors. xUnit builds a new instance per test, so every test gets its own folder
 * and server, and Dispose undoes all of it.
 */
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.Net.Sockets;
using WinFormsApp1.codes;
using Xunit;

namespace WinFormsApp1.Tests
{
    // Upgrade Check, Sound Download and the ad against the update server's stand-in
    // (stubs/update_server.py), started here on a free port and serving a folder of the test's own.
    public class UpgradeTests : IDisposable
    {
        const string AdLink = "www.ads.example_page.php-id=7";
        static readonly byte[] SoundSet = System.Text.Encoding.ASCII.GetBytes("sound set installer, as served");
        /// <summary>
        /// A Guid in the name keeps each instance's folder apart from any other run's.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "updates-" + Guid.NewGuid().ToString("N"));
        readonly string setting;
        readonly Process server;

        public UpgradeTests()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "adlink.txt"), AdLink);
            // One red pixel at (5, 5) lets the ad test confirm the box shows this very image.
            using (var image = new Bitmap(242, 50))
            {
                image.SetPixel(5, 5, Color.Red);
                image.Save(Path.Combine(folder, "adimage.png"), ImageFormat.Png);
            }
            File.WriteAllBytes(Path.Combine(folder, "promaker.exe"), new byte[] { 1, 2, 3 });
            // An old write time makes the served program look older than the local one, so Upgrade
            // Check takes its no-download branch.
            File.SetLastWriteTime(Path.Combine(folder, "promaker.exe"), new DateTime(2001, 2, 3));
            File.WriteAllBytes(Path.Combine(folder, "soundset.exe"), SoundSet);

            // Port 0 lets the OS choose a free port, and the listener is stopped again so the
            // server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The script is found by climbing five levels up from the test output directory to the
            // stubs folder.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/update_server.py"));
            server = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" \"{folder}\" {port}") { UseShellExecute = false, RedirectStandardOutput = true });
            server.StandardOutput.ReadLine(); // "serving …" once it listens
            // The previous UpdateServer value is kept so Dispose can write it back.
            setting = PointSettingAt("http://127.0.0.1:" + port + "/");
        }

        // The test dll's own config holds UpdateServer (the program reads it afresh each time).
        static string PointSettingAt(string url)
        {
            // Saves the change to the config file and returns the old value, so the same method
            // serves both to set and to restore.
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            string was = config.AppSettings.Settings["UpdateServer"].Value;
            config.AppSettings.Settings["UpdateServer"].Value = url;
            config.Save();
            return was;
        }

        public void Dispose()
        {
            // The server is killed only if still running, because one test kills it itself, and
            // WaitForExit makes sure it is gone before its folder is deleted.
            PointSettingAt(setting);
            if (!server.HasExited) server.Kill();
            server.WaitForExit();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AdAtStartShowsServedImageAndClickGoesToBrowser()
        {
            using (var host = new FormHost())
            {
                var box = host.Get<PictureBox>("adpictureBox2");
                Assert.Equal(new Size(242, 50), host.Ui(() => box.Image.Size));
                Assert.Equal(Color.Red.ToArgb(), host.Ui(() => ((Bitmap)box.Image).GetPixel(5, 5).ToArgb()));
                Assert.Equal(AdLink, host.Field<Upgraderoutine>("upgrader").adlink);
                // Mono has no browser here: the launch fails and says so in richTextBox1.
                host.Ui(() => typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty }));
                Assert.StartsWith("웹 브라우저를 열 수 없습니다: ", host.Text("richTextBox1"));
            }
        }

        [Fact]
        public void UpgradeCheckWithOlderServerFileLogsBothDatesWithoutAsking()
        {
            using (var host = new FormHost())
            {
                host.Click("UpgradeCheckBtn");
                string log = host.Text("errortxt");
                Assert.Contains("serverDate : 20010203", log);
                // The program's own file, not mono's.
                Assert.Contains("currentTime : " + new FileInfo(Application.ExecutablePath).CreationTime.ToString("yyyyMMdd"), log);
                Assert.DoesNotContain("서버파일이 최신입니다", log);
                // The Folder button is expected red after Upgrade Check here, as in the
                // server-down test.
                Assert.Equal(Color.Red, host.Ui(() => host.Get<Button>("folderbtn").BackColor));
            }
        }

        [Fact]
        public void SoundDownloadFetchesSoundsetExe()
        {
            // With no local soundset.exe, the server's copy counts as newer, so the program asks
            // before downloading.
            File.Delete("soundset.exe");
            using (var host = new FormHost())
            {
                // No local soundset.exe, so the server's is newer and the program asks: answer Yes.
                host.Form.BeginInvoke((Action)(() => host.Get<Button>("SoundDownBtn").PerformClick()));
                Form question = null;
                // Polls the open forms until the visible question box with this caption appears.
                host.WaitFor(() => (question = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "업그레이드 알림" && f.Visible)) != null);
                // Setting DialogResult closes the modal box and returns Yes to the waiting
                // handler.
                host.Ui(() => question.DialogResult = DialogResult.Yes);
                // The bytes are compared only after this completion text appears in errortxt.
                host.WaitFor(() => host.Text("errortxt") == "press  Folder button for load sound set");
                Assert.Equal(SoundSet, File.ReadAllBytes("soundset.exe"));
            }
            // Removes the downloaded file so later tests and runs start without it.
            File.Delete("soundset.exe");
        }

        [Fact]
        public void ServerNotRunningIsLoggedAndTheWindowGoesOn()
        {
            // With the server gone before the window opens, both the startup ad fetch and Upgrade
            // Check fail to connect.
            server.Kill();
            server.WaitForExit();
            using (var host = new FormHost())
            {
                // Once the ad failure is logged, the picture box must still have no image.
                host.WaitFor(() => host.Text("errortxt").Contains("ad : "));
                Assert.Null(host.Ui(() => host.Get<PictureBox>("adpictureBox2").Image));
                host.Click("UpgradeCheckBtn");
                // The connection failure shows up in the log by its exception type name.
                Assert.Contains("System.Net.WebException", host.Text("errortxt"));
                Assert.Equal(Color.Red, host.Ui(() => host.Get<Button>("folderbtn").BackColor));
            }
        }
    }
}
