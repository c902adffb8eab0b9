using System;
using System.Windows.Forms;
using System.Xml;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The rest of the bookmark database selection: the bookmarks are kept in the site's own
	/// database (save locally) or in the database of a site chosen in the site tree; the choice is
	/// the BookmarkDatabase element of the bookmark settings. OK checks that a chosen database is
	/// reachable before it is saved.
	/// </summary>
	public partial class CqwBookmarkDatabaseSelection
	{
		private CqwBookmarkDatabaseChecked m_pDatabaseChecked;

		public unsafe CqwBookmarkDatabaseSelection(CqRecorder* pRecorder, VelverioAttributes hAttributes) :
			base(pRecorder, hAttributes, CqwStringTable.LoadString("IDS_EVENTS_DB_SELECTION"))
		{
			try
			{
				InitializeComponent();
				m_SiteTree.OnSiteTreeItemSelected += new CqwSiteTree.SiteTreeItemSelectedEventHandler(OnSiteTreeItemSelected);
				m_SiteTree.OnSiteTreeTerminated += new CqwSiteTree.SiteTreeTerminatedEventHandler(OnSiteTreeTerminated);
				m_pDatabaseChecked = new CqwBookmarkDatabaseChecked(pRecorder);
				m_pDatabaseChecked.OnReplyCheckBookmarkDatabase += delegate(e_CQ_RESULT eResult)
				{
					BeginInvoke(new ResultDelegate(OnReplyCheckBookmarkDB), eResult);
				};
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>Shows where the bookmarks are kept and loads the site tree.</summary>
		private unsafe void LoadData()
		{
			bool bDefined = m_xDocument.DocumentElement.SelectSingleNode("BookmarkDatabase") != null;
			m_radioDefineDB.Checked = bDefined;
			m_radioSaveLocally.Checked = !bDefined;
			m_grpSiteTree.Enabled = bDefined;
			m_SiteTree.Initialize(m_pRecorder, false, CqwStringTable.LoadString("IDS_EVENTS_DB_SELECTION"));
			DropModification();
		}

		/// <summary>Writes the choice into the settings: no BookmarkDatabase element, or the chosen site's.</summary>
		private unsafe void SaveData()
		{
			XmlElement xRoot = m_xDocument.DocumentElement;
			XmlNode xDb = xRoot.SelectSingleNode("BookmarkDatabase");
			if (xDb != null)
				xRoot.RemoveChild(xDb);
			CxTreeItem* pSite = GetSelectedSite();
			if (m_radioSaveLocally.Checked || pSite == null)
				return;
			xDb = xRoot.AppendChild(m_xDocument.CreateElement("BookmarkDatabase"));
			xDb.AppendChild(m_xDocument.CreateElement("SiteType")).InnerText = ((int)pSite->m_deviceAddress.site.eSiteType).ToString();
			xDb.AppendChild(m_xDocument.CreateElement("Part1")).InnerText = pSite->m_deviceAddress.site.SiteID.part1.ToString();
			xDb.AppendChild(m_xDocument.CreateElement("Part2")).InnerText = pSite->m_deviceAddress.site.SiteID.part2.ToString();
			xDb.AppendChild(m_xDocument.CreateElement("SiteName")).InnerText = new string(pSite->m_name);
		}

		/// <summary>The site of the tree's selected item (the item itself or the site above it), or null.</summary>
		private unsafe CxTreeItem* GetSelectedSite()
		{
			CxTreeItem* pItem = m_SiteTree.GetSelectedItem();
			while (pItem != null && pItem->m_eType != CxTreeItem.ItemType.eSITE)
				pItem = pItem->m_pParent;
			return pItem;
		}

		private void OnCheckDefineDB(object sender, EventArgs e)
		{
			m_grpSiteTree.Enabled = true;
			DataHasBeenModified(false);
		}

		private void OnCheckSaveLocally(object sender, EventArgs e)
		{
			m_grpSiteTree.Enabled = false;
			DataHasBeenModified(false);
		}

		/// <summary>A chosen database is saved once it answers as reachable; the site's own at once.</summary>
		private new unsafe void OnButtonOk(object sender, EventArgs e)
		{
			m_bOnCheckReplySave = true;
			if (m_radioSaveLocally.Checked)
			{
				OnReplyCheckBookmarkDB(e_CQ_RESULT.eCQ_SUCCEED);
				return;
			}
			CxTreeItem* pSite = GetSelectedSite();
			if (pSite == null)
			{
				m_bOnCheckReplySave = false;
				VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_SELECT_SITE"), CqwStringTable.LoadString("IDS_EVENTS_DB_SELECTION"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
				return;
			}
			StartWaitBox();
			if (m_pDatabaseChecked.CheckBookmarkDatabase(pSite->m_deviceAddress.site.eSiteType, pSite->m_deviceAddress.site.SiteID) != e_CQ_RESULT.eCQ_SUCCEED)
				OnReplyCheckBookmarkDB(e_CQ_RESULT.eCQ_UNAVAILABLE);
		}
	}
}
