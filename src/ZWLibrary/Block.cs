using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWLibrary
{
    /// <summary>
    /// A block reference, by its id.
    /// </summary>
    public class Block
    {
        ObjectId _id;

        public Block(ObjectId id)
        {
            _id = id;
        }
    }
}
