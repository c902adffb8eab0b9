using System.Runtime.InteropServices;

// Stand-ins for the IQeye driver's own native classes, whose C++ definitions are not in the tree:
// opaque blocks that Module1 reads at byte offsets.
public struct CqhIQeyeCamera { }
public struct CqhIQeyeH264CameraNew { }
public struct CqhIQeyeHttpClient { }
public struct CqhIQeyeRtspMicrophone { }
public struct CqhIQeyeSocket { }
public struct CqhIQeyeVision { }
public struct IQeyeAccessor { }
public struct IQeyeEventer { }
public struct IQeyeHardwareTimer { }
public struct IQeyeMjpgCamera { }
public struct IqeyeStream { }
public struct IVideoItem { }
public struct CMemoryBitstream { }
public struct CRead { }
public struct H264NalUnit { }
public struct MonitoredEventLocker { }
public struct PeriodicWaiter { }
public struct QsQualityMapper { }
public struct WaitableTimer { }
// The quality mapper table (a std::map of frame format to mapper).
public struct kn { }
public enum e_QsQualitySpot { QsQualitySpot_None }

// Obfuscated MSVC STL types: bw/cc a std::string, lv the map's tree, lx one of its nodes.
namespace std
{
    public struct bw { }
    public struct cc { }
    public struct lv { }
    public struct lx { }
}
