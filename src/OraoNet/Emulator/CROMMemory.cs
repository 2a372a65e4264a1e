/*
 * Read-only memory window: BurnROM adopts as the backing array an image of exactly the window
 * size, holding a reference to the caller's array, and processor writes through SetLocation are
 * ignored while debug writes still reach it.
 */
using System;

namespace Orao.Net.Emulator
{
    public class CROMMemory : CAddressSpaceMappedDevice
    {

        public CROMMemory(ushort startAddress, ushort size) : base(startAddress, size){}

        public void BurnROM(byte[] data)
        {
            if (data.Length == size)
                this.locations = data; 
            else
                throw new ArgumentException("Ne paše ROM!");
        }

        public override void SetLocation(ushort locationAddress, byte value)
        {
        }
    }
}
