/*
 * Managed value type describing a sensor's hardware id, revision, type, coating and companion
 * chip, using the native enums.
 */
namespace ZenlaVel.Imaging.MetaData {
  public struct SensorInfo {
    public ushort HardwareId;
    public byte Revision;
    public sensor_type_t SensorType;
    public dravolix_coating_t Coating;
    public dravolix_companion_chip_type_t Companion;
  }
}
