/*
 * Prompts on the active document's editor for one entity and keeps its id only when the prompt
 * ends OK; callers construct it with the texts, call Evaluate, then read Selected.
 */
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZWLibrary
{
    /// <summary>
    /// Asks the user to pick one block reference. After a cancel Selected stays an invalid id.
    /// </summary>
    public class BlockSelector
    {
        string _prompt;
        string _rejectMessage;
        /// <summary>
        /// Stays ObjectId.Null until an OK pick; if Evaluate runs again and is cancelled, the
        /// earlier pick is kept.
        /// </summary>
        ObjectId _selected;

        public BlockSelector(string prompt, string rejectMessage)
        {
            _prompt = prompt;
            _rejectMessage = rejectMessage;
        }

        public ObjectId Selected
        {
            get { return _selected; }
        }

        public void Evaluate()
        {
            PromptEntityOptions opt = new PromptEntityOptions(_prompt);
            opt.SetRejectMessage(_rejectMessage);
            // True asks for an exact type match, so classes derived from BlockReference are
            // refused with the reject message.
            opt.AddAllowedClass(typeof(BlockReference), true);
            PromptEntityResult res = Application.DocumentManager.MdiActiveDocument.Editor.GetEntity(opt);
            if (res.Status == PromptStatus.OK)
                _selected = res.ObjectId;
        }
    }
}
