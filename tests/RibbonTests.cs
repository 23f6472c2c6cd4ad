/*
 * These xUnit tests drive the add-in through RunningHost, which opens a deck in a window on a
 * shared UI thread and finds and clicks its controls by their text. The saved address lives in
 * ezslide.resource under TEMP, so most tests delete it first to start from the default address.
 * Tests then check visible controls, files the add-in writes or uploads, and windows it opens. The
 * upload test also starts a local FTP server on a free port and stops it in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FenneVo.Tests
{
    public class RibbonTests
    {
        static readonly string Temp = Environment.GetEnvironmentVariable("TEMP");
        static readonly string ResourceFile = Path.Combine(Temp, "ezslide.resource");

        [Fact]
        public void StartShowsTheDefaultAddressAndMakesTheSlidesFolder()
        {
            // Removing the saved address and the slides folder makes both the default button text
            // and the folder's creation observable.
            File.Delete(ResourceFile);
            if (Directory.Exists(Path.Combine(Temp, "EZSlides")))
                Directory.Delete(Path.Combine(Temp, "EZSlides"), true);

            using (var host = new RunningHost(Deck.TwoSlides()))
            {
                Assert.NotNull(host.Find<TabPage>(t => t.Text == "AlmeVel"));
                Assert.NotNull(host.Find<Button>(b => b.Text == "Send : recipient@mail.example"));
                Assert.True(Directory.Exists(Path.Combine(Temp, "EZSlides")));
            }
        }

        [Fact]
        public void AnAddressSetBeforeCloseIsRestoredAtTheNextStartAndAnUnsavedPresentationIsNotSent()
        {
            File.Delete(ResourceFile);
            // A null deck means no saved presentation, so the send has nothing to upload; only the
            // address is kept.
            using (var host = new RunningHost(null))
            {
                host.SendTo("saved@b.example");
                // WaitForForm also closes the window it finds, which lets Dispose see the main
                // window enabled again.
                Assert.True(host.WaitForForm("AlmeVel"));
            }

            // This second host reads the address that the first wrote to the resource file before
            // it closed.
            using (var host = new RunningHost(null))
                Assert.NotNull(host.Find<Button>(b => b.Text == "Send : saved@b.example"));
        }

        [Fact]
        public void SendWithNoAddressOpensThePane()
        {
            File.Delete(ResourceFile);
            using (var host = new RunningHost(Deck.TwoSlides()))
            {
                host.Click("Send : recipient@mail.example");
                Assert.NotNull(host.Find<GroupBox>(g => g.Text == "AlmeVel Action Panel" && g.Visible));
                Assert.NotNull(host.Find<TextBox>(t => t.Text == "Prease type email address here ..."));
            }
        }
    
        [Fact]
        public void SaveToFileLeavesTheStepsInTheAlmevelFolderAndClosesTheProgressWindow()
        {
            string deck = Deck.TwoSlides();
            string saved = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Almevel", Path.ChangeExtension(Path.GetFileName(deck), "ezs"));
            Directory.CreateDirectory(Path.GetDirectoryName(saved));
            // An existing file means File.Exists is true from the start, so the loop below also
            // waits for every frmProg window to close.
            File.WriteAllText(saved, "an earlier save");
            using (var host = new RunningHost(deck))
            {
                host.Click("Save To File");
                // OpenForms is read through On so the check runs on the UI thread; Until polls
                // every 100 ms for up to 60 seconds.
                Assert.True(RunningHost.Until(() => File.Exists(saved) && !host.On(() => Application.OpenForms.OfType<frmProg>().Any())));
            }
            using (ZipArchive zip = ZipFile.OpenRead(saved))
                Assert.Equal(new[] { "2.jpg", "3.jpg", "4.jpg", "5.jpg" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n));
            File.Delete(saved);
        }

        [Fact]
        public void SendReportsAFailedUploadAndUploadsTheFileAndRenamesIt()
        {
            // A random temp folder with an output subfolder; root is its parent, which becomes the
            // FTP server's home.
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "output")).Parent.FullName;
            // Binding to port 0 makes the system choose a free port, which is read and then
            // released for the server below.
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Properties.Settings.Default["ftpServer"] = "ftp://127.0.0.1:" + port;
            string deck = Deck.TwoSlides();
            File.Delete(ResourceFile);
            // Nothing listens on the port yet, so this first send is expected to end in a window
            // titled AlmeVel.
            using (var host = new RunningHost(deck))
            {
                host.SendTo("a@b.example");
                Assert.True(host.WaitForForm("AlmeVel"));
            }
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p {port} -w -d {root} -u sender -P secret") { UseShellExecute = false });
            try
            {
                Properties.Settings.Default["ftpUser"] = "sender";
                Properties.Settings.Default["ftpPassword"] = "secret";
                // The server process needs time to start, so connections are retried until one
                // succeeds.
                Assert.True(RunningHost.Until(() => Connects(port)));
                using (var host = new RunningHost(deck))
                {
                    host.Click("Send : a@b.example");
                    Assert.True(host.WaitForForm("Upload Complete"));
                }
                string folder = Path.Combine(root, "output", "a@b.example");
                // Exactly one file is expected, with the deck's name and an ezs extension.
                Assert.Equal(new[] { Path.ChangeExtension(Path.GetFileName(deck), "ezs") }, Directory.GetFiles(folder).Select(Path.GetFileName));
                using (ZipArchive zip = ZipFile.OpenRead(Directory.GetFiles(folder)[0]))
                    Assert.Equal(4, zip.Entries.Count);
            }
            finally
            {
                // Killing the server in finally stops it even when an assertion above fails.
                server.Kill();
            }
        }

        /// <summary>
        /// Returns true only if a TCP connection to the port opens; a refused connection throws
        /// SocketException and gives false.
        /// </summary>
        static bool Connects(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
