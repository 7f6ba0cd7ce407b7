/*
 * Managed mirrors of native frame, image, dead-pixel and sensor structs, and of the enums that
 * describe sensor hardware. The structs carry no layout attributes, so C# lays them out
 * sequentially in declaration order. DravolixBitmap reads a DravolixImage through a pointer, so
 * reordering or retyping fields changes what it reads.
 */
using System;

namespace ZenlaVel
{
    public struct DravolixFrameFormat
    {
      public short width;
      public short height;
      public short ppi;
      public sbyte bits_per_pixels;
      public sbyte channels;
      public sbyte greyscale_polarity;
      public sbyte rotation;
    }

    public struct DravolixImage
    {
      public DravolixFrameFormat format;
      public UInt16 frame_count;
      public IntPtr buffer;
      /// <summary>
      /// Size of buffer in bytes; DravolixBitmap requires it to be at least width × height × bytes
      /// per pixel.
      /// </summary>
      public UInt32 capacity;
      public dead_pixels_info_t dead_pixel_info;
    }

    public struct dead_pixels_info_t
    {
      /// <summary>
      /// Number of entries in use, at most list_max_size; DeadPixelsInfo reads this many ushort
      /// indices.
      /// </summary>
      public UInt16 num_dead_pixels;
      public IntPtr dead_pixels_index_list;
      public UInt16 list_max_size;
      /// <summary>
      /// Zero marks the whole struct as empty, and DravolixBitmap then adds no dead-pixel metadata.
      /// </summary>
      public int is_initialized;
    }

    public enum dravolix_coating_t
    {
      NORMAL_COATING = 0,
      GLASS_COATING = 1,
      THIN_MOLD_COATING = 2,
      GLASS_COATING_210 = 3,
      GLASS_COATING_300 = 4,
      GLASS_COATING_400 = 5,
      /// <summary>
      /// 0xFF is 255, set well apart from the known values.
      /// </summary>
      DRAVOLIX_UNKNOWN_COATING = 0xFF /*!< Unknown coating */
    }

    public enum dravolix_companion_chip_type_t
    {
      NONE = 0, /*!< No companion chip.*/
      DRAVOLIX2050 = 1, /*!< DRAVOLIX2050 companion chip.*/
      DRAVOLIX2060 = 2, /*!< DRAVOLIX2060 companion chip. */
      DRAVOLIX_UNKNOWN_COMPANION = 0xFF /*!< Unknown companion chip*/
    }


    public enum dravolix_product_type_t
    {
      PRODUCT_TYPE_DRAVOLIX1080 = 0,
      PRODUCT_TYPE_DRAVOLIX1020, PRODUCT_TYPE_DRAVOLIX1021, PRODUCT_TYPE_DRAVOLIX1025, PRODUCT_TYPE_DRAVOLIX1225, PRODUCT_TYPE_DRAVOLIX1022,
      PRODUCT_TYPE_DRAVOLIX1035, PRODUCT_TYPE_DRAVOLIX1235, PRODUCT_TYPE_DRAVOLIX1140, PRODUCT_TYPE_DRAVOLIX1145, PRODUCT_TYPE_DRAVOLIX1245,
      /// <summary>
      /// Implicit values count up from 0, so PRODUCT_TYPE_DRAVOLIX1155 is 12; 13 is skipped, and
      /// after 1265 = 14 the rest continue up to 1262 = 21.
      /// </summary>
      PRODUCT_TYPE_DRAVOLIX1150, PRODUCT_TYPE_DRAVOLIX1155, PRODUCT_TYPE_DRAVOLIX1265 = 14, PRODUCT_TYPE_DRAVOLIX1268, PRODUCT_TYPE_DRAVOLIX1028,
      PRODUCT_TYPE_DRAVOLIX1075, PRODUCT_TYPE_DRAVOLIX1320, PRODUCT_TYPE_DRAVOLIX1321, PRODUCT_TYPE_DRAVOLIX1263, PRODUCT_TYPE_DRAVOLIX1262,
      PRODUCT_TYPE_UNKNOWN = 0xFF /*!< Unknown product */
    }

    public struct dravolix_sensor_info_t
    {
      public short image_width;
      public short image_height;
      public sensor_type_t sensor_type;
      public dead_pixels_info_t dead_pixels_info;
      public dravolix_coating_t coating_type;
      public dravolix_companion_chip_type_t companion_chip_type;
    }

    public enum sensor_type_t
    {
      /// <summary>
      /// Values run from 0 through 9 in order, with 255 for unknown.
      /// </summary>
      DRAVOLIX_SENSOR_TYPE_1011 = 0,
      DRAVOLIX_SENSOR_TYPE_1020,
      DRAVOLIX_SENSOR_TYPE_1021,
      DRAVOLIX_SENSOR_TYPE_1022,
      DRAVOLIX_SENSOR_TYPE_1140,
      DRAVOLIX_SENSOR_TYPE_1150,
      DRAVOLIX_SENSOR_TYPE_1080,
      DRAVOLIX_SENSOR_TYPE_1260,
      DRAVOLIX_SENSOR_TYPE_1023,
      DRAVOLIX_SENSOR_TYPE_1270,
      DRAVOLIX_UNKNOWN_SENSOR = 0xFF
    }
}
