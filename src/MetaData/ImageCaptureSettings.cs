/*
 * Plain mutable value types for capture settings; ImageMetaDataProperties defines a metadata key
 * of the same name.
 */
namespace ZenlaVel.Imaging.MetaData {
  public struct ImageCaptureSettings {
    public byte AdcShift;
    public byte AdcGain;
    public PixelControl PixelControl;
  }

  public struct PixelControl {
    public byte PixelGain;
    public bool EnableDacOffset;
    public bool EnableDacOffsetRangeCompression;
    public byte DacOffset;
  }
}
