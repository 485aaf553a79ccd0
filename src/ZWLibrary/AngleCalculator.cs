using System;

using ZwSoft.ZwCAD.Geometry;

namespace ZWLibrary
{
    public class AngleCalculator
    {
        /// <summary>
        /// Angle from the X axis of the direction from the first point to the second, in radians.
        /// </summary>
        public static double AngleOXInRadians(Point3d from, Point3d to)
        {
            return Math.Atan2(to.Y - from.Y, to.X - from.X);
        }
    }
}
