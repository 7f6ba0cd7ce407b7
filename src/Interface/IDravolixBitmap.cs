/*
 * Read-only view of an image: the members DravolixImageLock needs to pin and describe pixels for
 * native code.
 */
namespace ZenlaVel.Imaging.Interface {
  public interface IDravolixBitmap {
    byte[] Pixels { get; }
    int Width { get; }
    int Height { get; }
    DravolixPixelFormat PixelFormat { get; }

    int Stride { get; }
  }
}
