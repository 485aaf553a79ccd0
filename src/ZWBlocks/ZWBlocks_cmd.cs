/*
 * Base for the plugin's commands. Its constructor reads and checks the license and shows the
 * no-license message when the license is not active. Init and Finalize call Utils.SetUndoMark with
 * true and then with false around a command's changes.
 */
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Internal;
using ZwSoft.ZwCAD.ApplicationServices;

using ZWLibrary;

using UserPC;


namespace ZWBlocks
{
    public abstract class ZWBlocks_cmd
    {
        protected LicenseReader _lic;
        protected ZWBlocks_cmd()
        {
            _lic = new LicenseReader(new License.ZWBlocks2024());
            _lic.Check();
            if(!_lic.GetState().IsActive())
                NoLicense.Run();  // bez licencji nie dziala

            
        }
        protected virtual void Init()
        {
            Utils.SetUndoMark(true);
        }

        protected virtual void Finalize()
        {
            Utils.SetUndoMark(false);
        }

    }

}
