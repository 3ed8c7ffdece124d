using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BRADERA.AutoComplete;
using BRADERA.GUI;
using BRADERA.HLIconExtractor;
using Xunit;

namespace BRADERA.Tests
{
    /// <summary>
    /// The client's windows open under Mono and Xvfb with their resources, and the Windows calls
    /// on their paths answer.
    /// </summary>
    public class ScreensTest
    {
        static ChatForm ShowMainWindow(out App app)
        {
            var main = TestApp.CreateMainWindow(out app);
            main.Show();
            Application.DoEvents();
            return main;
        }

        [Fact]
        public void TheMainWindowOpensWithAnImageForEachToolbarButton()
        {
            App app;
            using (var main = ShowMainWindow(out app))
            {
                var toolBar = (ToolBar)TestApp.Get(main, "toolBar1");
                Assert.True(main.Visible);
                Assert.NotNull(main.Icon);
                Assert.True(toolBar.ImageList.Images.Count > toolBar.Buttons.Cast<ToolBarButton>().Max(b => b.ImageIndex));
            }
        }

        // Posts a key's press or release (WM_KEYDOWN, WM_KEYUP) to the control that has the focus
        // then, through Mono's queue (XplatUI is internal), as the keyboard does.
        static Action<Form> Key(int msg, Keys key)
        {
            var xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            var post = xplat.GetMethods(BindingFlags.Static | BindingFlags.NonPublic).First(m => m.Name == "PostMessage" && m.GetParameters().Length == 4);
            return form => post.Invoke(null, new[] { xplat.GetMethod("GetFocus", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null),
                Enum.ToObject(post.GetParameters()[1].ParameterType, msg), (IntPtr)(int)key, IntPtr.Zero });
        }

        [Fact]
        public void TheLoginWindowOffersTheNameHistoryInOptionAndTabTakesTheChosenName()
        {
            string file = Path.Combine(Application.StartupPath, "Option", "DefalutAutoComlAutoC.xml");
            byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
            File.WriteAllText(file, "<AutoComplSetting><ListItems><Count>1</Count><ListItem0><Text>admin</Text><ImageIndex>-1</ImageIndex>" +
                "<Addtional><ACount>1</ACount><TagString0>secret</TagString0></Addtional></ListItem0></ListItems></AutoComplSetting>");
            App app;
            LoginForm shown = null;
            AutoComlBox names = null;
            try
            {
                using (var main = ShowMainWindow(out app))
                    TestApp.Modal<LoginForm>(() => main.LoginMenu_Click(main, EventArgs.Empty), f => true, login =>
                    {
                        shown = login;
                        names = (AutoComlBox)TestApp.Get(login, "LoginNameBox");
                        Assert.Equal(Application.StartupPath + "\\Option\\DefalutAutoComlAutoC.xml", names.SavePath);
                        Assert.NotNull(login.Icon);
                        names.Focus();
                    }, Key(0x100, Keys.A), Key(0x101, Keys.A), Key(0x100, Keys.D), Key(0x101, Keys.D), login =>
                    {
                        Assert.Equal("ad", names.Text);
                        Assert.Equal("admin", ((ListView)TestApp.Get(names.AutoForm, "listView1")).Items[0].Text);
                    }, Key(0x100, Keys.Down), Key(0x101, Keys.Down), Key(0x100, Keys.Tab), Key(0x101, Keys.Tab),
                    login => Assert.Equal(new[] { "admin", "secret" }, new[] { names.Text, ((TextBox)TestApp.Get(login, "PasswordBox")).Text }));
            }
            finally
            {
                // The box writes its list when its window goes.
                if (shown != null) shown.Dispose();
                if (before == null) File.Delete(file); else File.WriteAllBytes(file, before);
            }
        }

