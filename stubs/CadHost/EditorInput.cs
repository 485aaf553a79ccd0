// Host stand-in: the command line. Messages go to standard output; prompts are answered by lines
// of standard input: an entity's handle, a point as x,y or x,y,z. An empty line or the end of
// input cancels.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZwSoft.ZwCAD.EditorInput
{
    public class Editor
    {
        readonly Database database;
        ObjectId[] implied = new ObjectId[0];
        internal Editor(Database database) { this.database = database; }

        public void WriteMessage(string message) { Console.Write(message); }

        public PromptSelectionResult SelectImplied() =>
            new PromptSelectionResult { Status = implied.Length > 0 ? PromptStatus.OK : PromptStatus.Error, Value = new SelectionSet(implied) };

        public void SetImpliedSelection(ObjectId[] ids) { implied = ids; }

        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            for (string line; (line = Ask(options.Message)) != "";)
            {
                long handle;
                DBObject picked;
                if (long.TryParse(line, out handle) && database.Objects.TryGetValue(new ObjectId(handle), out picked)
                    && picked is Entity && (options.Allowed.Count == 0 || options.Allowed.Any(allows => allows(picked))))
                    return new PromptEntityResult { Status = PromptStatus.OK, ObjectId = picked.ObjectId };
                WriteMessage("\n" + options.RejectMessage);
            }
            return new PromptEntityResult { Status = PromptStatus.Cancel };
        }

        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            for (string line; (line = Ask(options.Message)) != "";)
            {
                double[] xyz = new double[3];
                string[] parts = line.Split(',');
                if ((parts.Length == 2 || parts.Length == 3)
                    && parts.Select((part, i) => double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out xyz[i])).All(ok => ok))
                    return new PromptPointResult { Status = PromptStatus.OK, Value = new Point3d(xyz[0], xyz[1], xyz[2]) };
            }
            return new PromptPointResult { Status = PromptStatus.Cancel };
        }

        string Ask(string prompt)
        {
            WriteMessage("\n" + prompt);
            return (Console.In.ReadLine() ?? "").Trim();
        }
    }

    public enum PromptStatus { OK, Cancel, Error }

    public class PromptOptions
    {
        public PromptOptions(string message) { Message = message; }
        public string Message { get; }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
    }

    public class PromptEntityOptions : PromptOptions
    {
        internal string RejectMessage;
        internal readonly List<Func<DBObject, bool>> Allowed = new List<Func<DBObject, bool>>();
        public PromptEntityOptions(string message) : base(message) { }
        public void SetRejectMessage(string message) { RejectMessage = message; }

        /// <summary>
        /// This stub accepts the call before any SetRejectMessage, unlike the host's editor, which
        /// throws when an allowed class is added before a reject message has been set.
        /// </summary>
        public void AddAllowedClass(Type type, bool exactMatch)
        {
            Allowed.Add(obj => exactMatch ? obj.GetType() == type : type.IsInstanceOfType(obj));
        }
    }

    public class PromptResult
    {
        public PromptStatus Status { get; internal set; }
    }

    public class PromptEntityResult : PromptResult
    {
        public ObjectId ObjectId { get; internal set; }
    }

    public class PromptPointResult : PromptResult
    {
        public Point3d Value { get; internal set; }
    }

    public class PromptSelectionResult : PromptResult
    {
        public SelectionSet Value { get; internal set; }
    }

    public class SelectionSet
    {
        readonly ObjectId[] ids;
        internal SelectionSet(ObjectId[] ids) { this.ids = ids; }
        public ObjectId[] GetObjectIds() => ids;
    }
}
