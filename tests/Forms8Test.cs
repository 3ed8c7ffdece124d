/*
 * Drives the client's windows through their menu and button handlers against a local server, a
 * test at a time, and checks the server's folder or the windows' text for the result. Run gives
 * each test a fresh server and a main window logged in as admin, and it disconnects even when the
 * test throws. Opened, Click, Type and Text reach forms and controls by their member names through
 * TestApp. The version test does not use that server: its own one-shot HTTP listener serves a page
 * that names a newer version.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BRADERA.GUI;
using Xunit;

namespace BRADERA.Tests
{
    /// <summary>
    /// The flat news, file info / delete / new folder, account and version windows, each through the
    /// path its menu takes, against the stand-in server (the version check against a local page).
    /// </summary>
    public class Forms8Test
    {
        // Logs in to a fresh stand-in server as its admin with the main window's handle made (replies
        // reach the windows through BeginInvoke), runs the test and logs out.
        static void Run(Action<App, ChatForm, StandInServer> test)
        {
            App app;
            // The form is disposed before the server, and Disconnect in the finally block runs
            // before both, so the server is still up when the client leaves.
            using (var server = new StandInServer())
            using (ChatForm form = TestApp.CreateMainWindow(out app))
            {
                // Only reading the property matters: it creates the handle. The value itself is
                // unused.
                var handle = form.Handle;
                // The fourth argument, "tester", is the name that later heads a posted news item
                // ("From tester").
                app.Connect("127.0.0.1:" + server.Port, "admin", "admin", "tester", 0);
                try { test(app, form, server); }
                finally { app.Disconnect(); }
            }
        }

        /// <summary>
        /// Polls until a form of type T is open and hands back the first one found. The assignment
        /// inside the lambda carries that form out to the caller.
        /// </summary>
        static T Opened<T>() where T : Form
        {
            T form = null;
            TestApp.WaitFor(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault()) != null);
            return form;
        }

        static void Click(object form, string button) { ((Button)TestApp.Get(form, button)).PerformClick(); }
        /// <summary>
        /// Sets Text directly, so no key events fire. The form's own handlers then read the new
        /// text.
        /// </summary>
        static void Type(object form, string box, string text) { ((TextBoxBase)TestApp.Get(form, box)).Text = text; }
        static string Text(object form, string box) { return ((Control)TestApp.Get(form, box)).Text; }

        [Fact]
        public void FlatNewsIsPostedOnTopAndReadBack()
        {
            Run((app, main, server) =>
            {
                main.FlatNewsMenu_Click(null, EventArgs.Empty);
                var news = (NewsForm)TestApp.Get(main, "newsForm");
                // Waits for the status text to change, which shows the news has loaded. Typing
                // earlier could race with the load filling the view.
                TestApp.WaitFor(() => Text(news, "statusBar") == "レディ");
                Type(news, "NewsInputBox", "first post");
                Click(news, "PostBtn");
                // The broadcast (102) and the reply that clears the box can come in either order.
                TestApp.WaitFor(() => Text(news, "NewsViewBox").Contains("first post") && Text(news, "NewsInputBox") == "");
                // StartsWith proves the new post is put on top of the news rather than at the end.
                Assert.StartsWith("From tester", Text(news, "NewsViewBox"));
                Assert.Equal("", Text(news, "NewsInputBox"));

                // A newly opened window asks the server again, so the text it shows came back from
                // the server and not from the closed box.
                news.Close();
                main.FlatNewsMenu_Click(null, EventArgs.Empty);
                news = (NewsForm)TestApp.Get(main, "newsForm");
                TestApp.WaitFor(() => Text(news, "statusBar") == "レディ");
                Assert.Contains("first post", Text(news, "NewsViewBox"));
                news.Close();
            });
        }

        [Fact]
        public void FileIsRenamedWithItsCommentDeletedAndAFolderMade()
        {
            Run((app, main, server) =>
            {
                // Files are written straight into the server's folder, so the client sees them on
                // its next request.
                File.WriteAllText(Path.Combine(server.Files, "a.txt"), "a");
                File.WriteAllText(Path.Combine(server.Files, "b.txt"), "b");
                app.FileSender.RequestFileInfo(":a.txt", true);
                var info = Opened<FileAttributeForm>();
                Assert.Equal("a.txt", Text(info, "NameBox"));
                Type(info, "NameBox", "c.txt");
                Type(info, "CommentBox", "note");
                Click(info, "OKBtn");
                // The rename and the comment go out together on OK. Waiting on the new name, then
                // checking the old one is gone, shows it was a rename and not a copy.
                TestApp.WaitFor(() => File.Exists(Path.Combine(server.Files, "c.txt")));
                Assert.False(File.Exists(Path.Combine(server.Files, "a.txt")));
                // Asking again for the renamed file proves the comment was stored under its new
                // name.
                app.FileSender.RequestFileInfo(":c.txt", true);
                info = Opened<FileAttributeForm>();
                Assert.Equal("note", Text(info, "CommentBox"));
                info.Close();

                // The list window is used only as the owner these dialogs expect, and it shows the
                // root (":").
                using (var list = new FileListForm(":", app))
                {
                    // As the list's own menus make them: the selected items, the folder shown ("" at the root).
                    new FileDeleteDialog(list, new[] { ":b.txt" }, app, true).Show();
                    Click(Opened<FileDeleteDialog>(), "OKBtn");
                    var folder = new NewFolderForm(list, "", app);
                    folder.Show();
                    Type(folder, "FolderNameInputBox", "made");
                    Click(folder, "OKBtn");
                    // Both requests are asynchronous, so the test waits until both show on disk
                    // before it asserts.
                    TestApp.WaitFor(() => !File.Exists(Path.Combine(server.Files, "b.txt")) && Directory.Exists(Path.Combine(server.Files, "made")));
                    Assert.False(File.Exists(Path.Combine(server.Files, "b.txt")));
                    Assert.True(Directory.Exists(Path.Combine(server.Files, "made")));
                }
            });
        }

        [Fact]
        public void AccountOpensFromItsLogin()
        {
            Run((app, main, server) =>
            {
                var open = new OpenAccountForm(app);
                open.Show();
                // The login must exist on the server, and admin does, since the test just logged
                // in with it.
                Type(open, "LoginInputBox", "admin");
                Click(open, "OKBtn");
                var account = Opened<AccountTableForm>();
                Assert.Equal("admin", Text(account, "LogInBox"));
                account.Close();
            });
        }

        // The version check reads the page the setting names and reports any other version in the chat.
        [Fact]
        public void VersionDifferenceIsReportedInTheChat()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Serves exactly one connection and then closes it, which is all one version check
            // needs.
            new Thread(() =>
            {
                using (TcpClient c = listener.AcceptTcpClient())
                using (NetworkStream s = c.GetStream())
                {
                    // Reads the request once, up to 4096 bytes, and ignores it: the same page goes
                    // back whatever was asked.
                    s.Read(new byte[4096], 0, 4096);
                    byte[] page = Encoding.ASCII.GetBytes("<html><head>\r\n<META name=\"version\" content=\"9.9.9\">\r\n</head></html>\r\n");
                    // An HTTP/1.0 response whose Content-Length matches the page's byte count, so
                    // the client knows where the body ends.
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + page.Length + "\r\n\r\n");
                    s.Write(head, 0, head.Length);
                    s.Write(page, 0, page.Length);
                }
            }) { IsBackground = true }.Start();
            App app;
            using (ChatForm main = TestApp.CreateMainWindow(out app))
            {
                // No login here: the check needs only the window handle, so results can be posted
                // back to the chat.
                var handle = main.Handle;
                TestApp.Set(app.Setting, "BELREMEX_URI", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/page.htm");
                main.NewBelremexCheckMenu_Click(null, EventArgs.Empty);
                TestApp.WaitFor(() => main.ChatViewBox.Text.Contains("9.9.9"));
                // The wait above only looks for the number. This line checks the whole message the
                // chat shows.
                Assert.Contains("<< BELREMEX 9.9.9がリリースされました。>>", main.ChatViewBox.Text);
            }
            listener.Stop();
        }
    }
}
