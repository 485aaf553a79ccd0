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

        public PointSelector(string prompt)
        {
            _prompt = prompt;
        }

        public Point3d Selected
        {
            get { return _selected; }
        }

        public void Evaluate()
        {
            PromptPointResult res = Application.DocumentManager.MdiActiveDocument.Editor.GetPoint(new PromptPointOptions(_prompt));
            if (res.Status == PromptStatus.OK)
                _selected = res.Value;
        }
    }
}
