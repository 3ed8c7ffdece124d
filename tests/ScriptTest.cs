/*
 * Runs VB scripts through ScriptManager and checks what they leave in the shared App settings. The
 * Script helper splices a statement into the template's main and adds a chat handler that copies
 * each chat line into setting.AutoReplyPMMsg, so one settings field shows both that main ran and
 * that the handler fired. The other tests write a boot script next to a .conf file and create a
 * main window, check that a compile error reports the 1-based line it was inserted at, and check
 * the JScript mode's error.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BRADERA.GUI;
using BRADERA.Script;
using Xunit;

namespace BRADERA.Tests
{
    /// <summary>
    /// Scripts through the program's own ScriptManager and boot manager: the VB engine (Roslyn) and
    /// JScript's missing compiler.
    /// </summary>
    public class ScriptTest
    {
        // The template with main and a chat handler writing to the global `setting`.
        static string Script(ScriptManager sm, string main)
        {
            // Both replacements need the template to hold these exact CRLF-terminated texts; if
            // either is absent, Replace leaves the source unchanged and the test fails on its
            // asserts instead of here.
            return sm.Script.Replace("Sub main\r\n", "Sub main\r\n" + main + "\r\n")
                .Replace("End Module", "Sub OnChat(m As String) Handles client.Chat\r\nsetting.AutoReplyPMMsg = m\r\nEnd Sub\r\nEnd Module");
        }

        [Fact]
        public void VbMainRunsAndHandlesClientChat()
        {
            App app;
            using (ChatForm form = TestApp.CreateMainWindow(out app))
            {
                var handle = form.Handle;   // chat reaches scripts through the main window's BeginInvoke
                // False here, whereas the JScript test below passes true.
                var sm = new ScriptManager(app, false);
                // Main has already run when RunScript returns, so the value is checked at once
                // with no wait.
                sm.RunScript(Script(sm, "setting.AutoReplyPMMsg = \"main ran\""));
                Assert.Equal("main ran", app.Setting.AutoReplyPMMsg);

                // The handler runs later on the window's thread, so the test pumps messages until
                // the value changes.
                app.Eventchannel.OnChat("hello");
                TestApp.WaitFor(() => app.Setting.AutoReplyPMMsg == "hello");
                Assert.Equal("hello", app.Setting.AutoReplyPMMsg);
                sm.Dispose();
            }
        }

        [Fact]
        public void BootScriptRunsWhenTheMainWindowStarts()
        {
            // Script\ is the build's: a fresh bin/ must hold it.
            string vb = Path.Combine(Application.StartupPath, "Script", "boottest.vb");
            // This manager only supplies the template; the window below makes its own App.
            var sm = new ScriptManager(TestApp.Create(), false);
            // The .conf has the same base name as the script and holds True.
            File.WriteAllText(vb, Script(sm, "setting.AutoReplyPMMsg = \"booted\""));
            File.WriteAllText(Path.ChangeExtension(vb, "conf"), "True\r\n");
            try
            {
                App app;
                // The assert comes straight after the window is created, so the boot script must
                // have run during creation.
                using (TestApp.CreateMainWindow(out app))
                    Assert.Equal("booted", app.Setting.AutoReplyPMMsg);
            }
            finally
            {
                // Both files are deleted even when the assert fails, so later main windows in this
                // build folder do not boot the script.
                File.Delete(vb);
                File.Delete(Path.ChangeExtension(vb, "conf"));
            }
        }

        [Fact]
        public void CompileErrorComesBackWithItsLine()
        {
            var sm = new ScriptManager(TestApp.Create(), false);
            string src = Script(sm, "undeclaredName = 1");
            int line = Array.IndexOf(src.Split('\n'), "undeclaredName = 1\r") + 1;
            // CheckScript compiles without running, so the error is raised with no App state
            // changed.
            var ex = Assert.Throws<CompileException>(() => sm.CheckScript(src));
            Assert.Equal(line, ex.ErrorMsg.Line);
        }

        [Fact]
        public void JScriptReportsTheMissingCompiler()
        {
            var sm = new ScriptManager(TestApp.Create(), true);
            var ex = Assert.Throws<CompileException>(() => sm.RunScript(sm.Script));
            Assert.Contains("JScript .NET", ex.ErrorMsg.Description);
        }
    }
}
