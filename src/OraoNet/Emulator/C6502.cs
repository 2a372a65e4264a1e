/*
 * Emulates a 6502 processor one whole instruction at a time, counting the clock cycles each one
 * takes. Run repeatedly calls Step, which fetches an opcode, clears extraCycles and dispatches
 * through a switch to addressing-mode helpers and operation helpers. The addressing helpers
 * advance pc as they read operand bytes and add page-crossing cycles to extraCycles. The operation
 * helpers update the flags in p. Step then returns the table cycles for the opcode plus whatever
 * extraCycles gathered. The Registers property copies the register fields out and back in.
 */
using System;

namespace Orao.Net.Emulator
{
    /// <summary>
    /// NMOS 6502 processor: the documented opcodes with their cycle counts; the undocumented
    /// ones run as one-byte, two-cycle NOPs. Every access goes through Memory.
    /// </summary>
    public class C6502
    {
        #region statics

        /// <summary>
        /// Base cycles of each opcode; page crossings and taken branches add to these.
        /// </summary>
        private static readonly byte[] cycles = new byte[]
        {
            7, 6, 2, 2, 2, 3, 5, 2, 3, 2, 2, 2, 2, 4, 6, 2, // 00
            2, 5, 2, 2, 2, 4, 6, 2, 2, 4, 2, 2, 2, 4, 7, 2, // 10
            6, 6, 2, 2, 3, 3, 5, 2, 4, 2, 2, 2, 4, 4, 6, 2, // 20
            2, 5, 2, 2, 2, 4, 6, 2, 2, 4, 2, 2, 2, 4, 7, 2, // 30
            6, 6, 2, 2, 2, 3, 5, 2, 3, 2, 2, 2, 3, 4, 6, 2, // 40
            2, 5, 2, 2, 2, 4, 6, 2, 2, 4, 2, 2, 2, 4, 7, 2, // 50
            6, 6, 2, 2, 2, 3, 5, 2, 4, 2, 2, 2, 5, 4, 6, 2, // 60
            2, 5, 2, 2, 2, 4, 6, 2, 2, 4, 2, 2, 2, 4, 7, 2, // 70
            2, 6, 2, 2, 3, 3, 3, 2, 2, 2, 2, 2, 4, 4, 4, 2, // 80
            2, 6, 2, 2, 4, 4, 4, 2, 2, 5, 2, 2, 2, 5, 2, 2, // 90
            2, 6, 2, 2, 3, 3, 3, 2, 2, 2, 2, 2, 4, 4, 4, 2, // A0
            2, 5, 2, 2, 4, 4, 4, 2, 2, 4, 2, 2, 4, 4, 4, 2, // B0
            2, 6, 2, 2, 3, 3, 5, 2, 2, 2, 2, 2, 4, 4, 6, 2, // C0
            2, 5, 2, 2, 2, 4, 6, 2, 2, 4, 2, 2, 2, 4, 7, 2, // D0
            2, 6, 2, 2, 3, 3, 5, 2, 2, 2, 2, 2, 4, 4, 6, 2, // E0
            2, 5, 2, 2, 2, 4, 6, 2, 2, 4, 2, 2, 2, 4, 7, 2  // F0
        };

        #endregion statics

        /// <summary>
        /// Used only to check Paused before Run executes anything.
        /// </summary>
        private CComputer computer;
        /// <summary>
        /// Created with the processor, so each processor has its own address space; every read,
        /// write, fetch and stack access below goes through it.
        /// </summary>
        private CAddressSpace memory = new CAddressSpace();

        /// <summary>
        /// Always points at the next byte to fetch, so after an operand fetch it already addresses
        /// the following instruction.
        /// </summary>
        private ushort pc;
        private byte a;
        private byte x;
        private byte y;
        private byte s;
        /// <summary>
        /// Bit 5 is set here and forced on again by PushP and PullP, so it reads as 1 on the stack
        /// and after PLP or RTI.
        /// </summary>
        private byte p = 0x20;

        /// <summary>
        /// Cycles that the current instruction adds to its base count.
        /// </summary>
        private int extraCycles;

        #region propertyji
        /// <summary>
        /// Read-only, so callers can load or inspect bytes but cannot swap the address space the
        /// processor uses.
        /// </summary>
        public CAddressSpace Memory
        {
            get { return memory; }
        }

