// Stand-in for the native client SDK's path type e_QS_PathType. LorraVel.ManagedUtil casts its
// MQS_PathType to it by number and names no member, so none is listed here.
public enum e_QS_PathType
{
}
