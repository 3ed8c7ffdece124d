using System.Windows.Forms;

namespace BRADERA
{
    /// <summary>
    /// Has no fields or behaviour, so constructing it has no side effects.
    /// </summary>
    public class EntryPoint
    {
        public EntryPoint()
        {    
        }
    }
}
