/*
 * Menu entry that runs a stored script when clicked: it builds a ScriptManager for the script's
 * language, registers the script's references, runs the source, then disposes the manager.
 */
namespace BRADERA.GUI
{
    using System;
    using System.Windows.Forms;
    using BRADERA.Script;

    public class ScriptMenuItem : MenuItem
    {
        private ScriptItem item;
        private App app;

        internal ScriptMenuItem(ScriptItem item, App app) : base(item.Name)
        {
            this.app = app;
            this.item = item;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            ScriptManager man = new ScriptManager(app,item.isJScript);
            try
            {
                if (item.Reference != null)
                {
                    for (int i = 0; i < item.Reference.Length; i++)
                    {
                        string refItem = item.Reference[i];
                        // Each reference holds two parts split on '|', so "a|b" becomes
                        // AddReference("a", "b"); an entry without '|' throws here, and the catch
                        // below then skips all remaining references.
                        string[] refSplit = refItem.Split('|');

                        man.AddReference(refSplit[0], refSplit[1]);
                    }
                }
            }
            catch (Exception)
            {
                //do nothing, bypass erroring references
            }
            try
            {
                man.RunScript(item.Src);
            }
            catch (Exception)
            {
                // A failed run is flagged by checking this menu item, and the manager is still
                // disposed below.
                this.Checked = true;
            }

            man.Dispose();
                
        }

    }
}
