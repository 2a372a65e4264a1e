/*
 * Declares a device mapped over a start address and size, adding no behaviour.
 */
namespace Orao.Net.Emulator
{
    public class CRS232: CAddressSpaceMappedDevice
    {
    
        public CRS232(ushort startAddress, ushort size): base(startAddress, size)
        {

        }

    }
}
