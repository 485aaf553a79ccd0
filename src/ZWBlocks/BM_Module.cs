/*
 * Registers with the CAD host as an extension application; its load and unload hooks are both
 * empty.
 */
using ZwSoft.ZwCAD.Runtime;

namespace ZWBlocks
{
    public class BM_Module : IExtensionApplication
    {
        public void Initialize()
        {                       
        }

        public void Terminate()
        {
        }

    }
}
