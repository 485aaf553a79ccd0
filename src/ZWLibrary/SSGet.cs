/*
 * Wraps the active document editor's pickfirst selection: GetActive copies its ids into a new
 * collection, and ClearSelection sets it to an empty array.
 */
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZWLibrary
{
    public class SSGet
    {
        /// <summary>
        /// Ids of the current pickfirst selection, or null when there is none.
        /// </summary>
        public static ObjectIdCollection GetActive()
        {
            PromptSelectionResult res = Application.DocumentManager.MdiActiveDocument.Editor.SelectImplied();
            // Any status other than OK, as when nothing is preselected, gives null rather than an
            // empty collection, so callers must check before iterating.
            if (res.Status != PromptStatus.OK)
                return null;
            return new ObjectIdCollection(res.Value.GetObjectIds());
        }

        public static void ClearSelection()
        {
            Application.DocumentManager.MdiActiveDocument.Editor.SetImpliedSelection(new ObjectId[0]);
        }
    }
}