        /// <summary>
        /// A snapshot built on each get; changing the returned value does nothing until it is
        /// assigned back through the setter.
        /// </summary>
        public C6502Registers Registers
        {
            get
            {
                C6502Registers reg = new C6502Registers();
                reg.A = a;
                reg.X = x;
                reg.Y = y;
                reg.S = s;
                reg.P = p;
                reg.PC = pc;
                return reg;
            }
            // All six registers are replaced at once, including P exactly as given, and the next
            // Step fetches from the new PC.
            set
            {
                a = value.A;
                x = value.X;
                y = value.Y;
                s = value.S;
                p = value.P;
                pc = value.PC;
            }
        }
        #endregion

        /// <summary>
        /// No registers are set here; Reset or the Registers setter must run before Run so that PC
        /// holds a real start address.
        /// </summary>
        public C6502(CComputer computer)
        {
            this.computer = computer;
        }

        /// <summary>
        /// As the chip does: PC from the reset vector, interrupts disabled, and S three lower,
        /// from three stack accesses that write nothing.
        /// </summary>
        public void Reset()
        {
            // The reset vector is stored little-endian, low byte at FFFC and high byte at FFFD.
            pc = ReadWord(0xFFFC);
            SetFlag(C6502Registers.Flags.I, true);
            // The byte cast wraps, so S = 01 becomes FE.
            s = (byte)(s - 3);
        }

        /// <summary>
        /// Executes whole instructions until at least the given cycles are spent and returns the
        /// cycles spent; a paused computer runs nothing.
        /// </summary>
        public ulong Run(ulong cycles)
        {
            // Run only stops after a whole instruction, so the result can pass the request by part
            // of one instruction; a request of 0 runs nothing and returns 0.
            ulong spent = 0;
            if (computer.Paused)
                return spent;

            while (spent < cycles)
            {
                spent += Step();
            }
            return spent;
        }

        #region memory and stack
        private byte Read(ushort address)
        {
            return memory.GetLocation(address);
        }

        private void Write(ushort address, byte value)
        {
            memory.SetLocation(address, value);
        }

        private ushort ReadWord(ushort address)
        {
            // Little-endian: bytes 34 at the address and 12 after it give 1234; the address plus
            // one wraps from FFFF to 0000.
            return (ushort)(Read(address) | (Read((ushort)(address + 1)) << 8));
        }

        private byte Fetch()
        {
            // The post-increment returns the byte at the old pc and leaves pc on the next byte.
            return Read(pc++);
        }

        private ushort FetchWord()
        {
            ushort w = ReadWord(pc);
            // Advances past both operand bytes so that branches and JSR see pc at the following
            // instruction.
            pc += 2;
            return w;
        }

        private void Push(byte value)
        {
            // The stack lives in page 1 and grows downward: with S = FF the byte goes to 01FF and
            // S becomes FE, and S = 00 wraps to FF.
            Write((ushort)(0x100 | s), value);
            s--;
        }

        private byte Pull()
        {
            // Pull is the exact inverse of Push: S is raised first, then the byte at 0100 + S is
            // read.
            s++;
            return Read((ushort)(0x100 | s));
        }

        private void PushWord(ushort value)
        {
            // High byte first, so the low byte ends at the lower address and PullWord can read the
            // word back low byte first.
            Push((byte)(value >> 8));
            Push((byte)value);
        }

        private ushort PullWord()
        {
            // Two separate statements keep the low byte pulled first; the order of pulls matters.
            byte lo = Pull();
            return (ushort)(lo | (Pull() << 8));
        }
        #endregion

        #region addressing modes
        private ushort Zp()
        {
            return Fetch();
        }

        private ushort ZpX()
        {
            // The byte cast keeps the address in page 0: operand F0 with X = 20 gives 0010, not
            // 0110.
            return (byte)(Fetch() + x);
        }

        private ushort ZpY()
        {
            return (byte)(Fetch() + y);
        }

        private ushort Abs()
        {
            return FetchWord();
        }

        /// <summary>
        /// Base plus index; a read that crosses into the next page costs one cycle more.
        /// </summary>
        private ushort Indexed(ushort address, byte index, bool read)
        {
            // The ushort cast wraps, so FFF0 + 20 gives 0010.
            ushort result = (ushort)(address + index);
            // For example, 12F0 + 20 = 1310 moves from page 12 to page 13 and adds a cycle. Stores
            // and read-modify-write pass false because the table already holds their full count,
            // such as 5 for STA abs,X.
            if (read && (result & 0xFF00) != (address & 0xFF00))
                extraCycles++;
            return result;
        }