        [Fact]
        public void TheSettingsWindowShowsTheIconsBesideTheProgramAndPicksAFolder()
        {
            App app;
            using (var main = ShowMainWindow(out app))
                TestApp.Modal<SettingForm>(() => main.SettingMenu_Click(main, EventArgs.Empty), f => true, settings =>
                {
                    TestApp.Call(settings, "IconViewBtn_Click", settings, EventArgs.Empty);
                    Assert.NotEmpty(((ListBox)TestApp.Get(settings, "IconViewList")).Items);

                    // The folder picker: the folder chosen in it goes to the download folder box.
                    var box = (TextBox)TestApp.Get(settings, "DownFolderBox");
                    TestApp.Modal<Form>(() => TestApp.Call(settings, "FolderBtn_Click", TestApp.Get(settings, "DownFolderBtn"), EventArgs.Empty),
                        f => !(f is SettingForm) && !(f is ChatForm),
                        dialog =>
                        {
                            var tree = TestApp.FindAll(dialog).OfType<TreeView>().First();
                            tree.SelectedNode = tree.Nodes[0]; // the desktop
                            TestApp.FindAll(dialog).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                        });
                    Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), box.Text);
                });
        }

        // The icons' cache in Option\ is used while IconFile.bin holds hotline.dat's length. A cache
        // file that is gone, or a length left by a hotline.dat without icons, makes the next start read
        // hotline.dat again.
        [Fact]
        public void TheIconCacheIsReadAgainFromHotlineDatWhenItDoesNotMatch()
        {
            string dat = Path.Combine(Application.StartupPath, "hotline.dat");
            byte[] icons = File.ReadAllBytes(dat);
            Func<int> open = () => { var icon = new HLIcon(); icon.OpenIconFiles(); return icon.IconCount; };
            try
            {
                Assert.Equal(8, open());
                File.Delete(Path.Combine(Application.StartupPath, "Option", "IconPositionCache.bin"));
                Assert.Equal(8, open());
                // Another hotline.dat, 4 bytes longer, whose one container is not "ICON".
                byte[] none = icons.Concat(new byte[4]).ToArray();
                none[0x30] = (byte)'X';
                File.WriteAllBytes(dat, none);
                Assert.Equal(0, open());
                Assert.Equal(0, open());
            }
            finally
            {
                File.WriteAllBytes(dat, icons);
            }
        }

        [Fact]
        public void TheFileListShowsTheServersFilesWithIcons()
        {
            App app;
            using (var server = new StandInServer())
            using (var main = ShowMainWindow(out app))
            {
                // Windows that earlier tests in this process made stay registered by path.
                FileListForm.OpenForms.Clear();
                Directory.CreateDirectory(Path.Combine(server.Files, "folder"));
                File.WriteAllText(Path.Combine(server.Files, "file.txt"), "text");
                app.Connect("127.0.0.1:" + server.Port, "admin", "admin", "tester", 0);
                try
                {
                    var fileMenu = (MenuItem)TestApp.Get(main, "FileMenu");
                    TestApp.WaitFor(() => fileMenu.Enabled, 500);
                    main.FileMenu_Click(main, EventArgs.Empty);
                    var list = Application.OpenForms.OfType<FileListForm>().Single();
                    var view = (ListView)TestApp.Get(list, "FileViewBox");
                    TestApp.WaitFor(() => view.Items.Count == 2, 500);
                    Assert.Equal(new[] { "file.txt", "folder" }, view.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                    // Each entry has its own icon (from the shell, here the stand-in's blank one).
                    Assert.All(view.Items.Cast<ListViewItem>(), i => Assert.InRange(i.ImageIndex, 0, view.SmallImageList.Images.Count - 1));
                    list.Close();
                }
                finally { app.Disconnect(); }
            }
        }

        [Fact]
        public void TheTransferWindowHasAnImageForEachTransferState()
        {
            App app;
            using (var main = ShowMainWindow(out app))
            {
                main.TaskMenu_Click(main, EventArgs.Empty);
                Application.DoEvents();
                var view = (ListView)TestApp.Get(app.FiletransferForm, "TransferView");
                Assert.True(app.FiletransferForm.Visible);
                // A transfer's state is kept as its item's ImageIndex, which is clamped to the images there are.
                Assert.True(view.SmallImageList.Images.Count > (int)FileTransferForm.ListState.UPLoadComplete);
            }
        }

        [Fact]
        public void TheSoundTestPlaysAWaveAndPassesOverAMissingFile()
        {
            App app;
            using (var main = ShowMainWindow(out app))
            using (var dialog = new ActionSoundDialog(app, new ListView()))
            {
                dialog.Show();
                ((CheckBox)TestApp.Get(dialog, "SoundCheck")).Checked = true;
                var file = (TextBox)TestApp.Get(dialog, "SoundFileBox");
                var wave = Path.Combine(Path.GetTempPath(), "screens-test.wav");
                File.WriteAllBytes(wave, Wave());
                foreach (var path in new[] { wave, wave + ".missing", "" })
                {
                    file.Text = path;
                    ((Button)TestApp.Get(dialog, "SoundTestBtn")).PerformClick();
                }
                // A sound that fails on its worker thread would end the whole process here, and one
                // that is never stopped (Mono with no sound device) keeps a worker thread spinning.
                Thread.Sleep(1000);
                var cpu = Process.GetCurrentProcess().TotalProcessorTime;
                Thread.Sleep(1000);
                Assert.True((Process.GetCurrentProcess().TotalProcessorTime - cpu).TotalMilliseconds < 500);
                File.Delete(wave);
            }
        }

        [Fact]
        public void EachSoundTheClientPlaysShipsBesideIt()
        {
            foreach (var name in new[] { "Login", "Logout", "MyLogin", "Msg", "Chat", "Invited_PC", "Complete_Transfer", "Match_Sound" })
                Assert.True(File.Exists(Path.Combine(Application.StartupPath, "Sound", name + ".wav")), name);
        }

        [Fact]
        public void TheFirstBookmarkSavesInTheDefaultFolder()
        {
            App app;
            using (ShowMainWindow(out app))
            // A Japanese name, and an address too long for its 34-byte slot to end in a zero.
            using (var form = new SaveBookmarkForm("chat.example-community-server.jp:5500", "ゲスト", "", app))
            {
                var bookmarks = new BRADERA.DOC.BookmarkFile(app);
                // Without the folder the save shows a modal error and the settings window.
                Assert.True(Directory.Exists(app.Setting.FavoriteFolder));
                form.FileNameBox.Text = "screens-test";
                TestApp.Call(form, "SaveBtn_Click", form, EventArgs.Empty);
                string login, password, address;
                bookmarks.LoadBookMark("screens-test", out login, out password, out address);
                try { Assert.Equal(new[] { "ゲスト", "chat.example-community-server.jp:5500" }, new[] { login, address }); }
                finally { bookmarks.DeleteBookmark("screens-test"); }
            }
        }


        // A tenth of a second of silence: 8 kHz, 8-bit mono PCM.
        static byte[] Wave()
        {
            var s = new MemoryStream();
            var w = new BinaryWriter(s);
            w.Write("RIFF".ToCharArray()); w.Write(36 + 800); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
            w.Write("data".ToCharArray()); w.Write(800); w.Write(Enumerable.Repeat((byte)128, 800).ToArray());
            return s.ToArray();
        }
    }
}
