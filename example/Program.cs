/*
 * Fakes a native 4 by 3 grayscale frame with two dead pixels, imports it into a DravolixBitmap,
 * edits it through a DravolixImageLock's native view, then crops the dead pixel list. Pixels and
 * dead pixel locations are printed at each stage. The program keeps ownership of the unmanaged
 * memory and frees it in the finally block.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ZenlaVel;
using ZenlaVel.Imaging;
using ZenlaVel.Imaging.MetaData;
using ZenlaVel.Imaging.MetaData.Interface;

// Plays the sensor API's part: a 4 by 3 8-bit frame and its dead pixel index list in unmanaged memory.
const short width = 4, height = 3;
var image = new DravolixImage {
  format = { width = width, height = height, bits_per_pixels = 8, channels = 1 },
  frame_count = 1, capacity = width * height,
  buffer = Marshal.AllocHGlobal(width * height),
  dead_pixel_info = { is_initialized = 1, num_dead_pixels = 2, list_max_size = 2,
    dead_pixels_index_list = Marshal.AllocHGlobal(2 * sizeof(ushort)) }
};
Marshal.Copy(Enumerable.Range(0, width * height).Select(i => (byte)(i * 10)).ToArray(), 0, image.buffer, width * height);
// Indexes count row by row, so at width 4, index 5 is (1,1) and index 10 is (2,2).
Marshal.Copy(new short[] { 5, 10 }, 0, image.dead_pixel_info.dead_pixels_index_list, 2);

try {
  DravolixBitmap bitmap;
  unsafe { bitmap = new DravolixBitmap(&image); }
  var deadPixels = (IDeadPixelsInfo)((IImageMetaData)bitmap).Properties[ImageMetaDataProperties.DeadPixelsInfo];
  Console.WriteLine($"Imported {bitmap.Width}x{bitmap.Height} {bitmap.PixelFormat}, stride {bitmap.Stride}, pixel 6 = {bitmap.Pixels[6]}");
  Console.WriteLine($"Dead pixels: {Format(deadPixels)}");

  using (var imageLock = new DravolixImageLock(bitmap)) {
    // As native code would: write a pixel and move one dead pixel through the lock's view.
    var view = imageLock.DravolixImage;
    Marshal.WriteByte(view.buffer, 6, 255);
    // Offset sizeof(ushort) is the second entry, and index 7 at width 4 is (3,1).
    Marshal.WriteInt16(view.dead_pixel_info.dead_pixels_index_list, sizeof(ushort), 7);
  }
  Console.WriteLine($"After the lock: pixel 6 = {bitmap.Pixels[6]}, dead pixels: {Format(deadPixels)}");

  // Keeps points with x in 1..3 and y in 1..2 and shifts them by (-1,-1).
  deadPixels.Crop(1, 1, 3, 2);
  Console.WriteLine($"Cropped to (1,1) 3x2: {Format(deadPixels)}");
} finally {
  Marshal.FreeHGlobal(image.buffer);
  Marshal.FreeHGlobal(image.dead_pixel_info.dead_pixels_index_list);
}

static string Format(IDeadPixelsInfo deadPixels) {
  return string.Join(" ", deadPixels.Locations.Select(p => $"({p.X},{p.Y})"));
}
