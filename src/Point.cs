/*
 * Immutable integer coordinate pair, used here for dead-pixel positions.
 */
namespace ZenlaVel.Imaging {
  public struct Point {
    public readonly int X;
    public readonly int Y;

    public Point(int x, int y) {
      X = x;
      Y = y;
    }
  }
}
