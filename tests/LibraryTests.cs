/*
 * Checks helpers against known values: a text looked up by key, the view matrices built from a
 * view's target, direction and twist, and a system variable read back after being set.
 */
using System;
using Xunit;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZWLibrary;

namespace ZWBlocks.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void TextsComeFromTheLanguagePack()
        {
            Assert.Equal("Licencja wygasła.", ZWBlocksText.Get("IDS_BL_LicenseExpired"));
        }

        [Fact]
        public void ViewMatricesMapTheEyeToTheView()
        {
            ViewTableRecord view = new ViewTableRecord { Target = new Point3d(1, 2, 3), ViewDirection = new Vector3d(1, 1, 1), ViewTwist = 0.5 };
            Point3d p = new Point3d(4, -5, 6);
            // The eye origin must map to the target, and WorldToEye must undo EyeToWorld for an
            // arbitrary point.
            Assert.True(Point3d.Origin.TransformBy(view.EyeToWorld()).DistanceTo(view.Target) < 1e-9);
            Assert.True(p.TransformBy(view.EyeToWorld()).TransformBy(view.WorldToEye()).DistanceTo(p) < 1e-9);

            ViewTableRecord twisted = new ViewTableRecord { Target = new Point3d(1, 2, 3), ViewDirection = new Vector3d(0, 0, 1), ViewTwist = Math.PI / 2 };
            // Looking along Z with a quarter-turn twist, eye point (1,0,0) lands one unit along
            // world Y from the target, at (1,1,3).
            Assert.True(new Point3d(1, 0, 0).TransformBy(twisted.EyeToWorld()).DistanceTo(new Point3d(1, 1, 3)) < 1e-9);

            Assert.Throws<ArgumentNullException>(() => ViewExtender.EyeToWorld(null));
        }

        [Fact]
        public void SystemVariablesReadBackWhatIsSet()
        {
            ZWVariable osmode = new ZWVariable("OSMODE");
            osmode.Set(37);
            Assert.Equal(37, osmode.GetAsInt());
            // A name never set is expected to read as an empty string, not null.
            Assert.Equal("", new ZWVariable("NOSUCHVARIABLE").GetAsString());
        }
    }
}
