/*
 * Moves a block's base point to a picked world point while keeping the drawn geometry of its
 * direct references in place in plan. Evaluate opens the picked reference and shifts every entity
 * of its definition by a block-unit offset. It then moves each direct reference of that definition
 * the opposite way, scaled and turned by that reference's own factors, so the two shifts cancel on
 * screen. The offset comes from the X and Y properties, which read the picked reference through
 * _reference, so they are valid only after Evaluate has assigned it. Reference and NewOrigin must
 * be set before Evaluate, and all work runs in one transaction under a document lock.
 */
using System;

using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

using ZWLibrary;

namespace ZWBlocks
{
    internal class BasePointModificator
    {
        /// <summary>
        /// Id of the picked reference; an invalid id makes Evaluate return without doing anything.
        /// </summary>
        private ObjectId _refId;
        private Point3d _newOrigin;
        /// <summary>
        /// _def and _reference are filled by Evaluate and read by the geometry properties below, so
        /// those properties must not be read before Evaluate opens the reference.
        /// </summary>
        private BlockTableRecord _def;
        private BlockReference _reference;

        private Point3d Position
        {
            get { return _reference.Position; }
        }

        /// <summary>
        /// World point that becomes the picked reference's new insertion point.
        /// </summary>
        public Point3d NewOrigin
        {
            get { return _newOrigin; }
            set { _newOrigin = value; }
        }

        internal ObjectId Reference
        {
            get { return _refId; }
            set { _refId = value; }
        }

        private bool IsInitialized()
        {
            if (!_refId.IsValid)
                return false;
            return true;
        }
        /// <summary>
        /// Does nothing for an invalid id, or when the new origin is within 1e-6 of the current
        /// position; in that case the transaction is disposed without Commit. A non-block id or a
        /// failure inside prints the exception rather than throwing it to the caller.
        /// </summary>
        internal void Evaluate()
        {
            try
            {
                if (!IsInitialized())
                    return;

                Document docCAD = Application.DocumentManager.MdiActiveDocument;
                using (DocumentLock acLckDoc = docCAD.LockDocument())
                {
                    using (Transaction tr = docCAD.TransactionManager.StartTransaction())
                    {
                        try
                        {
                            _reference = tr.GetObject(_refId, OpenMode.ForRead, false)
                                as BlockReference;
                            if (_reference == null)
                                throw new Exception(ZwSoft.ZwCAD.Runtime.ErrorStatus.CouldNotModifyObjects.ToString());
                            if (Position.DistanceTo(NewOrigin) < 1e-6)
                                return;

                            // The definition is opened for write because both its entities and its
                            // references are changed through it.
                            _def = tr.GetObject(_reference.BlockTableRecord, OpenMode.ForWrite, false)
                                as BlockTableRecord;
                            if (_def == null)
                                throw new Exception(ZwSoft.ZwCAD.Runtime.ErrorStatus.CouldNotModifyObjects.ToString());

                            transformEntities(tr);


                            Vector3d offset = NewOrigin - Position;

                            // Turns the world offset into block units with the picked reference's
                            // rotation and scale: the opposite of the entities' shift. For example,
                            // (4,0,0) at X scale 2 and no rotation gives (2,0,0).
                            Vector3d scaleV=new Vector3d(-X, -Y, offset.Z / _reference.ScaleFactors.Z);

                            moveReferences(tr, scaleV);
                            // An inner exception skips Commit, so changes made before the throw
                            // are undone.
                            tr.Commit();
                      }
                        catch (Exception ex)
                        {
                            ZWPrinter.Print(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ZWPrinter.Print(ex);
            }

        }

        /// <summary>
        /// Applies entMatrix to each entity of the definition, which shifts them in the block's own
        /// coordinates; a subclass can override this to change how the entities move.
        /// </summary>
        protected virtual void transformEntities(Transaction tr)
        {
            Matrix3d entMatrix=this.entMatrix;

            BlockTableRecordEnumerator bte = _def.GetEnumerator();
            while (bte.MoveNext())
            {
                var entId = bte.Current;
                Entity ent = tr.GetObject(entId, OpenMode.ForWrite, false, false) as Entity;
                ent.TransformBy(entMatrix);
            }
            bte.Dispose();
        }

        private void moveReferences(Transaction tr, Vector3d transVector)
        {
            // Takes only direct references; the ObjectId check below keeps those whose definition
            // is _def, and ids that are not block references are skipped.
            var ids = _def.GetBlockReferenceIds(true, true);
            foreach (ObjectId id in ids)
            {
                BlockReference reference = tr.GetObject(id, OpenMode.ForWrite, false)
                                as BlockReference;
                if (reference == null)
                    continue;
                if (reference.BlockTableRecord.Equals(_def.ObjectId))
                {
                    // Each reference moves by the block-unit offset times its own scale, turned by
                    // its own rotation. An offset of (2,0,0) at X scale 3 moves it (6,0,0), or
                    // (0,6,0) at a rotation of 90 degrees.
                    Vector3d move = new Vector3d(transVector.X * reference.ScaleFactors.X, transVector.Y * reference.ScaleFactors.Y, transVector.Z * reference.ScaleFactors.Z);
                    Matrix3d mx = Matrix3d.Displacement(move.TransformBy(Matrix3d.Rotation(reference.Rotation, Vector3d.ZAxis, Point3d.Origin)));
                    reference.TransformBy(mx);

                    foreach (ObjectId attRefId in reference.AttributeCollection)
                    {
                        AttributeReference attRef = tr.GetObject(attRefId, OpenMode.ForWrite, false) as AttributeReference;
                        // Attributes are moved back by their reference's move, so they keep
                        // their place.
                        attRef.TransformBy(mx.Inverse());
                    }
                }

            }
        }




        /// <summary>
        /// Displacement by (X, Y, 0) in block units, so entities are not shifted along Z.
        /// </summary>
        private Matrix3d entMatrix
        {
            get
            {
                return Matrix3d.Displacement(new Vector3d(X, Y, 0));
            }
        }

/// <summary>
/// X and Y split the scaled distance along the block's own axes, with Alfa minus the reference
/// rotation Beta giving the angle inside the block. For example, a distance of 6 at X scale 3 and
/// an angle difference of 0 gives X = 2 and Y = 0.
/// </summary>
protected double X
{
 get
  {
   return Lx * Math.Cos(Alfa - Beta);
  }
}

protected double Y
{
 get
  {
   return Ly * Math.Sin(Alfa - Beta);
  }
}

/// <summary>
/// Lx and Ly divide the same world distance by the X or the Y scale, so a non-uniform scale gives a
/// different length on each axis.
/// </summary>
protected double Lx
{
 get
  {
   return NewOrigin.DistanceTo(Position)*(1.0 / _reference.ScaleFactors.X) ;
  }
}

protected double Ly
{
 get
  {
   return NewOrigin.DistanceTo(Position)* (1.0 / _reference.ScaleFactors.Y) ;
  }
}

private  double unitsFactor
{
 get
  {
   return _reference.UnitFactor;
  }
}

        /// <summary>
        /// Alfa is the angle, in radians, that AngleCalculator returns for NewOrigin and Position;
        /// Beta is the reference's rotation, also in radians.
        /// </summary>
        protected double Alfa
        {
            get
            {
                return AngleCalculator.AngleOXInRadians(NewOrigin, Position);
            }
        }
        protected double Beta
        {
            get
            {
                return _reference.Rotation;
            }
        }

    }
}
