using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Windows.Controls;

using DalvaTo;

namespace ArchivePlayer
{
	/// <summary>
	/// Lists the devices recorded in the archive database of the assistant site: the first site the
	/// recorder knows, reached at this workstation's address, and its archive database (or its first
	/// database when none is an archive). Selected devices go to the playback interface; the devices
	/// it plays are shown in bold.
	/// </summary>
	public partial class CapDevicesList : UserControl
	{
		private CvnRecorder m_Recorder;
		private CvnSiteRequester m_Site;
		private CvnDatabase m_Database;
		private ActionReplyCallback m_Callback;
		private IPlaybackController m_PlaybackInterface;
		private List<CapDeviceInfo> m_Devices = new List<CapDeviceInfo>();
		private int m_nPendingTxs;
		private MqsSite[] m_Sites;
		private int m_nSite;

		public CapDevicesList()
		{
			InitializeComponent();
		}

		public IPAddress AssistantSiteIp { get; private set; }
		public MqsSiteType AssistantSiteType { get; private set; }
		public MqsSiteID AssistantSiteId { get; private set; }
		public MqsDBInformation DbInformation { get; private set; }

		public void SetPlaybackInterface(IPlaybackController playbackInterface)
		{
			m_PlaybackInterface = playbackInterface;
		}

		public List<CapDeviceInfo> GetDevices()
		{
			return new List<CapDeviceInfo>(m_Devices);
		}

		/// <summary>
		/// Starts the chain list of sites, connect, list of databases, activate, transmitters and
		/// their devices. The callback gets the result once the list is filled or a step failed.
		/// </summary>
		public bool Initialize(CvnRecorder recorder, ActionReplyCallback callback)
		{
			if (m_Recorder != null)
				return false;
			m_Recorder = recorder;
			m_Callback = callback;
			m_Devices.Clear();
			m_lstDevices.Items.Clear();
			if (m_Recorder.RequestGetListOfSites(MqsDeviceTypeFlag.AllTypes, OnReplyGetListOfSites))
				return true;
			m_Recorder = null;
			return false;
		}

		private void Complete(MqsResult eResult)
		{
			ActionReplyCallback callback = m_Callback;
			m_Callback = null;
			if (callback != null)
				callback(eResult);
		}

		// The site requester answers on the SDK's thread; its replies are handed to this control's.
		private void OnDispatcher(Action action)
		{
			Dispatcher.BeginInvoke(action);
		}

		private void OnReplyGetListOfSites(MqsResult eResult, MqsSite[] sites)
		{
			if (eResult != MqsResult.OK || sites == null || sites.Length == 0)
			{
				Complete(eResult != MqsResult.OK ? eResult : MqsResult.NotFound);
				return;
			}
			m_Sites = sites;
			m_nSite = 0;
			AssistantSiteIp = m_Recorder.GetMySiteInfo().ipAddress;
			m_Site = new CvnSiteRequester(m_Recorder);
			ConnectToSite();
		}

		// The assistant site is the site at this workstation's address: each site is asked in turn
		// to connect at that address, and the first that accepts is taken.
		private void ConnectToSite()
		{
			AssistantSiteType = m_Sites[m_nSite].info.siteType;
			AssistantSiteId = m_Sites[m_nSite].info.siteID;
			if (!m_Site.RequestConnect(AssistantSiteType, AssistantSiteId, AssistantSiteIp, result => OnDispatcher(() => OnReplyConnect(result))))
				Complete(MqsResult.Error);
		}

		private void OnReplyConnect(MqsResult eResult)
		{
			if (eResult == MqsResult.NotFound && ++m_nSite < m_Sites.Length)
			{
				ConnectToSite();
				return;
			}
			if (eResult != MqsResult.OK)
			{
				Complete(eResult);
				return;
			}
			if (!m_Site.RequestGetListOfDbs(reply => OnDispatcher(() => OnReplyGetListOfDbs(reply))))
				Complete(MqsResult.Error);
		}

		private void OnReplyGetListOfDbs(DataReply<MqsDBInformation[]> reply)
		{
			if (reply.Result != MqsResult.OK || reply.Data == null || reply.Data.Length == 0)
			{
				Complete(reply.Result != MqsResult.OK ? reply.Result : MqsResult.NotFound);
				return;
			}
			DbInformation = reply.Data[0];
			foreach (MqsDBInformation dbInfo in reply.Data)
			{
				if (dbInfo.isArchive)
				{
					DbInformation = dbInfo;
					break;
				}
			}

			m_Database = new CvnDatabase(m_Recorder, true);
			DatabaseDescriptor db = new DatabaseDescriptor(new MqsSiteAddress(AssistantSiteType, AssistantSiteId), DbInformation);
			if (!m_Database.RequestActivate(db, OnReplyActivateDatabase))
				Complete(MqsResult.Error);
		}

