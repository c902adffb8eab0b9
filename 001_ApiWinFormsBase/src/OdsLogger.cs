/*
 * Exposes Log as an Action<uint, string, IntPtr> that forwards messages to Module1.ODS_BASIC,
 * taking timestamp, sequence, context and component from a debug entity when a pointer is
 * supplied.
 */
using System;

using CqxInfra;

/// <summary>
/// Helper class encapsulating functionality to log QSA messages in .NET applications.
/// </summary>
internal unsafe class OdsLogger
{
	public static System.Action<uint, string, IntPtr> Action
	{
		get
		{
			return Log;
		}
	}

	private unsafe static void Log(uint qsLevel, string message, IntPtr dbgEntityPtr)
	{
		// Levels at or below QS_LEVEL_NONE are dropped.
		if (qsLevel <= (uint)e_QS_LEVEL.QS_LEVEL_NONE)
			return;

		if (dbgEntityPtr == IntPtr.Zero)
		{
			Module1.ODS_BASIC(qsLevel, message, 0, 0u, 0, null);
		}
		else
		{
			s_DebugEntity* pDebugEntity = (s_DebugEntity*)dbgEntityPtr.ToPointer();
			Module1.ODS_BASIC(qsLevel, message, pDebugEntity->m_TimeStamp, pDebugEntity->m_SequenceNumber, pDebugEntity->m_Context, pDebugEntity->m_Component);
		}
	}

}
