/*
 * Locates ngen.exe in the running runtime's directory, then drives a hidden cmd.exe through
 * redirected standard input to delete the belremex and BelremexLogBrowser native images and
 * regenerate images for three files beside this executable. Each command is echoed to the console
 * before the shell receives it.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace Belremex_Ngen
{
    class EntryPoint
    {
        [STAThread]
        static void Main(string[] args)
        {
            //.netフレームワークのディレクトリを返す
            String rdir = RuntimeEnvironment.GetRuntimeDirectory();
            //フレームワークのディレクトリに「ngen.exe」を追加したものを返す
            rdir += "ngen.exe";

            // The runtime directory ends with a separator, so plain concatenation gives the full
            // path; without ngen.exe, no process is started.
            if (File.Exists(rdir) == false)
            {
                //「ngen.exe」が見つからなかった
                MessageBox.Show("ngen.exeが見つかりません。");
                return;
            }


            Process maincmd = new Process();

            maincmd.StartInfo.FileName = "cmd.exe";
            maincmd.StartInfo.CreateNoWindow = true;
            // Redirecting standard input and output requires UseShellExecute to be false.
            maincmd.StartInfo.UseShellExecute = false;
            maincmd.StartInfo.RedirectStandardInput = true;
            maincmd.StartInfo.RedirectStandardOutput = true;

            maincmd.Start();


            string rmcmd = rdir + " /delete belremex";
            string rm2cmd = rdir + " /delete BelremexLogBrowser";

            //実行可能なコマンドのパスを作成する
            string maincmdlog = rdir + " \"" + Application.StartupPath + "\\BELREMEX.exe\"";
            // Quoting keeps a startup folder containing spaces as one argument.
            string belremex = rdir + " \"" + Application.StartupPath + "\\BELREMEX.DLL\"";
            string logbrowsercmd = rdir + " \"" + Application.StartupPath + "\\BelremexLogBrowser.exe\"";


            //キャッシュを削除
            Console.WriteLine(rmcmd);
            maincmd.StandardInput.WriteLine(rmcmd);

            Console.WriteLine(rm2cmd);
            maincmd.StandardInput.WriteLine(rm2cmd);

            Console.WriteLine(maincmdlog);
            maincmd.StandardInput.WriteLine(maincmdlog);

            Console.WriteLine(belremex);
            maincmd.StandardInput.WriteLine(belremex);

            Console.WriteLine(logbrowsercmd);
            maincmd.StandardInput.WriteLine(logbrowsercmd);

            //コンソールで待機中
            Console.WriteLine("しばらくお待ち下さい・・・");


            //ここにExitが書いてないと終わらない
            maincmd.StandardInput.WriteLine("exit");

            // Draining output before WaitForExit stops the shell blocking on a full output pipe.
            maincmd.StandardOutput.ReadToEnd();
            maincmd.WaitForExit();
            Application.Exit();
        }
    }
}
