/*
 * A mapped address range that adds nothing to the base device.
 */
using System;

namespace Orao.Net.Emulator
{
    public class CSound:CAddressSpaceMappedDevice
    {
        public CSound(UInt16 startAddress, UInt16 size):base(startAddress,size) {
        }
    }
}
