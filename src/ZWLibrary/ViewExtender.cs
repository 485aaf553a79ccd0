/*
 * Extension methods that give the transform between a view's eye coordinates and world
 * coordinates.
 */
using System;

using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;

namespace ZWLibrary
{
    public static class ViewExtender
    {
        public static Matrix3d EyeToWorld(this ViewTableRecord view)
        {
            if (view == null)
                throw new ArgumentNullException("view");

            // Applied right to left: the eye plane is laid on the plane normal to the view
            // direction, moved to the target, then turned by minus the view twist about the view
            // direction through the target.
            return
              Matrix3d.Rotation(
                -(view.ViewTwist),
                view.ViewDirection,
                view.Target
              ) *
              Matrix3d.Displacement(view.Target - Point3d.Origin) *
              Matrix3d.PlaneToWorld(view.ViewDirection);
        }

        public static Matrix3d WorldToEye(this ViewTableRecord view)
        {
            return EyeToWorld(view).Inverse();
        }
    }
}
