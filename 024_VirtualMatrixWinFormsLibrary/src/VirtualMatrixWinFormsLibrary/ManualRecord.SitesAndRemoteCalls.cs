namespace VirtualMatrixWinFormsLibrary
{
    using LorraVel;
    using LorraVel.ManagedUtil;
    using LorraVel.VirtualMatrix;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.Threading;
    using WinFormEx;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// ManualRecord form dialog used to command the Eclipse to start
    /// recording from a given recording site (selected from the recording site
    /// combo box).
    /// </summary>
    public partial class ManualRecord : global::ApiWinFormsBase.CqwSettings
    {
        /// <summary>
        /// Structure which stores a recording site name along with its
        /// id and type.
        /// </summary>
        private partial class ManualRecordSite : IDisposable
        {
            /// <summary>
            /// Class Constructor - initializing the private vars - (based on the input params)
            /// </summary>
            /// <param name="StrSiteName">recorder site name</param>
            /// <param name="pSiteID">id of the recording site</param>
            /// <param name="SiteType">recording site type</param>
            public unsafe ManualRecordSite(string StrSiteName, s_QS_SiteID* pSiteID, e_QS_SiteType SiteType)
            {
                // The site keeps its own native copy of the ID, so the caller's pointer need not
                // outlive the site.
                this.m_strSiteName = StrSiteName;
                this.m_SiteType = SiteType;
                void* ptempAddr = QSSYS_AllocBasic(8u);
                this.m_pSiteID = ((s_QS_SiteID*)(ptempAddr));
                QSR_CopySiteID(((s_QS_SiteID*)(ptempAddr)), pSiteID);
            }
            
            /// <summary>
            /// Runs only when Dispose() was never called; Dispose(false) frees the ID copy through
            /// ReleaseUnmanaged.
            /// </summary>
            ~ManualRecordSite()
            {
                this.Dispose(false);
            }
            
            /// <summary>
            /// The pointer is owned by this site and is valid only until the site is disposed.
            /// </summary>
            public unsafe s_QS_SiteID* GetSiteIDAddress()
            {
                return this.m_pSiteID;
            }
            
            public e_QS_SiteType GetSiteTypeAddress()
            {
                return this.m_SiteType;
            }
            
            [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected unsafe virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                // Both branches free the same native block: an explicit Dispose frees it directly,
                // the finalizer frees it through ReleaseUnmanaged.
                if (disposing)
                {
                    if ((this.m_pSiteID != null))
                    {
                        void* ptempAddr = this.m_pSiteID;
                        QSSYS_FreeBasic(((void*)(ptempAddr)));
                    }
                }
                else
                {
                    this.ReleaseUnmanaged();
                }
            }
            
            public void Dispose()
            {
                this.Dispose(true);
                // Keeps the finalizer from running after an explicit Dispose.
                GC.SuppressFinalize(this);
            }
            
            private unsafe void ReleaseManaged()
            {
                if ((this.m_pSiteID != null))
                {
                    void* ptempAddr = this.m_pSiteID;
                    QSSYS_FreeBasic(((void*)(ptempAddr)));
                }
            }
            
            private unsafe void ReleaseUnmanaged()
            {
                if ((this.m_pSiteID != null))
                {
                    void* ptempAddr = this.m_pSiteID;
                    QSSYS_FreeBasic(((void*)(ptempAddr)));
                }
            }
            
            /// <summary>
            /// The combo box shows this text for the item.
            /// </summary>
            public override string ToString()
            {
                return this.m_strSiteName;
            }
        }
        
        /// <summary>
        /// Order matters: the channel is unregistered first, then the sites are disposed, then the
        /// site list is freed through the recorder, and only after that is the recorder pointer
        /// dropped.
        /// </summary>
        private unsafe void ReleaseManaged()
        {
            int i;
            s_QS_MoreInfoGetListOfSites* pMoreInfo;
            System.IDisposable site;
            // Only a remote dialog uses a TCP channel.
            if ((this.IsLocal() == false))
            {
                TcpClientChannel pTcpChannel = this.m_pTcpChannel;
                if ((pTcpChannel != null))
                {
                    ChannelServices.UnregisterChannel(pTcpChannel);
                }
            }
            i = 0;
            // An empty combo box skips the loop. Every item is cast to ManualRecordSite, so an
            // item of any other type throws InvalidCastException.
            if ((i < this.m_comboSiteName.Items.Count))
            {
                do
                {
                    site = ((ManualRecordSite)(this.m_comboSiteName.Items[i]));
                    if ((site != null))
                    {
                        site.Dispose();
                    }
                    i = (i + 1);
                }
                while ((i < this.m_comboSiteName.Items.Count));
            }
            pMoreInfo = this.m_pMoreInfo;
            if ((pMoreInfo != null))
            {
                // The list of sites is freed by the recorder, so this call needs m_pRecorder still
                // set.
                GetFromRecorder(((CqRecorder*)(this.m_pRecorder)), e_CqRecorderMsgType.CQ_REC_FREE_GET_LIST_OF_SITES, ((void*)(pMoreInfo)));
            }
            this.m_pRecorder = null;
            
        }
        
        /// <summary>
        /// handles Get callback from Recorder and passes the received settings
        /// to OnReplyGetRecordingSiteSettings on the UI thread.
        /// </summary>
        private void OnRemoteGetSettingsCallback(IAsyncResult result)
        {
            CqsDBRecordingSiteSettings GetRecordingSiteSettingsData;
            MQS_RESULT LResult;
            CwsRecordingSiteSettings pSettings = null;
            // Runs on the callback thread. The lock key is written straight into m_nLockKey.
            LResult = this.m_delegateGet.EndInvoke(ref pSettings, ref this.m_nLockKey, result);
            GetRecordingSiteSettingsData = new CqsDBRecordingSiteSettings();
            GetRecordingSiteSettingsData.eReturnValue = LResult;
            GetRecordingSiteSettingsData.nKey = this.m_nLockKey;
            GetRecordingSiteSettingsData.pSettings = pSettings;
            // The reply is handed to the UI thread. WaitCallback takes one object, which the array
            // supplies.
            this.BeginInvoke(new WaitCallback(this.OnReplyGetRecordingSiteSettings), new object[] {
                        GetRecordingSiteSettingsData});
        }
        
        /// <summary>
        /// method handles the Cancel callback from the Recorder
        /// </summary>
        private void OnRemoteCancelSettingsCallback(IAsyncResult result)
        {
            CqsDBRecordingSiteSettings CancelRecordingSiteSettingsData;
            MQS_RESULT LResult;
            LResult = this.m_delegateCancel.EndInvoke(result);
            CancelRecordingSiteSettingsData = new CqsDBRecordingSiteSettings();
            CancelRecordingSiteSettingsData.eReturnValue = LResult;
            // A cancel is answered through the same handler as a set. Only eReturnValue is filled;
            // nKey and pSettings keep their defaults.
            this.BeginInvoke(new WaitCallback(this.OnReplySetRecordingSiteSettings), new object[] {
                        CancelRecordingSiteSettingsData});
        }
        
        /// <summary>
        /// method handles the Set callback from the Recorder
        /// </summary>
        private void OnRemoteSetSettingsCallback(IAsyncResult result)
        {
            CqsDBRecordingSiteSettings SetRecordingSiteSettingsData;
            MQS_RESULT LResult;
            LResult = this.m_delegateSet.EndInvoke(result);
            SetRecordingSiteSettingsData = new CqsDBRecordingSiteSettings();
            SetRecordingSiteSettingsData.eReturnValue = LResult;
            this.BeginInvoke(new WaitCallback(this.OnReplySetRecordingSiteSettings), new object[] {
                        SetRecordingSiteSettingsData});
        }
        
        private void OnSelectedChangeSite(object sender, System.EventArgs e)
        {
            // Any change of site marks the dialog modified.
            base.DataHasBeenModified(false);
            // The Nucleus error is cleared once the user picks any site other than the Nucleus.
            if ((this.m_bErrorNucleusIsSelectedAndThereAreOtherSitesToChoose 
                        && (((int)(this.m_nIndexOfNucleusInTheCombo)) != this.m_comboSiteName.SelectedIndex)))
            {
                this.m_bErrorNucleusIsSelectedAndThereAreOtherSitesToChoose = false;
            }
        }
        
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The finally makes sure the base form is disposed even if releasing the channel,
                // the sites or the site list throws.
                try
                {
                    this.ReleaseManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // Finalizer path: only the base is released, and the managed release is skipped.
                base.Dispose(false);
            }
        }
        
        /// <summary>
        /// The buttons are built with m_hAttributes, so it must be set before this runs. ControlBox
        /// is false, so the dialog closes only through its buttons. DropDownList means only listed
        /// sites can be picked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::VirtualMatrixWinFormsLibrary.ManualRecord));
            this.m_comboSiteName = new System.Windows.Forms.ComboBox();
            this.m_btnOK = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_btnCancel = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_comboSiteName
            // 
            this.m_comboSiteName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboSiteName.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboSiteName, "m_comboSiteName");
            this.m_comboSiteName.Name = "m_comboSiteName";
            this.m_comboSiteName.SelectedIndexChanged += new System.EventHandler(this.OnSelectedChangeSite);
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.OnBtnOk);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_comboSiteName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ManualRecord";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.EventHandler_OnLoad);
            this.ResumeLayout(false);
        }
    }
}
