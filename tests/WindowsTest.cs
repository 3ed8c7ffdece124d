/*
 * Logs two or three clients into one server and drives their windows through reflection, calling
 * click handlers by name and reading private controls. Each client's window is found through its
 * "app" field, and Wait pumps the message loop and fails the test if its condition never holds.
 * Each test ends in a finally that disposes every open form and then disconnects each client, so a
 * failing test leaves nothing open for the next one.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BRADERA.GUI;
using Xunit;

namespace BRADERA.Tests
{
    /// <summary>
    /// The message, private-chat and agreement windows between two clients on the stand-in server,
    /// opened the way the main window opens them.
    /// </summary>
    public class WindowsTest
    {
        /// <summary>
        /// Up to 100 tries of 50 ms, about 5 s; unlike TestApp.WaitFor, the final assert fails the
        /// test.
        /// </summary>
        static void Wait(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++) { Application.DoEvents(); Thread.Sleep(50); }
            Assert.True(done());
        }

        // The open window of type T that belongs to app.
        static T Window<T>(App app) where T : Form
        {
            T form = null;
            // The form is assigned inside the condition, and LastOrDefault picks the window opened
            // most recently; the == on object compares references.
            Wait(() => (form = Application.OpenForms.OfType<T>().LastOrDefault(f => TestApp.Get(f, "app") == app)) != null);
            return form;
        }

        // Runs open(), which shows a modal window of type T; once it is up, answer handles it.
        static void Modal<T>(Action open, Action<T> answer) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            // The tick runs on the UI thread inside the modal loop that open() is blocked in.
            timer.Tick += delegate
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // Stopped before answer, so answer runs once; open() returns only after answer
                // ends the modal window.
                timer.Stop();
                answer(form);
            };
            timer.Start();
            open();
            timer.Dispose();
        }

        static ListView Members(PrivateChatForm chat)
        {
            return (ListView)((AbstractUserList)TestApp.Get(chat, "userList")).ListControl;
        }

        static ChatForm LogIn(StandInServer server, string login, string pass, string nick, out App app)
        {
            var main = TestApp.CreateMainWindow(out app);
            main.Show();
            app.Setting.NickName = nick;
            app.Connect("127.0.0.1:" + server.Port, login, pass, nick, 128);
            return main;
        }

        // Shows the main window's user list (its toolbar button) and selects nick there once listed.
        static void Select(ChatForm main, string nick)
        {
            // The button is set to pushed, as a click would leave it, and then its handler is
            // called directly, since setting it in code raises no ButtonClick.
            main.toolBar1.Buttons[7].Pushed = true;
            TestApp.Call(main, "toolBar1_ButtonClick", main.toolBar1, new ToolBarButtonClickEventArgs(main.toolBar1.Buttons[7]));
            var list = (ListView)((AbstractUserList)TestApp.Get(main, "userList")).ListControl;
            Wait(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == nick));
            // Selecting only the matching row also clears any other selection.
            foreach (ListViewItem item in list.Items) item.Selected = item.Text == nick;
        }

        static void Close(params App[] apps)
        {
            // ToArray copies the list first, since disposing a form changes OpenForms; ?. skips an
            // App that was never created.
            foreach (var form in Application.OpenForms.Cast<Form>().ToArray()) form.Dispose();
            foreach (var app in apps) app?.Disconnect();
        }

        [Fact]
        public void AMessageGoesOutFromTheSendWindowAndComesBackInTheChatWindow()
        {
            // Null so that the finally can run even if a login throws.
            App a = null, b = null;
            using (var server = new StandInServer())
                try
                {
                    var main = LogIn(server, "admin", "admin", "alice", out a);
                    // Bob's main window is not kept; his windows are found later through b.
                    LogIn(server, "admin", "admin", "bob", out b);

                    Select(main, "bob");
                    TestApp.Call(main, "MainPMMenu_Click", main, EventArgs.Empty);
                    var send = Window<PMSendForm>(a);
                    ((TextBox)TestApp.Get(send, "MsgInputBox")).Text = "こんにちは";
                    ((Button)TestApp.Get(send, "SendBtn")).PerformClick();

                    var received = Window<PMForm>(b);
                    Assert.Equal("こんにちは", ((RichTextBox)TestApp.Get(received, "MsgViewBox")).Text);
                    // The title names the sender.
                    Assert.Equal("alice さんからのメッセージ", received.Text);

                    // The reply goes through a send window to alice, who now reads messages as a chat.
                    a.Setting.PMChatCheck = true;
                    ((Button)TestApp.Get(received, "ReplyBtn")).PerformClick();
                    var reply = Window<PMSendForm>(b);
                    ((TextBox)TestApp.Get(reply, "MsgInputBox")).Text = "元気？\r\n二行目";
                    ((Button)TestApp.Get(reply, "SendBtn")).PerformClick();

                    // PMChatCheck was set on alice before bob replied, so the reply opens a chat
                    // window, not a message window.
                    var chat = Window<PMChatForm>(a);
                    var view = (RichTextBox)TestApp.Get(chat, "MsgViewBox");
                    Wait(() => view.Text.Contains("<bob> 元気？"));

                    // Alice answers in the same window; bob's next message window shows it.
                    ((TextBox)TestApp.Get(chat, "MsgInputBox")).Text = "はい";
                    ((Button)TestApp.Get(chat, "SendBtn")).PerformClick();
                    // Bob has not set PMChatCheck, so alice's answer reaches him as a PMForm; he
                    // may already have others, hence the search for the one with this text.
                    Wait(() => Application.OpenForms.OfType<PMForm>().Any(f => TestApp.Get(f, "app") == b
                        && ((RichTextBox)TestApp.Get(f, "MsgViewBox")).Text == "はい"));
                    // Alice's own line shows in her view as well.
                    Assert.Contains("<alice> はい", view.Text);
                }
                finally { Close(a, b); }
        }

        [Fact]
        public void APrivateChatIsCreatedJoinedGivenASubjectAndLeft()
        {
            App a = null, b = null;
            using (var server = new StandInServer())
                try
                {
                    var main = LogIn(server, "admin", "admin", "alice", out a);
                    LogIn(server, "admin", "admin", "bob", out b);

                    Select(main, "bob");
                    TestApp.Call(main, "MainPCMenu_Click", main, EventArgs.Empty);
                    var chatA = Window<PrivateChatForm>(a);
                    // Bob accepts the invitation through his invitation window's OK handler.
                    TestApp.Call(Window<PCInvitedForm>(b), "OKbtn_Click", null, EventArgs.Empty);
                    var chatB = Window<PrivateChatForm>(b);
                    Wait(() => Members(chatA).Items.Count == 2 && Members(chatB).Items.Count == 2);
                    Assert.NotEqual(0, chatA.PCID);
                    // Both windows carry the same non-zero chat id.
                    Assert.Equal(chatA.PCID, chatB.PCID);

                    // Alice sets the subject through her window's button; bob's window shows it.
                    Modal<InputSubjectDialog>(() => TestApp.Call(chatA, "toolBar1_ButtonClick", chatA.toolBar1, new ToolBarButtonClickEventArgs(chatA.toolBar1.Buttons[5])),
                        dialog =>
                        {
                            ((RichTextBox)TestApp.Get(dialog, "SubjectInputBox")).Text = "週末の予定";
                            TestApp.Call(dialog, "OKbtn_Click", dialog, EventArgs.Empty);
                        });
                    // Bob's subject box is updated from the server.
                    var subject = (TextBox)TestApp.Get(chatB, "SubjectBox");
                    Wait(() => subject.Text == "週末の予定");

                    var input = (PCChatInput)TestApp.Get(chatB, "pcChatInput");
                    input.ChatInputBox.Text = "よろしく";
                    // The send handler is public and is called directly.
                    input.sendChatBtn_Click(input, EventArgs.Empty);
                    var view = (RichTextBox)TestApp.Get(chatA, "ChatViewBox");
                    Wait(() => view.Text.Contains("bob:  よろしく"));

                    // Bob closes his window and leaves; alice's list drops him.
                    chatB.Close();
                    Wait(() => Members(chatA).Items.Count == 1);
                    // Only alice is left in the list.
                    Assert.Equal("alice", Members(chatA).Items[0].Text);
                }
                finally { Close(a, b); }
        }

        [Fact]
        public void AServerMessageOpensTheAdminMessageWindowInEachClient()
        {
            App a = null, b = null;
            using (var server = new StandInServer())
                try
                {
                    var mains = new[] { LogIn(server, "admin", "admin", "alice", out a), LogIn(server, "admin", "admin", "bob", out b) };
                    // Both titles must show the server before the message is sent, or a client
                    // still logging in could miss it.
                    Wait(() => mains.All(m => m.Text == "BradServer - BELREMEX"));
                    // Written to the server's console as a line of text.
                    server.Say("server restarts at 15:00");
                    foreach (var app in new[] { a, b })
                        Assert.Equal("server restarts at 15:00", ((RichTextBox)TestApp.Get(Window<AdminMsgForm>(app), "MsgViewBox")).Text);
                }
                finally { Close(a, b); }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheAgreementShowsOnLoginAndOnlyAgreeingKeepsTheConnection(bool agree)
        {
            // c is carol's client.
            App a = null, c = null;
            using (var server = new StandInServer())
                try
                {
                    // Admin's access skips the agreement: alice makes an account that sees it.
                    LogIn(server, "admin", "admin", "alice", out a);
                    a.UserSender.RequestAccountCreateOrEdit("carol", "pw", "carol", 0, true, false);
                    // Polls the server's account file until carol's account has been saved.
                    Wait(() => File.ReadAllText(Path.Combine(server.Data, "accounts.txt")).Contains("carol"));
                    // Written after the account exists; \n is used here, and the window shows it
                    // with \r\n (see the assert below).
                    File.WriteAllText(Path.Combine(server.Data, "agreement.txt"), "利用規約\n守ってください");

                    int changes = 0;
                    // Counts only carol's changes as alice's client sees them.
                    a.Eventchannel.UserChange += (sock, nick, icon, color) => { if (nick == "carol") changes++; };
                    string shown = null;
                    ChatForm main = null;
                    // The login runs inside open(); Wait's DoEvents lets the agreement window come
                    // up and the timer tick inside its modal loop, and once answer closes it,
                    // shown is set and Wait returns.
                    Modal<AgreementForm>(() =>
                    {
                        main = LogIn(server, "carol", "pw", "carol", out c);
                        Wait(() => shown != null);
                    }, form =>
                    {
                        shown = ((RichTextBox)TestApp.Get(form, "AgreementViewBox")).Text;
                        ((Button)TestApp.Get(form, agree ? "AgreeBtn" : "DisagreeBtn")).PerformClick();
                    });
                    Assert.Equal("利用規約\r\n守ってください", shown);

                    // Carol's client announces her at login; agreeing sends her nick again (121),
                    // which the server passes on to alice too.
                    Wait(() => changes == (agree ? 2 : 1));
                    // Disagreeing leaves the client disconnected.
                    Assert.Equal(agree ? "BradServer - BELREMEX" : "接続してません - BELREMEX", main.Text);
                }
                finally { Close(a, c); }
        }
    }
}
