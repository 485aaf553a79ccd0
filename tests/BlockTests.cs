/*
 * Gives each test a fresh document, makes it the active one and captures console output, so that
 * texts printed by prompts and by the job can be asserted. References are made with a chosen X
 * scale and rotation. Placements then works out, independently of the job, where each definition
 * point lands on the drawing. The base-point tests compare these positions before and after a
 * move. The remaining tests drive the selectors through standard input and set the pickfirst
 * selection directly on the editor.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZWLibrary;

namespace ZWBlocks.Tests
{
    /// <summary>
    /// The base-point job and its picking, on a drawing of the host stand-in: a definition holding
    /// two points. The licence stand-in refuses, so the tests start behind the command's check.
    /// </summary>
    public class BlockTests
    {
        /// <summary>
        /// A new instance per test; the constructor installs it as the active document, which the
        /// selectors and SSGet reach through Application.
        /// </summary>
        readonly Document doc = new Document();
        /// <summary>
        /// Receives everything Editor.WriteMessage prints once Console.SetOut points here; asserts
        /// search it for reject and status texts.
        /// </summary>
        readonly StringWriter output = new StringWriter();
        /// <summary>
        /// The one definition that every reference made by Reference points to; its two points are
        /// the only entities it holds.
        /// </summary>
        readonly BlockTableRecord def = new BlockTableRecord();
        /// <summary>
        /// Definition-space positions (1,2,0) and (-3,5,0); the placement tests trace their drawing
        /// positions through each reference.
        /// </summary>
        readonly DBPoint[] points = { new DBPoint { Position = new Point3d(1, 2, 0) }, new DBPoint { Position = new Point3d(-3, 5, 0) } };

        public BlockTests()
        {
            // Application is static, so each test replaces the shared active document; xUnit runs
            // the tests of one class one at a time, so they do not overwrite each other's
            // document.
            Application.DocumentManager.MdiActiveDocument = doc;
            Console.SetOut(output);
            // The definition must be in the database before AppendEntity, which reaches the
            // database through it; otherwise its Database would be null.
            doc.Database.Add(def);
            foreach (DBPoint p in points)
                def.AppendEntity(p);
        }

        BlockReference Reference(Point3d position, double scaleX, double rotation)
        {
            // Only the X scale varies, while Y and Z stay 1. Adding the reference gives it an id
            // and makes it appear among the definition's references.
            BlockReference r = new BlockReference(position, def.ObjectId) { ScaleFactors = new Scale3d(scaleX, 1, 1), Rotation = rotation };
            doc.Database.Add(r);
            return r;
        }

        /// <summary>Where each definition point stands on the drawing through the references.</summary>
        Point3d[] Placements(params BlockReference[] refs)
        {
            // Scales, then rotates about the reference's position, then translates. For example, b
            // at (30,0,0) with X scale 2 and no rotation puts (1,2,0) at (32,2,0). Results are
            // ordered by reference, then by point, so two calls can be compared element by
            // element.
            return refs.SelectMany(r => points.Select(p =>
            {
                double x = p.Position.X * r.ScaleFactors.X, y = p.Position.Y * r.ScaleFactors.Y;
                return new Point3d(r.Position.X + x * Math.Cos(r.Rotation) - y * Math.Sin(r.Rotation),
                    r.Position.Y + x * Math.Sin(r.Rotation) + y * Math.Cos(r.Rotation), r.Position.Z + p.Position.Z);
            })).ToArray();
        }

        static void AssertSame(Point3d expected, Point3d actual)
        {
            // A tolerance of 1e-9 absorbs rounding from matrix products; on failure the message
            // shows the distance.
            Assert.True(expected.DistanceTo(actual) < 1e-9, "off by " + expected.DistanceTo(actual));
        }

        static void AssertSame(Point3d[] expected, Point3d[] actual)
        {
            // Walks only expected's length, so actual must be at least as long; here both come
            // from Placements over the same references.
            for (int i = 0; i < expected.Length; i++)
                AssertSame(expected[i], actual[i]);
        }

        /// <summary>A reference that the host refuses to move, as one on a locked layer.</summary>
        class LockedReference : BlockReference
        {
            public LockedReference(Point3d position, ObjectId def) : base(position, def) { }
            /// <summary>
            /// Throws on any transform, the way the host refuses to move the reference; the
            /// locked-reference test expects this message to reach the output.
            /// </summary>
            public override void TransformBy(Matrix3d transform) { throw new InvalidOperationException("OnLockedLayer"); }
        }

        static void MoveBasePoint(ObjectId reference, Point3d newOrigin)
        {
            BasePointModificator modificator = new BasePointModificator();
            modificator.Reference = reference;
            modificator.NewOrigin = newOrigin;
            modificator.Evaluate();
        }

        [Fact]
        public void MovingTheBasePointKeepsEveryPlacement()
        {
            BlockReference a = Reference(new Point3d(10, 10, 0), 1, 0);
            AttributeReference attribute = new AttributeReference { Position = new Point3d(11, 12, 0) };
            a.AttributeCollection.Add(doc.Database.Add(attribute));
            BlockReference b = Reference(new Point3d(30, 0, 0), 2, 0);
            AttributeReference scaled = new AttributeReference { Position = new Point3d(31, 2, 0) };
            b.AttributeCollection.Add(doc.Database.Add(scaled));
            // Moving a from (10,10) to (13,14) with its placements unchanged means the definition
            // points shift by (-3,-4). b, at X scale 2 and Y scale 1, then has to move by (6,4) to
            // keep its own placements.
            Point3d[] before = Placements(a, b);

            MoveBasePoint(a.ObjectId, new Point3d(13, 14, 0));

            AssertSame(new Point3d(13, 14, 0), a.Position);
            AssertSame(before, Placements(a, b));
            // Both attribute references must keep their drawing positions, even though the stub's
            // BlockReference.TransformBy carries attributes along with their reference.
            AssertSame(new Point3d(11, 12, 0), attribute.Position);
            AssertSame(new Point3d(31, 2, 0), scaled.Position);
        }

        [Fact]
        public void MovingTheBasePointOfARotatedReferenceKeepsItsPlacements()
        {
            BlockReference a = Reference(new Point3d(5, 5, 0), 1, Math.PI / 2);
            BlockReference b = Reference(new Point3d(30, 0, 0), 2, Math.PI / 6);
            Point3d[] before = Placements(a, b);

            // a is turned a quarter turn, so the drawing displacement (2,-2) is (-2,-2) in
            // definition space. The definition points then shift by (2,2): (1,2) becomes (3,4) and
            // still lands at (3,6).
            MoveBasePoint(a.ObjectId, new Point3d(7, 3, 0));

            AssertSame(new Point3d(7, 3, 0), a.Position);
            AssertSame(before, Placements(a, b));
        }

        [Fact]
        public void NothingMovesForANonBlockAnUnmovedOriginOrALockedReference()
        {
            BlockReference a = Reference(new Point3d(10, 10, 0), 1, 0);
            ObjectId loose = doc.Database.Add(new DBPoint());

            // A DBPoint is not a reference; the CouldNotModifyObjects status text is expected in
            // the output.
            MoveBasePoint(loose, new Point3d(13, 14, 0));
            Assert.Contains("CouldNotModifyObjects", output.ToString());
            // A shift of 1e-7 must count as no move, since the final assert on a allows only 1e-9.
            MoveBasePoint(a.ObjectId, new Point3d(10, 10 + 1e-7, 0));
            // A locked reference to the same definition makes the next move fail partway. The
            // asserts below check that a and the first definition point are unchanged afterwards.
            doc.Database.Add(new LockedReference(new Point3d(30, 0, 0), def.ObjectId));
            MoveBasePoint(a.ObjectId, new Point3d(13, 14, 0));
            Assert.Contains("OnLockedLayer", output.ToString());

            AssertSame(new Point3d(10, 10, 0), a.Position);
            AssertSame(new Point3d(1, 2, 0), points[0].Position);
        }

        [Fact]
        public void SelectorsTakeWhatIsPickedAndTyped()
        {
            BlockReference a = Reference(new Point3d(10, 10, 0), 1, 0);
            ObjectId loose = doc.Database.Add(new DBPoint());
            // Input lines in order: the DBPoint's handle, refused because it is not a
            // BlockReference (the reject text is printed and the prompt repeats); a's handle,
            // accepted; 12,13 for the point prompt, read with Z 0; then an empty line, which
            // cancels the last selector.
            Console.SetIn(new StringReader(loose.Handle + "\n" + a.ObjectId.Handle + "\n12,13\n\n"));
            string reject = ZWBlocksText.Get("IDS_ResetBasePoint_SelectBlockReject");

            BlockSelector block = new BlockSelector(ZWBlocksText.Get("IDS_ResetBasePoint_SelectBlockPrompt"), reject);
            block.Evaluate();
            PointSelector point = new PointSelector(ZWBlocksText.Get("IDS_ResetBasePoint_PromptForPoint"));
            point.Evaluate();
            BlockSelector cancelled = new BlockSelector(ZWBlocksText.Get("IDS_ResetBasePoint_SelectBlockPrompt"), reject);
            cancelled.Evaluate();

            Assert.Contains(reject, output.ToString());
            Assert.Equal(a.ObjectId, block.Selected);
            Assert.Equal(new Point3d(12, 13, 0), point.Selected);
            // The cancelled selector keeps ObjectId.Null, whose handle is 0, so IsValid is false.
            Assert.False(cancelled.Selected.IsValid);
        }

        [Fact]
        public void SSGetReadsAndClearsThePickfirstSelection()
        {
            BlockReference a = Reference(new Point3d(10, 10, 0), 1, 0);
            // Nothing is preselected yet; the stub's editor reports Error for an empty array, so
            // GetActive gives null.
            Assert.Null(SSGet.GetActive());

            doc.Editor.SetImpliedSelection(new[] { a.ObjectId });
            Assert.Equal(new[] { a.ObjectId }, SSGet.GetActive());
            SSGet.ClearSelection();
            Assert.Null(SSGet.GetActive());
        }
    }
}
