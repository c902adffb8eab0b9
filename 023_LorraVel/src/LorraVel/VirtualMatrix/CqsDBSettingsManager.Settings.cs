/*
 * Holds each of the three settings in its own LockedSettings and forwards each public call to the
 * matching one. Each LockedSettings locks on itself to guard both the value and the key of the
 * user holding it. A key of 0 means no one holds the update lock, so Set and Cancel refuse 0
 * outright.
 */
using System.Threading;
using LorraVel.ManagedUtil;

namespace LorraVel.VirtualMatrix
{
	// The three settings (monitors layout, recording site, text items), each readable by all and
	// writable by one user at a time: a get-for-update takes the lock and hands out a user key, and only
	// a set or a cancel with that key releases it.
	public partial class CqsDBSettingsManager
	{
		private class LockedSettings<T>
		{
			private T m_Settings;
			/// <summary>
			/// 0 while unlocked; otherwise the key handed out by GetForUpdate.
			/// </summary>
			private int m_nLockingUser = 0;

			public LockedSettings(T settings)
			{
				m_Settings = settings;
			}

			public MQS_RESULT Get(ref T settings)
			{
				lock (this)
				{
					// The stored reference itself is returned. For the array settings no copy is
					// made, so the caller gets the same array that a later Get returns.
					settings = m_Settings;
				}
				return MQS_RESULT.MQS_OK;
			}

			public MQS_RESULT GetForUpdate(ref T settings, ref int nKey)
			{
				lock (this)
				{
					if (m_nLockingUser != 0)
					{
						return MQS_RESULT.MQS_CANNOTLOCK;
					}
					// Each hold gets a fresh key from m_UserCounter, which the three settings
					// share.
					m_nLockingUser = Interlocked.Increment(ref m_UserCounter);
					nKey = m_nLockingUser;
					settings = m_Settings;
				}
				return MQS_RESULT.MQS_OK;
			}

			public MQS_RESULT Set(T settings, int nKey)
			{
				lock (this)
				{
					// Example: A's GetForUpdate got key 5. B's GetForUpdate then gets
					// MQS_CANNOTLOCK, and so does B's Set with 4. A's Set with 5 stores the value
					// and frees the lock.
					if (nKey == 0 || nKey != m_nLockingUser)
					{
						return MQS_RESULT.MQS_CANNOTLOCK;
					}
					m_Settings = settings;
					m_nLockingUser = 0;
				}
				return MQS_RESULT.MQS_OK;
			}

			public MQS_RESULT Cancel(int nKey)
			{
				lock (this)
				{
					if (nKey == 0 || nKey != m_nLockingUser)
					{
						return MQS_RESULT.MQS_CANNOTLOCK;
					}
					// Cancel frees the lock and keeps the stored value.
					m_nLockingUser = 0;
				}
				return MQS_RESULT.MQS_OK;
			}
		}

		/// <summary>
		/// Starting with empty arrays and a new site settings object means a Get before any Set
		/// returns these rather than null.
		/// </summary>
		private LockedSettings<CwsMonitorSettings[]> m_MonitorsSettings = new LockedSettings<CwsMonitorSettings[]>(new CwsMonitorSettings[0]);
		private LockedSettings<CwsRecordingSiteSettings> m_RecSiteSettings = new LockedSettings<CwsRecordingSiteSettings>(new CwsRecordingSiteSettings());
		private LockedSettings<CwsTextSettings[]> m_TextSettings = new LockedSettings<CwsTextSettings[]>(new CwsTextSettings[0]);

		public MQS_RESULT GetMonitorsSettings(ref CwsMonitorSettings[] aSettings) { return m_MonitorsSettings.Get(ref aSettings); }
		public MQS_RESULT GetMonitorsSettingsForUpdate(ref CwsMonitorSettings[] aSettings, ref int nKey) { return m_MonitorsSettings.GetForUpdate(ref aSettings, ref nKey); }
		public MQS_RESULT SetMonitorsSettings(CwsMonitorSettings[] aSettings, int nKey) { return m_MonitorsSettings.Set(aSettings, nKey); }
		public MQS_RESULT CancelMonitorsSettingsUpdate(int nKey) { return m_MonitorsSettings.Cancel(nKey); }

		public MQS_RESULT GetRecordingSiteSettings(ref CwsRecordingSiteSettings pSettings) { return m_RecSiteSettings.Get(ref pSettings); }
		public MQS_RESULT GetRecordingSiteSettingsForUpdate(ref CwsRecordingSiteSettings pSettings, ref int nKey) { return m_RecSiteSettings.GetForUpdate(ref pSettings, ref nKey); }
		public MQS_RESULT SetRecordingSiteSettings(CwsRecordingSiteSettings pSettings, int nKey) { return m_RecSiteSettings.Set(pSettings, nKey); }
		public MQS_RESULT CancelRecordingSiteSettingsUpdate(int nKey) { return m_RecSiteSettings.Cancel(nKey); }

		public MQS_RESULT GetTextSettings(ref CwsTextSettings[] aSettings) { return m_TextSettings.Get(ref aSettings); }
		public MQS_RESULT GetTextSettingsForUpdate(ref CwsTextSettings[] aSettings, ref int nKey) { return m_TextSettings.GetForUpdate(ref aSettings, ref nKey); }
		public MQS_RESULT SetTextSettings(CwsTextSettings[] aSettings, int nKey) { return m_TextSettings.Set(aSettings, nKey); }
		public MQS_RESULT CancelTextSettingsUpdate(int nKey) { return m_TextSettings.Cancel(nKey); }
	}
}
