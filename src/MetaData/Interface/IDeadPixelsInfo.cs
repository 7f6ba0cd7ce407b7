/*
 * Dead-pixel point list with an in-place crop, implemented by DeadPixelsInfo.
 */
using System.Collections.Generic;

namespace ZenlaVel.Imaging.MetaData.Interface {
  public interface IDeadPixelsInfo {
    IList<Point> Locations { get; }
    void Crop(int left, int top, int width, int height);
  }
}
