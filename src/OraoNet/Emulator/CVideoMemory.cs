/*
 * Video RAM window that keeps, beside the normal bytes, a second array in which each byte is
 * bit-reversed, updated on every SetLocation. Each such write also raises VideoMemoryChanged with
 * the offset inside the window and the unreversed value. DrawScreen fires only when
 * RaiseDrawScreen is called from outside, as CComputer.Run does. The reversal table is built on
 * the first write and shared by all instances.
 */
using System;

namespace Orao.Net.Emulator
{
    public class CVideoMemory : CRAMMemory
    {
        #region statics

        /// <summary>
        /// Static, so one 256-entry table serves every instance once built.
        /// </summary>
        private static byte[] revTable = null;

        #endregion statics

        public delegate void VideoMemoryChangedEventHandler(object sender, VideoMemoryChangedEventArgs e);

        public event VideoMemoryChangedEventHandler VideoMemoryChanged;
        /// <summary>
        /// Indexed by the same offset as locations.
        /// </summary>
        private byte[] invertedCopy;

        #region Events
        public class VideoMemoryChangedEventArgs : EventArgs
        {
            ushort byteOffest;
            byte newValue;

            public ushort ByteOffest
            {
                get { return byteOffest; }
            }

            public byte NewValue
            {
                get { return newValue; }
            }

            public VideoMemoryChangedEventArgs(ushort byteOffest, byte newValue)
            {
                this.byteOffest = byteOffest;
                this.newValue = newValue;
            }
        }
        #endregion


        public event EventHandler DrawScreen;

        public void RaiseDrawScreen()
        {
            if (DrawScreen != null)
                DrawScreen(this, new EventArgs());
        }

        public CVideoMemory(ushort startAddress, ushort size) : base(startAddress, size) 
        {
            this.invertedCopy = new byte[size];
        }

        public override void SetLocation(ushort locationAddress, byte value)
        {
            // The base call validates the address first, so an out-of-window write throws before
            // the unchecked subtraction below is used as an index.
            base.SetLocation(locationAddress, value);
            this.invertedCopy[locationAddress - startAddress] = mirror(value);
            // SetLocationDebug is not overridden, so debug writes update neither the reversed copy
            // nor listeners.
            if (VideoMemoryChanged != null)
                VideoMemoryChanged(this, new VideoMemoryChangedEventArgs((ushort)(locationAddress - startAddress), value));
        }

        /// <summary>
        /// Returns the live backing array itself, not a copy.
        /// </summary>
        public byte[] Bytes
        {
            get { return this.locations; }
        }

        public byte[] InvertedBytes
        {
            get { return this.invertedCopy; }
        }

        /// <summary>
        /// vraca invertirani byte dan
        /// </summary>
        private byte mirror(byte value)
        {
            // Built on first use rather than in a static constructor.
            if (revTable == null)
            {
                slowMirror();
            }
            return revTable[value];
        }

        private void slowMirror()
        {
            // Bit n of the index becomes bit 7 - n of the entry, e.g. 0x01 maps to 0x80 and 0x06
            // to 0x60.
            revTable = new byte[256];

            for (int i = 0; i < 256; i++)
            {
                revTable[i] = 0;

                if ((i & 0x01) == 0x01)
                    revTable[i] += 0x80;

                if ((i & 0x02) == 0x02)
                    revTable[i] += 0x40;

                if ((i & 0x04) == 0x04)
                    revTable[i] += 0x20;

                if ((i & 0x08) == 0x08)
                    revTable[i] += 0x10;

                if ((i & 0x10) == 0x10)
                    revTable[i] += 0x08;

                if ((i & 0x20) == 0x20)
                    revTable[i] += 0x04;

                if ((i & 0x40) == 0x40)
                    revTable[i] += 0x02;

                if ((i & 0x80) == 0x80)
                    revTable[i] += 0x01;
            }
        }
    }

}
