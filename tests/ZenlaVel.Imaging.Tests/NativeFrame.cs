/*
 * Allocates an unmanaged 8-bit single-channel frame and an optional dead pixel index list, fills
 * them from managed arrays, and frees both on Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenlaVel.Imaging.Tests {
  /// <summary>
  /// Plays the sensor API's part: an 8-bit frame and a dead pixel index list in unmanaged memory.
  /// </summary>
  internal sealed class NativeFrame : IDisposable {
    /// <summary>
    /// This is a field, so tests can change its format in place or copy it and take the copy's
    /// address.
    /// </summary>
    public DravolixImage Image;

    public unsafe NativeFrame(short width, short height, byte[] pixels, ushort[] deadPixelIndexes) {
      Image.format.width = width;
      Image.format.height = height;
      Image.format.bits_per_pixels = 8;
      Image.format.channels = 1;
      Image.frame_count = 1;
      // Capacity follows the array length, not width times height, so tests can pass short or long
      // buffers.
      Image.capacity = (uint)pixels.Length;
      Image.buffer = Marshal.AllocHGlobal(pixels.Length);
      Marshal.Copy(pixels, 0, Image.buffer, pixels.Length);
      // With a null list, is_initialized stays 0 and the list pointer stays zero.
      if (deadPixelIndexes != null) {
        Image.dead_pixel_info.is_initialized = 1;
        Image.dead_pixel_info.num_dead_pixels = (ushort)deadPixelIndexes.Length;
        Image.dead_pixel_info.list_max_size = (ushort)deadPixelIndexes.Length;
        Image.dead_pixel_info.dead_pixels_index_list = Marshal.AllocHGlobal(sizeof(ushort) * deadPixelIndexes.Length);
        var list = (ushort*)Image.dead_pixel_info.dead_pixels_index_list;
        for (int i = 0; i < deadPixelIndexes.Length; ++i) list[i] = deadPixelIndexes[i];
      }
    }

    public void Dispose() {
      Marshal.FreeHGlobal(Image.buffer);
      Marshal.FreeHGlobal(Image.dead_pixel_info.dead_pixels_index_list);
    }
  }
}
