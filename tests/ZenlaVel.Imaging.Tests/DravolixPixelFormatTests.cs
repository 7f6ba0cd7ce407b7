/*
 * Checks bits, channels and bytes per pixel for each known pixel format, and that Unknown throws
 * ArgumentException.
 */
using System;
using Xunit;

namespace ZenlaVel.Imaging.Tests {
  public class DravolixPixelFormatTests {
    [Theory]
    [InlineData(DravolixPixelFormat.Gray8, 8, 1, 1)]
    [InlineData(DravolixPixelFormat.Gray16, 16, 2, 2)]
    [InlineData(DravolixPixelFormat.Bgra8, 32, 4, 4)]
    [InlineData(DravolixPixelFormat.Gray32F, 32, 4, 4)]
    public void SizesFollowFormat(DravolixPixelFormat format, int bits, int channels, int bytes) {
      // In every row, bytes per pixel is bits divided by 8, so 16 bits give 2.
      Assert.Equal(new[] { bits, channels, bytes }, new[] { format.GetBitsPerPixel(), format.GetChannelCount(), format.GetBytesPerPixel() });
    }

    [Fact]
    public void UnknownFormatThrows() {
      Assert.Throws<ArgumentException>(() => DravolixPixelFormat.Unknown.GetBitsPerPixel());
      Assert.Throws<ArgumentException>(() => DravolixPixelFormat.Unknown.GetChannelCount());
    }
  }
}
