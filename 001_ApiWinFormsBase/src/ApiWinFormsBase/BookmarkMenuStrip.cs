/*
 * Builds the right-click menu for one bookmark and turns each item click into a typed
 * notification. The constructor stores the bookmark XML and the edit and history flags, then
 * FillMenu creates the items, gives each clickable one a tag string and wires it to
 * OnMenuItemClicked. That handler maps the clicked item's tag to a MenuItemType and passes it,
 * with this menu, to raise_OnBookmarkMenuItemClicked, which fires OnBookmarkMenuItemClicked.
 * Subscribers can then read BookmarkXml from the menu they receive.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ApiWinFormsBase
{
	public partial class BookmarkMenuStrip : ContextMenuStrip
	{

		/// <summary>
		/// Handlers receive the menu itself, so they can read BookmarkXml, plus the chosen action.
		/// OnMenuItemClicked pairs each MenuItemType value with exactly one item tag.
		/// </summary>
		public delegate void ItemClickedEventHandler(BookmarkMenuStrip menuStrip, BookmarkMenuStrip.MenuItemType itemType);

		/// <summary>
		/// The twelve actions are: popup, edit history, edit, live, and quick playback from the
		/// event time or from a fixed offset before it.
		/// </summary>
		public enum MenuItemType
		{
			eShowPopup,
			eShowEditHistory,
			eEditBookmark,
			eStartLive,
			eStartQuickPlayback,
			eStartQuickPlayback_10_Seconds,
			eStartQuickPlayback_30_Seconds,
			eStartQuickPlayback_1_Minute,
			eStartQuickPlayback_2_Minutes,
			eStartQuickPlayback_5_Minutes,
			eStartQuickPlayback_10_Minutes,
			eStartQuickPlayback_30_Minutes
		}

		/// <summary>
		/// The flags must be stored before FillMenu runs, because it reads them to enable the
		/// edit-history and edit items. The MarshalAs attributes pass the bools as one-byte values
		/// to interop callers.
		/// </summary>
		public BookmarkMenuStrip(string sBookmarkXml, [MarshalAs(UnmanagedType.U1)] bool bAllowEdit, [MarshalAs(UnmanagedType.U1)] bool bAllowHistroy)
		{
			m_bAllowEdit = bAllowEdit;
			m_sBookmarkXml = sBookmarkXml;
			m_bAllowHistroy = bAllowHistroy;
			// The flag records whether FillMenu finished. If it threw, the finally block disposes
			// the half-built strip before the exception reaches the caller, who never gets a
			// reference to it.
			bool flag = false;
			try
			{
				FillMenu();
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}


		/// <summary>
		/// Returns the XML string that was given to the constructor.
		/// </summary>
		public string BookmarkXml
		{
			get { return this.m_sBookmarkXml; }
		}

		public event BookmarkMenuStrip.ItemClickedEventHandler OnBookmarkMenuItemClicked;

		/// <summary>
		/// The delegate is copied to a local before the null check, so a handler removed between
		/// the check and the call cannot cause a null invocation. With no subscribers, the click is
		/// dropped.
		/// </summary>
		protected void raise_OnBookmarkMenuItemClicked(BookmarkMenuStrip value0, MenuItemType value1)
		{
			BookmarkMenuStrip.ItemClickedEventHandler itemClickedEventHandler = null;
			itemClickedEventHandler = this.OnBookmarkMenuItemClicked;
			if (itemClickedEventHandler != null)
			{
				itemClickedEventHandler(value0, value1);
			}
		}

		/// <summary>
		/// Adds, in order, event information, edit history, edit, a separator, start live, and a
		/// quick-playback parent. The parent has seven children: play from the event time, or from
		/// 10 s, 30 s, 1, 2, 5 or 10, or 30 min before it. The tag literals here must match those
		/// in OnMenuItemClicked exactly.
		/// </summary>
		private void FillMenu()
		{
			ToolStripMenuItem toolStripMenuItem = null;
			ToolStripMenuItem toolStripMenuItem2 = null;
			ToolStripSeparator toolStripSeparator = null;
			toolStripMenuItem2 = null;
			toolStripMenuItem = new ToolStripMenuItem(CqwStringTable.LoadString("IDS_SHOW_EVENT_INFORMATION"));
			toolStripMenuItem.Tag = "SHOW_POPUP_TAG";
			toolStripMenuItem.Click += new EventHandler(this.OnMenuItemClicked);
			this.Items.Add(toolStripMenuItem);
			toolStripMenuItem = new ToolStripMenuItem(CqwStringTable.LoadString("IDS_SHOW_EDIT_HISTORY"));
			toolStripMenuItem.Tag = "EDIT_HISTORY_TAG";
			// Edit history stays visible but greyed out when history is not allowed.
			toolStripMenuItem.Enabled = this.m_bAllowHistroy;
			toolStripMenuItem.Click += new EventHandler(this.OnMenuItemClicked);
			this.Items.Add(toolStripMenuItem);
			toolStripMenuItem = new ToolStripMenuItem(CqwStringTable.LoadString("IDS_EDIT_EVENT"));
			toolStripMenuItem.Tag = "EDIT_TAG";
			toolStripMenuItem.Enabled = this.m_bAllowEdit;
			toolStripMenuItem.Click += new EventHandler(this.OnMenuItemClicked);
			this.Items.Add(toolStripMenuItem);
			toolStripSeparator = new ToolStripSeparator();
			this.Items.Add(toolStripSeparator);
			toolStripMenuItem = new ToolStripMenuItem(WinFormEx.VelverioStringTable.LoadString("IDS_START_LIVE"));
			toolStripMenuItem.Tag = "START_LIVE_TAG";
			// The enabled state comes from CanLiveCameraCanBePlayedFromBookmark, evaluated once
			// while the menu is filled.
			toolStripMenuItem.Enabled = this.CanLiveCameraCanBePlayedFromBookmark();
			toolStripMenuItem.Click += new EventHandler(this.OnMenuItemClicked);
			this.Items.Add(toolStripMenuItem);
			// The parent has no tag and no Click handler, so clicking it only opens its drop-down.
			// Disabling it blocks all seven children, which are never disabled one by one.
			toolStripMenuItem2 = new ToolStripMenuItem(WinFormEx.VelverioStringTable.LoadString("IDS_START_QUICK_PLAYBACK"));
			toolStripMenuItem2.Enabled = this.CanPlaybackCanBePlayedFromBookmark();
			toolStripMenuItem = new ToolStripMenuItem(CqwStringTable.LoadString("IDS_EVENT_TIME"));
			toolStripMenuItem.Tag = "PLAYBACK_EVENT_TIME";
			toolStripMenuItem.Click += new EventHandler(this.OnMenuItemClicked);
			toolStripMenuItem2.DropDownItems.Add(toolStripMenuItem);
			// Each offset label joins a duration string and the before-the-event string with a
			// single space.
			toolStripMenuItem = new ToolStripMenuItem(WinFormEx.VelverioStringTable.LoadString("IDS_10_SECONDS") + " " + CqwStringTable.LoadString("IDS_BEFORE_THE_EVENT"));
			toolStripMenuItem.Tag = "PLAYBACK_10_SECS";
			toolStripMenuItem.Click += new EventHandler(this.OnMenuItemClicked);
			toolStripMenuItem2.DropDownItems.Add(toolStripMenuItem);
			toolStripMenuItem = new ToolStripMenuItem(WinFormEx.VelverioStringTable.LoadString("IDS_30_SECONDS") + " " + CqwStringTable.LoadString("IDS_BEFORE_THE_EVENT"));
			toolStripMenuItem.Tag = "PLAYBACK_30_SECS";
			toolStripMenuItem.Click += new EventHandler(this.OnMenuItemClicked);
			toolStripMenuItem2.DropDownItems.Add(toolStripMenuItem);
			toolStripMenuItem = new ToolStripMenuItem(WinFormEx.VelverioStringTable.LoadString("IDS_1_MINUTE") + " " + CqwStringTable.LoadString("IDS_BEFORE_THE_EVENT"));
			toolStripMenuItem.Tag = "PLAYBACK_1_MINUTE";
			toolStripMenuItem.Click += new EventHandler(this.OnMenuItemClicked);
			toolStripMenuItem2.DropDownItems.Add(toolStripMenuItem);
			toolStripMenuItem = new ToolStripMenuItem(WinFormEx.VelverioStringTable.LoadString("IDS_2_MINUTES") + " " + CqwStringTable.LoadString("IDS_BEFORE_THE_EVENT"));
			toolStripMenuItem.Tag = "PLAYBACK_2_MINUTES";
			toolStripMenuItem.Click += new EventHandler(this.OnMenuItemClicked);
			toolStripMenuItem2.DropDownItems.Add(toolStripMenuItem);
			toolStripMenuItem = new ToolStripMenuItem(WinFormEx.VelverioStringTable.LoadString("IDS_5_MINUTES") + " " + CqwStringTable.LoadString("IDS_BEFORE_THE_EVENT"));
			toolStripMenuItem.Tag = "PLAYBACK_5_MINUTES";
			toolStripMenuItem.Click += new EventHandler(this.OnMenuItemClicked);
			toolStripMenuItem2.DropDownItems.Add(toolStripMenuItem);
			toolStripMenuItem = new ToolStripMenuItem(WinFormEx.VelverioStringTable.LoadString("IDS_10_MINUTES") + " " + CqwStringTable.LoadString("IDS_BEFORE_THE_EVENT"));
			toolStripMenuItem.Tag = "PLAYBACK_10_MINUTES";
			toolStripMenuItem.Click += new EventHandler(this.OnMenuItemClicked);
			toolStripMenuItem2.DropDownItems.Add(toolStripMenuItem);
			toolStripMenuItem = new ToolStripMenuItem(WinFormEx.VelverioStringTable.LoadString("IDS_30_MINUTES") + " " + CqwStringTable.LoadString("IDS_BEFORE_THE_EVENT"));
			toolStripMenuItem.Tag = "PLAYBACK_30_MINUTES";
			toolStripMenuItem.Click += new EventHandler(this.OnMenuItemClicked);
			toolStripMenuItem2.DropDownItems.Add(toolStripMenuItem);
			this.Items.Add(toolStripMenuItem2);
		}

		/// <summary>
		/// Tag is typed object, so each == here compares references, not text. It matches because
		/// FillMenu sets the tags from identical string literals, which the runtime interns. A tag
		/// with equal text built at run time would not match. A sender with no matching tag raises
		/// nothing, and a sender that is not a ToolStripMenuItem throws InvalidCastException.
		/// </summary>
		private void OnMenuItemClicked(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = null;
			toolStripMenuItem = (ToolStripMenuItem)sender;
			if (toolStripMenuItem.Tag == "SHOW_POPUP_TAG")
			{
				this.raise_OnBookmarkMenuItemClicked(this, MenuItemType.eShowPopup);
				return;
			}
			if (toolStripMenuItem.Tag == "EDIT_HISTORY_TAG")
			{
				this.raise_OnBookmarkMenuItemClicked(this, MenuItemType.eShowEditHistory);
				return;
			}
			if (toolStripMenuItem.Tag == "EDIT_TAG")
			{
				this.raise_OnBookmarkMenuItemClicked(this, MenuItemType.eEditBookmark);
				return;
			}
			if (toolStripMenuItem.Tag == "START_LIVE_TAG")
			{
				this.raise_OnBookmarkMenuItemClicked(this, MenuItemType.eStartLive);
				return;
			}
			if (toolStripMenuItem.Tag == "PLAYBACK_EVENT_TIME")
			{
				this.raise_OnBookmarkMenuItemClicked(this, MenuItemType.eStartQuickPlayback);
				return;
			}
			if (toolStripMenuItem.Tag == "PLAYBACK_10_SECS")
			{
				this.raise_OnBookmarkMenuItemClicked(this, MenuItemType.eStartQuickPlayback_10_Seconds);
				return;
			}
			if (toolStripMenuItem.Tag == "PLAYBACK_30_SECS")
			{
				this.raise_OnBookmarkMenuItemClicked(this, MenuItemType.eStartQuickPlayback_30_Seconds);
				return;
			}
			if (toolStripMenuItem.Tag == "PLAYBACK_1_MINUTE")
			{
				this.raise_OnBookmarkMenuItemClicked(this, MenuItemType.eStartQuickPlayback_1_Minute);
				return;
			}
			if (toolStripMenuItem.Tag == "PLAYBACK_2_MINUTES")
			{
				this.raise_OnBookmarkMenuItemClicked(this, MenuItemType.eStartQuickPlayback_2_Minutes);
				return;
			}
			if (toolStripMenuItem.Tag == "PLAYBACK_5_MINUTES")
			{
				this.raise_OnBookmarkMenuItemClicked(this, MenuItemType.eStartQuickPlayback_5_Minutes);
				return;
			}
			if (toolStripMenuItem.Tag == "PLAYBACK_10_MINUTES")
			{
				this.raise_OnBookmarkMenuItemClicked(this, MenuItemType.eStartQuickPlayback_10_Minutes);
				return;
			}
			if (toolStripMenuItem.Tag == "PLAYBACK_30_MINUTES")
			{
				this.raise_OnBookmarkMenuItemClicked(this, MenuItemType.eStartQuickPlayback_30_Minutes);
			}
		}


		private bool m_bAllowEdit;

		private string m_sBookmarkXml;

		private bool m_bAllowHistroy;
	}
}
