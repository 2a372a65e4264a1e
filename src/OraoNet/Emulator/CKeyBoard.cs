/*
 * Emulates a memory-mapped keyboard matrix by turning Windows Forms key events into active-low
 * bits at a fixed list of port addresses, which emulated code reads as memory. The constructor
 * fills the whole block with 0xFF and then resets the listed ports, so nothing reads as pressed
 * before the first event. Pressed walks every listed port, reads back its four key bits, lets a
 * switch on the port change the bits tied to the incoming key or to a held modifier, and writes
 * the port back. ClearKeyBoardPorts releases every key at any time. All key state lives in the
 * device's own storage, reached through GetLocation and SetLocation, so the methods share nothing
 * else.
 */
using System;
using System.Windows.Forms;

namespace Orao.Net.Emulator
{
    /// <summary>
    /// Keyboard matrix mapped into the address space: each port holds key states in bits 4 to 7,
    /// active low.
    /// </summary>
    public class CKeyBoard : CAddressSpaceMappedDevice
    {
        /// <summary>
        /// Every location starts at 0xFF so unmapped addresses in the block read as no key pressed.
        /// </summary>
        public CKeyBoard(ushort startAddress, ushort size):base(startAddress,size)
        {
            // Indexes here run from 0 to size - 1 inside the block, while the port list below uses
            // 16-bit addresses, so this loop and ClearKeyBoardPorts address the storage
            // differently.
            for (int i = 0; i < size; i++)
            {
                // Starting from all ones matters because Pressed reads each port back before
                // rebuilding it; a zero start would make every key on every port read as held.
                locations[i] = 0xff;
            }
            // This runs after the fill, so the listed ports also pass once through SetLocation,
            // the same path Pressed writes them by.
            ClearKeyBoardPorts();
        }

        /// <summary>
        /// Marks every key as released; useful when key-up events may be lost, such as after focus
        /// changes.
        /// </summary>
        public void ClearKeyBoardPorts()
        {
            // All twenty listed ports are reset, including the odd ones that carry only two keys;
            // their unused upper bits are set too.
            foreach (ushort port in KeyBoardPorts)
            {
                // Writing 0xFF also restores the low nibble that Pressed zeroes, so right after a
                // clear each port reads exactly as after construction.
                SetLocation(port, 0xff);
            }
        }

        /// <summary>
        /// Ports come in pairs that differ only in bit 0; the even one carries up to four keys and
        /// the odd one up to two, on bits p and l.
        /// </summary>
        private ushort[] KeyBoardPorts = new ushort[] { 0x87FC, 0x87FD, 0x87FA, 0x87FB, 0x87F6, 0x87F7, 0x87EE, 0x87EF, 0x87DE, 0x87DF, 0x87BE, 0x87BF, 0x877E, 0x877F, 0x86FE, 0x86FF, 0x85FE, 0x85FF, 0x83FE, 0x83FF, };

