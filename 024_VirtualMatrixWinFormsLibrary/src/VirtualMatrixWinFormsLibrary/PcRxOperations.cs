/*
 * A single process-wide invisible form that owns a recorder backend and a list of PcrxMonitor
 * windows, forwarding per-monitor queries and painting to the recorder by each monitor's native
 * window handle. Every recorder call first checks m_pRecorder and, when there is none, does
 * nothing or returns a zero or default value. The setters store flags and a polygon display value
 * in fields. OnTerminateRecorder disposes the recorder and reports completion through
 * OnRecorderTerminated.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using PcRXWinForms;
using LorraVel.ManagedUtil;

namespace VirtualMatrixWinFormsLibrary
{
	public partial class PcrxOperations : System.Windows.Forms.Form, CqxPcRxRecorder.IRecorder
	{
		public delegate void ResultEventHandler(e_QS_RESULT eResult, IntPtr ptrNotUsed);

		public event ResultEventHandler OnRecorderInitalized;
		public event ResultEventHandler OnRecorderTerminated;

		public void SetDontShowNoStream(bool bDontShowNoStream)
		{
			m_bDontShowNoStream = bDontShowNoStream;
		}

		public void SetDynamicFPSReduction(bool bUseDynamicFPSReduction)
		{
			m_bUseDynamicFPSReduction = bUseDynamicFPSReduction;
		}

		public void SetAnalyticsSettings(uint nPolygonDisplay)
		{
			m_nPolygonDisplay = nPolygonDisplay;
		}

		public unsafe MQS_MonitorRect GetRectByPoint(PcrxMonitor pcrxMonitor, Point ptClient)
		{
			if (m_pRecorder == null)
			{
				return default(MQS_MonitorRect);
			}

			// The handle is passed to the recorder as a raw pointer, which is why these methods
			// are unsafe; the returned rect ID is cast through int into the enum.
			return (MQS_MonitorRect)(int)m_pRecorder.GetRectIDByPoint(pcrxMonitor.Handle.ToPointer (), (uint)ptClient.X, (uint)ptClient.Y);
		}

		public unsafe uint GetNumberOfRects(PcrxMonitor pcrxMonitor)
		{
			if (m_pRecorder == null)
			{
				return 0;
			}

			return m_pRecorder.GetNumberOfRects(pcrxMonitor.Handle.ToPointer ());
		}

		public unsafe void PaintLogo(PcrxMonitor pcrxMonitor)
		{
			if (m_pRecorder != null)
			{
				m_pRecorder.PaintLogo(pcrxMonitor.Handle.ToPointer ());
			}
		}

		public IEnumerable<PcrxMonitor> PcrxMonitors
		{
			get
			{
				return m_pcrxMonitors;
			}
		}

		public unsafe void DestroyMonitors()
		{
			// Each monitor is released by the recorder before its window closes; with no recorder
			// the windows are still closed and the list is emptied.
			foreach (PcrxMonitor pcrxMonitor in m_pcrxMonitors)
			{
				if (m_pRecorder != null)
					m_pRecorder.DestroyMonitor(pcrxMonitor.Handle.ToPointer());
				pcrxMonitor.Close ();
			}
			m_pcrxMonitors.Clear();
		}

		/// <summary>
		/// Returns the one instance built by the static initializer; the constructor is private, so
		/// no other instance can be made.
		/// </summary>
		public static PcrxOperations Instance()
		{
			return m_pPcrxOperations;
		}

		public virtual void OnTerminateRecorder()
		{
			// Destroy the PCRX-SDK backend.
			if (m_pRecorder != null)
			{
				m_pRecorder.Dispose ();
			}
			// Clearing the reference sends later calls down the no-recorder path; the event
			// reports OK even when there was no recorder.
			m_pRecorder = null;
            
			if (OnRecorderTerminated != null)
				OnRecorderTerminated(e_QS_RESULT.QS_RESULT_OK, IntPtr.Zero);
		}

		private PcrxOperations()
		{
			m_pRecorder		= null;

			m_pcrxMonitors = new List<PcrxMonitor>();

			this.ShowInTaskbar = false;
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;

			Rectangle rect = new Rectangle(0, 0, 0, 0);
			// A zero-size region makes the window invisible while it stays a real form with a
			// handle.
			this.Region = new Region(rect); // Make this form invisible.
		}

		CqxPcRxRecorder						m_pRecorder;
		List<PcrxMonitor>	m_pcrxMonitors;

		static PcrxOperations	m_pPcrxOperations = new PcrxOperations();
		
		bool					m_bDontShowNoStream;
		bool					m_bUseDynamicFPSReduction;
		uint					m_nPolygonDisplay;
	}
}
