/*
 * Tests DravolixBitmap built from managed pixel arrays and from a native DravolixImage. The
 * managed path copies its input and derives the stride. Invalid sizes, formats and buffers raise
 * argument exceptions that name the bad parameter. The native path imports the pixels, plus dead
 * pixel metadata when the frame marks that metadata as initialized.
 */
using System;
using System.Linq;
using Xunit;
using ZenlaVel.Imaging.MetaData;
using ZenlaVel.Imaging.MetaData.Interface;

namespace ZenlaVel.Imaging.Tests {
  public class DravolixBitmapTests {
    [Fact]
    public void ManagedPixelsAreCopiedAndStrideFollowsFormat() {
      // Each ushort appears low byte first in Pixels, so 0x0201 yields 1, 2.
      var pixels = new ushort[] { 0x0201, 0x0403, 0x0605, 0x0807, 0x0A09, 0x0C0B };

      var bitmap = new DravolixBitmap(3, 2, DravolixPixelFormat.Gray16, pixels);
      // Changing the source after construction must not show up in Pixels, which proves the pixels
      // were copied.
      pixels[0] = 0;

      // The stride is 3 pixels times 2 bytes for Gray16.
      Assert.Equal(6, bitmap.Stride);
      Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, bitmap.Pixels);
    }

    [Theory]
    [InlineData(0, 1, DravolixPixelFormat.Gray8, "width")]
    [InlineData(1, -1, DravolixPixelFormat.Gray8, "height")]
    [InlineData(1, 1, DravolixPixelFormat.Unknown, "pixelFormat")]
    public void InvalidSizeOrFormatIsRejected(int width, int height, DravolixPixelFormat format, string paramName) {
      var e = Assert.Throws<ArgumentOutOfRangeException>(() => new DravolixBitmap(width, height, format, new byte[1]));
      Assert.Equal(paramName, e.ParamName);
    }

    [Fact]
    public void MissingOrWronglySizedPixelsAreRejected() {
      Assert.Throws<ArgumentNullException>(() => new DravolixBitmap(2, 2, DravolixPixelFormat.Gray8, null));
      // Gray16 at 2 by 2 needs 8 bytes, so a 4-byte buffer fails.
      var e = Assert.Throws<ArgumentException>(() => new DravolixBitmap(2, 2, DravolixPixelFormat.Gray16, new byte[4]));
      Assert.Equal("pixels", e.ParamName);
    }

    [Fact]
    public unsafe void NativeFrameIsImportedWithDeadPixels() {
      // The buffer holds 16 bytes, but only the first width times height, 12, are expected to be
      // imported.
      using (var frame = new NativeFrame(4, 3, Enumerable.Range(0, 16).Select(i => (byte)i).ToArray(), new ushort[] { 5, 10 })) {
        var image = frame.Image;
        var bitmap = new DravolixBitmap(&image);

        Assert.Equal(DravolixPixelFormat.Gray8, bitmap.PixelFormat);
        Assert.Equal(Enumerable.Range(0, 12).Select(i => (byte)i).ToArray(), bitmap.Pixels);
        var deadPixels = (IDeadPixelsInfo)((IImageMetaData)bitmap).Properties[ImageMetaDataProperties.DeadPixelsInfo];
        // Index 5 is (5 % 4, 5 / 4) = (1,1), and index 10 is (2,2).
        Assert.Equal(new[] { new Point(1, 1), new Point(2, 2) }, deadPixels.Locations);
      }
    }

    [Fact]
    public unsafe void NativeFrameWithoutInitializedDeadPixelsHasNoEntry() {
      using (var frame = new NativeFrame(2, 2, new byte[4], null)) {
        var image = frame.Image;
        var bitmap = new DravolixBitmap(&image);

        Assert.False(((IImageMetaData)bitmap).Properties.ContainsKey(ImageMetaDataProperties.DeadPixelsInfo));
      }
    }

    [Fact]
    public unsafe void InvalidNativeFrameIsRejected() {
      Assert.Throws<ArgumentNullException>(() => new DravolixBitmap((DravolixImage*)null));
      using (var frame = new NativeFrame(2, 2, new byte[3], null)) {
        // A 2 by 2 8-bit frame needs 4 bytes, but this buffer has only 3.
        var e = Assert.Throws<ArgumentException>(() => new DravolixBitmap(frame.Image));
        Assert.Equal("dravolixImage", e.ParamName);
        frame.Image.format.bits_per_pixels = 16;
        Assert.Throws<ArgumentOutOfRangeException>(() => new DravolixBitmap(frame.Image));
      }
    }
  }
}