        private ushort AbsX(bool read)
        {
            return Indexed(FetchWord(), x, read);
        }

        private ushort AbsY(bool read)
        {
            return Indexed(FetchWord(), y, read);
        }

        /// <summary>
        /// The pointer of (zp,X) and (zp),Y is read from page 0, its high byte wrapping within it.
        /// </summary>
        private ushort ZeroPageWord(byte address)
        {
            // Pointer FF takes its low byte from 00FF and its high byte from 0000.
            return (ushort)(Read(address) | (Read((byte)(address + 1)) << 8));
        }

        private ushort IndX()
        {
            // X is added to the operand before the pointer is read, and the sum wraps within page
            // 0.
            return ZeroPageWord((byte)(Fetch() + x));
        }

        private ushort IndY(bool read)
        {
            // Y is added after the pointer is read, so only this sum can cross a page and cost a
            // cycle on reads.
            return Indexed(ZeroPageWord(Fetch()), y, read);
        }
        #endregion

        #region flags
        private bool GetFlag(C6502Registers.Flags flag)
        {
            return (p & (byte)flag) != 0;
        }

        private void SetFlag(C6502Registers.Flags flag, bool on)
        {
            // The cast to byte keeps the complement of the flag mask within 8 bits, so only that
            // one bit is cleared.
            if (on)
                p |= (byte)flag;
            else
                p &= (byte)~flag;
        }

        private byte SetNZ(byte value)
        {
            SetFlag(C6502Registers.Flags.Z, value == 0);
            // Returns the value unchanged so that loads and transfers can assign and set flags in
            // one expression.
            SetFlag(C6502Registers.Flags.N, (value & 0x80) != 0);
            return value;
        }
        #endregion

        #region operations
        private void Adc(byte value)
        {
            // Binary example: A = 50, value 50, C = 0 gives sum A0. C stays clear, and V is set
            // because two positive operands gave a negative result.
            int carry = GetFlag(C6502Registers.Flags.C) ? 1 : 0;
            int sum = a + value + carry;
            if (GetFlag(C6502Registers.Flags.D))
            {
                // Z comes from the binary sum; N and V from the sum before the high digit is
                // corrected, as on the NMOS chip.
                int lo = (a & 0x0F) + (value & 0x0F) + carry;
                // Low digit correction: 19 + 28 gives lo = 9 + 8 = 17, which becomes 23 (hex 17),
                // carrying into hi.
                if (lo > 9)
                    lo += 6;
                // Continuing 19 + 28: hi = 1 + 2 + 1 = 4, so A becomes 47 with C clear.
                int hi = (a >> 4) + (value >> 4) + (lo > 0x0F ? 1 : 0);
                SetFlag(C6502Registers.Flags.Z, (sum & 0xFF) == 0);
                // Bit 3 of the uncorrected high digit is bit 7 of the uncorrected result.
                SetFlag(C6502Registers.Flags.N, (hi & 0x08) != 0);
                SetFlag(C6502Registers.Flags.V, (~(a ^ value) & (a ^ (hi << 4)) & 0x80) != 0);
                // Example 99 + 01: lo = 10 becomes 16, hi = 9 + 0 + 1 = 10 becomes 16, so C is set
                // and A becomes 00.
                if (hi > 9)
                    hi += 6;
                SetFlag(C6502Registers.Flags.C, hi > 0x0F);
                a = (byte)((hi << 4) | (lo & 0x0F));
            }
            else
            {
                SetFlag(C6502Registers.Flags.C, sum > 0xFF);
                SetFlag(C6502Registers.Flags.V, (~(a ^ value) & (a ^ sum) & 0x80) != 0);
                a = SetNZ((byte)sum);
            }
        }

