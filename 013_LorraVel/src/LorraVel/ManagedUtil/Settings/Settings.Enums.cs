/*
 * Two option sets for settings: the serialization format, and the transport used for third-party
 * streams.
 */
namespace LorraVel.ManagedUtil.Settings
{
	public enum SerializationKind
	{
		Xml,
		Json
	}

	public enum ThirdPartyStreamingMode
	{
		Http,
		RtspOverTcp,
		RtspOverUdp,
		Multicast
	}
}
