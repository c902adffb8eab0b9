// Stand-in for the native driver framework's base class CqhDevice (camera drivers 003, 010): opaque.
public struct CqhDevice
{
}
