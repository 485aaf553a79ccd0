/*
 * Shows an error box with the localized license-expired text; ZWBlocks_cmd calls it when the
 * license is inactive.
 */
using System.Windows.Forms;
namespace ZWBlocks
{
    class NoLicense
    {
        internal static void Run()
        {
            MessageBox.Show(ZWBlocksText.Get("IDS_BL_LicenseExpired"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
