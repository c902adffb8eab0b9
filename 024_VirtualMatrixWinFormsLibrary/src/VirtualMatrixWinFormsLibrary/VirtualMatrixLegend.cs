/*
 * Shows a fixed legend of six icons with captions: live, macro and playback icons for the local
 * set, and the same three for the remote set. The constructor builds the designer layout first. It
 * then loads each icon by key and copies it into a picture box background. Dispose releases the
 * designer container before handing off to the base control.
 */
namespace VirtualMatrixWinFormsLibrary
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using WinFormEx;

    public class VirtualMatrixLegend : VelverioUserControl
    {
        /// <summary>
        /// Designer component container. It stays null unless assigned, which DisposeComponents
        /// checks before disposing it.
        /// </summary>
        private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox m_pPictureLive;
		private System.Windows.Forms.PictureBox m_pPictureMacro;
		private System.Windows.Forms.PictureBox m_pPicturePlayback;
		private System.Windows.Forms.Label m_pLabelLive;
		private System.Windows.Forms.Label m_pLabelMacro;
		private System.Windows.Forms.PictureBox m_pPictureLiveRemote;
		private System.Windows.Forms.PictureBox m_pPictureMacroRemote;
		private System.Windows.Forms.PictureBox m_pPicturePlaybackRemote;
		private System.Windows.Forms.Label m_pLabelRemote;
		private System.Windows.Forms.Label m_pLabelLocal;
		private System.Windows.Forms.Label m_pLabelPlayback;

		public VirtualMatrixLegend(VelverioAttributes hAttibutes) : base(hAttibutes)
		{
			// One Icon variable is reused for all six loads and reset to null after each, so no
			// load can see a previous, already disposed icon.
			Icon hIconTitle = null;

			// Set to true only after every icon has loaded. The finally block reads it to tell a
			// thrown exception from normal completion.
			Boolean bIsSuccess = false;
			
			try
			{
				// Must run before the icon loads, because it creates the picture boxes they write
				// to.
				InitializeComponent();
				
				hIconTitle = ImageResources.LoadIcon("Video");
				if (hIconTitle != null)
				{
					// The picture box keeps the converted bitmap, so the icon itself can be
					// disposed just below.
					m_pPictureLive.BackgroundImage = hIconTitle.ToBitmap();
				}
				if (hIconTitle != null)
				{
					hIconTitle.Dispose();
				}
				hIconTitle = null;

				hIconTitle = ImageResources.LoadIcon("Macro");
				if (hIconTitle != null)
				{
					m_pPictureMacro.BackgroundImage = hIconTitle.ToBitmap();
				}
				if (hIconTitle != null)
				{
					hIconTitle.Dispose();
				}
				hIconTitle = null;

				hIconTitle = ImageResources.LoadIcon("Playback");
				if (hIconTitle != null)
				{
					m_pPicturePlayback.BackgroundImage = hIconTitle.ToBitmap();
				}
				if (hIconTitle != null)
				{
					hIconTitle.Dispose();
				}
				hIconTitle = null;


				// The _InterVMC icons fill the second group of picture boxes, the remote
				// counterparts of the three above.
				hIconTitle = ImageResources.LoadIcon("Video_InterVMC");
				if (hIconTitle != null)
				{
					m_pPictureLiveRemote.BackgroundImage = hIconTitle.ToBitmap();
				}
				if (hIconTitle != null)
				{
					hIconTitle.Dispose();
				}
				hIconTitle = null;

				hIconTitle = ImageResources.LoadIcon("Macro_InterVMC");
				if (hIconTitle != null)
				{
					m_pPictureMacroRemote.BackgroundImage = hIconTitle.ToBitmap();
				}
				if (hIconTitle != null)
				{
					hIconTitle.Dispose();
				}
				hIconTitle = null;

				hIconTitle = ImageResources.LoadIcon("Playback_InterVMC");
				if (hIconTitle != null)
				{
					m_pPicturePlaybackRemote.BackgroundImage = hIconTitle.ToBitmap();
				}
				if (hIconTitle != null)
				{
					hIconTitle.Dispose();
				}
				hIconTitle = null;

				bIsSuccess = true;
			}
			finally
			{
				// On failure the partly built control is disposed here. There is no catch, so the
				// exception still reaches the caller.
				if (!bIsSuccess)
				{
					base.Dispose(true);
				}
			}
		}


        #region Component Designer generated code

		/// <summary>
		/// Called only from Dispose(true), so the container is released on explicit disposal, never
		/// on finalization.
		/// </summary>
		private void DisposeComponents()
		{
            if (components != null) 
            {
				components.Dispose();
            }
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VirtualMatrixLegend));
			this.m_pPictureLive = new System.Windows.Forms.PictureBox();
			this.m_pPictureMacro = new System.Windows.Forms.PictureBox();
			this.m_pPicturePlayback = new System.Windows.Forms.PictureBox();
			this.m_pLabelLive = new System.Windows.Forms.Label();
			this.m_pLabelMacro = new System.Windows.Forms.Label();
			this.m_pLabelPlayback = new System.Windows.Forms.Label();
			this.m_pPictureLiveRemote = new System.Windows.Forms.PictureBox();
			this.m_pPictureMacroRemote = new System.Windows.Forms.PictureBox();
			this.m_pPicturePlaybackRemote = new System.Windows.Forms.PictureBox();
			this.m_pLabelRemote = new System.Windows.Forms.Label();
			this.m_pLabelLocal = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_pPictureLive)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pPictureMacro)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pPicturePlayback)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pPictureLiveRemote)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pPictureMacroRemote)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pPicturePlaybackRemote)).BeginInit();
			this.SuspendLayout();
			// 
			// m_pPictureLive
			// 
			resources.ApplyResources(this.m_pPictureLive, "m_pPictureLive");
			this.m_pPictureLive.Name = "m_pPictureLive";
			this.m_pPictureLive.TabStop = false;
			// 
			// m_pPictureMacro
			// 
			resources.ApplyResources(this.m_pPictureMacro, "m_pPictureMacro");
			this.m_pPictureMacro.Name = "m_pPictureMacro";
			this.m_pPictureMacro.TabStop = false;
			// 
			// m_pPicturePlayback
			// 
			resources.ApplyResources(this.m_pPicturePlayback, "m_pPicturePlayback");
			this.m_pPicturePlayback.Name = "m_pPicturePlayback";
			this.m_pPicturePlayback.TabStop = false;
			// 
			// m_pLabelLive
			// 
			resources.ApplyResources(this.m_pLabelLive, "m_pLabelLive");
			this.m_pLabelLive.Name = "m_pLabelLive";
			// 
			// m_pLabelMacro
			// 
			resources.ApplyResources(this.m_pLabelMacro, "m_pLabelMacro");
			this.m_pLabelMacro.Name = "m_pLabelMacro";
			// 
			// m_pLabelPlayback
			// 
			resources.ApplyResources(this.m_pLabelPlayback, "m_pLabelPlayback");
			this.m_pLabelPlayback.Name = "m_pLabelPlayback";
			// 
			// m_pPictureLiveRemote
			// 
			resources.ApplyResources(this.m_pPictureLiveRemote, "m_pPictureLiveRemote");
			this.m_pPictureLiveRemote.Name = "m_pPictureLiveRemote";
			this.m_pPictureLiveRemote.TabStop = false;
			// 
			// m_pPictureMacroRemote
			// 
			resources.ApplyResources(this.m_pPictureMacroRemote, "m_pPictureMacroRemote");
			this.m_pPictureMacroRemote.Name = "m_pPictureMacroRemote";
			this.m_pPictureMacroRemote.TabStop = false;
			// 
			// m_pPicturePlaybackRemote
			// 
			resources.ApplyResources(this.m_pPicturePlaybackRemote, "m_pPicturePlaybackRemote");
			this.m_pPicturePlaybackRemote.Name = "m_pPicturePlaybackRemote";
			this.m_pPicturePlaybackRemote.TabStop = false;
			// 
			// m_pLabelRemote
			// 
			resources.ApplyResources(this.m_pLabelRemote, "m_pLabelRemote");
			this.m_pLabelRemote.Name = "m_pLabelRemote";
			// 
			// m_pLabelLocal
			// 
			resources.ApplyResources(this.m_pLabelLocal, "m_pLabelLocal");
			this.m_pLabelLocal.Name = "m_pLabelLocal";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_pLabelLocal);
			this.Controls.Add(this.m_pLabelRemote);
			this.Controls.Add(this.m_pPicturePlaybackRemote);
			this.Controls.Add(this.m_pPictureMacroRemote);
			this.Controls.Add(this.m_pPictureLiveRemote);
			this.Controls.Add(this.m_pLabelPlayback);
			this.Controls.Add(this.m_pLabelMacro);
			this.Controls.Add(this.m_pLabelLive);
			this.Controls.Add(this.m_pPicturePlayback);
			this.Controls.Add(this.m_pPictureMacro);
			this.Controls.Add(this.m_pPictureLive);
			this.Name = "VirtualMatrixLegend";
			((System.ComponentModel.ISupportInitialize)(this.m_pPictureLive)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pPictureMacro)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pPicturePlayback)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pPictureLiveRemote)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pPictureMacroRemote)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pPicturePlaybackRemote)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region 추가 정보

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean bDisposing)
		{
			// Child components are touched only on explicit disposal, because during finalization
			// they may already have been collected.
			if (bDisposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					// The finally makes sure the base control is disposed even if releasing the
					// container throws.
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		#endregion
	}
}