		private void OnReplyActivateDatabase(MqsResult eResult)
		{
			if (eResult != MqsResult.OK)
			{
				Complete(eResult);
				return;
			}
			if (!m_Database.RequestGetListOfDbTxs(OnReplyGetListOfDbTxs))
				Complete(MqsResult.Error);
		}

		private void OnReplyGetListOfDbTxs(MqsResult eResult, SiteIdentity[] dbTxs)
		{
			if (eResult != MqsResult.OK || dbTxs == null || dbTxs.Length == 0)
			{
				Complete(eResult);
				return;
			}
			m_nPendingTxs = 0;
			for (uint i = 0; i < dbTxs.Length; i++)
			{
				if (m_Database.RequestGetListOfDbDevices(new MqsSiteAddress(dbTxs[i].siteType, dbTxs[i].siteID), i,
					(result, nTx, devices) => OnReplyGetListOfDbDevices(result, dbTxs[nTx], devices)))
					m_nPendingTxs++;
			}
			if (m_nPendingTxs == 0)
				Complete(MqsResult.Error);
		}

		/// <summary>
		/// A transmitter whose devices can't be listed is left out; the list completes when the last
		/// transmitter has answered.
		/// </summary>
		private void OnReplyGetListOfDbDevices(MqsResult eResult, SiteIdentity tx, DeviceIdentity[] devices)
		{
			if (eResult == MqsResult.OK && devices != null)
			{
				foreach (DeviceIdentity device in devices)
				{
					CapDeviceInfo info = new CapDeviceInfo();
					info.DeviceAddress = device;
					info.SiteAddress = tx;
					m_Devices.Add(info);
					ListBoxItem item = new ListBoxItem();
					item.Content = info;
					m_lstDevices.Items.Add(item);
				}
			}
			if (--m_nPendingTxs == 0)
				Complete(MqsResult.OK);
		}

		/// <summary>
		/// Deactivates the database and disconnects the site; the callback runs when both are done.
		/// </summary>
		public bool Terminate(ActionReplyCallback callback)
		{
			if (m_Recorder == null)
				return false;
			m_Callback = callback;
			if (m_Database == null || !m_Database.RequestDeactivate(OnReplyDeactivateDatabase))
				OnReplyDeactivateDatabase(MqsResult.OK);
			return true;
		}

		private void OnReplyDeactivateDatabase(MqsResult eResult)
		{
			if (m_Database != null)
				m_Database.Dispose();
			m_Database = null;
			if (m_Site == null || !m_Site.RequestDisconnect(result => OnDispatcher(() => OnReplyDisconnect(result))))
				OnReplyDisconnect(MqsResult.OK);
		}

		private void OnReplyDisconnect(MqsResult eResult)
		{
			if (m_Site != null)
				m_Site.Dispose();
			m_Site = null;
			m_Recorder = null;
			Complete(eResult);
		}

		public void SetActiveDevices(List<CapDeviceInfo> activeDevices)
		{
			foreach (ListBoxItem item in m_lstDevices.Items)
			{
				bool bActive = activeDevices != null && activeDevices.Contains((CapDeviceInfo)item.Content);
				item.FontWeight = bActive ? FontWeights.Bold : FontWeights.Normal;
			}
		}

		private List<CapDeviceInfo> GetSelectedDevices()
		{
			List<CapDeviceInfo> selected = new List<CapDeviceInfo>();
			foreach (ListBoxItem item in m_lstDevices.SelectedItems)
				selected.Add((CapDeviceInfo)item.Content);
			return selected;
		}

		private void OnButtonAdd(object sender, RoutedEventArgs e)
		{
			List<CapDeviceInfo> selected = GetSelectedDevices();
			if (m_PlaybackInterface != null && selected.Count > 0)
				m_PlaybackInterface.AddPlaybackDevices(selected, AssistantSiteIp, AssistantSiteType, AssistantSiteId, DbInformation);
		}

		private void OnButtonRemove(object sender, RoutedEventArgs e)
		{
			if (m_PlaybackInterface == null)
				return;
			foreach (CapDeviceInfo device in GetSelectedDevices())
				m_PlaybackInterface.RemovePlaybackDevice(device);
		}

		private void OnListDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			ListBoxItem item = m_lstDevices.ContainerFromElement((DependencyObject)e.OriginalSource) as ListBoxItem;
			if (m_PlaybackInterface != null && item != null)
				m_PlaybackInterface.AddPlaybackDevice((CapDeviceInfo)item.Content, AssistantSiteIp, AssistantSiteType, AssistantSiteId, DbInformation);
		}
	}
}
