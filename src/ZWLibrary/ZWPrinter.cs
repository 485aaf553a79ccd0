/*
 * Writes text to the active document's command line. Each overload turns its value into a string
 * and passes it to Print(string), so an exception prints through ToString and includes its stack
 * trace. No newline is added; NewLine writes one.
 */
using System;

using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;


namespace ZWLibrary
{
    public class ZWPrinter
    {
        public static void Print(ErrorStatus val)
        {
            Print(val.ToString());
        }
        public static void Print(System.Exception val)
        {
            Print(val.ToString());
        }
        internal static void NewLine()
        {
            Print("\n");
        }
        internal static void Print(int p)
        {
            Print(p.ToString());
        }

        internal static void Print(double val)
        {
            Print(val.ToString());
        }

        public static void Print(string val)
        {

            try
            {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                // With no active document the write fails, and the exception goes to the console
                // instead.
                doc.Editor.WriteMessage(val);
            }
            catch (System.Exception ex)
            {
                Console.Write(ex);
            }
        }

    }
}
