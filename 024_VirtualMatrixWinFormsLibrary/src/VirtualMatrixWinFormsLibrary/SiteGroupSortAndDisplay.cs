/*
 * A user control with four radio buttons that choose how devices are labelled: name, ID, name then
 * ID, or ID then name. Each button's click handler raises OnDisplayTypeChanged with the matching
 * style. The name-ID button starts checked, but no event fires for that initial state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WinFormEx;


namespace VirtualMatrixWinFormsLibrary
{
	public class SiteGroupSortAndDisplay : VelverioUserControl
	{
		public delegate void DisplayTypeChangedEventHandler(CqxClusterCollectionItem.EDeviceDispalyStyle eType);
		
		public event DisplayTypeChangedEventHandler OnDisplayTypeChanged;

		private Container components;

		private VelverioRadioButton m_RadioName;

		private VelverioRadioButton m_RadioID;

		private VelverioRadioButton m_RadioNameID;

		private VelverioRadioButton m_RadioIDName;
		/// <summary>
		/// If InitializeComponent throws, the partly built control is disposed before the exception
		/// propagates.
		/// </summary>
		public SiteGroupSortAndDisplay(VelverioAttributes hAttributes)
            : base(hAttributes)
		{
			bool bInitSuccessful = false;
			try
			{
				InitializeComponent();

				bInitSuccessful = true;
			}
			finally
			{
                if (!bInitSuccessful)
				{
					base.Dispose(true);
				}	
			}
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = null;
			componentResourceManager = new ComponentResourceManager(typeof(SiteGroupSortAndDisplay));
			m_RadioName = new VelverioRadioButton(base.m_hAttributes);
			m_RadioID = new VelverioRadioButton(base.m_hAttributes);
			m_RadioNameID = new VelverioRadioButton(base.m_hAttributes);
			m_RadioIDName = new VelverioRadioButton(base.m_hAttributes);
			SuspendLayout();
			componentResourceManager.ApplyResources(m_RadioName, "m_RadioName");
			m_RadioName.ForeColor = Color.FromArgb(255, 255, 255);
			m_RadioName.Name = "m_RadioName";
			m_RadioName.TabStop = true;
			m_RadioName.UseVisualStyleBackColor = true;
			m_RadioName.Click += m_RadioName_Click;
			componentResourceManager.ApplyResources(m_RadioID, "m_RadioID");
			m_RadioID.ForeColor = Color.FromArgb(255, 255, 255);
			m_RadioID.Name = "m_RadioID";
			m_RadioID.TabStop = true;
			m_RadioID.UseVisualStyleBackColor = true;
			m_RadioID.Click += m_RadioID_Click;
			componentResourceManager.ApplyResources(m_RadioNameID, "m_RadioNameID");
			m_RadioNameID.Checked = true;
			m_RadioNameID.ForeColor = Color.FromArgb(255, 255, 255);
			m_RadioNameID.Name = "m_RadioNameID";
			m_RadioNameID.TabStop = true;
			m_RadioNameID.UseVisualStyleBackColor = true;
			m_RadioNameID.Click += m_RadioNameID_Click;
			componentResourceManager.ApplyResources(m_RadioIDName, "m_RadioIDName");
			m_RadioIDName.ForeColor = Color.FromArgb(255, 255, 255);
			m_RadioIDName.Name = "m_RadioIDName";
			m_RadioIDName.TabStop = true;
			m_RadioIDName.UseVisualStyleBackColor = true;
			m_RadioIDName.Click += m_RadioIDName_Click;
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(m_RadioIDName);
			base.Controls.Add(m_RadioNameID);
			base.Controls.Add(m_RadioID);
			base.Controls.Add(m_RadioName);
			base.Name = "SiteGroupSortAndDisplay";
			ResumeLayout(false);
		}

		
		/// <summary>
		/// Copying the delegate to a local first means an unsubscribe between the null check and
		/// the call cannot cause a null reference. With no subscribers this does nothing.
		/// </summary>
		protected void raise_OnDisplayTypeChanged(CqxClusterCollectionItem.EDeviceDispalyStyle value0)
		{
			DisplayTypeChangedEventHandler handler = null;
			handler = this.OnDisplayTypeChanged;
			if (handler != null)
			{
				handler.Invoke(value0);
			}
		}

		private void m_RadioName_Click(Object sender, EventArgs e)
		{
			raise_OnDisplayTypeChanged(CqxClusterCollectionItem.EDeviceDispalyStyle.INIT_DEVICE_NAME);
		}

		private void m_RadioNameID_Click(Object sender, EventArgs e)
		{
			raise_OnDisplayTypeChanged(CqxClusterCollectionItem.EDeviceDispalyStyle.INIT_DEVICE_NAME_ID);
		}
		private void m_RadioID_Click(Object sender, EventArgs e)
		{
			raise_OnDisplayTypeChanged(CqxClusterCollectionItem.EDeviceDispalyStyle.INIT_DEVICE_ID);
		}
		private void m_RadioIDName_Click(Object sender, EventArgs e)
		{
			raise_OnDisplayTypeChanged(CqxClusterCollectionItem.EDeviceDispalyStyle.INIT_DEVICE_ID_NAME);
		}

		private void DisposeComponents()
		{
			if (components != null)
			{
				IDisposable disposable = components as IDisposable;
                if ((object)disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		/// <summary>
		/// The finally block makes the base disposal run even if disposing the components throws.
		/// On the finalizer path (disposing false), only the base runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose(disposing);
				}
				return;
			}
			base.Dispose(disposing);
		}
	}
}
