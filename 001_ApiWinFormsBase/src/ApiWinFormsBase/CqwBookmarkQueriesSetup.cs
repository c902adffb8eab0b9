using System;
using System.Windows.Forms;
using System.Xml;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The saved queries' list and its buttons: Add or Edit opens the designer, Save stores the
	/// query (a QueryDialog element with its conditions) in the bookmark settings, Delete and
	/// Delete all remove queries, Undo drops the edit, Close leaves.
	/// </summary>
	public partial class CqwBookmarkQueriesSetup
	{
		private void OnCheckAdd(object sender, EventArgs e)
		{
			if (m_eDialogState == DialogState.eReady)
			{
				m_QueriesList.SelectedItems.Clear();
				SetAddMode();
				m_DialogDesigner.Reset();
				m_txtQueryName.Text = "";
			}
		}

		private void OnCheckEdit(object sender, EventArgs e)
		{
			if (m_eDialogState == DialogState.eReady && GetSelectedQuery() != null)
			{
				SetEditMode();
			}
		}

		private void OnButtonUndo(object sender, EventArgs e)
		{
			SetReadyMode();
			SetButtonsState();
		}

		private void OnButtonSave(object sender, EventArgs e)
		{
			if (!ValidateData())
			{
				return;
			}
			XmlNode xQuery = GetQueryFromDialogData();
			XmlNode xSelected = m_eDialogState == DialogState.eEdit ? GetSelectedQuery() : null;
			if (xSelected != null)
			{
				m_xDocument.DocumentElement.ReplaceChild(xQuery, xSelected);
				m_QueriesList.SelectedItems[0].Text = m_txtQueryName.Text;
			}
			else
			{
				m_xDocument.DocumentElement.AppendChild(xQuery);
				AddQueryToList(xQuery);
			}
			DataHasBeenModified(m_eDialogState == DialogState.eAdd);
			SaveRecord();
		}

		private void OnButtonDelete(object sender, EventArgs e)
		{
			XmlNode xSelected = GetSelectedQuery();
			if (xSelected == null)
			{
				return;
			}
			RemoveQueryFromXml(GetQueryNameFromXml(xSelected));
			m_QueriesList.Items.Remove(m_QueriesList.SelectedItems[0]);
			SaveDeletion();
		}

		private void OnButtonDeleteAll(object sender, EventArgs e)
		{
			XmlNodeList xQueries = m_xDocument.DocumentElement.SelectNodes("QueryDialog");
			for (int i = xQueries.Count - 1; i >= 0; i--)
			{
				m_xDocument.DocumentElement.RemoveChild(xQueries[i]);
			}
			m_QueriesList.Items.Clear();
			SaveDeletion();
		}

		/// <summary>A deletion is saved at once and the dialog stays open.</summary>
		private void SaveDeletion()
		{
			DataHasBeenModified(false);
			if (SaveRecord() == e_CQ_RESULT.eCQ_SUCCEED)
			{
				m_eLastRequest = e_QS_SetRequest.CQ_QS_SetRequest_DeletionOfCurrentRecord;
			}
			SetReadyMode();
			SetButtonsState();
		}

		private void OnButtonClose(object sender, EventArgs e)
		{
			CloseDialog();
		}
	}
}
