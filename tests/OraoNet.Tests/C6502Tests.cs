/*
 * Runs 6502 instructions from small programs and checks registers, flags, memory and the cycle
 * counts they return. One CComputer is shared by all tests. Each test gets a fresh C6502 whose 64K
 * of address space is all RAM, so vectors at FFFC and FFFE can be poked. Execute writes the
 * program, sets PC, S and P, and runs one instruction per Run(1) call.
 */
using System.Windows.Forms;
using Orao.Net.Emulator;
using Xunit;

namespace Orao.Net.Tests
{
    /// <summary>
    /// The processor's rules, on a processor of its own over 64K of RAM; programs start at 0200.
    /// </summary>
    public class C6502Tests
    {
        /// <summary>
        /// Static because xUnit builds a new instance for every test; the Form and PictureBox are
        /// made only once. Anything set on it, such as Paused, carries over into later tests.
        /// </summary>
        private static CComputer computer;
        private C6502 cpu;

        public C6502Tests()
        {
            if (computer == null)
            {
                Form form = new Form();
                PictureBox box = new PictureBox();
                form.Controls.Add(box);
                computer = new CComputer(box);
            }
            cpu = new C6502(computer);
            // Two 32K blocks cover 0000 to FFFF with no gaps.
            cpu.Memory.MapDevice(new CRAMMemory(0x0000, 0x8000));
            cpu.Memory.MapDevice(new CRAMMemory(0x8000, 0x8000));
        }

        private void Poke(ushort address, params byte[] bytes)
        {
            // The ushort cast wraps, so poking past FFFF continues at 0000.
            for (int i = 0; i < bytes.Length; i++)
                cpu.Memory.SetLocation((ushort)(address + i), bytes[i]);
        }

        /// <summary>
        /// Loads the program at start with S FF and P given, and runs its instructions one by one,
        /// returning the cycles of the last.
        /// </summary>
        private ulong Execute(int instructions, byte p, ushort start, params byte[] program)
        {
            Poke(start, program);
            C6502Registers reg = new C6502Registers();
            reg.PC = start;
            reg.S = 0xFF;
            reg.P = p;
            cpu.Registers = reg;
            ulong last = 0;
            for (int i = 0; i < instructions; i++)
                last = cpu.Run(1);
            return last;
        }

        private ulong Execute(int instructions, params byte[] program)
        {
            return Execute(instructions, 0x20, 0x0200, program);
        }

        private bool Flag(C6502Registers.Flags flag)
        {
            return (cpu.Registers.P & (byte)flag) != 0;
        }

        private void AssertFlags(bool n, bool v, bool z, bool c)
        {
            Assert.Equal(n, Flag(C6502Registers.Flags.N));
            Assert.Equal(v, Flag(C6502Registers.Flags.V));
            Assert.Equal(z, Flag(C6502Registers.Flags.Z));
            Assert.Equal(c, Flag(C6502Registers.Flags.C));
        }

        [Fact]
        public void AdcAndSbcInBinary()
        {
            // 0x50 + 0x50 = 0xA0: two positive operands give a negative result, so N and V are set
            // and there is no carry.
            Execute(2, 0xA9, 0x50, 0x69, 0x50);              // LDA #50, ADC #50
            Assert.Equal(0xA0, cpu.Registers.A);
            AssertFlags(true, true, false, false);

            // P 0x21 is 0x20 plus C. 0xFF + 0x00 + 1 = 0x100, leaving A at 0 with Z and C.
            Execute(2, 0x21, 0x0200, 0xA9, 0xFF, 0x69, 0x00); // C set: FF + 00 + 1
            Assert.Equal(0x00, cpu.Registers.A);
            AssertFlags(false, false, true, true);

            // With C set, 0x50 - 0xB0 works as 0x50 + 0x4F + 1 = 0xA0. Positive minus negative
            // gave a negative, so V is set, and C is clear because a borrow occurred.
            Execute(2, 0x21, 0x0200, 0xA9, 0x50, 0xE9, 0xB0); // C set: 50 - B0
            Assert.Equal(0xA0, cpu.Registers.A);
            AssertFlags(true, true, false, false);
        }