        private void Sbc(byte value)
        {
            // C set means no borrow, so SEC before SBC gives a plain A - value.
            int borrow = GetFlag(C6502Registers.Flags.C) ? 0 : 1;
            int difference = a - value - borrow;
            byte result = (byte)difference;
            if (GetFlag(C6502Registers.Flags.D))
            {
                // The flags come from the binary difference; only A is corrected to decimal.
                int lo = (a & 0x0F) - (value & 0x0F) - borrow;
                // Decimal example 42 - 15 with C set: lo = 2 - 5 = -3, so this digit needs a
                // borrow.
                int hi = (a >> 4) - (value >> 4);
                // Continuing the example: lo becomes -9, whose low four bits are 7, and hi = 4 - 1
                // - 1 = 2, giving A = 27.
                if (lo < 0)
                {
                    lo -= 6;
                    hi--;
                }
                // A negative high digit means the whole difference is negative, and subtracting 6
                // yields the wrapped decimal digit.
                if (hi < 0)
                    hi -= 6;
                result = (byte)((hi << 4) | (lo & 0x0F));
            }
            // C stays set whenever no borrow was needed, in both binary and decimal mode.
            SetFlag(C6502Registers.Flags.C, difference >= 0);
            // V is set when the operands differ in sign and the result's sign differs from A: 50 -
            // B0 gives A0, so 80 - (-80) overflows.
            SetFlag(C6502Registers.Flags.V, ((a ^ value) & (a ^ difference) & 0x80) != 0);
            SetNZ((byte)difference);
            a = result;
        }

        private void Compare(byte register, byte value)
        {
            // Unsigned: register 10 against 20 clears C and leaves F0, so N is set and Z clear.
            SetFlag(C6502Registers.Flags.C, register >= value);
            SetNZ((byte)(register - value));
        }

        private void Bit(byte value)
        {
            // Z comes from A AND value, while N and V are copied straight from bits 7 and 6 of the
            // memory byte; A is not changed.
            SetFlag(C6502Registers.Flags.Z, (a & value) == 0);
            SetFlag(C6502Registers.Flags.N, (value & 0x80) != 0);
            SetFlag(C6502Registers.Flags.V, (value & 0x40) != 0);
        }

        private byte Asl(byte value)
        {
            SetFlag(C6502Registers.Flags.C, (value & 0x80) != 0);
            return SetNZ((byte)(value << 1));
        }

        private byte Lsr(byte value)
        {
            SetFlag(C6502Registers.Flags.C, (value & 0x01) != 0);
            return SetNZ((byte)(value >> 1));
        }

        private byte Rol(byte value)
        {
            int carry = GetFlag(C6502Registers.Flags.C) ? 1 : 0;
            SetFlag(C6502Registers.Flags.C, (value & 0x80) != 0);
            // The old carry enters bit 0, and the bit shifted out of bit 7 becomes the new carry.
            return SetNZ((byte)((value << 1) | carry));
        }

        private byte Inc(byte value)
        {
            return SetNZ((byte)(value + 1));
        }

        private byte Dec(byte value)
        {
            return SetNZ((byte)(value - 1));
        }

        private byte Ror(byte value)
        {
            // The old carry enters bit 7, and the bit shifted out of bit 0 becomes the new carry.
            int carry = GetFlag(C6502Registers.Flags.C) ? 0x80 : 0;
            SetFlag(C6502Registers.Flags.C, (value & 0x01) != 0);
            return SetNZ((byte)((value >> 1) | carry));
        }

        /// <summary>
        /// Read-modify-write on memory.
        /// </summary>
        private void Modify(ushort address, Func<byte, byte> operation)
        {
            // The address is computed once, then one read and one write go to the same location.
            Write(address, operation(Read(address)));
        }

        /// <summary>
        /// A taken branch costs one cycle more, and one more again when it lands in another page.
        /// </summary>
        private void Branch(bool condition)
        {
            // The offset is signed: 02 jumps forward, and FE goes back to the branch opcode
            // itself, since pc already points past the operand.
            sbyte offset = (sbyte)Fetch();
            if (condition)
            {
                ushort target = (ushort)(pc + offset);
                // pc 10F0 with offset +20 lands on 1110, so the branch costs 2 extra cycles; a
                // target in the same page costs 1.
                extraCycles += (target & 0xFF00) != (pc & 0xFF00) ? 2 : 1;
                pc = target;
            }
        }

        /// <summary>
        /// P as pushed by PHP and BRK: with B and bit 5 set.
        /// </summary>
        private void PushP()
        {
            // B and bit 5 are set only in the pushed byte; p itself is not changed.
            Push((byte)(p | (byte)C6502Registers.Flags.B | 0x20));
        }

