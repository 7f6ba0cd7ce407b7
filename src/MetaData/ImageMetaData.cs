/*
 * Standalone IImageMetaData holder; the dictionary-taking constructor keeps the given instance, so
 * later changes made by either side are shared.
 */
using System.Collections.Generic;
using ZenlaVel.Imaging.MetaData.Interface;

namespace ZenlaVel.Imaging.MetaData {
  public class ImageMetaData : IImageMetaData {
    public ImageMetaData()
      : this(new Dictionary<string, object>()) {
    }

    public ImageMetaData(IDictionary<string, object> properties) {
      Properties = properties;
    }

    public IDictionary<string, object> Properties { get; private set; }
  }
}
