/*
 * List view row for a script whose checkbox mirrors the script's boot-load flag; its other methods
 * pass straight through to the wrapped ScriptItem.
 */
namespace BRADERA.GUI
{
    using System.Windows.Forms;
    using BRADERA.Script;

    public class ScriptViewItem : ListViewItem
    {
        private App app;
        private ScriptItem script;

        internal ScriptViewItem(ScriptItem item, App app) : base(item.Name)
        {
            this.script = item;
            this.app = app;

            base.Checked = item.BootLoad;
        }

        /// <summary>
        /// Hides the base Checked so that setting it through this type also writes BootLoad;
        /// assignments made through a ListViewItem reference change only the checkbox.
        /// </summary>
        new public bool Checked
        {
            get
            {
                return base.Checked;
            }
            set
            {
                this.Script.BootLoad = value;
                base.Checked = value;
            }
        }

        internal ScriptItem Script
        {
            get
            {
                return script;
            }
            set
            {
                script = value;
            }
        }

        public void OpenScript()
        {
            script.OpenScript();
        }

        public void DeleteScript()
        {
            script.Delete();
        }

        public void SaveConfig()
        {
            script.SaveConfig();
        }
    }
}
