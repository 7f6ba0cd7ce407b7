/*
 * Tests that a DravolixImageLock gives a native DravolixImage view of a bitmap. Pixel writes
 * through that view reach the bitmap, and dead pixel index edits are copied back into the metadata
 * on Dispose.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;
using ZenlaVel.Imaging.MetaData;
using ZenlaVel.Imaging.MetaData.Interface;

namespace ZenlaVel.Imaging.Tests {
  public class DravolixImageLockTests {
    [Fact]
    public unsafe void LockGivesNativeViewAndCopiesDeadPixelChangesBack() {
      using (var frame = new NativeFrame(4, 3, new byte[12], new ushort[] { 5, 10 })) {
        var image = frame.Image;
        var bitmap = new DravolixBitmap(&image);

        var imageLock = new DravolixImageLock(bitmap);
        var view = imageLock.DravolixImage;
        // Boxed values must match in type as well as value, so each expected value is cast to its
        // field's type.
        Assert.Equal(new object[] { (short)4, (short)3, (sbyte)8, (sbyte)1, (ushort)1, (uint)12 },
          new object[] { view.format.width, view.format.height, view.format.bits_per_pixels, view.format.channels, view.frame_count, view.capacity });
        Marshal.WriteByte(view.buffer, 6, 200);
        Assert.Equal(200, bitmap.Pixels[6]);
        var list = (ushort*)view.dead_pixel_info.dead_pixels_index_list;
        Assert.Equal(new ushort[] { 5, 10 }, new[] { list[0], list[1] });
        // Index 7 at width 4 becomes (3,1) once Dispose copies the list back.
        list[1] = 7;
        imageLock.Dispose();

        var deadPixels = (IDeadPixelsInfo)((IImageMetaData)bitmap).Properties[ImageMetaDataProperties.DeadPixelsInfo];
        Assert.Equal(new[] { new Point(1, 1), new Point(3, 1) }, deadPixels.Locations);
      }
    }

    [Fact]
    public void BitmapWithoutDeadPixelsOrNoBitmap() {
      using (var imageLock = new DravolixImageLock(new DravolixBitmap(2, 2, DravolixPixelFormat.Gray16))) {
        // A bitmap made from size and format alone has no dead pixel list to expose.
        Assert.Equal(0, imageLock.DravolixImage.dead_pixel_info.is_initialized);
      }
      Assert.Throws<ArgumentNullException>(() => new DravolixImageLock(null));
    }
  }
}
