using System.Xml;

namespace ApiWinFormsBase
{
	public partial class BookmarkMenuStrip
	{
		/// <summary>Live needs the bookmark's device.</summary>
		private bool CanLiveCameraCanBePlayedFromBookmark()
		{
			return !string.IsNullOrEmpty(CqwBookmarkUtil.GetFieldValueFromXml(m_sBookmarkXml, "QS_DeviceAddress"));
		}

		/// <summary>Quick playback needs the bookmark's device and its time.</summary>
		private bool CanPlaybackCanBePlayedFromBookmark()
		{
			return CanLiveCameraCanBePlayedFromBookmark() && !string.IsNullOrEmpty(CqwBookmarkUtil.GetFieldValueFromXml(m_sBookmarkXml, "ShortLocalTime"));
		}
	}
}
