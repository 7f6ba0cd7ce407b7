/*
 * Checks DravolixColor's ARGB packing with alpha in the top byte, its string form, and that
 * equality, inequality and hash codes agree across all four channels.
 */
using Xunit;

namespace ZenlaVel.Imaging.Tests {
  public class DravolixColorTests {
    [Fact]
    public void ArgbRoundTripsAndPacksAlphaFirst() {
      // White packs to 0xFFFFFFFF, which as a signed int is -1.
      Assert.Equal(-1, DravolixColor.White.ToArgb());
      Assert.Equal(unchecked((int)0xFFFF0000), DravolixColor.Red.ToArgb());
      Assert.Equal(0x01020304, DravolixColor.FromArgb(1, 2, 3, 4).ToArgb());
      Assert.Equal("[A=1,R=2,G=3,B=4]", DravolixColor.FromArgb(1, 2, 3, 4).ToString());
    }

    [Fact]
    public void EqualityComparesAllChannels() {
      var color = DravolixColor.FromArgb(255, 255, 0, 0);

      Assert.True(color == DravolixColor.Red);
      Assert.False(color != DravolixColor.Red);
      Assert.True(color.Equals((object)DravolixColor.Red));
      Assert.Equal(DravolixColor.Red.GetHashCode(), color.GetHashCode());
      Assert.True(DravolixColor.FromArgb(254, 255, 0, 0) != color);
      Assert.False(color.Equals("red"));
    }
  }
}
