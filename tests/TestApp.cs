using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;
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
    }
}
