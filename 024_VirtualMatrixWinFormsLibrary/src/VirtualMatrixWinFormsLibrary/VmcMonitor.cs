using System;
using System.Collections.Generic;
using System.Xml;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>The tags of the VMC configuration document (the SDK's VMC configuration, as the VMC's monitors get it).</summary>
	public static class VmcConfigDefs
	{
		public const string VMC_CONFIG_TAG = "VmcConfiguration";
		public const string VMC_APPLICATION_TARGET_TAG = "ApplicationTarget";
		public const string VMC_OPERATING_SYSTEM_TAG = "OperatingSystem";
		public const string VMC_SHOW_LOGO_TAG = "ShowLogo";
		public const string VMC_MONITOR_TAG = "Monitor";
		public const string VMC_RESOLUTION_TAG = "Resolution";
	}

	/// <summary>A screen resolution of a monitor.</summary>
	public class Resolution
	{
		public int nWidth;
		public int nHeight;

		public override string ToString()
		{
			return nWidth + " x " + nHeight;
		}
	}

	/// <summary>
	/// One monitor of the VMC configuration: its ID, whether it is connected, what it shows, its resolution (and
	/// those it can take), the font size of its texts and whether it keeps the aspect ratio; read from and written
	/// to a Monitor element.
	/// </summary>
	public class VmcMonitor
	{
		public int nMonitorID;
		public bool bIsValid;
		public MonitorTarget eMonitorTarget;
		public List<Resolution> aAvailableResolutions = new List<Resolution>();
		public Resolution pResolution = new Resolution();
		public MonitorFontSize eFontSize;
		public bool bMaintainAspectRatio;

		private static string Attribute(XmlNode node, string name, string def)
		{
			XmlAttribute attribute = node.Attributes[name];
			return attribute == null ? def : attribute.Value;
		}

		public void FromXml(XmlNode node)
		{
			nMonitorID = Convert.ToInt32(Attribute(node, "id", "0"));
			bIsValid = Convert.ToBoolean(Attribute(node, "valid", "false"));
			eMonitorTarget = (MonitorTarget)Convert.ToInt32(Attribute(node, "target", "0"));
			pResolution = new Resolution { nWidth = Convert.ToInt32(Attribute(node, "width", "0")), nHeight = Convert.ToInt32(Attribute(node, "height", "0")) };
			eFontSize = (MonitorFontSize)Convert.ToInt32(Attribute(node, "fontSize", "0"));
			bMaintainAspectRatio = Convert.ToBoolean(Attribute(node, "maintainAspectRatio", "false"));
			aAvailableResolutions.Clear();
			foreach (XmlNode resolution in node.SelectNodes(VmcConfigDefs.VMC_RESOLUTION_TAG))
				aAvailableResolutions.Add(new Resolution { nWidth = Convert.ToInt32(Attribute(resolution, "width", "0")), nHeight = Convert.ToInt32(Attribute(resolution, "height", "0")) });
		}

		public XmlNode ToXml(XmlDocument document)
		{
			XmlElement node = document.CreateElement(VmcConfigDefs.VMC_MONITOR_TAG);
			node.SetAttribute("id", nMonitorID.ToString());
			node.SetAttribute("valid", bIsValid.ToString().ToLowerInvariant());
			node.SetAttribute("target", ((int)eMonitorTarget).ToString());
			node.SetAttribute("width", pResolution.nWidth.ToString());
			node.SetAttribute("height", pResolution.nHeight.ToString());
			node.SetAttribute("fontSize", ((int)eFontSize).ToString());
			node.SetAttribute("maintainAspectRatio", bMaintainAspectRatio.ToString().ToLowerInvariant());
			foreach (Resolution resolution in aAvailableResolutions)
			{
				XmlElement child = document.CreateElement(VmcConfigDefs.VMC_RESOLUTION_TAG);
				child.SetAttribute("width", resolution.nWidth.ToString());
				child.SetAttribute("height", resolution.nHeight.ToString());
				node.AppendChild(child);
			}
			return node;
		}
	}
}
