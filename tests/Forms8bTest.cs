using System;
using System.IO;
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

        // Runs act on the first shown form of type T, from inside the modal loop that shows it.
        static void When<T>(Action<T> act) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T found = null;
                foreach (Form f in Application.OpenForms) if (f is T && f.Visible) found = (T)f;
                if (found == null) return;
                timer.Stop();
                act(found);
            };
            timer.Start();
        }

        static void Click(object form, string handler) { TestApp.Call(form, handler, null, EventArgs.Empty); }

        [Fact]
        public void TrackerAddedAndEditedStaysInTheList()
        {
            Directory.CreateDirectory(Option);
            File.Delete(Path.Combine(Option, "TrackerList.bin"));
            App app;
            TestApp.CreateMainWindow(out app);
            var form = new TrackerFormParent(app);
            form.Show();
            When<AddTrackerDialog>(d =>
            {
                ((TextBox)TestApp.Get(d, "NameBox")).Text = "local";
                ((TextBox)TestApp.Get(d, "AddressBox")).Text = "127.0.0.1:6801";
                Click(d, "OKBtn_Click");
            });
            Click(form, "AddMenu_Click");
            var list = (ListView)TestApp.Get(form, "TrackerListView");
            Assert.Equal(1, list.Items.Count);
            Assert.Equal("127.0.0.1:6801", list.Items[0].SubItems[1].Text);

            list.Items[0].Selected = true;
            Click(form, "EditMenu_Click");
            AddTrackerDialog edit = null;
            foreach (Form f in Application.OpenForms) if (f is AddTrackerDialog) edit = (AddTrackerDialog)f;
            Assert.Equal("local", ((TextBox)TestApp.Get(edit, "NameBox")).Text);
            ((TextBox)TestApp.Get(edit, "NameBox")).Text = "here";
            Click(edit, "OKBtn_Click");
            form.Close();

            var again = new TrackerFormParent(app);
            again.Show();
            list = (ListView)TestApp.Get(again, "TrackerListView");
            Assert.Equal("here", list.Items[0].Text);
            Assert.Equal("127.0.0.1:6801", list.Items[0].SubItems[1].Text);
            again.Close();
        }

        [Fact]
        public void KeywordActionSavedAndReloadedWithTheSettings()
        {
            Directory.CreateDirectory(Option);
            string file = Path.Combine(Option, "BelremexSetting.xml");
            File.Delete(file);
            App app;
            ChatForm chat = TestApp.CreateMainWindow(out app);
            When<SettingForm>(sf =>
            {
                object actions = TestApp.Get(sf, "soundActionControl");
                When<ActionSoundDialog>(d =>
                {
                    ((TextBox)TestApp.Get(d, "KeywordBox")).Text = "ping";
                    ((CheckBox)TestApp.Get(d, "DialogCheck")).Checked = true;
                    Click(d, "ApplyBtn_Click");
                });
                Click(actions, "AddBtn_Click");
                Click(sf, "OKBtn_Click");
            });
            chat.SettingMenu_Click(null, EventArgs.Empty);

            // The settings are written on a pool thread.
            for (int i = 0; i < 100 && !(File.Exists(file) && new SettingManager().SAItems != null); i++) Thread.Sleep(50);
            SAListItem[] items = new SettingManager().SAItems;
            Assert.Equal(1, items.Length);
            Assert.Equal("ping", items[0].Keyword);
            Assert.Equal(Application.StartupPath + @"\Sound\Match_Sound.wav", items[0].SoundFilePath);
            Assert.True(items[0].Sound);
            Assert.True(items[0].Dialog);
        }
    }
}
