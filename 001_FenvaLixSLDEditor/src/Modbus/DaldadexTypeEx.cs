/*
 * Maps a DaldadexType to a ushort code: A7300 gives 7300, and any other value gives 9999.
 */
namespace FenvaLix.SLDEditor.Modbus
{
    public static class DaldadexTypeEx
    {
        public static ushort ToUshort(this DaldadexType type)
        {
            switch (type)
            {
                case DaldadexType.A7300: return 7300;
            }

            return 9999;
        }
    }
}
