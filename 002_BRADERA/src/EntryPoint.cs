/*
 * Parses the command-line arguments, creates the App, then runs a ChatForm built from both until
 * that form closes.
 */
using System;
using System.Windows.Forms;

namespace BRADERA
{
    public class EntryPoint
    {
        public EntryPoint()
        {    
        }

        /// <summary>
        /// Windows Forms needs its UI thread in a single-threaded COM apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            CommandInfo info = new CommandInterpreter(args).Process();
            App app = new App();
            Application.Run(new BRADERA.GUI.ChatForm(app, info));
        }
    }
}
