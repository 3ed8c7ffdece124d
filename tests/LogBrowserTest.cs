/*
 * Drives the log browser's MainForm through its private fields and handlers, reached by
 * reflection, over logs written into a folder of the test's own. Each test writes Shift_JIS files
 * with Write, then Open builds the form, points its settings at that folder and picks a log kind,
 * which makes the form list what it finds. The test then selects list entries and checks the text
 * view. One test instead saves a log through the client's AutoLogSave under a shifted time zone,
 * and Dispose removes the form and the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using LogViewer;
using Xunit;

namespace BRADERA.Tests
{
    // The log browser's jobs through MainForm's own handlers, on logs written as the client's
    // AutoLogSave writes them (Shift_JIS, under the log folder of its settings).
    public class LogBrowserTest : IDisposable
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder; the "N"
        /// format keeps the name to hex digits without dashes.
        /// </summary>
        readonly string logFolder = Path.Combine(Path.GetTempPath(), "logbrowser-" + Guid.NewGuid().ToString("N"));
        MainForm form;

        void Write(string file, string text)
        {
            string path = Path.Combine(logFolder, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text, Encoding.GetEncoding(932));
        }

        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        // Points the browser's settings at the test's log folder and picks the kind in KindBox.
        void Open(int kind)
        {
            form = new MainForm();
            object setting = Get<object>(form, "setting");
            // Must be set before the kind is picked, since picking the kind is what lists the
            // logs.
            setting.GetType().GetField("logFolder", Any).SetValue(setting, logFolder);
            var kindBox = Get<ComboBox>(form, "KindBox");
            // Giving a ComboBox the index it already has raises no change event, so passing
            // through -1 makes the handler run even when kind equals the current index.
            kindBox.SelectedIndex = -1;
            kindBox.SelectedIndex = kind;
        }

        static string[] Items(ListBox box)
        {
            return box.Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        [Fact]
        public void ChatLogsAreListedByServerAndDateAndShown()
        {
            // Written newest first, so the ascending list asserted below shows the browser orders
            // by date, not by the order the files were written.
            Write("Chat/サーバ/2024-01-03.log", "  佐藤:  二日目\r\n");
            Write("Chat/サーバ/2024-01-02.log", "  山田:  こんにちは\r\n");
            Open(0);
            Assert.Equal("サーバ", Get<ComboBox>(form, "ServerNameBox").Text);
            var dates = Get<ListBox>(form, "DateListBox");
            Assert.Equal(new[] { "2024-01-02", "2024-01-03" }, Items(dates));
            dates.SelectedIndex = 0;
            Assert.Contains("山田:  こんにちは", Get<RichTextBox>(form, "TextViewBox").Text);
        }

        [Fact]
        public void MessageLogsAreListedByUserThenDate()
        {
            Write("Message/山田@2024-01-05.log", "13:00 <山田> 二通目\r\n");
            Write("Message/bob@2024-01-04.log", "09:00 <bob> hi\r\n");
            Write("Message/山田@2024-01-02.log", "12:00 <山田> 一通目\r\n");
            Open(1);
            var users = Get<ListBox>(form, "DateListBox");
            Assert.Equal(new[] { "bob", "山田" }, Items(users));
            users.SelectedIndex = 1;
            // For message logs the roles swap: DateListBox holds the users and UserListBox holds
            // the chosen user's dates.
            var dates = Get<ListBox>(form, "UserListBox");
            Assert.Equal(new[] { "2024-01-02", "2024-01-05" }, Items(dates));
            dates.SelectedIndex = 1;
            Assert.Contains("<山田> 二通目", Get<RichTextBox>(form, "TextViewBox").Text);
        }

        [Fact]
        public void FindHitsAtTheStartOfTheText()
        {
            Write("Chat/srv/2024-02-01.log", "hello other\r\n");
            Open(0);
            Get<ListBox>(form, "DateListBox").SelectedIndex = 0;
            object find = form.Findform;
            Get<TextBox>(find, "FindBox").Text = "hello";
            // The word starts at offset 0, so a search that began past the first character would
            // miss it; a hit selects offset 0 for the word's 5 characters.
            find.GetType().GetMethod("FindBtn_Click", Any).Invoke(find, new object[] { null, EventArgs.Empty });
            var text = Get<RichTextBox>(form, "TextViewBox");
            Assert.Equal(0, text.SelectionStart);
            Assert.Equal(5, text.SelectionLength);
        }

        [Fact]
        public void APrivateChatLeftInTheAfternoonIsFiledOnA24HourClock()
        {
            // The clock reads 15:xx: a zone that far from UTC (Etc/GMT-n is n hours east).
            int east = (15 - DateTime.UtcNow.Hour + 24) % 24;
            // Example: at 10 UTC east is (15 - 10 + 24) % 24 = 5, giving Etc/GMT-5 where the clock
            // reads 15:xx; at 20 UTC it is 19, folded to -5, giving Etc/GMT+5. The result stays
            // between -9 and 14.
            if (east > 14) east -= 24;
            string zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (east > 0 ? "-" : "+") + Math.Abs(east));
            // TimeZoneInfo caches the local zone; clearing the cache makes local time follow the
            // new TZ.
            TimeZoneInfo.ClearCachedData();
            try
            {
                var app = TestApp.Create();
                app.Setting.LogFolder = logFolder;
                new BRADERA.DOC.AutoLogSave(app).SavePC("hello", "srv");
                string name = Path.GetFileNameWithoutExtension(Directory.GetFiles(Path.Combine(logFolder, "PC", "srv")).Single());
                // The fourth '-'-separated part of the file name is read as the hour; a 12-hour
                // clock would write 3 there and fail.
                Assert.True(int.Parse(name.Split('-')[3]) >= 15, name);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void TheVersionDialogShowsTheClientsVersion()
        {
            // VersionDialog shows Application.ProductVersion: the program's informational version.
            var version = typeof(MainForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            // A missing attribute gives null here and fails the comparison.
            Assert.Equal(new BRADERA.DOC.SettingManager().Version, version?.InformationalVersion);
        }

        public void Dispose()
        {
            if (form != null) form.Dispose();
            if (Directory.Exists(logFolder)) Directory.Delete(logFolder, true);
        }
    }
}
