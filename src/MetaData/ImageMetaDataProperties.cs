/*
 * Key strings for IImageMetaData.Properties; the dead-pixel key is the full type name of
 * IDeadPixelsInfo, resolved once when the class is initialized.
 */
using ZenlaVel.Imaging.MetaData.Interface;

namespace ZenlaVel.Imaging.MetaData {
  public static class ImageMetaDataProperties {
    public static readonly string DeadPixelsInfo = typeof(IDeadPixelsInfo).FullName;
    public static readonly string SensorInfo = "sapi_si";
    public static readonly string ImageCaptureSettings = "sapi_ics";
    public static string CacVersion = "cac_ver";
  }
}
