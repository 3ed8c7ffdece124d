/*
 * Runs client job paths in a main window built by TestApp, calling its handlers directly or
 * through TestApp.Call and reading private controls with TestApp.Get. Work that ends on other
 * threads or in another process is awaited with TestApp.WaitFor. Tests that need a server start a
 * StandInServer, seed its Files folder, connect with app.Connect and check the server's folders
 * afterwards. The main windows are disposed through using blocks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BRADERA.GUI;
using Xunit;

namespace BRADERA.Tests
{
    /// <summary>
    /// Job paths that stopped under Mono: the log browser started from the client, the chat view's
    /// log save, cut and paste in the file list, clearing finished transfers, and windows whose first
    /// size ships in Option\.
    /// </summary>
    public class MonoPathsTest
    {
        [Fact]
        public void TheLogBrowserStartsFromTheMainWindowAndStaysUp()
        {
            App app;
            using (var main = TestApp.CreateMainWindow(out app))
            {
                main.menuItem10_Click(main, EventArgs.Empty);
                // Only a process whose command line names the browser executable and whose parent
                // is this test process counts; the fourth field of /proc/<pid>/stat is the
                // parent's process id.
                Func<Process> browser = () => Process.GetProcesses().FirstOrDefault(p =>
                {
                    // A process that ends between listing and reading its /proc entries throws
                    // here and is passed over.
                    try { return File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("BelremexLogBrowser.exe") && File.ReadAllText("/proc/" + p.Id + "/stat").Split(' ')[3] == Process.GetCurrentProcess().Id.ToString(); }
                    catch (IOException) { return false; }
                });
                TestApp.WaitFor(() => browser() != null);
                // Looking again after three seconds shows the browser kept running rather than
                // exiting once started.
                Thread.Sleep(3000);
                Process started = browser();
                Assert.NotNull(started);
                // Ended here so the browser does not outlive the test.
                started.Kill();
            }
        }

        [Fact]
        public void TheChatLogIsSavedInTheLogsCodePage()
        {
            App app;
            string file = Path.Combine(Path.GetTempPath(), "chatlog-" + Guid.NewGuid().ToString("N") + ".txt");
            using (var main = TestApp.CreateMainWindow(out app))
            {
                main.ChatViewBox.Text = "  テスト:  こんにちは";
                TestApp.Modal<Form>(() => TestApp.Call(main.ChatViewBox.ContextMenu, "SaveChatLogMenu_Click", null, EventArgs.Empty),
                    f => f.GetType().Name == "DialogForm", dialog =>
                    {
                        // The path box is the dialog's editable combo box, the one with DropDown
                        // style.
                        TestApp.FindAll(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        TestApp.FindAll(dialog).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    });
            }
            // Reading back as code page 932 gives the Japanese text only if the save wrote
            // Shift_JIS bytes.
            Assert.Equal("  テスト:  こんにちは", File.ReadAllText(file, Encoding.GetEncoding(932)));
            File.Delete(file);
        }

        [Fact]
        public void AFileCutAndPastedOntoAFolderIsMovedThere()
        {
            App app;
            using (var server = new StandInServer())
            using (var main = TestApp.CreateMainWindow(out app))
            {
                var handle = main.Handle;
                Directory.CreateDirectory(Path.Combine(server.Files, "dir"));
                File.WriteAllText(Path.Combine(server.Files, "a.txt"), "a");
                app.Connect("127.0.0.1:" + server.Port, "admin", "admin", "tester", 0);
                using (var files = new FileListForm(":", app))
                {
                    files.Show();
                    var view = (ListView)TestApp.Get(files, "FileViewBox");
                    TestApp.WaitFor(() => view.Items.Count == 2);
                    // Only the file is selected for the cut, then only the folder, which becomes
                    // the paste target.
                    foreach (ListViewItem item in view.Items) item.Selected = item.Text == "a.txt";
                    TestApp.Call(files, "FItemCutMenu_Click", null, EventArgs.Empty);
                    foreach (ListViewItem item in view.Items) item.Selected = item.Text == "dir";
                    // The popup handler is what sets the paste item's Enabled state, so it has to
                    // run before that state is checked.
                    TestApp.Call(files, "FileListViewMenu_Popup", null, EventArgs.Empty);
                    Assert.True(((MenuItem)TestApp.Get(files, "FItemPasteMenu")).Enabled);
                    TestApp.Call(files, "FItemPasteMenu_Click", null, EventArgs.Empty);
                    TestApp.WaitFor(() => File.Exists(Path.Combine(server.Files, "dir", "a.txt")));
                }
                app.Disconnect();
                // A copy would leave the file at its first place; a move removes it.
                Assert.False(File.Exists(Path.Combine(server.Files, "a.txt")));
            }
        }

        // The toolbar's 完了したファイルを消す (button 2) and 選択された完了項目を削除 (button 6), and the
        // menu's 完了済みを削除, each in one press.
        [Fact]
        public void OnePressClearsEveryFinishedTransferAndOnlyThose()
        {
            App app;
            using (var main = TestApp.CreateMainWindow(out app))
            {
                main.TaskMenu_Click(main, EventArgs.Empty);
                FileTransferForm form = app.FiletransferForm;
                var view = (ListView)TestApp.Get(form, "TransferView");
                var buttons = ((ToolBar)TestApp.Get(form, "toolBar1")).Buttons;
                var done = new[] { FileTransferForm.ListState.DownLoadComplete, FileTransferForm.ListState.UPLoadComplete };
                foreach (Action clear in new Action[] {
                    () => form.toolBar1_ButtonClick(form, new ToolBarButtonClickEventArgs(buttons[2])),
                    () => form.toolBar1_ButtonClick(form, new ToolBarButtonClickEventArgs(buttons[6])),
                    () => TestApp.Call(form, "SelCompMenu_Click", null, EventArgs.Empty) })
                {
                    // Each of the three clearing paths starts from the same five selected items.
                    view.Items.Clear();
                    for (int i = 0; i < 5; i++)
                        view.Items.Add(new ListViewItem("f" + i) { ImageIndex = i == 2 ? 0 : (int)done[i % 2] }).Selected = true;
                    clear();
                    // One call must take all four finished items; an item skipped while the list
                    // shrinks would still be here.
                    Assert.Equal(new[] { "f2" }, view.Items.Cast<ListViewItem>().Select(i => i.Text));
                }
            }
        }

        [Fact]
        public void AnAccountSavedInTheAccountWindowLogsIn()
        {
            App app, other;
            using (var server = new StandInServer())
            using (var main = TestApp.CreateMainWindow(out app))
            using (var second = TestApp.CreateMainWindow(out other))
            {
                var handle = main.Handle;
                app.Connect("127.0.0.1:" + server.Port, "admin", "admin", "tester", 0);
                // The menu is awaited until it turns on after the connection starts.
                TestApp.WaitFor(() => ((MenuItem)TestApp.Get(main, "AccountCreateMenu")).Enabled);
                main.AccountCreateMenu_Click(main, EventArgs.Empty);
                var account = Application.OpenForms.OfType<AccountTableForm>().Single();
                ((TextBox)TestApp.Get(account, "LogInBox")).Text = "carol";
                ((TextBox)TestApp.Get(account, "PassBox")).Text = "secret";
                ((TextBox)TestApp.Get(account, "NameBox")).Text = "Carol";
                ((Button)TestApp.Get(account, "OKBtn")).PerformClick();
                TestApp.WaitFor(() => File.ReadAllText(Path.Combine(server.Data, "accounts.txt")).Contains("carol"));

                var handle2 = second.Handle;
                // A second client logs in with the saved login and password; the title it waits
                // for is what the test takes as a successful login.
                other.Connect("127.0.0.1:" + server.Port, "carol", "secret", "carol", 0);
                TestApp.WaitFor(() => second.Text == "BradServer - BELREMEX");
                Assert.Equal("BradServer - BELREMEX", second.Text);
                other.Disconnect();
                app.Disconnect();
            }
        }

        // Under Mono the forms' layouts are scaled to its font: the first sizes that ship must hold them.
        [Fact]
        public void WindowsWithAShippedFirstSizeHoldTheirWholeLayout()
        {
            App app;
            // Each form is shown, then every visible control outside an auto-scrolling parent must
            // end inside its parent's client area, at both its right and bottom edges.
            using (var main = TestApp.CreateMainWindow(out app))
                foreach (Form form in new Form[] { new AccountTableForm(app), new EditBookmarkForm(app), new PCInvitedForm(1, 1, "nick", app), new ScriptSettingForm(app) })
                {
                    form.Show();
                    // Lets the shown form handle its pending messages before its controls' bounds
                    // are read.
                    Application.DoEvents();
                    // Controls inside a scrolling panel are reached by scrolling it.
                    foreach (Control c in TestApp.FindAll(form).Where(c => c.Visible && !(c.Parent is ScrollableControl && ((ScrollableControl)c.Parent).AutoScroll)))
                        Assert.True(c.Right <= c.Parent.ClientSize.Width && c.Bottom <= c.Parent.ClientSize.Height, form.Name + "." + c.Name + " " + c.Bounds + " is cut");
                    form.Close();
                }
        }
    }
}
