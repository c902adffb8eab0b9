/*
 * Value classes that copy SDK addresses into and out of native structures. Pointer constructors
 * copy fields in, and GetNative writes them back into caller-owned memory. Equals and GetHashCode
 * compare by field value, so equal addresses can serve as dictionary keys. MqsWinRect also
 * converts to a System.Drawing Rectangle.
 */
using System;
using System.Drawing;

namespace DalvaTo
{
	// The address classes of the SDK: site type, site ID, site address, device address and site info.
	// Native layouts (stubs/NativeSdk): s_QS_SiteID {part1 @0, part2 @4}, s_QS_SiteAddress {eSiteType @0,
	// SiteID @4}, s_QS_DeviceAddress {site address @0, device type @12, device ID @16},
	// s_QS_SiteInfo {eType @0, istaTxID @4, site name @12 (256 chars)}.
	public class MqsSiteType
	{
		private readonly e_QS_SiteType m_type;

		/// <summary>
		/// The uint is cast without a range check, so values outside the enum are kept as they are.
		/// </summary>
		public MqsSiteType(uint type) { m_type = (e_QS_SiteType)type; }
		public MqsSiteType(e_QS_SiteType type) { m_type = type; }

		public e_QS_SiteType ToNative() { return m_type; }
		public uint ToUInt() { return (uint)m_type; }

		/// <summary>
		/// Two site types are equal when their enum values match. The hash is that value, so it
		/// stays consistent with equality.
		/// </summary>
		public override bool Equals(object obj) { MqsSiteType o = obj as MqsSiteType; return o != null && o.m_type == m_type; }
		public override int GetHashCode() { return (int)m_type; }
		public override string ToString() { return ((uint)m_type).ToString(); }
	}

	public unsafe class MqsSiteID
	{
		public int part1;
		public int part2;

		public MqsSiteID(int p1, int p2) { part1 = p1; part2 = p2; }
		internal MqsSiteID(s_QS_SiteID* p) { part1 = p->part1; part2 = p->part2; }

		internal void GetNative(s_QS_SiteID* p) { p->part1 = part1; p->part2 = part2; }

		public override bool Equals(object obj) { MqsSiteID o = obj as MqsSiteID; return o != null && o.part1 == part1 && o.part2 == part2; }
		/// <summary>
		/// Example: part1 = 1 and part2 = 2 give 1 ^ (2 &lt;&lt; 16) = 131073, and ToString gives
		/// "1.2".
		/// </summary>
		public override int GetHashCode() { return part1 ^ (part2 << 16); }
		public override string ToString() { return part1 + "." + part2; }
	}

	public unsafe class MqsSiteAddress
	{
		public MqsSiteType siteType;
		public MqsSiteID siteID;

		public MqsSiteAddress(MqsSiteType type, MqsSiteID id) { siteType = type; siteID = id; }
		internal MqsSiteAddress(s_QS_SiteAddress* p)
		{
			siteType = new MqsSiteType(p->eSiteType);
			siteID = new MqsSiteID(&p->SiteID);
		}

		/// <summary>
		/// siteType and siteID must both be non-null here, or writing the native struct throws
		/// NullReferenceException.
		/// </summary>
		internal void GetNative(s_QS_SiteAddress* p) { p->eSiteType = siteType.ToNative(); siteID.GetNative(&p->SiteID); }

		/// <summary>
		/// An address names a site when it has a type and a non-zero ID.
		/// </summary>
		public bool Valid
		{
			// Example: type 1 with ID 0.0 is not valid, while ID 0.5 is.
			get { return siteType != null && siteID != null && (siteID.part1 != 0 || siteID.part2 != 0); }
		}

