/*
 * Holds the 6502 register set as a value type: a 16-bit program counter, an accumulator, two index
 * registers, a stack pointer and a status byte, with Flags naming the status bits. The status
 * property forces bit 0x20 on both when stored and when read, so P never reports that bit clear.
 * Two formatting methods dump the registers in hex, one over several lines with a flag legend and
 * one compact.
 */
using System;
namespace Orao.Net.Emulator
{
    public struct C6502Registers
    {
        [Flags]
        public enum Flags : byte
        {
            /// <summary>
            /// Bit masks of the status byte P, lowest bit first; 0x20 has no name here because P
            /// keeps it set.
            /// </summary>
            C = 0x01,
            Z = 0x02,
            I = 0x04,
            D = 0x08,
            B = 0x10,
            V = 0x40,
            N = 0x80
        }

        private ushort pc;
        private byte a;
        private byte x;
        private byte y;
        private byte s;
        private byte p;

        public ushort PC
        {
            get { return pc; }
            set { this.pc = value; }
        }

        public byte A
        {
            get { return a; }
            set { a = value; }
        }


        public byte X
        {
            get { return x; }
            set { x = value; }
        }


        public byte Y
        {
            get { return y; }
            set { y = value; }
        }


        public byte S
        {
            get { return s; }
            set { s = value; }
        }


        public byte P
        {
            get { return (byte)(p | 0x20); }
            set { p = (byte)(value | 0x20); }
        }

        public override string ToString()
        {
            // The legend "NV-BDIZC" sits above the binary status, which is padded to 8 digits so
            // each digit stays under its flag letter even when the high bits are zero, e.g. P=0x21
            // prints 00100001.
            return "PC:" + PC.ToString("X4") + " S:" + S.ToString("X2") + " A:" + A.ToString("X2") + " X:" + X.ToString("X2")
                + " Y:" + Y.ToString("X2") + "\n  NV-BDIZC\nP:" + Convert.ToString(P, 2).PadLeft(8, '0');
        }

        public string ToOneLineString()
        {
            return  PC.ToString("X4") + " " + S.ToString("X2") + " " + A.ToString("X2") + " " + X.ToString("X2")
                + " " + Y.ToString("X2") + " "  + Convert.ToString(P, 2).PadLeft(8, '0');
        }


    }

}
