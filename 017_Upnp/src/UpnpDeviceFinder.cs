using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Upnp;


namespace Upnp
{
	/// <summary>
	/// Purpose: To find and make given UPNP-enabled devices on the network available through the application
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class UpnpDeviceFinder : IUPnPDeviceFinderCallback
	{

		public ManualResetEvent m_pEvent;

		// The manager whose camera list the devices found join; DeviceAdded names it as UpnpManager.
		public UpnpManager UpnpManager = new UpnpManager();

		public UpnpDeviceFinder()
			: base()
		{
		}

		public virtual int DeviceAdded([In]int lFindData, [In] UPNPLib.IUPnPDevice pDevice)
		{
			UpnpCameraDetails tempDevice;
			tempDevice = new UpnpCameraDetails(pDevice.PresentationURL, pDevice.FriendlyName, pDevice.ManufacturerName);
			// No duplicate check is made; a device reported twice is listed twice.
			UpnpManager.m_hCameraDetailList.Add(tempDevice);
			return 0;
		}

		// not supported - just wait for it to go away
		public virtual int DeviceRemoved([In] int lFindData, [In] string bstrUDN)
		{
			return 0; 
		}

		public virtual int SearchComplete([In]int lFindData)
		{
			// Without InitEvent the field stays null and completion signals nobody.
			if(m_pEvent!=null)
			{
				m_pEvent.Set();
			}
			return 0;
		}
		public void InitEvent(ManualResetEvent pEvent)
		{
			// A null argument is ignored, so an event set earlier stays in place.
			if(pEvent!=null)
			{
				m_pEvent=pEvent;
			}
		}
	}

}