		/// <summary>
		/// The two-argument Equals is the static object.Equals, so two null fields count as equal
		/// and one null field does not.
		/// </summary>
		public override bool Equals(object obj) { MqsSiteAddress o = obj as MqsSiteAddress; return o != null && Equals(o.siteType, siteType) && Equals(o.siteID, siteID); }
		/// <summary>
		/// Hashing only the ID agrees with Equals, because equal addresses always have equal IDs. A
		/// null ID hashes to 0.
		/// </summary>
		public override int GetHashCode() { return siteID == null ? 0 : siteID.GetHashCode(); }
	}

	public unsafe class MqsDeviceAddress
	{
		public MqsSiteType siteType;
		public MqsSiteID siteID;
		public MqsDeviceType deviceType;
		public int deviceID;

		public MqsDeviceAddress(MqsSiteType type, MqsSiteID id, MqsDeviceType devType, int devID)
		{
			siteType = type; siteID = id; deviceType = devType; deviceID = devID;
		}
		internal MqsDeviceAddress(s_QS_DeviceAddress* p)
		{
			siteType = new MqsSiteType(p->site.eSiteType);
			siteID = new MqsSiteID(&p->site.SiteID);
			deviceType = (MqsDeviceType)p->eDeviceType;
			deviceID = p->nDeviceID;
		}
		/// <summary>
		/// The pointer is cast and read with the s_QS_DeviceAddress layout, so both structs must
		/// share that layout.
		/// </summary>
		internal MqsDeviceAddress(s_CQ_DeviceAddress* p) : this((s_QS_DeviceAddress*)p) { }

		/// <summary>
		/// All four fields are written, and siteType and siteID must not be null.
		/// </summary>
		internal void GetNative(s_QS_DeviceAddress* p)
		{
			p->site.eSiteType = siteType.ToNative();
			siteID.GetNative(&p->site.SiteID);
			p->eDeviceType = (int)deviceType;
			p->nDeviceID = deviceID;
		}

		public override bool Equals(object obj)
		{
			MqsDeviceAddress o = obj as MqsDeviceAddress;
			return o != null && Equals(o.siteType, siteType) && Equals(o.siteID, siteID) && o.deviceType == deviceType && o.deviceID == deviceID;
		}
		/// <summary>
		/// The device type is shifted into the top byte so that it mixes with the device ID.
		/// Example: type 2 and ID 7 give 7 ^ (2 &lt;&lt; 24) before the site ID's hash is XORed in.
		/// </summary>
		public override int GetHashCode() { return deviceID ^ ((int)deviceType << 24) ^ (siteID == null ? 0 : siteID.GetHashCode()); }
		/// <summary>
		/// Fields are joined with '/', and the site ID prints as "part1.part2".
		/// </summary>
		public override string ToString() { return siteType + "/" + siteID + "/" + deviceType + "/" + deviceID; }
	}

	public unsafe class MqsSiteInfo
	{
		public MqsSiteType siteType;
		public MqsSiteID siteID;
		public string siteName;

		public MqsSiteInfo(MqsSiteType type, MqsSiteID id, string name) { siteType = type; siteID = id; siteName = name; }
		internal MqsSiteInfo(s_QS_SiteInfo* p)
		{
			siteType = new MqsSiteType(p->eType);
			// The site ID is read from the istaTxID field.
			siteID = new MqsSiteID(&p->istaTxID);
			// The name is read from byte offset 12 up to the first zero byte.
			siteName = new string((sbyte*)p + 12);
		}
	}

	public unsafe class MqsWinRect
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		public MqsWinRect(int l, int t, int r, int b) { left = l; top = t; right = r; bottom = b; }
		internal MqsWinRect(s_QS_WinRect* p) { left = p->left; top = p->top; right = p->right; bottom = p->bottom; }

		internal void GetNative(s_QS_WinRect* p) { p->left = left; p->top = top; p->right = right; p->bottom = bottom; }
		/// <summary>
		/// FromLTRB works out width and height from the edges. Example: (10, 20, 110, 70) gives a
		/// 100 × 50 rectangle at (10, 20).
		/// </summary>
		public Rectangle ToRectangle() { return Rectangle.FromLTRB(left, top, right, bottom); }
	}
}
