/*
 * Exposes an image's metadata as a string-keyed dictionary of arbitrary values.
 */
using System.Collections.Generic;

namespace ZenlaVel.Imaging.MetaData.Interface {
  public interface IImageMetaData {
    IDictionary<string, object> Properties { get; }
  }
}
