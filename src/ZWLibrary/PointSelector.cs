using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

namespace ZWLibrary
{
    /// <summary>
    /// Asks the user for one point.
    /// </summary>
    public class PointSelector
    {
        string _prompt;
        Point3d _selected;
        PromptStatus _status;

        public PointSelector(string prompt)
        {
            _prompt = prompt;
        }

        public Point3d Selected
        {
            get { return _selected; }
        }

        /// <summary>
        /// OK once a point is picked. After a cancel Selected stays at the origin.
        /// </summary>
        public PromptStatus Status
        {
            get { return _status; }
        }

        public void Evaluate()
        {
            PromptPointResult res = Application.DocumentManager.MdiActiveDocument.Editor.GetPoint(new PromptPointOptions(_prompt));
            _status = res.Status;
            if (res.Status == PromptStatus.OK)
                _selected = res.Value;
        }
    }
}
