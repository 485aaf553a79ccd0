/*
 * Reads and writes one host system variable by the name given at construction.
 */
using System;

using ZwSoft.ZwCAD.ApplicationServices;

namespace ZWLibrary
{
    /// <summary>
    /// modyfikuje wybraną zmienną systemową dla danego polecenia
    /// </summary>
    public class ZWVariable
    {
        string _name;
        public ZWVariable(string name)
        {
            _name = name;
        }

        internal int GetAsInt()
        {
            // Parses the value's text as a 16-bit integer, so non-numeric text or a value outside
            // -32768 to 32767 throws.
            return Int16.Parse(Application.GetSystemVariable(_name).ToString());
        }

        internal void Set(int val)
        {
            Application.SetSystemVariable(_name, val);
        }

        internal string GetAsString()
        {
            object val = Application.GetSystemVariable(_name);
            return val == null ? "" : val.ToString();
        }
    }
}
