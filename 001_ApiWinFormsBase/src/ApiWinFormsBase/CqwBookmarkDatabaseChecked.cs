/*
 * Wraps a native bookmark database in a Control so that its asynchronous replies run on the
 * control's UI thread, and reports one check result through OnReplyCheckBookmarkDatabase. Reply
 * callbacks that matter package their result into an argument array and post it with BeginInvoke.
 * The accessibility reply is narrowed to a single outcome and stored in m_eCheckResult.
 * RaiseReplyEvent then releases the native database pointer and raises the event with that stored
 * result.
 */
using System.Windows.Forms;
using LorraVel.ManagedUtil;

using static CqxBookmarkDatabase;


namespace ApiWinFormsBase
{
unsafe partial class CqwBookmarkDatabaseChecked : Control, IBookmarkDatabase
{
#region eventhandler

public event ResultDelegate OnReplyCheckBookmarkDatabase;
/// <summary>
/// Copies the delegate into a local so a handler removed between the null check and the call cannot
/// cause a null invocation.
/// </summary>
protected void raise_OnReplyCheckBookmarkDatabase(e_CQ_RESULT value0)
{
    ResultDelegate r = null;
    r = OnReplyCheckBookmarkDatabase;
    if (r != null)
    {
        r(value0);
    }
}
#endregion

/// <summary>
/// Native pointers held by this control; the database pointer is released and nulled only in
/// RaiseReplyEvent.
/// </summary>
private CqRecorder * m_pRecorder;
private e_CQ_RESULT m_eCheckResult;
private CqxBookmarkDatabase * m_pCqxBookmarkDatabase;
//---------------------------------- methods: application interface

public CqwBookmarkDatabaseChecked( CqRecorder* pRecorder )
{
	m_pRecorder = pRecorder;
	// Starts as eCQ_UNAVAILABLE, so a reply raised before any accessibility check reports the
	// database as unavailable.
	m_eCheckResult = e_CQ_RESULT.eCQ_UNAVAILABLE;
	m_pCqxBookmarkDatabase = null;
}

protected override void Dispose( bool disposing )
{
	if( disposing )
	{
		try
		{
			;
		}
		finally
		{
			base.Dispose( disposing );
		}
	}
	else
	{
		base.Dispose( disposing );
	}
}

//---------------------------------- methods: bookmark database interface

public virtual void OnReplyActivateBookmarkDatabase( e_CQ_RESULT eResult )
{
	object [] args = null;

	args = new object [1];
	args[0] = eResult;
	BeginInvoke( new ResultDelegate( OnPostActivate ), args );
}

public virtual void OnReplyDeactivateBookmarkDatabase( e_CQ_RESULT eResult )
{
	object [] args = null;

	args = new object [1];
	// Forwards the stored check result rather than eResult, so OnPostDeactivate sees the outcome
	// of the accessibility check.
	args[0] = m_eCheckResult;
	BeginInvoke( new ResultDelegate( OnPostDeactivate ), args );
}

public virtual void OnReplyIsBookmarkDbAccessible( e_CQ_RESULT eResult,
		s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible )
{
	object [] args = null;

	// Any failure, a missing info block, or a zero first int in that block is reported as
	// eCQ_UNSUPPORTED; only a success with a nonzero first int passes through unchanged.
	if( eResult != e_CQ_RESULT.eCQ_SUCCEED ||
		pMoreInfoIsBookmarkDBAccessible == null ||
		*( int * )pMoreInfoIsBookmarkDBAccessible == 0 )
	{
		eResult = e_CQ_RESULT.eCQ_UNSUPPORTED;
	}
	args = new object [1];
	args[0] = eResult;
	BeginInvoke( new ResultDelegate( OnPostIsDbAccessible ), args );
}

public virtual void OnReplyGetBookmarkDatabaseConfiguration( e_CQ_RESULT eResult,
		s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfoGetBookmarkDatabaseConfiguration )
{
	// nothing to do
}

public virtual void OnReplySetBookmarkDatabaseConfiguration( e_CQ_RESULT eResult )
{
	// nothing to do
}

public virtual void OnReplyDeleteBookmarks( e_CQ_RESULT eResult )
{
	// nothing to do
}

public virtual void OnReplyAddBookmark( e_CQ_RESULT eResult,
		s_QS_MoreInfoAddBookmark* pMoreInfoAddBookmark )
{
	// nothing to do
}
public virtual void OnReplyModifyBookmarks( e_CQ_RESULT eResult )
{
	// nothing to do
}
public virtual void OnReplyGetCurrentBitmap( e_CQ_RESULT eResult,
		s_QS_MoreInfoGetCurrentBitmap* pMoreInfoGetCurrentBitmap )
{
	// nothing to do
}

public virtual void OnReplyGetBookmarkList( e_CQ_RESULT eResult,
		s_QS_MoreInfoGetListOfBookmarks* pMoreInfoGetListOfBookmarks )
{
	// nothing to do
}

public virtual void OnReplyGetBookmarkCurrentFields( e_CQ_RESULT eResult,
		s_QS_MoreInfoGetBookmarkCurrentFields*  pMoreInfoGetBookmarkCurrentFields )
{
	// nothing to do
}

public virtual void OnReplyBackupBookmarksDB( e_CQ_RESULT eResult )
{
	// nothing to do
}
        
public virtual void OnReplyRestoreBookmarksDB( e_CQ_RESULT eResult )
{
	// nothing to do
}
    
//---------------------------------- event handler
private void OnPostIsDbAccessible( e_CQ_RESULT eResult )
{
	// Runs on the UI thread; stores the result before deactivating, so the later reply carries it.
	m_eCheckResult = eResult;
	if( Module1.nug( m_pCqxBookmarkDatabase ) != 0 )
	{
		OnPostDeactivate( e_CQ_RESULT.eCQ_UNAVAILABLE );
	}
}

private void RaiseReplyEvent()
{
	if( m_pCqxBookmarkDatabase != null )
	{
		// The pointer is nulled after release so a second call skips the release but still raises
		// the event.
		Module1.lrl( m_pCqxBookmarkDatabase );
		m_pCqxBookmarkDatabase = null;
	}
	raise_OnReplyCheckBookmarkDatabase( m_eCheckResult );
}

}
}
