/*
 * Immutable 8-bit ARGB color with value equality and a packing into one 32-bit integer. ToArgb
 * builds the int from a byte array ordered for the machine's endianness, so alpha always lands in
 * the top byte. This gives the same number that GetHashCode computes by shifting: for Red (A=255,
 * R=255, G=0, B=0) both yield 0xFFFF0000, which is -65536 as an int.
 */
using System;

namespace ZenlaVel.Imaging {
  public struct DravolixColor {
    public readonly byte A;
    public readonly byte B;
    public readonly byte G;
    public readonly byte R;

    public DravolixColor(byte a, byte r, byte g, byte b) {
      A = a;
      R = r;
      G = g;
      B = b;
    }

    public static readonly DravolixColor White = FromArgb(255, 255, 255, 255);
    public static readonly DravolixColor Red = FromArgb(255, 255, 0, 0);

    public static DravolixColor FromArgb(byte a, byte r, byte g, byte b) {
      return new DravolixColor(a, r, g, b);
    }

    /// <summary>
    /// Non-color objects, including null, compare unequal.
    /// </summary>
    public override bool Equals(object o) {
      if (!(o is DravolixColor)) return false;
      return Equals((DravolixColor)o);
    }

    public bool Equals(DravolixColor color) {
      return (A == color.A &&
              R == color.R &&
              G == color.G &&
              B == color.B);
    }

    /// <summary>
    /// The bytes are promoted to int, so A &lt;&lt; 24 can set the sign bit; equal colors always
    /// hash equally.
    /// </summary>
    public override int GetHashCode() {
      return (A << 24 |
              R << 16 |
              G << 8 |
              B);
    }

    public int ToArgb() {
      // BitConverter reads bytes in machine order, so the array is reversed on little-endian hosts
      // to keep A as the most significant byte.
      if (BitConverter.IsLittleEndian)
        return BitConverter.ToInt32(new[] { B, G, R, A }, 0);
      return BitConverter.ToInt32(new[] { A, R, G, B }, 0);
    }

    public override string ToString() {
      return String.Format("[A={0},R={1},G={2},B={3}]", A, R, G, B);
    }

    public static bool operator ==(DravolixColor color1, DravolixColor color2) {
      return color1.Equals(color2);
    }

    public static bool operator !=(DravolixColor color1, DravolixColor color2) {
      return !color1.Equals(color2);
    }
  }
}
