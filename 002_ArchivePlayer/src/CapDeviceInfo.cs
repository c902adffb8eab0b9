/*
 * Pairs a device identity with a site identity and gives the pair value equality, a hash code and
 * a display string, so two instances built from the same addresses compare and print alike. Equals
 * compares device ID, device type, both site ID parts and site type of the device address, then
 * the site's name, ID parts and type. GetHashCode mixes only some of those fields. ToString
 * prefers a "site - device" label.
 */
using DalvaTo;

namespace ArchivePlayer
{
    public class CapDeviceInfo
    {
        public DeviceIdentity DeviceAddress;
        public SiteIdentity SiteAddress;

        public override bool Equals(object obj)
        {
            CapDeviceInfo info = obj as CapDeviceInfo;
            if (info == null)
                return false;

            if (info.DeviceAddress.deviceAddress.deviceID != DeviceAddress.deviceAddress.deviceID)
                return false;
            if (info.DeviceAddress.deviceAddress.deviceType != DeviceAddress.deviceAddress.deviceType)
                return false;
            if (info.DeviceAddress.deviceAddress.siteID.part1 != DeviceAddress.deviceAddress.siteID.part1)
                return false;
            if (info.DeviceAddress.deviceAddress.siteID.part2 != DeviceAddress.deviceAddress.siteID.part2)
                return false;
            if (info.DeviceAddress.deviceAddress.siteType != DeviceAddress.deviceAddress.siteType)
                return false;

            if (info.SiteAddress.name != SiteAddress.name)
                return false;
            if (info.SiteAddress.siteID.part1 != SiteAddress.siteID.part1)
                return false;
            if (info.SiteAddress.siteID.part2 != SiteAddress.siteID.part2)
                return false;
            if (info.SiteAddress.siteType != SiteAddress.siteType)
                return false;

            return true;
        }
        /// <summary>
        /// Starts at 17 and for each field multiplies by 31 and adds that field's hash, in an
        /// unchecked block so overflow wraps instead of throwing. It reads only fields that Equals
        /// also compares, so instances Equals calls equal get the same hash. A null identity simply
        /// skips its two fields.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                if (DeviceAddress != null)
                {
                    hash = hash * 31 + HashOf(DeviceAddress.deviceAddress.deviceID);
                    hash = hash * 31 + HashOf(DeviceAddress.deviceAddress.deviceType);
                }
                if (SiteAddress != null)
                {
                    hash = hash * 31 + HashOf(SiteAddress.name);
                    hash = hash * 31 + HashOf(SiteAddress.siteType);
                }
                return hash;
            }
        }

        private static int HashOf(object value)
        {
            return value == null ? 0 : value.GetHashCode();
        }

		/// <summary>
		/// With site name "North" and device name "Cam1" the result is "North - Cam1". An empty or
		/// absent site name gives "Cam1" alone. With no device identity it falls back to the type
		/// name from object.ToString.
		/// </summary>
		public override  string ToString()
		{
			if (DeviceAddress != null)
			{
				if(SiteAddress != null 
					&& !string.IsNullOrEmpty(SiteAddress.name))
				{
					return string.Format("{0} - {1}", SiteAddress.name, DeviceAddress.name);
				}
				return DeviceAddress.name;
			}
			return base.ToString();
		}
    }
}
