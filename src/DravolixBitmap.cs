/*
 * Holds an image as a managed byte array of Width × Height × bytes-per-pixel, created empty, from
 * a caller's array, or from a native DravolixImage struct. Every constructor chains to the
 * size-validating one, which allocates Pixels and the metadata dictionary before any other step
 * runs. The native path accepts only 8-bit images as Gray8. It turns the struct's dead-pixel index
 * list into a DeadPixelsInfo stored in the metadata, then copies the native buffer. Metadata is
 * reachable only through IImageMetaData, which is how DravolixImageLock finds dead-pixel data when
 * handing the bitmap back to native code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZenlaVel.Imaging.Interface;
using ZenlaVel.Imaging.MetaData;
using ZenlaVel.Imaging.MetaData.Interface;

namespace ZenlaVel.Imaging {
  public class DravolixBitmap : IDravolixBitmap, IImageMetaData {
    /// <summary>
    /// Handed out by reference through IImageMetaData.Properties, so entries added there land on
    /// this bitmap.
    /// </summary>
    private readonly IDictionary<string, object> _metadataProperties;

    public byte[] Pixels { get; }
    public int Width { get; }
    public int Height { get; }
    public DravolixPixelFormat PixelFormat { get; }

    /// <summary>
    /// Rows are packed with no padding: a 100-pixel-wide Bgra8 image has a stride of 100 × 4 = 400
    /// bytes.
    /// </summary>
    public int Stride {
      get { return Width * PixelFormat.GetBytesPerPixel(); }
    }

    public DravolixBitmap(int width, int height, DravolixPixelFormat pixelFormat) {
      if (width <= 0) throw new ArgumentOutOfRangeException("width", "The width of the image must be non-zero and positive.");
      if (height <= 0) throw new ArgumentOutOfRangeException("height", "The height of the image must be non-zero and positive.");
      // Unknown is rejected here, before GetBytesPerPixel is reached, since that method throws
      // ArgumentException for it.
      if (pixelFormat != DravolixPixelFormat.Gray8 && pixelFormat != DravolixPixelFormat.Gray16 && pixelFormat != DravolixPixelFormat.Bgra8 &&
          pixelFormat != DravolixPixelFormat.Gray32F) throw new ArgumentOutOfRangeException("pixelFormat", "The pixel format is not supported.");

      Width = width;
      Height = height;
      PixelFormat = pixelFormat;
      // The buffer starts zeroed; for example, a 640 × 480 Gray16 image allocates 640 × 480 × 2 =
      // 614400 bytes.
      Pixels = new byte[GetByteLength(width, height, pixelFormat)];
      _metadataProperties = new Dictionary<string, object>();
    }

    /// <summary>
    /// Copies the struct out of native memory; a null pointer throws ArgumentNullException before
    /// any allocation.
    /// </summary>
    public unsafe DravolixBitmap(DravolixImage* dravolixImage)
      : this(DereferenceDravolixImage(dravolixImage)) {}

    /// <summary>
    /// The chained constructor runs first, so Pixels and the dictionary exist before the body adds
    /// dead-pixel data and copies pixels.
    /// </summary>
    public DravolixBitmap(DravolixImage dravolixImage)
      : this(dravolixImage.format.width, dravolixImage.format.height, GetPixelFormatFromDravolixImage(dravolixImage)) {
      // Null when the native dead-pixel info is not flagged as initialized, in which case no
      // metadata entry is added.
      var deadPixelsInfo = CreateDeadPixelsInfoFromDravolixImage(dravolixImage);
      if (deadPixelsInfo != null) {
        _metadataProperties.Add(ImageMetaDataProperties.DeadPixelsInfo, deadPixelsInfo);
      }

      CopyPixelsFromDravolixImage(dravolixImage);
    }

    /// <summary>
    /// pixels may be any primitive array whose total byte size matches exactly, such as a
    /// ushort[width * height] for Gray16.
    /// </summary>
    public DravolixBitmap(int width, int height, DravolixPixelFormat pixelFormat, Array pixels)
      : this(width, height, pixelFormat) {
      if (pixels == null) throw new ArgumentNullException("pixels");
      CopyPixelsFromArray(pixels);
    }

    private static int GetByteLength(int width, int height, DravolixPixelFormat pixelFormat) {
      return width * height * pixelFormat.GetBytesPerPixel();
    }

    private static unsafe DravolixImage DereferenceDravolixImage(DravolixImage* dravolixImage) {
      if (dravolixImage == null) throw new ArgumentNullException("dravolixImage");
      return *dravolixImage;
    }

    private static DeadPixelsInfo CreateDeadPixelsInfoFromDravolixImage(DravolixImage dravolixImage) {
      // Zero means absent, which matches the zeroed struct DravolixImageLock sends when a bitmap
      // has no dead-pixel data.
      if (dravolixImage.dead_pixel_info.is_initialized == 0) {
        return null;
      }

      var deadPixelsInfo = new DeadPixelsInfo();
      // The width splits each linear index into coordinates: with width 100, index 250 becomes
      // (50, 2).
      deadPixelsInfo.CopyFromNativeDeadPixelsInfo(dravolixImage.dead_pixel_info, dravolixImage.format.width);
      return deadPixelsInfo;
    }

    private static DravolixPixelFormat GetPixelFormatFromDravolixImage(DravolixImage dravolixImage) {
      // Any other depth throws, so every accepted native image becomes Gray8, and its channels
      // field is not consulted.
      if (dravolixImage.format.bits_per_pixels != 8) throw new ArgumentOutOfRangeException("dravolixImage", "The bits per pixel of the image must be 8.");
      return DravolixPixelFormat.Gray8;
    }

    private void CopyPixelsFromDravolixImage(DravolixImage dravolixImage) {
      // The native buffer may be larger than needed; only the first Pixels.Length bytes are
      // copied, and a smaller capacity throws.
      if (Pixels.Length > dravolixImage.capacity) throw new ArgumentException("Argument 'dravolixImage' has a buffer of incorrect length for the specified width, height and pixel format.", "dravolixImage");
      Marshal.Copy(dravolixImage.buffer, Pixels, 0, Pixels.Length);
    }

    private void CopyPixelsFromArray(Array pixels) {
      // Buffer.ByteLength counts bytes rather than elements and throws for non-primitive arrays,
      // so any element type works as long as the total matches.
      if (Buffer.ByteLength(pixels) != Pixels.Length) throw new ArgumentException("Argument 'pixels' is of incorrect length for the specified width, height and pixel format.", "pixels");
      Buffer.BlockCopy(pixels, 0, Pixels, 0, Pixels.Length);
    }

    #region Implementation of IImageMetaData

    /// <summary>
    /// Explicit implementation: callers must cast to IImageMetaData to reach the dictionary.
    /// </summary>
    IDictionary<string, object> IImageMetaData.Properties {
      get { return _metadataProperties; }
    }

    #endregion
  }
}
