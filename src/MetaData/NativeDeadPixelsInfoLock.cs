/*
 * Owns the unmanaged dead-pixel list made for one DeadPixelsInfo: the constructor allocates and
 * fills it, and disposal copies whatever native code left in it back into the DeadPixelsInfo
 * before freeing it. Only the concrete DeadPixelsInfo works, because the cast in the constructor
 * throws InvalidCastException for other IDeadPixelsInfo implementations. The stored width is
 * reused for the copy back, so indices map to the same points they came from.
 */
using System;
using ZenlaVel.Imaging.MetaData.Interface;

namespace ZenlaVel.Imaging.MetaData {
  public class NativeDeadPixelsInfoLock : IDisposable {
    private readonly int _bitmapWidth;
    private DeadPixelsInfo _deadPixelsInfo;

    public NativeDeadPixelsInfoLock(IDeadPixelsInfo deadPixelsInfo, int bitmapWidth) {
      if (deadPixelsInfo == null) throw new ArgumentNullException("deadPixelsInfo");

      _bitmapWidth = bitmapWidth;
      _deadPixelsInfo = (DeadPixelsInfo)deadPixelsInfo;
      NativeDeadPixelsInfo = _deadPixelsInfo.CreateNativeDeadPixelsInfo(bitmapWidth);
    }

    ~NativeDeadPixelsInfoLock() {
      DisposeInternal();
    }

    public dead_pixels_info_t NativeDeadPixelsInfo { get; set; }

    public void Dispose() {
      DisposeInternal();
      GC.SuppressFinalize(this);
    }

    private void DisposeInternal() {
      // After the first pass _deadPixelsInfo is null, so later Dispose or finalizer calls do
      // nothing.
      if (_deadPixelsInfo != null && NativeDeadPixelsInfo.dead_pixels_index_list != IntPtr.Zero) {
        _deadPixelsInfo.CopyFromNativeDeadPixelsInfo(NativeDeadPixelsInfo, _bitmapWidth);
        _deadPixelsInfo.DestroyNativeDeadPixelsInfo(NativeDeadPixelsInfo);
      }
      _deadPixelsInfo = null;
    }
  }
}
