/*
 * Routes 16-bit addresses to a list of mapped devices, each covering StartAddress through
 * StartAddress + Size - 1. The first device in mapping order whose range holds the address serves
 * it. Unmapped reads return 255, and unmapped writes are dropped. Normal reads and writes record
 * the last address and value for inspection, while the Debug variants go to the devices' debug
 * accessors and leave those records alone.
 */
using System;
using System.Collections.Generic;

namespace Orao.Net.Emulator
{
    public class CAddressSpace : IAdressable
    {
        private int lastWrite;
        private int lastWriteValue;
        private int lastRead;
        private int lastReadValue;
        internal int LastWrite { get { return lastWrite; } set { lastWrite = value; } }
        internal int LastWriteValue { get { return lastWriteValue; } set { lastWriteValue = value; } }
        internal int LastRead { get { return lastRead; } set { lastRead = value; } }
        internal int LastReadValue { get { return lastReadValue; } set { lastReadValue = value; } }

        private List<CAddressSpaceMappedDevice> memory = new List<CAddressSpaceMappedDevice>();
        public CAddressSpace()
        {
        }
        
        /// <summary>
        /// The same device may be mapped only once; a second attempt throws ArgumentException, as
        /// does unmapping a device that is not mapped.
        /// </summary>
        public void MapDevice(CAddressSpaceMappedDevice device)
        {
            if (memory.Contains(device))
                throw new ArgumentException();

            memory.Add(device);
        }

        public void UnMapDevice(CAddressSpaceMappedDevice device)
        {
            if (!memory.Contains(device))
                throw new ArgumentException();
            memory.Remove(device);
        }

        public virtual void SetLocation(UInt16 locationAddress, byte value)
        {
            // Recorded before the lookup, so a write to an unmapped address is still tracked.
            lastWrite = locationAddress;
            lastWriteValue = value;
            foreach (CAddressSpaceMappedDevice d in memory)
            {
                // The bounds are inclusive: a device at 0x6000 with size 0x2000 answers 0x6000
                // through 0x7FFF. When ranges overlap, the earlier-mapped device wins.
                if (locationAddress >= d.StartAddress && locationAddress <= d.StartAddress + d.Size-1)
                {
                    d.SetLocation(locationAddress, value);
                    return;
                }
            }
        }

        public virtual byte GetLocation(UInt16 locationAddress)
        {
            // 255 is the value returned when no device covers the address.
            byte b = 255;
            lastRead = locationAddress;
            foreach (CAddressSpaceMappedDevice d in memory)
            {
                if (locationAddress >= d.StartAddress && locationAddress <= d.StartAddress + d.Size - 1)
                {
                    b = d.GetLocation(locationAddress);
                    lastReadValue = b;
                    return b;
                }
            }
            lastReadValue = b;
            return b;
        }

        public byte this[UInt16 locationAddress]
        {
            get
            {
                return GetLocation(locationAddress);
            }
            set
            {
                SetLocation(locationAddress, value);
            }
        }

        public virtual byte GetLocationDebug(UInt16 locationAddress)
        {
            foreach (CAddressSpaceMappedDevice d in memory)
            {
                if (locationAddress >= d.StartAddress && locationAddress <= d.StartAddress + d.Size-1)
                {
                    return d.GetLocationDebug(locationAddress);                    
                }
            }
            return 255;
        }
        public virtual void SetLocationDebug(UInt16 locationAddress, byte value)
        {
            foreach (CAddressSpaceMappedDevice d in memory)
            {
                if (locationAddress >= d.StartAddress && locationAddress <= d.StartAddress + d.Size-1)
                {
                    d.SetLocationDebug(locationAddress, value);
                    break;
                }
            }
        }
    }
}
