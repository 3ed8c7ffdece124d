/*
 * Tests the tracker list and settings windows by calling their event handlers by name, and answers
 * the dialogs they open with When. When polls from a Windows Forms timer, which keeps ticking
 * inside a modal loop, so a handler that blocks on a dialog still gets it filled in and closed. A
 * failure inside such a dialog is kept in a static field, and Check rethrows it after the blocking
 * call returns. The tracker list and the settings are files under Option beside the program, and
 * the tests delete them first so each run starts clean.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BRADERA.DOC;
using BRADERA.GUI;
using Xunit;

namespace BRADERA.Tests
{
    /// <summary>
    /// The tracker list's add and edit dialog, and the settings window's keyword actions.
    /// </summary>
    public class Forms8bTest
    {
        static readonly string Option = Path.Combine(Application.StartupPath, "Option");

        // Runs act on the first shown form of type T, from inside the modal loop that shows it; a
        // failure closes that form and is thrown again by Check.
        static Exception failed;
        static void When<T>(Action<T> act) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Picks the most recently opened visible form of the type, so a hidden or older
                // form is skipped.
                T found = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
                if (found == null) return;
                // Stopping before act means act runs only once, even when act itself opens a
                // nested modal loop.
                timer.Stop();
                // Closing the form ends its modal loop, so a failed answer cannot leave the test
                // waiting forever.
                try { act(found); } catch (Exception x) { failed = x; found.Close(); }
            };
            timer.Start();
        }

        static void Check() { if (failed != null) { var x = failed; failed = null; throw new Exception("in a dialog", x); } }

        static void WaitFor(Func<bool> done)
        {
            // Gives up after 100 tries of 50 ms, about 5 seconds, without failing. The assert that
            // follows then reports what is wrong.
            for (int i = 0; i < 100 && !done(); i++) { Application.DoEvents(); Thread.Sleep(50); }
        }

        /// <summary>
        /// Calls the handler with a null sender and empty event args, the same way for every form
        /// and control here.
        /// </summary>
        static void Click(object form, string handler) { TestApp.Call(form, handler, null, EventArgs.Empty); }

        [Fact]
        public void TrackerAddedAndEditedStaysInTheListAndListsItsServers()
        {
            Directory.CreateDirectory(Option);
            // With no saved list, the new tracker is Items[0].
            File.Delete(Path.Combine(Option, "TrackerList.bin"));
            App app;
            TestApp.CreateMainWindow(out app);
            using (var server = new StandInServer())
            {
                string address = "127.0.0.1:" + server.TrackerPort;
                var form = new TrackerFormParent(app);
                form.Show();
                // Registered before the click, so the dialog still gets its answer if the click
                // does not return until the dialog closes.
                When<AddTrackerDialog>(d =>
                {
                    ((TextBox)TestApp.Get(d, "NameBox")).Text = "local";
                    ((TextBox)TestApp.Get(d, "AddressBox")).Text = address;
                    Click(d, "OKBtn_Click");
                });
                Click(form, "AddMenu_Click");
                Check();
                var list = (ListView)TestApp.Get(form, "TrackerListView");
                Assert.Equal(new[] { "local", address }, new[] { list.Items[0].Text, list.Items[0].SubItems[1].Text });

                list.Items[0].Selected = true;
                Click(form, "EditMenu_Click");
                // The edit dialog is already open when the click returns, so it is looked up
                // directly. Single also checks that only one is open.
                var edit = Application.OpenForms.OfType<AddTrackerDialog>().Single();
                Assert.Equal(address, ((TextBox)TestApp.Get(edit, "AddressBox")).Text);
                ((TextBox)TestApp.Get(edit, "NameBox")).Text = "here";
                Click(edit, "OKBtn_Click");
                form.Close();

                // A new window loads the saved list, so "here" shows the edit was stored and not
                // only shown.
                form = new TrackerFormParent(app);
                form.Show();
                list = (ListView)TestApp.Get(form, "TrackerListView");
                Assert.Equal(new[] { "here", address }, new[] { list.Items[0].Text, list.Items[0].SubItems[1].Text });

                list.Items[0].Selected = true;
                Click(form, "TConnectMenu_Click");
                var tab = ((TabControl)TestApp.Get(form, "tabControl1")).SelectedTab;
                var servers = (ListView)TestApp.Get(TestApp.Get(tab, "trackerServers"), "ServerListView");
                WaitFor(() => servers.Items.Count > 0);
                // The tracker puts its own server first, with the loopback address and the
                // server's port. The fourth column shows them joined as address:port.
                Assert.Equal(new[] { "BradServer", "127.0.0.1:" + server.Port }, new[] { servers.Items[0].Text, servers.Items[0].SubItems[3].Text });
                form.Close();
            }
        }

        [Fact]
        public void KeywordActionSavedAndReloadedWithTheSettings()
        {
            Directory.CreateDirectory(Option);
            string file = Path.Combine(Option, "BelremexSetting.xml");
            // Deleted so that the wait below can only be met by a newly written file.
            File.Delete(file);
            App app;
            ChatForm chat = TestApp.CreateMainWindow(out app);
            When<SettingForm>(sf =>
            {
                // Nested: this is registered from inside the settings window's loop, before
                // AddBtn_Click opens the action dialog.
                When<ActionSoundDialog>(d =>
                {
                    ((TextBox)TestApp.Get(d, "KeywordBox")).Text = "ping";
                    ((CheckBox)TestApp.Get(d, "DialogCheck")).Checked = true;
                    Click(d, "ApplyBtn_Click");
                });
                Click(TestApp.Get(sf, "soundActionControl"), "AddBtn_Click");
                // These are cleared so the test can check, below, what an empty folder setting
                // loads as.
                foreach (string box in new[] { "DownFolderBox", "FavoriteFolderBox", "LogFolderBox" })
                    ((TextBox)TestApp.Get(sf, box)).Text = "";
                Click(sf, "OKBtn_Click");
            });
            chat.SettingMenu_Click(null, EventArgs.Empty);
            Check();

            // The settings are written on a pool thread.
            WaitFor(() => File.Exists(file) && new SettingManager().SAItems != null);
            // A new SettingManager reads the file. Single checks that exactly one keyword action
            // was saved.
            SAListItem item = new SettingManager().SAItems.Single();
            Assert.Equal(new[] { "ping", Application.StartupPath + @"\Sound\Match_Sound.wav" }, new[] { item.Keyword, item.SoundFilePath });
            // The dialog only ticked Dialog, so Sound being on shows a new action starts with
            // sound enabled.
            Assert.True(item.Sound && item.Dialog);
            // Cleared folder boxes are saved empty and come back as the folders beside the program.
            var folders = new SettingManager();
            Assert.Equal(new[] { @"\DownLoads", @"\お気に入り", @"\Log" }.Select(f => Application.StartupPath + f),
                new[] { folders.DownloadFolder, folders.FavoriteFolder, folders.LogFolder });
        }

        [Fact]
        public void KeywordEditedThenCancelledLeavesTheSettingsKeyword()
        {
            App app;
            ChatForm chat = TestApp.CreateMainWindow(out app);
            // Set on the app's settings before the window opens. The window must show this item
            // and then leave it as it is.
            app.Setting.SAItems = new[] { new SAListItem { Keyword = "りんご", Sound = true } };
            When<SettingForm>(sf =>
            {
                // Selects the outer tab first and then the inner one, so the keyword page is the
                // one shown.
                foreach (string page in new[] { "tabPage6", "tabPage9" }) // 通知 → キーワード
                    ((TabControl)((TabPage)TestApp.Get(sf, page)).Parent).SelectedTab = (TabPage)TestApp.Get(sf, page);
                var actions = (SoundActionControl)TestApp.Get(sf, "soundActionControl");
                When<ActionSoundDialog>(d =>
                {
                    ((TextBox)TestApp.Get(d, "KeywordBox")).Text = "ぶどう";
                    Click(d, "ApplyBtn_Click");
                });
                ((ListView)TestApp.Get(actions, "listView1")).Items[0].Selected = true;
                Click(actions, "EditBtn_Click");
                // The edit is already in the control's items before Cancel.
                Assert.Equal("ぶどう", actions.Items.Single().Keyword);
                Click(sf, "CanncelBtn_Click");
            });
            chat.SettingMenu_Click(null, EventArgs.Empty);
            Check();
            // After Cancel, the app's setting still holds the old keyword: the window edited its
            // own items, not the setting's.
            Assert.Equal("りんご", app.Setting.SAItems.Single().Keyword);
        }

        [Fact]
        public void EditingSeveralKeywordActionsKeepsEachKeywordAndSoundFile()
        {
            App app = TestApp.Create();
            var actions = new SoundActionControl(app);
            // A shown host form gives the control and its list view their handles.
            var host = new Form();
            host.Controls.Add(actions);
            host.Show();
            var a = new SAListItem { Keyword = "a", SoundFilePath = "a.wav", Sound = true };
            var b = new SAListItem { Keyword = "b", SoundFilePath = "b.wav", Sound = true };
            actions.Items = new[] { a, b };
            // With both rows selected, one dialog edits both items.
            foreach (ListViewItem item in ((ListView)TestApp.Get(actions, "listView1")).Items) item.Selected = true;
            When<ActionSoundDialog>(d =>
            {
                ((CheckBox)TestApp.Get(d, "SoundCheck")).Checked = false;
                ((CheckBox)TestApp.Get(d, "DialogCheck")).Checked = true;
                Click(d, "ApplyBtn_Click");
            });
            Click(actions, "EditBtn_Click");
            Check();
            host.Close();
            // The items are read again after the edit, so the asserts see what the control now
            // holds, not the objects the test built.
            a = actions.Items[0];
            b = actions.Items[1];
            Assert.Equal(new[] { "a", "a.wav", "b", "b.wav" }, new[] { a.Keyword, a.SoundFilePath, b.Keyword, b.SoundFilePath });
            // The checkbox changes reach every selected item, while each keyword and sound file
            // stays as it was.
            Assert.True(!a.Sound && !b.Sound && a.Dialog && b.Dialog);
        }
    }
}
