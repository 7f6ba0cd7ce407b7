/*
 * Exposes a managed bitmap to native code as a DravolixImage struct without copying pixels, by
 * pinning the Pixels array and placing its address in the struct. When the bitmap carries a
 * DeadPixelsInfo in its metadata, a NativeDeadPixelsInfoLock builds an unmanaged index list for
 * the struct; otherwise a zeroed dead-pixel struct marks it absent. Dispose, or the finalizer if
 * Dispose is skipped, first releases the dead-pixel lock, which copies the native list back into
 * the DeadPixelsInfo before freeing it, and then unpins the pixels. The buffer pointer is valid
 * only between construction and disposal.
 */
using System;
using System.Runtime.InteropServices;
using ZenlaVel.Imaging.Interface;
using ZenlaVel.Imaging.MetaData;
using ZenlaVel.Imaging.MetaData.Interface;

namespace ZenlaVel.Imaging {
  public class DravolixImageLock : IDisposable {
    private DravolixImage _dravolixImage;
    private GCHandle _gcHandleOverPixels;
    private IDravolixBitmap _dravolixBitmap;
    private NativeDeadPixelsInfoLock _nativeDeadPixelsInfoLock;

    public DravolixImageLock(IDravolixBitmap dravolixBitmap) {
      if (dravolixBitmap == null) throw new ArgumentNullException("dravolixBitmap");
      if (dravolixBitmap.Width <= 0 || dravolixBitmap.Height <= 0) throw new ArgumentOutOfRangeException("dravolixBitmap", "Width and height of the image must be non-zero and positive.");

      _dravolixBitmap = dravolixBitmap;
      // Pinning stops the garbage collector from moving the array while native code holds its
      // address.
      _gcHandleOverPixels = GCHandle.Alloc(dravolixBitmap.Pixels, GCHandleType.Pinned);

      var deadPixelsInfo = GetDeadPixelsInfo(dravolixBitmap);
      if (deadPixelsInfo != null) {
        _nativeDeadPixelsInfoLock = new NativeDeadPixelsInfoLock(deadPixelsInfo, dravolixBitmap.Width);
      }

      _dravolixImage = new DravolixImage {
        format = { width = (short)dravolixBitmap.Width, height = (short)dravolixBitmap.Height,
          bits_per_pixels = (sbyte)dravolixBitmap.PixelFormat.GetBitsPerPixel(), channels = (sbyte)dravolixBitmap.PixelFormat.GetChannelCount(),
          greyscale_polarity = -1, ppi = -1, rotation = 0 },
        frame_count = 1, capacity = (uint)dravolixBitmap.Pixels.Length,
        buffer = _gcHandleOverPixels.AddrOfPinnedObject(),
        dead_pixel_info = _nativeDeadPixelsInfoLock?.NativeDeadPixelsInfo ?? new dead_pixels_info_t()
      };
    }

    /// <summary>
    /// Returns a copy of the struct; the buffer and dead-pixel pointers inside it belong to this
    /// lock.
    /// </summary>
    public DravolixImage DravolixImage {
      get { return _dravolixImage; }
    }

    ~DravolixImageLock() {
      DisposeInternal();
    }

    public void Dispose() {
      DisposeInternal();
      GC.SuppressFinalize(this);
    }

    private void DisposeInternal() {
      if (_nativeDeadPixelsInfoLock != null) {
        _nativeDeadPixelsInfoLock.Dispose();
        _nativeDeadPixelsInfoLock = null;
      }
      // Free clears the handle, so a repeated Dispose call skips this block.
      if (_gcHandleOverPixels.IsAllocated) {
        _dravolixImage.buffer = IntPtr.Zero;
        _gcHandleOverPixels.Free();
      }
      _dravolixBitmap = null;
    }

    private static DeadPixelsInfo GetDeadPixelsInfo(IDravolixBitmap dravolixBitmap) {
      var imageMetaData = dravolixBitmap as IImageMetaData;
      // Bitmaps without IImageMetaData, without the key, or storing something other than a
      // DeadPixelsInfo all yield null; the exact type matters because NativeDeadPixelsInfoLock
      // casts to it.
      if (imageMetaData == null) return null;

      object deadPixelsInfoObj;
      imageMetaData.Properties.TryGetValue(ImageMetaDataProperties.DeadPixelsInfo, out deadPixelsInfoObj);
      return deadPixelsInfoObj as DeadPixelsInfo;
    }
  }
}
