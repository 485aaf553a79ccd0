/*
 * Three parameterless subclasses of Apka each pass a new ZWBlocks and a matching year's version
 * object to the base constructor.
 */
using License;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace License
{
    public class ZWBlocks2022:Apka
    {
        /// <summary>
        /// Each construction creates its own instances, so objects share nothing here.
        /// </summary>
        public ZWBlocks2022() : base(new ZWBlocks(), new Ver2022())
        {
        }
    }
    public class ZWBlocks2023:Apka
    {
        public ZWBlocks2023() : base(new ZWBlocks(), new Ver2023())
        {
        }
    }
    public class ZWBlocks2024 : Apka
    {
        public ZWBlocks2024() : base(new ZWBlocks(), new Ver2024())
        {
        }
    }
}
