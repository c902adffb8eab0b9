/*
 * Shows and saves bookmark settings through a native settings object, and receives the bookmark
 * database's replies through the IBookmarkDatabase callbacks. Records are read with nnp and
 * written with nnq, which is sent the XML held in m_xDocument. The dialog's lifecycle is tracked
 * in three enums: m_eStatus gates DeactivateEx, and the activation and deactivation steps advance
 * through their own state fields. A deactivation reply may come in off the UI thread, so it is
 * queued onto the form with BeginInvoke. Most other database replies are empty virtual hooks for
 * subclasses, and the native pointers the dialog holds are released when it is disposed.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using QX_DIO;
using CC;
using QS;
using static CqxBookmarkDatabase;
using WinFormEx;
using CC.Server_Presentation_Module_WS;
using SDKConstants;

namespace ApiWinFormsBase
{	
	public partial class CqwBookmarkSettingsDialog : CqwSettings, IBookmarkDatabase
	{
		/// <summary>
		/// Steps of the activation sequence, ending in either eDone or eActivatingError.
		/// </summary>
		private enum ActivationState 
		{
			eNotStarted				= 0,
			eActivateSettings		= 1,			
			eActivateBookmarksDb	= 2,
			eGetBookmarksDbConfig	= 3,
			eDone					= 4,
			eActivatingError		= 5
		}

		private enum DeactivationState 
		{
			eNotStarted				= 0,
			eDeactivateSettings		= 1,			
			eDeactivateBookmarksDb	= 2,							
			eDone					= 3
		}

		private enum Status
		{
			eDeactivated			= 0,
			eActivating				= 1,
			eActivated				= 2,
			eDeactivating			= 3
		}

		protected bool																	m_bGetBookmarkDbConfig;
		protected bool																	m_bLockBookmarkDbConfig;		
		/// <summary>
		/// Its InnerXml is the payload that RequestSetRecord marshals and sends with every set
		/// request.
		/// </summary>
		protected XmlDocument															m_xDocument;
				
		/// <summary>
		/// The dialog owns these native pointers. Destroy hands each one back and then sets it to
		/// null.
		/// </summary>
		protected unsafe s_QS_MoreInfoGetBookmarkSettings*								m_pMoreInfoGetBookmarkSettings;
		protected unsafe s_QS_MoreInfoGetBookmarkDatabaseConfiguration*					m_pMoreInfoGetBookmarkDatabaseConfiguration;
		protected unsafe CqxBookmarkDatabase*											m_pCqxBookmarkDatabase;
		/// <summary>
		/// Set by RequestSetRecord and read by OnModifyCurrentRecord, which skips deactivation
		/// after a deletion.
		/// </summary>
		protected e_QS_SetRequest														m_eLastRequest;

		/// <summary>
		/// Only eActivated lets DeactivateEx proceed; any other status makes it return
		/// eCQ_NOT_VALID.
		/// </summary>
		private Status																	m_eStatus;
		private ActivationState															m_eActivationState;
		private DeactivationState														m_eDeactivationState;

		/// <summary>
		/// bDestroy turns true only after every setup step has run. If one of them throws, the
		/// finally block disposes the half-built form before the exception propagates.
		/// </summary>
		public unsafe CqwBookmarkSettingsDialog(CqRecorder* pRecorder,  VelverioAttributes hAttributes, Boolean bUseWaitBox, Boolean bReadOnly, string sDialogTitle) : 
			base(pRecorder, bUseWaitBox, bReadOnly, hAttributes, sDialogTitle)
		{			
			Boolean																		bDestroy = false;

			try
			{
				this.Load += new EventHandler(this.OnFormLoad);
				m_eStatus = Status.eDeactivated;
				m_eActivationState = ActivationState.eNotStarted;
				m_eDeactivationState = DeactivationState.eNotStarted;

				bDestroy = true;
			}
			finally
			{
				if (bDestroy == false)
				{
					Dispose();
				}
			}	
		}

		/// <summary>
		/// Same setup as the other constructor, but with the wait box on and the dialog writable.
		/// </summary>
		public unsafe CqwBookmarkSettingsDialog(CqRecorder* pRecorder, VelverioAttributes hAttributes, string sDialogTitle) : 
			base(pRecorder, true, false, hAttributes, sDialogTitle)
		{			
			Boolean																		bDestroy = false;

			try
			{
				this.Load += new EventHandler(this.OnFormLoad);
				m_eStatus = Status.eDeactivated;
				m_eActivationState = ActivationState.eNotStarted;
				m_eDeactivationState = DeactivationState.eNotStarted;

				bDestroy = true;
			}
			finally
			{
				if (bDestroy == false)
				{
					Dispose();
				}
			}	
		}

		/// <summary>
		/// Each pointer is released at most once because it is nulled right after its call, so
		/// calling Destroy again does nothing.
		/// </summary>
		private unsafe void Destroy()
		{
			if (m_pMoreInfoGetBookmarkSettings != null)
			{
				ManagedUtil.Module1.qna(m_pRecorder, 8050u, m_pMoreInfoGetBookmarkSettings);
				m_pMoreInfoGetBookmarkSettings = null;
			}

			if (m_pMoreInfoGetBookmarkDatabaseConfiguration != null)
			{
				ManagedUtil.Module1.qna(m_pRecorder, 8060u, m_pMoreInfoGetBookmarkDatabaseConfiguration);
				m_pMoreInfoGetBookmarkDatabaseConfiguration = null;
			}
			
			if (m_pCqxBookmarkDatabase != null)
			{
				ManagedUtil.Module1.lrl(m_pCqxBookmarkDatabase);
				m_pCqxBookmarkDatabase = null;
			}
		}

		/// <summary>
		/// Routes the reply into the record-saving flow of the settings base class.
		/// </summary>
		public override void OnReplySetBookmarkSettings(e_CQ_RESULT eResult)
		{
			OnSetRecord(eResult);
		}
		
		/// <summary>
		/// The result is boxed as an Int32 in a one-element array to match the ResultDelegate
		/// signature. BeginInvoke runs OnPostDeactivateBookmarkDatabase on the UI thread.
		/// </summary>
		public void OnReplyDeactivateBookmarkDatabase(e_CQ_RESULT eResult)
		{	
			Object [] aoParams = null;
			aoParams = new Object [1];
			aoParams[0] = (Int32)eResult;			
			BeginInvoke(new ResultDelegate(this.OnPostDeactivateBookmarkDatabase), aoParams);
		}

		public virtual void OnReplySetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult)
		{	
		}

		public virtual void OnReplyDeleteBookmarks(e_CQ_RESULT eResult)
		{	
		}

		public virtual unsafe void OnReplyAddBookmark(e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfo)
		{
		}

		public virtual void OnReplyModifyBookmarks(e_CQ_RESULT eResult)
		{	
		}

		public virtual unsafe void OnReplyGetCurrentBitmap(e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo)
		{
		}
		
		public virtual unsafe void OnReplyGetBookmarkList(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfBookmarks* pMoreInfo)
		{
		}
		
		public virtual unsafe void OnReplyGetBookmarkCurrentFields(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields)
		{
		}

		public virtual void OnReplyBackupBookmarksDB(e_CQ_RESULT eResult)
		{
		}

		public virtual void OnReplyRestoreBookmarksDB(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyIsBookmarkDbAccessible(e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible)
		{
		}
		
		/// <summary>
		/// Both closing flags are set and any message box owned by this form is removed before
		/// deactivation is tried. The form closes directly only when DeactivateEx does not succeed,
		/// for example with eCQ_NOT_VALID when the status is not eActivated.
		/// </summary>
		public override void ForceCloseDialog()
		{
			SetForceClosingMode(true);
			SetClosingMode(true);

			VelverioMsgBox.DestroyMsgBox(this);
			
			if (DeactivateEx() == e_CQ_RESULT.eCQ_SUCCEED)
			{				
				return;
			}

			Close();		
		}

		protected virtual void OnActivateBookmarkSettingsDialog(e_CQ_RESULT eResult)
		{
		}

		protected virtual void OnDeactivateBookmarkSettingsDialog(e_CQ_RESULT eResult)
		{
		}

		/// <summary>
		/// There is no list to fetch, so success is reported synchronously.
		/// </summary>
		protected override e_CQ_RESULT RequestGetList()
		{
			OnGetList(e_CQ_RESULT.eCQ_SUCCEED);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		protected override unsafe e_CQ_RESULT RequestGetRecord(Boolean bReadOnly)
		{			
			e_CQ_RESULT eResult;

			eResult = (e_CQ_RESULT)ManagedUtil.Module1.nnp(m_pCqxSettings, bReadOnly); 			
			return eResult; 
		}

		/// <summary>
		/// The XML is copied as ANSI into unmanaged memory and freed right after nnq returns, so
		/// that buffer is valid only for the duration of the call.
		/// </summary>
		protected override unsafe e_CQ_RESULT RequestSetRecord(Boolean bPreviousRecord, e_QS_SetRequest eSetRequest)
		{			
			e_CQ_RESULT																	eResult;			
			
			m_eLastRequest = eSetRequest;

			sbyte*																		pXML;
			IntPtr																		ptrXML;
			ptrXML = Marshal.StringToHGlobalAnsi(m_xDocument.InnerXml);
			pXML = (sbyte*)ptrXML.ToPointer();

			eResult = (e_CQ_RESULT)ManagedUtil.Module1.nnq(m_pCqxSettings, pXML, eSetRequest);
			
			IntPtr																		ptr;
			ptr = new IntPtr(pXML);
			Marshal.FreeHGlobal(ptr);

			return eResult;
		}

		/// <summary>
		/// A second call returns eCQ_NOT_VALID, because the first one has already moved the status
		/// to eDeactivating.
		/// </summary>
		public override e_CQ_RESULT DeactivateEx()
		{	
			e_CQ_RESULT																	eResult;

			if (m_eStatus != Status.eActivated)
			{			    
				return e_CQ_RESULT.eCQ_NOT_VALID;
			}

			m_eStatus = Status.eDeactivating;			
			m_eDeactivationState = DeactivationState.eDeactivateSettings;						
			if (GoOnDectivate() == false) 
			{				
				return e_CQ_RESULT.eCQ_ERROR;
			}

			return e_CQ_RESULT.eCQ_SUCCEED;
		}			

		/// <summary>
		/// After a successful save other than a deletion, the dialog deactivates, or closes if
		/// deactivation is refused. After a deletion it stays open.
		/// </summary>
		protected virtual void OnModifyCurrentRecord(e_CQ_RESULT eResult)
		{
			if (m_eLastRequest != e_QS_SetRequest.CQ_QS_SetRequest_DeletionOfCurrentRecord)
			{
				if (DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED) 
				{ 
					Close();
				}
			}
		}	

		private void OnPostDeactivate(e_CQ_RESULT eResult)
		{	
			OnDeactivateBookmarkSettingsDialog(eResult);	
		}

		/// <summary>
		/// When disposing, base.Dispose runs in a finally block, so it runs even if Destroy throws.
		/// On the finalizer path Destroy is skipped and only the base class is disposed.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(Boolean disposing)
		{
			if (disposing == true)
			{
				try
				{
					Destroy();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}		
	}
}