        [Fact]
        public void AdcAndSbcInDecimal()
        {
            // P 0x29 is 0x20 with D and C. In decimal, 58 + 46 + 1 = 105, so A holds 05 and C
            // carries the hundred.
            Execute(2, 0x29, 0x0200, 0xA9, 0x58, 0x69, 0x46); // D, C: 58 + 46 + 1
            Assert.Equal(0x05, cpu.Registers.A);
            Assert.True(Flag(C6502Registers.Flags.C));

            Execute(2, 0x29, 0x0200, 0xA9, 0x46, 0xE9, 0x12); // D, C: 46 - 12
            Assert.Equal(0x34, cpu.Registers.A);
            Assert.True(Flag(C6502Registers.Flags.C));

            // In decimal, 12 - 21 = -9, which wraps to 91 with C clear to show the borrow.
            Execute(2, 0x29, 0x0200, 0xA9, 0x12, 0xE9, 0x21); // D, C: 12 - 21 borrows
            Assert.Equal(0x91, cpu.Registers.A);
            Assert.False(Flag(C6502Registers.Flags.C));
        }

        [Fact]
        public void CompareSetsCarryZeroAndNegative()
        {
            Execute(2, 0xA9, 0x40, 0xC9, 0x40);               // CMP equal
            AssertFlags(false, false, true, true);
            // 0x40 - 0x41 = 0xFF, so N is set and C is clear because X is below the operand.
            Execute(2, 0xA2, 0x40, 0xE0, 0x41);               // CPX greater
            AssertFlags(true, false, false, false);
            Execute(2, 0xA0, 0x40, 0xC0, 0x10);               // CPY smaller
            AssertFlags(false, false, false, true);
        }

        [Fact]
        public void ShiftsAndRotates()
        {
            // 0x81 shifted left is 0x102: A keeps 0x02 and bit 7 goes to C.
            Execute(2, 0xA9, 0x81, 0x0A);                     // ASL A
            Assert.Equal(0x02, cpu.Registers.A);
            Assert.True(Flag(C6502Registers.Flags.C));

            // Bit 7 of 0x80 goes into C, and the old C enters bit 0, giving 0x01.
            Execute(2, 0x21, 0x0200, 0xA9, 0x80, 0x2A);       // C set: ROL A
            Assert.Equal(0x01, cpu.Registers.A);
            Assert.True(Flag(C6502Registers.Flags.C));

            // Execute writes only the program, so data is poked before the call.
            Poke(0x10, 0x01);
            Execute(1, 0x46, 0x10);                           // LSR $10
            Assert.Equal(0x00, cpu.Memory.GetLocation(0x10));
            AssertFlags(false, false, true, true);

            Poke(0x0300, 0x02);
            // 0x02 becomes 0x01, and the old C enters bit 7 to give 0x81. N is set, and C takes
            // the old bit 0, which was 0.
            Execute(1, 0x21, 0x0200, 0x6E, 0x00, 0x03);       // C set: ROR $0300
            Assert.Equal(0x81, cpu.Memory.GetLocation(0x0300));
            AssertFlags(true, false, false, false);
        }

        [Fact]
        public void BranchesCountTheirCycles()
        {
            // P 0x22 sets Z, so BNE is not taken: 2 cycles, PC 0202. Taken within a page it costs
            // 3 and lands at 0202 + 10 = 0212. From 02F2, +0x20 reaches 0312, and 0302 - 0x10
            // reaches 02F2; each crosses a page and costs 4.
            Assert.Equal(2UL, Execute(1, 0x22, 0x0200, 0xD0, 0x10));  // BNE not taken
            Assert.Equal(0x0202, cpu.Registers.PC);
            Assert.Equal(3UL, Execute(1, 0xD0, 0x10));                // BNE taken
            Assert.Equal(0x0212, cpu.Registers.PC);
            Assert.Equal(4UL, Execute(1, 0x20, 0x02F0, 0xD0, 0x20));  // BNE taken into page 03
            Assert.Equal(0x0312, cpu.Registers.PC);
            Assert.Equal(4UL, Execute(1, 0x20, 0x0300, 0xD0, 0xF0));  // BNE taken back into page 02
            Assert.Equal(0x02F2, cpu.Registers.PC);
        }

