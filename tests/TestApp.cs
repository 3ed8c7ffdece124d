using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using BRADERA.DOC;
using BRADERA.GUI;

namespace BRADERA.Tests
{
    /// <summary>
    /// Tests begin behind the signing check in App(): the App is made without its constructor,
    /// with the fields its initialisers set, and then InitializeComponent and AddEventHandler run
    /// as the constructor would run them. The ChatForm is made as Main makes it.
    /// </summary>
    internal static class TestApp
    {
        public static App Create()
        {
            var app = (App)FormatterServices.GetUninitializedObject(typeof(App));
            Set(app, "settingManager", new SettingManager());
            Set(app, "loginInfo", new App.LoginInfo());
            Set(app, "PMChatForms", new Hashtable());
            Call(app, "InitializeComponent");
            Call(app, "AddEventHandler");
            return app;
        }

        public static ChatForm CreateMainWindow(out App app)
        {
            app = Create();
            return new ChatForm(app, null);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        public static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        // Runs open(), which shows a modal window; once it is up, each check gets it on a tick of its
        // own (the window's loop runs in between), and then it is closed.
        public static void Modal<T>(Action open, Func<T, bool> pick, params Action<T>[] checks) where T : Form
        {
            Exception error = null;
            int done = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += delegate
            {
                var form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && pick(f));
                if (form == null) return;
                if (++done == checks.Length) timer.Stop();
                try { checks[done - 1](form); } catch (Exception e) { error = e; done = checks.Length; timer.Stop(); }
                if (done == checks.Length) form.Close();
            };
            timer.Start();
            open();
            timer.Dispose();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        // Runs the message loop until done() holds or tries × 20 ms have passed.
        public static void WaitFor(Func<bool> done, int tries = 250)
        {
            for (int i = 0; i < tries && !done(); i++) { Application.DoEvents(); Thread.Sleep(20); }
        }

        public static Control[] FindAll(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(FindAll(x))).ToArray();
        }
    }
}
