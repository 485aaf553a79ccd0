// Licence stand-in: not the real licence library, only the members that the plug-in calls.
// It always refuses: no state is ever active, and nothing here makes or reads a key.

namespace License
{
    public class Apka
    {
        public Apka(object product, object release)
        {
        }
    }

    public class ZWBlocks { }
    public class Ver2022 { }
    public class Ver2023 { }
    public class Ver2024 { }
}

namespace UserPC
{
    public class LicenseReader
    {
        public LicenseReader(License.Apka application)
        {
        }

        public void Check()
        {
        }

        public LicenseState GetState()
        {
            return new LicenseState();
        }
    }

    public class LicenseState
    {
        public bool IsActive()
        {
            return false;
        }
    }
}
