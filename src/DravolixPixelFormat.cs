/*
 * Lists pixel formats and derives their sizes: DravolixBitmap uses bytes per pixel for buffer
 * length and stride, and DravolixImageLock uses bits per pixel and channel count to fill the
 * native frame format.
 */
using System;

namespace ZenlaVel.Imaging {
  public enum DravolixPixelFormat {
    Unknown,
    Gray8,
    Gray16,
    Bgra8,
    Gray32F
  }

  public static class DravolixPixelFormatExtensions {
    public static int GetBitsPerPixel(this DravolixPixelFormat pixelFormat) {
      switch (pixelFormat) {
        case DravolixPixelFormat.Bgra8:
          return sizeof(byte)*8*4;
        case DravolixPixelFormat.Gray8:
          return sizeof(byte)*8*1;
        case DravolixPixelFormat.Gray16:
          return sizeof(byte)*8*2;
        case DravolixPixelFormat.Gray32F:
          return sizeof(byte)*8*4;
        // Unknown and undefined values throw, which also makes GetBytesPerPixel throw.
        default:
          throw new ArgumentException("pixelFormat");
      }
    }

    public static int GetChannelCount(this DravolixPixelFormat pixelFormat) {
      switch (pixelFormat) {
        case DravolixPixelFormat.Bgra8:
          return 4;
        case DravolixPixelFormat.Gray8:
          return 1;
        case DravolixPixelFormat.Gray16:
          return 2;
        case DravolixPixelFormat.Gray32F:
          return 4;
        default:
          throw new ArgumentException("pixelFormat");
      }
    }

    public static int GetBytesPerPixel(this DravolixPixelFormat pixelFormat) {
      // Rounds bits up to whole bytes: 8 bits give (8 + 7) / 8 = 1, and 32 bits give 39 / 8 = 4.
      return (pixelFormat.GetBitsPerPixel() + 7)/8;
    }
  }
}