        [Fact]
        public void StackSubroutinesAndInterrupts()
        {
            Poke(0x0300, 0x60);                               // RTS
            // JSR pushes 0202, the address of its own last byte, high byte first, and S falls from
            // FF to FD. RTS adds one to that, giving 0203.
            Assert.Equal(6UL, Execute(1, 0x20, 0x00, 0x03));  // JSR $0300
            Assert.Equal(0x0300, cpu.Registers.PC);
            Assert.Equal(0xFD, cpu.Registers.S);
            Assert.Equal(0x02, cpu.Memory.GetLocation(0x01FF));
            Assert.Equal(0x02, cpu.Memory.GetLocation(0x01FE));
            cpu.Run(1);
            Assert.Equal(0x0203, cpu.Registers.PC);
            Assert.Equal(0xFF, cpu.Registers.S);

            Poke(0xFFFE, 0x00, 0x04);
            Poke(0x0400, 0x40);                               // RTI
            Assert.Equal(7UL, Execute(1, 0xA1, 0x0200, 0x00, 0xEA)); // BRK with N and C set
            Assert.Equal(0x0400, cpu.Registers.PC);
            Assert.True(Flag(C6502Registers.Flags.I));
            Assert.Equal(0x02, cpu.Memory.GetLocation(0x01FF));
            Assert.Equal(0x02, cpu.Memory.GetLocation(0x01FE));
            Assert.Equal(0xB1, cpu.Memory.GetLocation(0x01FD)); // P pushed with B
            cpu.Run(1);
            Assert.Equal(0x0202, cpu.Registers.PC);
            Assert.Equal(0xA1, cpu.Registers.P);

            // LDA #0 sets Z, and PLA must replace that with N from the pulled 0x80.
            Execute(4, 0xA9, 0x80, 0x48, 0xA9, 0x00, 0x68); // LDA #80, PHA, LDA #0, PLA
            Assert.Equal(0x80, cpu.Registers.A);
            Assert.True(Flag(C6502Registers.Flags.N));
        }

        [Fact]
        public void IndexedAndIndirectAddressing()
        {
            Poke(0x7F, 0x11);
            // Zero-page indexing wraps: 0x80 + 0xFF = 0x17F is read as 007F.
            Execute(2, 0xA2, 0xFF, 0xB5, 0x80);               // LDX #FF, LDA $80,X wraps to $7F
            Assert.Equal(0x11, cpu.Registers.A);

            Poke(0x00, 0x03);
            Poke(0xFF, 0x34);
            Poke(0x0334, 0x22);
            // 0xFE + 1 = 0xFF. The pointer's low byte comes from 00FF (0x34) and its high byte
            // wraps to 0000 (0x03), giving 0334.
            Execute(2, 0xA2, 0x01, 0xA1, 0xFE);               // LDA ($FE,X): pointer at $FF and $00
            Assert.Equal(0x22, cpu.Registers.A);

            Poke(0x20, 0xF0, 0x03);
            Poke(0x0400, 0x33);
            // 03F0 + 0x10 = 0400 crosses a page, so (zp),Y takes 6 cycles instead of 5.
            Assert.Equal(6UL, Execute(2, 0xA0, 0x10, 0xB1, 0x20)); // LDA ($20),Y crossing into page 04
            Assert.Equal(0x33, cpu.Registers.A);

            Poke(0x0410, 0x44);
            Assert.Equal(5UL, Execute(2, 0xA2, 0x20, 0xBD, 0xF0, 0x03)); // LDA $03F0,X crossing
            Assert.Equal(0x44, cpu.Registers.A);
            // A store with absolute,X is expected to take 5 cycles even without a page crossing.
            Assert.Equal(5UL, Execute(3, 0xA9, 0x44, 0xA2, 0x20, 0x9D, 0x00, 0x05)); // STA $0500,X: always 5
            Assert.Equal(0x44, cpu.Memory.GetLocation(0x0520));

            Poke(0x02FF, 0x00);
            Poke(0x0300, 0x07);
            // The high byte is read from 0200 instead of 0300. 0200 holds the 6C opcode itself, so
            // PC becomes 6C00 rather than 0700.
            Execute(1, 0x6C, 0xFF, 0x02);                     // JMP ($02FF): high byte from $0200
            Assert.Equal(0x6C00, cpu.Registers.PC);
        }

        [Fact]
        public void ResetStartsFromTheVector()
        {
            Poke(0xFFFC, 0x34, 0x12);
            cpu.Reset();
            Assert.Equal(0x1234, cpu.Registers.PC);
            Assert.True(Flag(C6502Registers.Flags.I));
            Assert.Equal(0xFD, cpu.Registers.S);
        }

        [Fact]
        public void RunSpendsWholeInstructionsUnlessPaused()
        {
            // Zero instructions loads the program without running it. A budget of 5 still ends
            // with a whole instruction started while cycles were left: three one-byte
            // instructions, 6 cycles, PC 0203.
            Execute(0, 0xEA, 0x02, 0xEA, 0xEA);               // NOP, undocumented 02, NOP, NOP
            Assert.Equal(6UL, cpu.Run(5));
            Assert.Equal(0x0203, cpu.Registers.PC);

            // A paused computer makes Run spend no cycles. finally resets Paused so the shared
            // computer does not stay paused for other tests.
            computer.Paused = true;
            try
            {
                Assert.Equal(0UL, cpu.Run(100));
                Assert.Equal(0x0203, cpu.Registers.PC);
            }
            finally
            {
                computer.Paused = false;
            }
        }
    }
}
