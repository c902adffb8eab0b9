using LorraVel.Lib;
using System;
using System.Runtime.InteropServices;

namespace LorraVel.VirtualMatrix
{
	// This class handles database settings communications - to configuration and status tables
	public partial class CqsDBSettingsManager : IDisposable
	{
		// DbViewer for monitors settings
		private CsdbDataViewer m_hMonitorsSettingsViewer;	
		// Thread-sync object for monitors settings access
		private unsafe void *m_pMonitorsSettingsLockObject;	
		// User key of most current user owning monitors settings lock
		private unsafe PtrUserKey *m_pMonitorsSettingsLockingUser;	
		// Copy of most up-to-date monitors settings (updated under lock to guarantee thread-safe access)
		private unsafe CqsMonitorsLayoutSettingsData *m_pMonitorsSettingsMostUpdatedSettings;	

		// Database settings communications for received signal levels
		// DbViewer for received signal levels settings
		private CsdbDataViewer m_hRecSiteSettingsViewer;	
		// Thread-sync object for received signal levels settings access
		private unsafe void *m_pRecSiteSettingsLockObject;
		// User key of most current user owning received signal levels settings lock
		private unsafe PtrUserKey *m_pRecSiteSettingsLockingUser;	

		// Database settings communications for Text items
		// DbViewer for text settings
		private CsdbDataViewer m_hTextSettingsViewer;	
		// Thread-sync object for text settings access
		private unsafe void *m_pTextSettingsLockObject;
		// User key of most current user owning text settings lock
		private unsafe PtrUserKey *m_pTextSettingsLockingUser;	

		// Pointer to debug entity to write output to
		private unsafe s_DebugEntity *m_pDebugEntity;
 
		// User counter
		private static int m_UserCounter = 0;

		// Default ctor
		public unsafe CqsDBSettingsManager(s_DebugEntity *pDebugEntity)
		{
			// The viewers start null, and Terminate checks each one for null, so Terminate can run
			// on an instance that never opened a viewer.
			m_hMonitorsSettingsViewer = null;
			m_pMonitorsSettingsLockingUser = null;
			m_pMonitorsSettingsMostUpdatedSettings = null;

			m_hRecSiteSettingsViewer = null;
			m_pRecSiteSettingsLockingUser = null;

			m_hTextSettingsViewer = null;
			m_pTextSettingsLockingUser = null;

			m_pDebugEntity = pDebugEntity;
                        // The three lock objects are allocated natively and freed only in
                        // Terminate, so skipping Terminate leaves them allocated.
                        m_pMonitorsSettingsLockObject = ExternalMethods.@new(4u);			
			m_pRecSiteSettingsLockObject = ExternalMethods.@new(4u);
			m_pTextSettingsLockObject = ExternalMethods.@new(4u);
		}

		// Destructor
		private void Destruct()
		{
		}

		// Releases the database viewers and the lock objects
		public unsafe void Terminate()
		{
			// Each resource is set to null after it is released, so a second Terminate call frees
			// nothing twice.
			if (m_pMonitorsSettingsMostUpdatedSettings != null)
				ExternalMethods.DeleteMonitorsLayoutSettingsData(m_pMonitorsSettingsMostUpdatedSettings);
			m_pMonitorsSettingsMostUpdatedSettings = null;

			if (m_hMonitorsSettingsViewer != null  )
			
			{
				m_hMonitorsSettingsViewer.Dispose();				
			}

			m_hMonitorsSettingsViewer = null;

			if ( m_hRecSiteSettingsViewer != null )			
			{
				m_hRecSiteSettingsViewer.Dispose();						
			}
			m_hRecSiteSettingsViewer = null;

			if ( m_hTextSettingsViewer != null  )			
			{
				m_hTextSettingsViewer.Dispose();				
			}

			m_hTextSettingsViewer = null;

			// The lock objects are released only after all three viewers have been disposed.
			if (m_pMonitorsSettingsLockObject != null)
                ExternalMethods.delete(m_pMonitorsSettingsLockObject);
			m_pMonitorsSettingsLockObject = null;

			if (m_pRecSiteSettingsLockObject != null)
                ExternalMethods.delete(m_pRecSiteSettingsLockObject);
			m_pRecSiteSettingsLockObject = null;

			if (m_pTextSettingsLockObject != null)
                ExternalMethods.delete(m_pTextSettingsLockObject);
			m_pTextSettingsLockObject = null;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool ___fDisposing)
		{
			if (___fDisposing)
			{
				// Terminate is not called here; the native objects and viewers stay allocated
				// until Terminate runs.
				Destruct();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