        /// <summary>
        /// Only the comparison against Down is used; the numeric values of the members are never
        /// written into the matrix.
        /// </summary>
        public enum EnumKeyPressed
        {
            /// <summary>
            /// The numbers run opposite to the bits Pressed writes: Down (1) produces bit 0 and Up
            /// (0) produces bit 1, because the matrix is active low.
            /// </summary>
            Up=0, Down=1
        }
        /// <summary>
        /// Updates the matrix for one PC key event; direction picks whether the mapped bit is
        /// cleared (Down) or set (Up).
        /// </summary>
        public void Pressed(EnumKeyPressed direction, bool alt, bool control, bool shift, Keys keyCode)
        {
            // A key press drives the matrix bit low (0) and a release drives it high (1), so every
            // port reads 0xFF while no key is held.
            byte value=(direction==EnumKeyPressed.Down)?Convert.ToByte(0):Convert.ToByte(1);//button pressed

            // These four are reloaded from the port at the top of every loop pass, so nothing
            // carries over from one port to the next.
            byte xbit, ybit, pbit, lbit;
            // Every port is visited on every event, even though at most one case matches the key,
            // because each port is rewritten from its own four bits.
            foreach (ushort port in KeyBoardPorts)
            {
                // Bits are read back from the current port value so that keys already held on this
                // port keep their state when a different key changes.
                var portValue = GetLocation(port);
                 // Each port keeps only its top four bits; bits 0 to 3 are never rebuilt here and
                 // always come back as zero, so 0xFF becomes 0xF0 after the first call.
                 xbit = Convert.ToByte((portValue & 0x80) > 1);
                 // Masking leaves either 0 or the mask itself (0x40 here), and every nonzero mask
                 // is greater than 1, so the comparison works as a plain bit test giving 0 or 1.
                 ybit = Convert.ToByte((portValue & 0x40) > 1);
                 pbit = Convert.ToByte((portValue & 0x20) > 1);
                 lbit = Convert.ToByte((portValue & 0x10) > 1);
                // Ports missing from this switch, and keys with no mapping, leave the four bits as
                // read, so unmapped PC keys change nothing.
                switch (port)
                {

                    // Every key code is tested in only one case, so a plain key changes bits on
                    // one port at most; Control and Shift, handled at 0x87FD and 0x87FB, can also
                    // change a second port. The ifs inside a case are separate but never overlap,
                    // since one key code equals only one of them.
                    case 0x85FE:
                        {
                            if (keyCode == Keys.OemSemicolon)
                            {
                                lbit = value;
                            }
                            if (keyCode == Keys.OemQuotes)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.OemPipe)
                            {
                                ybit = value;
                            }
                            if (keyCode == Keys.Oemplus)
                            {
                                xbit = value;
                            }
                            break;
                        }
                    // Odd ports set only p and l; their x and y bits are carried from the
                    // read-back value, which is 1 unless the port was set otherwise.
                    case 0x85FF:
                        {
                            if (keyCode == Keys.Back)
                            {
                                lbit = value;
                            }
                            if (keyCode == Keys.Oemtilde)
                            {
                                pbit = value;
                            }
                            break;
                        }
                    case 0x83FE:
                        {
                            if (keyCode == Keys.P)
                            {
                                lbit = value;
                            }
                            if (keyCode == Keys.OemCloseBrackets)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.OemOpenBrackets)
                            {
                                ybit = value;
                            }
                            if (keyCode == Keys.OemQuestion)
                            {
                                xbit = value;
                            }
                            break;
                        }
                    case 0x83FF:
                        {
                            if (keyCode == Keys.OemMinus)
                            {
                                lbit = value;
                            }
                            if (keyCode == Keys.D0)
                            {
                                pbit = value;
                            }
                            break;
                        }
                    // The four arrow keys fill all four bits of this port, so arrows can be held
                    // together and each is tracked on its own bit.
                    case 0x87FC:
                        {
                            if (keyCode == Keys.Right)
                            {
                                xbit = value;
                            }
                            if (keyCode == Keys.Up)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.Down)
                            {
                                ybit = value;
                            }
                            if (keyCode == Keys.Left)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    case 0x87FD:
                        {
                            // The Control key writes this bit; any other key event while Control
                            // is held keeps it pressed.
                            if (keyCode == Keys.ControlKey || keyCode == Keys.Control)
                            {
                                // Keys.ControlKey is the key code of the Control key itself and
                                // Keys.Control is the modifier flag; matching either covers both
                                // ways a caller may report it.
                                pbit = value;
                            }
                            else if (control)
                            {
                                // This only forces the bit to pressed and never to released, so
                                // Control comes back up only when an Up event for the Control key
                                // itself arrives or the ports are cleared.
                                pbit = 0;
                            }
                            // Return shares this port with Control but sits on its own bit, so
                            // Control and Return can be held at once.
                            if (keyCode == Keys.Return)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    case 0x87FA:
                        {
                            // F1 to F4 take one bit each on this even port, from F4 on x down to
                            // F1 on l.
                            if (keyCode == Keys.F4)
                            {
                                xbit = value;
                            }
                            if (keyCode == Keys.F3)
                            {
                                ybit = value;
                            }
                            if (keyCode == Keys.F2)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.F1)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    case 0x87FB:
                        {
                            // Shift works the same way as Control above.
                            if (keyCode == Keys.Shift || keyCode == Keys.ShiftKey)
                            {
                                // As with Control, Keys.ShiftKey is the key code and Keys.Shift
                                // the modifier flag, and either one drives this bit.
                                pbit = value;
                            }
                            else if (shift)
                            {
                                pbit = 0;
                            }
                            // Pressing Space with Shift held clears both p and l in one event: p
                            // through the shift flag and l through the key code.
                            if (keyCode == Keys.Space)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    case 0x87F6:
                        {
                            // Digits are spread over the pairs: the even port of a pair carries
                            // letters and one digit on x, and the odd port carries two more digits
                            // on p and l.
                            if (keyCode == Keys.D6)
                            {
                                xbit = value;
                            }
                            if (keyCode == Keys.T)
                            {
                                ybit = value;
                            }
                            if (keyCode == Keys.Z)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.R)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    case 0x87F7:
                        {
                            if (keyCode == Keys.D4)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.D5)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    case 0x87EE:
                        {
                            if (keyCode == Keys.D7)
                            {
                                xbit = value;
                            }
                            if (keyCode == Keys.U)
                            {
                                ybit = value;
                            }
                            if (keyCode == Keys.I)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.O)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    case 0x87EF:
                        {
                            if (keyCode == Keys.D9)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.D8)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    case 0x87DE:
                        {
                            if (keyCode == Keys.D1)
                            {
                                xbit = value;
                            }
                            if (keyCode == Keys.W)
                            {
                                ybit = value;
                            }
                            if (keyCode == Keys.Q)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.E)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    case 0x87DF:
                        {
                            if (keyCode == Keys.D3)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.D2)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    // Letters are not in alphabetical order across ports; for example M, K, J and
                    // L share this port from x down to l, so the matrix position of a key can only
                    // be found here.
                    case 0x87BE:
                        {
                            if (keyCode == Keys.M)
                            {
                                xbit = value;
                            }
                            if (keyCode == Keys.K)
                            {
                                ybit = value;
                            }
                            if (keyCode == Keys.J)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.L)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    case 0x87BF:
                        {
                            if (keyCode == Keys.OemPeriod)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.Oemcomma)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    // Pressing A traced: value is 0, this port reads 0xFF, so x=1, y=1, l=1 and p
                    // becomes 0, giving 128+64+16 = 208 (0xD0). Releasing A sets p back to 1 and
                    // gives 0xF0.
                    case 0x877E:
                        {
                            if (keyCode == Keys.Y)
                            {
                                xbit = value;
                            }
                            if (keyCode == Keys.S)
                            {
                                ybit = value;
                            }
                            if (keyCode == Keys.A)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.D)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    case 0x877F:
                        {
                            if (keyCode == Keys.C)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.X)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    // A key with no case anywhere, such as Tab, matches none of these ifs, yet the
                    // loop still rewrites every port, which drops the low nibble as the earlier
                    // comment describes.
                    case 0x86FE:
                        {
                            if (keyCode == Keys.N)
                            {
                                xbit = value;
                            }
                            if (keyCode == Keys.G)
                            {
                                ybit = value;
                            }
                            if (keyCode == Keys.H)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.F)
                            {
                                lbit = value;
                            }
                            break;
                        }
                    // This is the last case; B and V sit on p and l of the odd port paired with
                    // 0x86FE.
                    case 0x86FF:
                        {
                            if (keyCode == Keys.V)
                            {
                                pbit = value;
                            }
                            if (keyCode == Keys.B)
                            {
                                lbit = value;
                            }
                            break;
                        }
                }
                // Bit 7 is x, bit 6 is y, bit 5 is p and bit 4 is l; for example x=1, y=0, p=1,
                // l=1 gives 128+32+16 = 176 (0xB0).
                byte newPortValue = Convert.ToByte(xbit*128 + ybit*64 + pbit*32 + lbit*16);
                // The write happens for every port even when nothing changed, so one event costs
                // twenty SetLocation calls. A repeated Down for a held key writes the same 0 again
                // and changes nothing.
                SetLocation(port, newPortValue);
            }

        }
    }
}
