/*
 * Plain read/write memory window that adds nothing to the base device.
 */
namespace Orao.Net.Emulator
{
    public class CRAMMemory : CAddressSpaceMappedDevice
    {

        public CRAMMemory(ushort startAddress, ushort size) : base(startAddress, size){}

    }
}
