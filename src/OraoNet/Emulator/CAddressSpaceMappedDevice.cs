/*
 * Base for devices that fill one contiguous window of the 16-bit address space, backed by a byte
 * array of the window's size. Reads and writes, including the debug variants, turn an absolute
 * address into an array index through translateAdressToInner, so an address outside the window
 * throws. Subclasses change behaviour by overriding the setters or getters.
 */
using System;

namespace Orao.Net.Emulator
{
    public abstract class CAddressSpaceMappedDevice : IAdressable
    {
        protected ushort startAddress;
        protected ushort size;
        protected byte[] locations;

        public ushort StartAddress
        {
            get { return startAddress; }
            set { startAddress = value; }
        }

        public ushort Size
        {
            get { return size; }
        }

        public CAddressSpaceMappedDevice(ushort startAddress, ushort size)
        {
            // The sum is computed as int, so a window ending exactly at 0xFFFF passes (0xE000 +
            // 0x2000 = 0x10000) while anything reaching further throws.
            if (startAddress + size > 0xffff + 1)
                throw new ArgumentException();

            this.locations = new byte[size];
            this.size = size;
            this.startAddress = startAddress;
        }

        protected ushort translateAdressToInner(ushort locationAddress)
        {
            // The subtraction wraps in ushort, so an address below the start also fails the check:
            // with start 0x6000, address 0x5FFF gives 0xFFFF, which exceeds size - 1.
            ushort ba = (ushort)(locationAddress - startAddress);

            if (ba > size - 1)
                throw new ArgumentOutOfRangeException();

            return ba;
        }

        public virtual void SetLocation(ushort locationAddress, byte value)
        {
            this.locations[translateAdressToInner(locationAddress)] = value;
        }

        public virtual byte GetLocation(ushort locationAddress)
        {
            return this.locations[translateAdressToInner(locationAddress)];
        }

        public virtual byte GetLocationDebug(ushort locationAddress)
        {
            return this.locations[translateAdressToInner(locationAddress)];
        }

        public virtual void SetLocationDebug(ushort locationAddress, byte value)
        {
            this.locations[translateAdressToInner(locationAddress)] = value;
        }
    }
}
