/*
 * Base for commands that act on one block reference. askForBlock keeps an id already set, for
 * example through BaseRef. Otherwise it takes the only object of the active selection and clears
 * that selection. Failing both, it prompts with a BlockSelector and stores whatever id the
 * selector returns.
 */
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Internal;
using ZwSoft.ZwCAD.ApplicationServices;

using ZWLibrary;


namespace ZWBlocks
{
    public class Ref_cmd: ZWBlocks_cmd
    {
        protected ObjectId _refId;
        public ObjectId BaseRef
        {
            get { return _refId; }
            set { _refId = value; }
        }
        protected void askForBlock(string prompt)
        {
            if (_refId.IsValid)
                return;

            ObjectIdCollection ids = ZWLibrary.SSGet.GetActive();
            
            if (ids != null && ids.Count == 1 && new Block(ids[0]) != null)
            {
                _refId = ids[0];
                ZWLibrary.SSGet.ClearSelection();
                return;
            }

            

            ZWLibrary.BlockSelector selector = new ZWLibrary.BlockSelector(prompt, ZWBlocksText.Get("IDS_AddToBlock_OnlyBlockIsValidForThisOperation"));
            selector.Evaluate();
            _refId = selector.Selected;
        }
    }
}
