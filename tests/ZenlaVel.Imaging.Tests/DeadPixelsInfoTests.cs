/*
 * Checks that cropping to x 2..4, y 3..5 keeps only (2,3) and (4,5), moves them to (0,0) and (2,2)
 * relative to the crop origin, and edits the caller's own list in place.
 */
using System.Collections.Generic;
using Xunit;
using ZenlaVel.Imaging.MetaData;

namespace ZenlaVel.Imaging.Tests {
  public class DeadPixelsInfoTests {
    [Fact]
    public void CropKeepsInsidePointsShiftedInTheSameList() {
      var locations = new List<Point> { new Point(1, 1), new Point(2, 3), new Point(5, 3), new Point(2, 6), new Point(4, 5) };
      var deadPixelsInfo = new DeadPixelsInfo(locations);

      deadPixelsInfo.Crop(2, 3, 3, 3);

      Assert.Same(locations, deadPixelsInfo.Locations);
      Assert.Equal(new[] { new Point(0, 0), new Point(2, 2) }, locations);
    }
  }
}
