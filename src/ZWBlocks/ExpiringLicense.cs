/*
 * Shows a warning box with the localized license-expiring text and no title.
 */
using System.Windows.Forms;
namespace ZWBlocks
{
    class ExpiringLicense
    {
        internal static void Run()
        {
            MessageBox.Show(ZWBlocksText.Get("IDS_BL_LicenseExpiring"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
