/*
 * Looks up localized strings by id in ZWBlocksLP.dll, loaded from the folder of the executing
 * assembly under the base name LP.Properties.Resources. The static ResourceManager is created on
 * first use and shared by all calls. If loading fails it stays null, so the next call tries again.
 */
using System;
using System.Text;
using ZwSoft.ZwCAD.Geometry;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using ZwSoft.ZwCAD.DatabaseServices;

using ZWLibrary;

namespace ZWBlocks
{
    class ZWBlocksText
    {
        static System.Resources.ResourceManager resourceManager;
        public static string Get(string ID)
        {
            return new ZWBlocksText().get(ID);
        }
        string get(string ID)
        {
            if (resourceManager == null)
                initResources();

            try
            {
                return resourceManager.GetString(ID);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
            // Reached only after an exception, which is shown in a message box first; a missing id
            // makes GetString return null rather than this text.
            return "failed to load resource" + ID;
        }

        private void initResources()
        {
            try
            {
                Assembly _assembly;
                _assembly = Assembly.UnsafeLoadFrom(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ZWBlocksLP.dll");
                resourceManager = new System.Resources.ResourceManager("LP.Properties.Resources", _assembly);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
        }


    }
}
