using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BRADERA.GUI;
using BRADERA.PacketProcess;
using Xunit;

namespace BRADERA.Tests
{
    /// <summary>
    /// Downloads and uploads through the transfer window's own path (AddDownList / AddUPList, then
    /// NextTransfer) against the stand-in server. A plain file download is in ServerTest.
    /// </summary>
    public class TransferTest
    {
        static byte[] Bytes(int n) { var b = new byte[n]; new Random(n).NextBytes(b); return b; }

        // Starts the stand-in server, logs in as its admin, runs the test (files go to server.Files, local
        // files to save) and logs out. Message boxes are closed as they come.
        static void Run(Action<App, ListView.ListViewItemCollection, StandInServer, string> test)
        {
            App app;
            using (var server = new StandInServer())
            using (ChatForm form = TestApp.CreateMainWindow(out app))
            using (var closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f.GetType().Name.Contains("MessageBox")) f.Close(); };
                closer.Start();
                app.Setting.AutoResumeCheck = true;
                app.Connect("127.0.0.1:" + server.Port, "admin", "admin", "tester", 0);
                string save = Directory.CreateDirectory(Path.Combine(server.Data, "save")).FullName;
                try { test(app, app.FiletransferForm.GetTransferItem(), server, save); }
                finally { app.Disconnect(); }
            }
        }

        static bool All(ListView.ListViewItemCollection items, FileTransferForm.ListState state)
        {
            return items.Cast<ListViewItem>().All(i => i.ImageIndex == (int)state);
        }

        // The file window's download of a folder lists it, makes its subfolders here and queues every file.
        [Fact]
        public void FolderDownloadFetchesTheWholeTree()
        {
            Run((app, items, server, save) =>
            {
                Directory.CreateDirectory(Path.Combine(server.Files, "dir", "sub"));
                File.WriteAllText(Path.Combine(server.Files, "dir", "a.txt"), "a");
                File.WriteAllText(Path.Combine(server.Files, "dir", "sub", "b.txt"), "b");
                using (var files = new FileListForm(":", app))
                {
                    files.Show();
                    var view = (ListView)TestApp.Get(files, "FileViewBox");
                    TestApp.WaitFor(() => view.Items.Count == 1, 500);
                    view.Items[0].Selected = true;
                    TestApp.Call(files, "RequestDownLoad", save);
                    TestApp.WaitFor(() => items.Count == 2 && All(items, FileTransferForm.ListState.DownLoadComplete), 500);
                }
                Assert.Equal("a", File.ReadAllText(Path.Combine(save, "dir", "a.txt")));
                Assert.Equal("b", File.ReadAllText(Path.Combine(save, "dir", "sub", "b.txt")));
            });
        }

        // A transfer is handed over while the transfer window's handler waits for the UI thread, which may
        // then be subscribing for a folder download's next listing: that must not wait for the handover.
        [Fact]
        public void HandingOverATransferLeavesTheEventsOpen()
        {
            var channel = new EventChannel();
            bool subscribed = false;
            channel.AddTransfer += (serial, file, socket) =>
            {
                var ui = new Thread(() => channel.FileList += (n, list) => { });
                ui.Start();
                subscribed = ui.Join(3000);
            };
            channel.OnAddTransfer(1, null, null);
            Assert.True(subscribed);
        }

        [Fact]
        public void UploadReachesTheServer()
        {
            Run((app, items, server, save) =>
            {
                var data = Bytes(70000);
                string local = Path.Combine(save, "up.bin"), remote = Path.Combine(server.Files, "up.bin");
                File.WriteAllBytes(local, data);
                app.FiletransferForm.AddUPList(new[] { local }, ":", null);
                app.FiletransferForm.NextTransfer();
                TestApp.WaitFor(() => All(items, FileTransferForm.ListState.UPLoadComplete) && File.Exists(remote), 500);
                Assert.True(All(items, FileTransferForm.ListState.UPLoadComplete));
                Assert.Equal(data, File.ReadAllBytes(remote));
            });
        }

        // The .hpf's length is sent as the resume offset and the rest is appended to it.
        [Fact]
        public void ResumedDownloadAppendsTheRestToThePartFile()
        {
            Run((app, items, server, save) =>
            {
                // The part already here differs from the server's copy, so only a resumed transfer keeps it.
                byte[] data = Bytes(60000), part = Bytes(25000);
                File.WriteAllBytes(Path.Combine(server.Files, "resume.bin"), data);
                File.WriteAllBytes(Path.Combine(save, "resume.bin.hpf"), part);
                app.FiletransferForm.AddDownList(new[] { ":resume.bin" }, save, data.Length);
                app.FiletransferForm.NextTransfer();
                TestApp.WaitFor(() => All(items, FileTransferForm.ListState.DownLoadComplete), 500);
                Assert.Equal(part.Concat(data.Skip(part.Length)), File.ReadAllBytes(Path.Combine(save, "resume.bin")));
            });
        }

        [Fact]
        public void FailedRequestRemovesTheRowAndTheEmptyPartFile()
        {
            Run((app, items, server, save) =>
            {
                app.FiletransferForm.AddDownList(new[] { ":missing.bin" }, save, 10);
                app.FiletransferForm.NextTransfer();
                Assert.True(File.Exists(Path.Combine(save, "missing.bin.hpf")));
                TestApp.WaitFor(() => items.Count == 0, 500);
                Assert.Empty(items);
                Assert.False(File.Exists(Path.Combine(save, "missing.bin.hpf")));
            });
        }

        // The part file is gone when the download completes (the completion waits for the UI thread, which
        // the test holds): the row completes and nothing is named after it. Should the rename still be
        // retrying after 10 s, the part file is put back so that the test ends.
        [Fact]
        public void ADownloadWhosePartFileIsGoneStillCompletes()
        {
            Run((app, items, server, save) =>
            {
                var data = Bytes(40000);
                string part = Path.Combine(save, "gone.bin.hpf");
                File.WriteAllBytes(Path.Combine(server.Files, "gone.bin"), data);
                app.FiletransferForm.AddDownList(new[] { ":gone.bin" }, save, data.Length);
                app.FiletransferForm.NextTransfer();
                for (int i = 0; i < 250 && !(File.Exists(part) && new FileInfo(part).Length == data.Length); i++) Thread.Sleep(20);
                File.Delete(part);
                bool putBack = false;
                var watchdog = new System.Threading.Timer(_ => { putBack = true; File.WriteAllBytes(part, data); }, null, 10000, Timeout.Infinite);
                TestApp.WaitFor(() => All(items, FileTransferForm.ListState.DownLoadComplete), 500);
                watchdog.Dispose();
                Assert.False(putBack);
                Assert.True(All(items, FileTransferForm.ListState.DownLoadComplete));
                Assert.Empty(Directory.GetFiles(save));
            });
        }

        // With the queue setting one transfer runs at a time; each completion starts the next.
        [Fact]
        public void QueueStartsOneDownloadAtATime()
        {
            Run((app, items, server, save) =>
            {
                var data = Bytes(30000);
                File.WriteAllBytes(Path.Combine(server.Files, "q1.bin"), data);
                File.WriteAllBytes(Path.Combine(server.Files, "q2.bin"), data);
                app.Setting.QueCheck = true;
                app.FiletransferForm.AddDownList(new[] { ":q1.bin", ":q2.bin" }, save, data.Length);
                app.FiletransferForm.NextTransfer();
                Assert.Equal(new[] { (int)FileTransferForm.ListState.DownLoading, (int)FileTransferForm.ListState.DownLoadWaiting },
                    items.Cast<ListViewItem>().Select(i => i.ImageIndex).ToArray());
                TestApp.WaitFor(() => All(items, FileTransferForm.ListState.DownLoadComplete), 500);
                Assert.True(All(items, FileTransferForm.ListState.DownLoadComplete));
            });
        }
    }
}
