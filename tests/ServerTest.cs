/*
 * Each test starts a StandInServer, creates the main window the way TestApp does, connects over
 * loopback to the server's port and then asserts on the window. Replies arrive asynchronously, so
 * each check first pumps the message loop with TestApp.WaitFor and then asserts; WaitFor returns
 * quietly on timeout, which leaves the assert to report the failure.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BRADERA.GUI;
using Xunit;

namespace BRADERA.Tests
{
    /// <summary>
    /// The client's main and file windows against the stand-in server (bin/BradServer.exe).
    /// </summary>
    public class ServerTest
    {
        /// <summary>
        /// The window is shown before Connect and returned undisposed; the caller owns it.
        /// </summary>
        static ChatForm LogIn(StandInServer server, out App app)
        {
            var main = TestApp.CreateMainWindow(out app);
            main.Show();
            app.Connect("127.0.0.1:" + server.Port, "admin", "admin", "テスト", 128);
            return main;
        }

        [Fact]
        public void LoginShowsTheServerAndUserListAndChatComesBack()
        {
            using (var server = new StandInServer())
            {
                App app;
                using (var main = LogIn(server, out app))
                {
                    var users = (ListView)TestApp.Get(TestApp.Get(main, "userList"), "listView");
                    // 500 tries of 20 ms give the login up to about 10 s.
                    TestApp.WaitFor(() => users.Items.Count == 1, 500);
                    Assert.Equal("テスト", users.Items[0].Text);
                    // The title carries the server's name once logged in.
                    Assert.Equal("BradServer - BELREMEX", main.Text);

                    app.ChatSender.SendChat("こんにちは");
                    TestApp.WaitFor(() => main.ChatViewBox.Text.Contains("こんにちは"), 500);
                    // the nick right-aligned in 13 bytes (テスト is 6 in Shift_JIS), then ":  " and the text
                    Assert.Contains("\r\n       テスト:  こんにちは", main.ChatViewBox.Text);
                    app.Disconnect();
                }
            }
        }

        [Fact]
        public void AnEmptyLoginAsATrackerSendsItLogsInAsGuest()
        {
            using (var server = new StandInServer())
            {
                App app;
                using (var main = TestApp.CreateMainWindow(out app))
                {
                    main.Show();
                    // Empty login and password; the title is the only sign that the login was
                    // accepted.
                    app.Connect("127.0.0.1:" + server.Port, "", "", "ゲスト", 128);
                    TestApp.WaitFor(() => main.Text == "BradServer - BELREMEX", 500);
                    Assert.Equal("BradServer - BELREMEX", main.Text);
                    app.Disconnect();
                }
            }
        }

        [Fact]
        public void TheFileWindowListsAFolderAndItsDownloadButtonFetchesAFile()
        {
            using (var server = new StandInServer())
            {
                // The folder holds one file so that its count column reads (1).
                Directory.CreateDirectory(Path.Combine(server.Files, "sub"));
                File.WriteAllText(Path.Combine(server.Files, "sub", "x.bin"), "");
                // A Japanese name and Japanese contents check that both the listing and the
                // download keep non-ASCII text.
                File.WriteAllText(Path.Combine(server.Files, "読んで.txt"), "中身です");
                App app;
                using (LogIn(server, out app))
                using (var files = new FileListForm(":", app))
                {
                    files.Show();
                    var view = (ListView)TestApp.Get(files, "FileViewBox");
                    TestApp.WaitFor(() => view.Items.Count == 2, 500);
                    Assert.Equal(new[] { "sub", "(1)" }, new[] { view.Items[0].Text, view.Items[0].SubItems[1].Text });
                    Assert.Equal("読んで.txt", view.Items[1].Text);

                    // Set before the click; the test never calls NextTransfer, so the download has
                    // to start on its own.
                    app.Setting.AutoStartTransferCheck = true;
                    view.Items[1].Selected = true;
                    // ダウンロード saves into the settings' default folder, .\DownLoads, which the build makes.
                    TestApp.Call(files, "FDownLoadMenu_Click", null, EventArgs.Empty);
                    string got = Path.Combine(app.Setting.DownloadFolder, "読んで.txt");
                    TestApp.WaitFor(() => File.Exists(got), 500);
                    // The downloaded file is removed even on failure, because the download folder
                    // outlives the test.
                    try { Assert.Equal("中身です", File.ReadAllText(got)); }
                    finally { File.Delete(got); }
                    app.Disconnect();
                }
            }
        }
    }
}
