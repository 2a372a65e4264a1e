/*
 * Contract for reading and writing single bytes at 16-bit addresses, with separate debug read and
 * write methods.
 */
namespace Orao.Net.Emulator
{
    internal interface IAdressable
    {
         void SetLocation(ushort locationAddress, byte value);
         byte GetLocation(ushort locationAddress);
         byte GetLocationDebug(ushort locationAddress);
         void SetLocationDebug(ushort locationAddress, byte value);
    }
}
