/*
 * Keeps dead-pixel positions as (x, y) points and converts them to and from a native list of
 * row-major ushort indices, where index = x + width × y. CreateNativeDeadPixelsInfo allocates an
 * unmanaged buffer that the caller must later release with DestroyNativeDeadPixelsInfo.
 * NativeDeadPixelsInfoLock pairs these two calls and copies the native list back in between. Crop
 * and both copy methods rewrite Locations in place, so anyone holding the list sees the change.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZenlaVel.Imaging.MetaData.Interface;

namespace ZenlaVel.Imaging.MetaData {
  public class DeadPixelsInfo : IDeadPixelsInfo {
    /// <summary>
    /// Capacity of every native buffer; locations beyond the first 5000 are not sent to native
    /// code.
    /// </summary>
    private const int MaxDeadPixelCount = 5000;

    public DeadPixelsInfo() {
      Locations = new List<Point>();
    }

    /// <summary>
    /// The list is kept rather than copied, and must support Clear and Add for Crop and the native
    /// copy.
    /// </summary>
    public DeadPixelsInfo(IList<Point> locations) {
      Locations = locations;
    }

    public IList<Point> Locations { get; private set; }

    public void Crop(int left, int top, int width, int height) {
      var croppedLocations = new List<Point>();
      foreach (var point in Locations) {
        // Keeps points inside the half-open rectangle and moves them to its origin: cropping at
        // left 10, top 20, width 30, height 40 maps (15, 25) to (5, 5) and drops (40, 25).
        if (point.X >= left && point.X < left + width && point.Y >= top && point.Y < top + height) {
          croppedLocations.Add(new Point(point.X - left, point.Y - top));
        }
      }

      Locations.Clear();
      foreach (var point in croppedLocations) {
        Locations.Add(point);
      }
    }

    internal unsafe void CopyFromNativeDeadPixelsInfo(dead_pixels_info_t nativeDeadPixelInfo, int bitmapWidth) {
      var ptr = (ushort*)nativeDeadPixelInfo.dead_pixels_index_list.ToPointer();

      Locations.Clear();
      // bitmapWidth must be nonzero, because each index splits into x = index mod width and y =
      // index / width.
      for (int i = 0; i < nativeDeadPixelInfo.num_dead_pixels; ++i) {
        var address = ptr[i];
        var x = address%bitmapWidth;
        var y = address/bitmapWidth;
        Locations.Add(new Point(x, y));
      }
    }

    internal unsafe dead_pixels_info_t CreateNativeDeadPixelsInfo(int bitmapWidth) {
      var nativeDeadPixelInfo = new dead_pixels_info_t {
        is_initialized = 1,
        // allocate buffer space on heap to be accessible from native code
        dead_pixels_index_list = Marshal.AllocHGlobal(sizeof(ushort)*MaxDeadPixelCount),
        // specify maximum size of dead pixel list
        list_max_size = MaxDeadPixelCount,
        num_dead_pixels = 0
      };

      if (Locations.Count > 0) {
        var count = Math.Min(Locations.Count, MaxDeadPixelCount);
        nativeDeadPixelInfo.num_dead_pixels = (ushort)count;
        var ptr = (ushort*)nativeDeadPixelInfo.dead_pixels_index_list.ToPointer();
        for (int i = 0; i < count; ++i) {
          // Row-major index: at width 100, the point (50, 2) becomes 250.
          ptr[i] = (ushort)(Locations[i].X + bitmapWidth * Locations[i].Y);
        }
      }

      return nativeDeadPixelInfo;
    }

    internal void DestroyNativeDeadPixelsInfo(dead_pixels_info_t nativeDeadPixelsInfo) {
      Marshal.FreeHGlobal(nativeDeadPixelsInfo.dead_pixels_index_list);
      nativeDeadPixelsInfo.dead_pixels_index_list = IntPtr.Zero;
    }
  }
}
