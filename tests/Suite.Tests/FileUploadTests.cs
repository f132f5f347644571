/*
 * Drives the upload window end to end against a local CloudDocServer on a free port. The
 * constructor points the upload helper at that server and the handoff pipe at a port-specific
 * name. Start parses a JSON handoff through Program.initConfig and shows MainForm. WaitForRows
 * then pumps messages until the list holds the expected rows, all finished, and Uploaded reads
 * what the server stored. Dispose leaves through the tray menu's exit handler before it stops the
 * server. The last test drives FileUploadManager directly against a listener that never answers.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using CloudDocService;
using fileUploadUi;
using fileUploadUi.FileUpload;
using fileUploadUi.Main;
using fileUploadUi.Util;
using WUL.Ctrls;
using Xunit;
using ZALRELIN.Device;

namespace Suite.Tests
{
    public class FileUploadTests : IDisposable
    {
        private readonly string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly CloudDocServer server;
        private MainForm form;

        public FileUploadTests()
        {
            // Binding port 0 lets the OS pick an unused port, which FreePort releases again before
            // the server binds it.
            int port = FreePort();
            server = new CloudDocServer(port, data);
            server.Start();
            fileUploadHelper.ServiceUrl = "http://127.0.0.1:" + port + "/";
            // Naming the pipe after the port gives each test instance its own pipe.
            ProcessShareData.PipeName = "fileUploadUiTest_" + port;
            // Posted work then goes through this thread's message queue, so it runs when
            // WaitForRows calls Application.DoEvents.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            if (form != null && !form.IsDisposed)
            {
                // Leaves through the same exit handler that ExitStopsListeningForHandoffs shows
                // disposing the form.
                Invoke(form, "contextMenuStrip1_Click");
            }
            server.Stop();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void Invoke(object target, string method)
        {
            // Calls a private handler by name with a null sender; if no such non-public instance
            // method exists, GetMethod yields null and the call throws NullReferenceException.
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        private static string Handoff(string file, string token = "secret")
        {
            // Backslashes are doubled so a Windows path stays a valid JSON string, e.g. C:\a.doc
            // becomes C:\\a.doc; tokenId 42 names the folder Uploaded reads from.
            return "{\"token\":\"" + token + "\",\"uid\":1,\"tokenId\":42,\"cloudType\":1,\"filePath\":\"" + file.Replace("\\", "\\\\") + "\",\"languageCode\":\"en_US\"}";
        }

        private static string NewFile(int size)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".doc");
            byte[] bytes = new byte[size];
            // Seeding Random with the size makes the bytes repeatable for a given size.
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(file, bytes);
            return file;
        }

        /// <summary>
        /// Starts the window as Program does with the handoff.
        /// </summary>
        private void Start(string handoff)
        {
            Assert.True(Program.initConfig(handoff));
            form = new MainForm();
            form.Show();
        }

        private UploadListItem[] Rows()
        {
            var list = (GFlowLayoutPanel)typeof(MainForm).GetField("FLP_UploadList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            // Cast throws if the list holds any child that is not an UploadListItem.
            return list.GControls.Cast<UploadListItem>().ToArray();
        }

        private UploadListItem[] WaitForRows(int count)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end)
            {
                // Runs the queued window messages, which this polling loop would otherwise keep
                // waiting.
                Application.DoEvents();
                UploadListItem[] rows = Rows();
                // Returns only when the count matches and every row has reached Success or
                // Failure; otherwise it polls again until 20 seconds pass.
                if (rows.Length == count && rows.All(row => row.State == UploadListItem.UploadState.Success || row.State == UploadListItem.UploadState.Failure))
                {
                    return rows;
                }
                Thread.Sleep(20);
            }
            // Lists each row's state so a timeout shows where the upload stalled.
            throw new TimeoutException("rows: " + string.Join(", ", Rows().Select(row => row.State)));
        }

        private byte[] Uploaded(string file)
        {
            // The server keeps the file under the data directory in 42_Other, built from the
            // handoff's tokenId.
            return File.ReadAllBytes(Path.Combine(data, "42_Other", Path.GetFileName(file)));
        }

        [Fact]
        public void StartUploadsTheHandedOverFile()
        {
            string file = NewFile(300000);
            Start(Handoff(file));
            Assert.Equal(UploadListItem.UploadState.Success, WaitForRows(1)[0].State);
            Assert.Equal(File.ReadAllBytes(file), Uploaded(file));
        }

        [Fact]
        public void SecondHandoffShowsTheHiddenWindowAndUploadsOnTop()
        {
            string first = NewFile(1000);
            string second = NewFile(2000);
            Start(Handoff(first));
            WaitForRows(1);
            // The close button hides the window instead of disposing it.
            Invoke(form, "Btn_Close_Click");
            Assert.False(form.Visible);
            // Sends the handoff over the pipe as a second launch would; true means the running
            // window took it.
            Assert.True(ProcessShareData.Send(Handoff(second)));
            UploadListItem[] rows = WaitForRows(2);
            Assert.True(form.Visible);
            // rows[0] is the second file, so a new upload goes to the top of the list.
            Assert.Equal(UploadListItem.UploadState.Success, rows[0].State);
            Assert.Equal(File.ReadAllBytes(second), Uploaded(second));
        }

        [Fact]
        public void EmptyTokenEndsInFailureAndDeleteRemovesTheRow()
        {
            string file = NewFile(1000);
            Start(Handoff(file, ""));
            UploadListItem row = WaitForRows(1)[0];
            Assert.Equal(UploadListItem.UploadState.Failure, row.State);
            Assert.False(File.Exists(Path.Combine(data, "42_Other", Path.GetFileName(file))));
            // OnClick is protected, so it is reached through reflection; Single requires the row
            // to hold exactly one GButton.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(row.GControls.OfType<GButton>().Single(), new object[] { EventArgs.Empty });
            Assert.Empty(Rows());
        }

        [Fact]
        public void ExitStopsListeningForHandoffs()
        {
            Start(Handoff(NewFile(1000)));
            WaitForRows(1);
            Invoke(form, "contextMenuStrip1_Click");
            Assert.True(form.IsDisposed);
            // Once the window has exited, nothing listens on the pipe, and Send returns false.
            Assert.False(ProcessShareData.Send(Handoff(NewFile(1000))));
        }

        [Fact]
        public void InitConfigRefusesUnreadableTextAndMissingFile()
        {
            Assert.False(Program.initConfig("not json"));
            Assert.False(Program.initConfig(""));
            // A well-formed handoff is still refused when its file does not exist.
            Assert.False(Program.initConfig(Handoff("/no/such/file.doc")));
        }

        [Fact]
        public void CancelledTaskDoesNotComplete()
        {
            // A listener that never answers keeps the upload running until it is cancelled.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/upload/x";
            bool finished = false;
            // 8 << 20 is 8,388,608 bytes; the task is started and cancelled by the same id, -7.
            FileUploadTask task = FileUploadManager.Instance.StartTask(-7, new Url(url), new FileInfo(NewFile(8 << 20)), "secret");
            task.Finished += (sender, error) => finished = true;
            Thread.Sleep(300);
            FileUploadManager.Instance.CancelTask(-7);
            // The second of waiting gives a late Finished time to fire before the assertion.
            Thread.Sleep(1000);
            silent.Stop();
            Assert.False(finished);
            Assert.Equal(AsyncTaskState.Cancelled, task.State);
            Assert.DoesNotContain(task, FileUploadManager.Instance.GetFileUploadsTask());
        }
    }
}
