// Host stand-in: an in-memory drawing, not the CAD host's database. Objects are reached by
// ObjectId; a transaction opens them, changes apply at once and Commit keeps them: disposed
// without Commit, it puts every entity back. Every entity here is placed by one point, its Position.
using System;
using System.Collections.Generic;
using System.Linq;
using ZwSoft.ZwCAD.Geometry;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    public struct ObjectId
    {
        public ObjectId(long handle) { Handle = handle; }
        public long Handle { get; }
        public bool IsValid => Handle != 0;
        public static ObjectId Null => new ObjectId();
    }

    public class ObjectIdCollection : List<ObjectId>
    {
        public ObjectIdCollection() { }
        public ObjectIdCollection(IEnumerable<ObjectId> ids) : base(ids) { }
    }

    public enum OpenMode { ForRead, ForWrite }

    public class Database
    {
        internal readonly Dictionary<ObjectId, DBObject> Objects = new Dictionary<ObjectId, DBObject>();

        public ObjectId Add(DBObject obj)
        {
            obj.ObjectId = new ObjectId(Objects.Count + 1);
            obj.Database = this;
            Objects.Add(obj.ObjectId, obj);
            return obj.ObjectId;
        }
    }

    public class DBObject
    {
        public ObjectId ObjectId { get; internal set; }
        public Database Database { get; internal set; }
    }

    public class Entity : DBObject
    {
        public Point3d Position { get; set; }
        public virtual void TransformBy(Matrix3d transform) { Position = Position.TransformBy(transform); }
    }

    public class DBPoint : Entity { }
    public class AttributeReference : Entity { }

    public class BlockReference : Entity
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
        }

        public ObjectId BlockTableRecord { get; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1, 1, 1);
        public double Rotation { get; set; }
        /// <summary>
        /// Always 1 in this stub; the host derives it from the insertion units of the block and of
        /// the drawing.
        /// </summary>
        public double UnitFactor => 1;
        public ObjectIdCollection AttributeCollection { get; } = new ObjectIdCollection();

        /// <summary>Moves the reference and, as the host does, its attribute references. Rotation
        /// and scale are left as they are: the plug-in transforms references by displacements.</summary>
        public override void TransformBy(Matrix3d transform)
        {
            base.TransformBy(transform);
            foreach (ObjectId id in AttributeCollection)
                ((Entity)Database.Objects[id]).TransformBy(transform);
        }
    }

    public class BlockTableRecord : DBObject
    {
        readonly List<ObjectId> entities = new List<ObjectId>();

        public ObjectId AppendEntity(Entity entity)
        {
            entities.Add(Database.Add(entity));
            return entity.ObjectId;
        }

        public BlockTableRecordEnumerator GetEnumerator() => new BlockTableRecordEnumerator(entities.GetEnumerator());

        /// <summary>The references whose definition this is.</summary>
        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity) =>
            new ObjectIdCollection(Database.Objects.Values.OfType<BlockReference>().Where(r => r.BlockTableRecord.Equals(ObjectId)).Select(r => r.ObjectId));
    }

    public class BlockTableRecordEnumerator : IDisposable
    {
        readonly IEnumerator<ObjectId> ids;
        internal BlockTableRecordEnumerator(IEnumerator<ObjectId> ids) { this.ids = ids; }
        public ObjectId Current => ids.Current;
        public bool MoveNext() => ids.MoveNext();
        public void Dispose() => ids.Dispose();
    }

    public class ViewTableRecord : DBObject
    {
        public double ViewTwist { get; set; }
        public Vector3d ViewDirection { get; set; }
        public Point3d Target { get; set; }
    }

    public class Transaction : IDisposable
    {
        readonly Database database;
        readonly Dictionary<Entity, Point3d> before;
        internal Transaction(Database database) { this.database = database; before = database.Objects.Values.OfType<Entity>().ToDictionary(e => e, e => e.Position); }
        /// <summary>
        /// Mode and flags are ignored: an object opened ForRead can be changed here, whereas the
        /// host throws on changes to an object not opened for write.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => database.Objects[id];
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayers) => database.Objects[id];
        public void Commit() { before.Clear(); }
        /// <summary>
        /// Dispose without Commit puts back only positions and keeps any objects added in the
        /// meantime, unlike the host, whose abort undoes every change made in the transaction.
        /// </summary>
        public void Dispose() { foreach (KeyValuePair<Entity, Point3d> entity in before) entity.Key.Position = entity.Value; }
    }

    public class TransactionManager
    {
        readonly Database database;
        internal TransactionManager(Database database) { this.database = database; }
        public Transaction StartTransaction() => new Transaction(database);
    }
}