        /// <summary>
        /// B is not kept in the register, so it is dropped when P is pulled.
        /// </summary>
        private void PullP()
        {
            // Bit 5 is forced on here, so the register keeps it as initialised.
            p = (byte)((Pull() & ~(byte)C6502Registers.Flags.B) | 0x20);
        }
        #endregion

        /// <summary>
        /// Executes one instruction and returns its cycles.
        /// </summary>
        private ulong Step()
        {
            // The opcode fetch moves pc to the first operand byte, which the addressing helpers
            // read next.
            byte opcode = Fetch();
            ushort address;
            // Cleared before dispatch because the addressing helpers and Branch add to it during
            // this instruction.
            extraCycles = 0;

            switch (opcode)
            {
                // ADC
                case 0x69: Adc(Fetch()); break;
                case 0x65: Adc(Read(Zp())); break;
                case 0x75: Adc(Read(ZpX())); break;
                case 0x6D: Adc(Read(Abs())); break;
                // AbsX(true) may add one cycle, giving 4 or 5 for this opcode.
                case 0x7D: Adc(Read(AbsX(true))); break;
                case 0x79: Adc(Read(AbsY(true))); break;
                case 0x61: Adc(Read(IndX())); break;
                case 0x71: Adc(Read(IndY(true))); break;
                // AND
                case 0x29: a = SetNZ((byte)(a & Fetch())); break;
                case 0x25: a = SetNZ((byte)(a & Read(Zp()))); break;
                case 0x35: a = SetNZ((byte)(a & Read(ZpX()))); break;
                case 0x2D: a = SetNZ((byte)(a & Read(Abs()))); break;
                case 0x3D: a = SetNZ((byte)(a & Read(AbsX(true)))); break;
                case 0x39: a = SetNZ((byte)(a & Read(AbsY(true)))); break;
                case 0x21: a = SetNZ((byte)(a & Read(IndX()))); break;
                case 0x31: a = SetNZ((byte)(a & Read(IndY(true)))); break;
                // ASL
                case 0x0A: a = Asl(a); break;
                case 0x06: Modify(Zp(), Asl); break;
                case 0x16: Modify(ZpX(), Asl); break;
                case 0x0E: Modify(Abs(), Asl); break;
                // With read set to false there is no page-cross cycle, since the table already
                // holds 7 for ASL abs,X.
                case 0x1E: Modify(AbsX(false), Asl); break;
                // branches
                case 0x10: Branch(!GetFlag(C6502Registers.Flags.N)); break;
                case 0x30: Branch(GetFlag(C6502Registers.Flags.N)); break;
                case 0x50: Branch(!GetFlag(C6502Registers.Flags.V)); break;
                case 0x70: Branch(GetFlag(C6502Registers.Flags.V)); break;
                case 0x90: Branch(!GetFlag(C6502Registers.Flags.C)); break;
                case 0xB0: Branch(GetFlag(C6502Registers.Flags.C)); break;
                case 0xD0: Branch(!GetFlag(C6502Registers.Flags.Z)); break;
                case 0xF0: Branch(GetFlag(C6502Registers.Flags.Z)); break;
                // BIT
                case 0x24: Bit(Read(Zp())); break;
                case 0x2C: Bit(Read(Abs())); break;
                // BRK: the byte after the opcode is skipped
                case 0x00:
                    // The skipped byte makes the pushed return address the BRK opcode address plus
                    // two.
                    pc++;
                    PushWord(pc);
                    PushP();
                    SetFlag(C6502Registers.Flags.I, true);
                    pc = ReadWord(0xFFFE);
                    break;
                // flags
                case 0x18: SetFlag(C6502Registers.Flags.C, false); break;
                case 0x38: SetFlag(C6502Registers.Flags.C, true); break;
                case 0x58: SetFlag(C6502Registers.Flags.I, false); break;
                case 0x78: SetFlag(C6502Registers.Flags.I, true); break;
                case 0xB8: SetFlag(C6502Registers.Flags.V, false); break;
                case 0xD8: SetFlag(C6502Registers.Flags.D, false); break;
                case 0xF8: SetFlag(C6502Registers.Flags.D, true); break;
                // CMP
                case 0xC9: Compare(a, Fetch()); break;
                case 0xC5: Compare(a, Read(Zp())); break;
                case 0xD5: Compare(a, Read(ZpX())); break;
                case 0xCD: Compare(a, Read(Abs())); break;
                case 0xDD: Compare(a, Read(AbsX(true))); break;
                case 0xD9: Compare(a, Read(AbsY(true))); break;
                case 0xC1: Compare(a, Read(IndX())); break;
                case 0xD1: Compare(a, Read(IndY(true))); break;
                // CPX, CPY
                case 0xE0: Compare(x, Fetch()); break;
                case 0xE4: Compare(x, Read(Zp())); break;
                case 0xEC: Compare(x, Read(Abs())); break;
                case 0xC0: Compare(y, Fetch()); break;
                case 0xC4: Compare(y, Read(Zp())); break;
                case 0xCC: Compare(y, Read(Abs())); break;
                // DEC, DEX, DEY
                case 0xC6: Modify(Zp(), Dec); break;
                case 0xD6: Modify(ZpX(), Dec); break;
                case 0xCE: Modify(Abs(), Dec); break;
                case 0xDE: Modify(AbsX(false), Dec); break;
                case 0xCA: x = Dec(x); break;
                case 0x88: y = Dec(y); break;
                // EOR
                case 0x49: a = SetNZ((byte)(a ^ Fetch())); break;
                case 0x45: a = SetNZ((byte)(a ^ Read(Zp()))); break;
                case 0x55: a = SetNZ((byte)(a ^ Read(ZpX()))); break;
                case 0x4D: a = SetNZ((byte)(a ^ Read(Abs()))); break;
                case 0x5D: a = SetNZ((byte)(a ^ Read(AbsX(true)))); break;
                case 0x59: a = SetNZ((byte)(a ^ Read(AbsY(true)))); break;
                case 0x41: a = SetNZ((byte)(a ^ Read(IndX()))); break;
                case 0x51: a = SetNZ((byte)(a ^ Read(IndY(true)))); break;
                // INC, INX, INY
                case 0xE6: Modify(Zp(), Inc); break;
                case 0xF6: Modify(ZpX(), Inc); break;
                case 0xEE: Modify(Abs(), Inc); break;
                case 0xFE: Modify(AbsX(false), Inc); break;
                case 0xE8: x = Inc(x); break;
                case 0xC8: y = Inc(y); break;
                // JMP: the indirect pointer's high byte comes from the start of the same page
                // when the pointer ends in FF
                case 0x4C: pc = FetchWord(); break;
                case 0x6C:
                    address = FetchWord();
                    // Pointer 30FF takes its low byte from 30FF and its high byte from 3000,
                    // because only the low byte of the pointer is incremented.
                    pc = (ushort)(Read(address) | (Read((ushort)((address & 0xFF00) | ((address + 1) & 0xFF))) << 8));
                    break;
                // JSR pushes the address of its own last byte
                case 0x20:
                    address = FetchWord();
                    // After FetchWord, pc - 1 is the JSR's last byte; RTS adds one back to reach
                    // the following instruction.
                    PushWord((ushort)(pc - 1));
                    pc = address;
                    break;
                // LDA
                case 0xA9: a = SetNZ(Fetch()); break;
                case 0xA5: a = SetNZ(Read(Zp())); break;
                case 0xB5: a = SetNZ(Read(ZpX())); break;
                case 0xAD: a = SetNZ(Read(Abs())); break;
                case 0xBD: a = SetNZ(Read(AbsX(true))); break;
                case 0xB9: a = SetNZ(Read(AbsY(true))); break;
                case 0xA1: a = SetNZ(Read(IndX())); break;
                case 0xB1: a = SetNZ(Read(IndY(true))); break;
                // LDX
                case 0xA2: x = SetNZ(Fetch()); break;
                case 0xA6: x = SetNZ(Read(Zp())); break;
                case 0xB6: x = SetNZ(Read(ZpY())); break;
                case 0xAE: x = SetNZ(Read(Abs())); break;
                case 0xBE: x = SetNZ(Read(AbsY(true))); break;
                // LDY
                case 0xA0: y = SetNZ(Fetch()); break;
                case 0xA4: y = SetNZ(Read(Zp())); break;
                case 0xB4: y = SetNZ(Read(ZpX())); break;
                case 0xAC: y = SetNZ(Read(Abs())); break;
                case 0xBC: y = SetNZ(Read(AbsX(true))); break;
                // LSR
                case 0x4A: a = Lsr(a); break;
                case 0x46: Modify(Zp(), Lsr); break;
                case 0x56: Modify(ZpX(), Lsr); break;
                case 0x4E: Modify(Abs(), Lsr); break;
                case 0x5E: Modify(AbsX(false), Lsr); break;
                // ORA
                case 0x09: a = SetNZ((byte)(a | Fetch())); break;
                case 0x05: a = SetNZ((byte)(a | Read(Zp()))); break;
                case 0x15: a = SetNZ((byte)(a | Read(ZpX()))); break;
                case 0x0D: a = SetNZ((byte)(a | Read(Abs()))); break;
                case 0x1D: a = SetNZ((byte)(a | Read(AbsX(true)))); break;
                case 0x19: a = SetNZ((byte)(a | Read(AbsY(true)))); break;
                case 0x01: a = SetNZ((byte)(a | Read(IndX()))); break;
                case 0x11: a = SetNZ((byte)(a | Read(IndY(true)))); break;
                // stack
                case 0x48: Push(a); break;
                case 0x08: PushP(); break;
                // PLA sets N and Z from the pulled byte, but PLP below loads the flags instead.
                case 0x68: a = SetNZ(Pull()); break;
                case 0x28: PullP(); break;
                // ROL
                case 0x2A: a = Rol(a); break;
                case 0x26: Modify(Zp(), Rol); break;
                case 0x36: Modify(ZpX(), Rol); break;
                case 0x2E: Modify(Abs(), Rol); break;
                case 0x3E: Modify(AbsX(false), Rol); break;
                // ROR
                case 0x6A: a = Ror(a); break;
                case 0x66: Modify(Zp(), Ror); break;
                case 0x76: Modify(ZpX(), Ror); break;
                case 0x6E: Modify(Abs(), Ror); break;
                case 0x7E: Modify(AbsX(false), Ror); break;
                // RTI, RTS
                case 0x40:
                    // P is pulled before PC, the reverse of the push order in BRK.
                    PullP();
                    pc = PullWord();
                    break;
                case 0x60:
                    // Unlike RTI, one is added because JSR pushed its last byte's address.
                    pc = (ushort)(PullWord() + 1);
                    break;
                // SBC
                case 0xE9: Sbc(Fetch()); break;
                case 0xE5: Sbc(Read(Zp())); break;
                case 0xF5: Sbc(Read(ZpX())); break;
                case 0xED: Sbc(Read(Abs())); break;
                case 0xFD: Sbc(Read(AbsX(true))); break;
                case 0xF9: Sbc(Read(AbsY(true))); break;
                case 0xE1: Sbc(Read(IndX())); break;
                case 0xF1: Sbc(Read(IndY(true))); break;
                // STA
                case 0x85: Write(Zp(), a); break;
                case 0x95: Write(ZpX(), a); break;
                case 0x8D: Write(Abs(), a); break;
                // Stores pass false, so the table count of 5 stands whether or not a page is
                // crossed.
                case 0x9D: Write(AbsX(false), a); break;
                case 0x99: Write(AbsY(false), a); break;
                case 0x81: Write(IndX(), a); break;
                case 0x91: Write(IndY(false), a); break;
                // STX, STY
                case 0x86: Write(Zp(), x); break;
                case 0x96: Write(ZpY(), x); break;
                case 0x8E: Write(Abs(), x); break;
                case 0x84: Write(Zp(), y); break;
                case 0x94: Write(ZpX(), y); break;
                case 0x8C: Write(Abs(), y); break;
                // transfers
                case 0xAA: x = SetNZ(a); break;
                case 0xA8: y = SetNZ(a); break;
                // TSX sets N and Z; TXS below copies X into S without changing any flag.
                case 0xBA: x = SetNZ(s); break;
                case 0x8A: a = SetNZ(x); break;
                case 0x9A: s = x; break;
                case 0x98: a = SetNZ(y); break;
                // NOP, and every opcode the chip does not document
                default: break;
            }

            // The table gives the base and extraCycles the penalties: LDA abs,X crossing a page
            // returns 4 + 1 = 5, and an undocumented opcode returns 2 after moving pc by its one
            // byte.
            return (ulong)(cycles[opcode] + extraCycles);
        }
    }
}
