/*
 * Moves the keyboard focus to the drawing view through the host's Utils.
 */
using ZwSoft.ZwCAD.Internal;


namespace ZWLibrary
{
    internal class ZWDrawing
    {
        internal static void Focus()
        {
            Utils.SetFocusToDwgView();
        }
    }
}
