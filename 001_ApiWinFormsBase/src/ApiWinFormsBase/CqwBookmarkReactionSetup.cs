/*
 * Shows and saves the settings for how the application reacts to a new bookmark: the kind of
 * notification, the popup timeout, and optional bookmark text drawn on the video with its
 * duration, border and one field per screen position. The constructor builds the controls and
 * pairs each of nine position combos with a ContentAlignment. The base dialog then calls
 * OnActivateBookmarkSettingsDialog, which fills every combo with "None" plus the database field
 * names, calls LoadData and sets which controls are enabled. RequestSetRecord calls SaveData,
 * which writes the selections into the shared XML document m_xDocument under its root element.
 * SetTextPanelLayout sizes the preview panel to one of three frame sizes and places and shows the
 * combos for that size.
 */
using System;
using CqRecorderWrapper;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using WinFormEx;


namespace ApiWinFormsBase {
    public unsafe partial class CqwBookmarkReactionSetup : CqwBookmarkSettingsDialog {

	#region members

	private System.ComponentModel.Container	components;
	private System.Windows.Forms.GroupBox	m_grpNewBookmarkBehave;
	private System.Windows.Forms.GroupBox	m_grpNotificationType;
	private System.Windows.Forms.ComboBox	m_comboDisplayTime;
	private System.Windows.Forms.RadioButton	m_radioDontDisplay;
	private System.Windows.Forms.RadioButton	m_radioDisplayAddForm;
	private System.Windows.Forms.RadioButton	m_radioDisplayPopup;
	private System.Windows.Forms.RadioButton	m_radioDisplayList;
	private VelverioShadeButton m_btnOk;
	private VelverioShadeButton m_btnCancel;
	private System.Windows.Forms.CheckBox m_chkDisplayTextOnVideo;
	private System.Windows.Forms.GroupBox m_grpTextOnVideo;
	private System.Windows.Forms.RadioButton m_radioLargeVideo;
	private System.Windows.Forms.RadioButton m_radioMediumVideo;
	private System.Windows.Forms.RadioButton m_radioSmallVideo;
	private System.Windows.Forms.Panel m_TextPanel;
	private System.Windows.Forms.ComboBox m_comboTopLeft;
	private System.Windows.Forms.ComboBox m_comboTopRight;
	private System.Windows.Forms.ComboBox m_comboBottomLeft;
	private System.Windows.Forms.ComboBox m_comboBottomRight;
	private System.Windows.Forms.ComboBox m_comboMiddleLeft;
	private System.Windows.Forms.ComboBox m_comboMiddleRight;
	private System.Windows.Forms.ComboBox m_comboTopCenter;
	private System.Windows.Forms.ComboBox m_comboMiddleCenter;
	private System.Windows.Forms.ComboBox m_comboBottomCenter;
	private System.Windows.Forms.Label m_lblTextTime;
	private System.Windows.Forms.DateTimePicker m_pickerTime;
	private System.Windows.Forms.Label m_lblMinutes;
	private System.Windows.Forms.GroupBox m_grpVideoSize;
	private System.Windows.Forms.GroupBox m_grpDuration;
	private System.Windows.Forms.RadioButton m_radioDisplayBorder;
	private System.Windows.Forms.RadioButton m_radioDontDisplayBorder;
	private GroupBox m_grpBorder;
	/// <summary>
	/// Nine pairs that tie a text position to its combo. Both activation and SaveData loop over
	/// this array, so only the combos listed here get filled and saved.
	/// </summary>
	private FieldAlignment[] m_aFieldAlignments;

	#endregion members


	/// <summary>
	/// If any setup step throws, the catch disposes the form and rethrows, so the caller never
	/// receives a half-built dialog.
	/// </summary>
	public CqwBookmarkReactionSetup(CqRecorder* pRecorder, VelverioAttributes hAttributes)
            : base(pRecorder, hAttributes, CqwStringTable.LoadString("IDS_EVENTS_MESSAGE_DISPLAY_SETUP")) {

		try  {
			InitializeComponent();
			FillCombo();
			m_bGetBookmarkDbConfig = true; // activate this flag here, so that when this dialog is displayed by itself (and not while implicitly opening the bookmark database),
										   // the bookmark settings are loaded
			FieldAlignment[] aFieldAlignments  = new FieldAlignment[9];
			aFieldAlignments[0] = new FieldAlignment (ContentAlignment.TopLeft, m_comboTopLeft);
			aFieldAlignments[1] = new FieldAlignment (ContentAlignment.TopRight, m_comboTopRight);
			aFieldAlignments[2] = new FieldAlignment (ContentAlignment.BottomLeft, m_comboBottomLeft);
			aFieldAlignments[3] = new FieldAlignment (ContentAlignment.BottomRight, m_comboBottomRight);
			aFieldAlignments[4] = new FieldAlignment (ContentAlignment.MiddleLeft, m_comboMiddleLeft);
			aFieldAlignments[5] = new FieldAlignment (ContentAlignment.MiddleRight, m_comboMiddleRight);
			aFieldAlignments[6] = new FieldAlignment (ContentAlignment.TopCenter, m_comboTopCenter);
			aFieldAlignments[7] = new FieldAlignment (ContentAlignment.MiddleCenter, m_comboMiddleCenter);
			aFieldAlignments[8] = new FieldAlignment (ContentAlignment.BottomCenter, m_comboBottomCenter);
			m_aFieldAlignments = aFieldAlignments;
			
			// initial checked field
			m_radioSmallVideo.Checked = true;
			
			// initial positioning of controls
			SetTextPanelLayout();
			// time picker starts at zero minutes and seconds
			DateTime dtNow = DateTime.Now;
			// Only the minute and second of this value are read later (see SaveData). The date
			// part is today so that it lines up with the MinDate set on activation, which also
			// uses today's date.
			m_pickerTime.Value = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, 0, 0, 0);
		} catch {
			Dispose();
			throw;
		}
	}

	protected override void Dispose(bool disposing) {
		try {
			if (disposing) {
				if (null != components) {
					components.Dispose();
					components = null;
				}
			}
		} finally {
			base.Dispose(disposing);
		}
	}

	#region virtual functions

	/// <summary>
	/// Called by the base dialog after it has tried to load the bookmark settings. On failure, the
	/// dialog closes only if DeactivateEx itself does not succeed. On success it fills the combos,
	/// loads the data and resets the modification state.
	/// </summary>
	protected override void OnActivateBookmarkSettingsDialog(e_CQ_RESULT eResult) {

		// if main window is closing, discard data and return
		if (e_CQ_RESULT.eCQ_SUCCEED != eResult) {
			if (e_CQ_RESULT.eCQ_SUCCEED != this.DeactivateEx()) 
                Close();
			return;
		}

        // fill the combos with the items available on the bookmark settings dialog
        foreach (FieldAlignment pField in m_aFieldAlignments) {
            // "None" is always index 0 in each combo. SaveData relies on this and treats a
            // SelectedIndex greater than 0 as a chosen field.
            pField.pRelatedCombo.Items.Add("None");
            pField.pRelatedCombo.SelectedIndex = 0;
        }

        List<BookmarkDbField> myFieldList;
        // The result may be null. In that case each combo holds only "None".
        myFieldList = CqwBookmarkUtil.ReadDbFieldsFromMoreInfo(m_pMoreInfoGetBookmarkDatabaseConfiguration);
        if (myFieldList != null) {
            // set display mask on banner
            CqwBookmarkUtil.EmitBookmarkHeaderFields(myFieldList);

            // don't display user-unvisible fields
            CqwBookmarkUtil.EmitUserUnvisibleFields(myFieldList);

            // fill combos
            foreach (BookmarkDbField pDbField in myFieldList) {
                foreach (FieldAlignment pField in m_aFieldAlignments) {
                    // Every field is added to all nine combos in the same order, so an index means
                    // the same field in every combo. SaveData turns the displayed name back into
                    // the database name with GetBookmarkFieldDatabaseName.
                    pField.pRelatedCombo.Items.Add(Module1.GetBookmarkFieldDisplayName(pDbField.sFieldName));
                }
            }
        }

		// update fields with current data
		LoadData();
		// This runs after LoadData so that the enabled state follows the checkboxes and radios as
		// they were loaded, not the defaults set in the constructor.
		SetNotificationGroupState();
		SetTextGroupState();
		// text on video is displayed at least ten seconds
		DateTime dtToday = DateTime.Now;
		// The earliest time the picker accepts is ten seconds past midnight today. As a result, a
		// stored duration (minutes*60+seconds) can never be less than 10.
		m_pickerTime.MinDate = new DateTime(dtToday.Year, dtToday.Month, dtToday.Day, 0, 0, 10);

		// enable button
		DropModification();
	}

	// the current dataset, ready to be deactivated, becomes the current dataset for the main interface.
	protected override void OnDeactivateBookmarkSettingsDialog(e_CQ_RESULT eResult) {
		// close window
		Close();
	}

	// there's been a request to move to a different dataset.
	unsafe protected override e_CQ_RESULT RequestSetRecord (bool bPreviousRecord, e_QS_SetRequest eSetRequest) {
		// save active data
		if (e_QS_SetRequest.eCloseDatabase != eSetRequest)
			SaveData();
		// Active data is saved before the base class moves to the other record. When the database
		// is closing, the save is skipped and the base runs at once.
		return (base.RequestSetRecord (bPreviousRecord, eSetRequest));
	}

	#endregion virtual functions

	/// <summary>
	/// Setting selections during setup raises the change handlers, which call DataHasBeenModified.
	/// Dropping the modification state again after the form is first shown means the dialog opens
	/// as unchanged.
	/// </summary>
	protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);

        DropModification();
    }

	/// <summary>
	/// Six entries from 5 to 30 seconds in steps of 5. Entry i shows (i+1)*5 seconds, which matches
	/// IndexToTime, where index 2 gives "15" on screen and 15000 when stored.
	/// </summary>
	private void FillCombo() {
		string sSec = null;
		sSec = VelverioStringTable.LoadString("IDS_SECONDS");
		m_comboDisplayTime.Items.Add(String.Format("{0} {1}",5,sSec) );
		m_comboDisplayTime.Items.Add(String.Format("{0} {1}",10,sSec) );
		m_comboDisplayTime.Items.Add(String.Format("{0} {1}",15,sSec) );
		m_comboDisplayTime.Items.Add(String.Format("{0} {1}",20,sSec) );
		m_comboDisplayTime.Items.Add(String.Format("{0} {1}",25,sSec) );
		m_comboDisplayTime.Items.Add(String.Format("{0} {1}",30,sSec) );
		m_comboDisplayTime.SelectedIndex = 0;
	}

    /// <summary>
    /// Each pair of options always adds exactly one of its two bits, so the result always has two
    /// bits set. For example, with the popup radio checked it returns eSUPPRESS_ADD_FORM |
    /// eDISPLAY_POPUP.
    /// </summary>
    private uint GetDisplayFlags()
    {
        uint flags = 0;

        if (m_radioDisplayAddForm.Checked)
        {
            flags |= (uint)CQW_BOOKMARK_MESSAGE_FLAGS.eDISPLAY_ADD_FORM;
        }
        else
        {
            flags |= (uint)CQW_BOOKMARK_MESSAGE_FLAGS.eSUPPRESS_ADD_FORM;
        }

        if (m_radioDisplayPopup.Checked)
        {
            flags |= (uint)CQW_BOOKMARK_MESSAGE_FLAGS.eDISPLAY_POPUP;
        }
        else
        {
            flags |= (uint)CQW_BOOKMARK_MESSAGE_FLAGS.eSUPPRESS_POPUP;
        }

        return flags;
    }

    /// <summary>
    /// The timeout combo is usable only when the popup radio is checked. This matches SaveData,
    /// which keeps TimeToDisplayBookmark only for the fading dialog.
    /// </summary>
    private void SetNotificationGroupState()
    {
        m_comboDisplayTime.Enabled = m_radioDisplayPopup.Checked;          
    }

    /// <summary>
    /// For each setting it finds the root's child element by name, creates and appends it if it is
    /// missing, and overwrites its text. Repeated saves therefore update the elements in place
    /// instead of adding duplicates.
    /// </summary>
    private void SaveData()
    {
        // clear data in DOM affected by this dialog box
        XmlNode myTypeNode = m_xDocument.DocumentElement.SelectSingleNode("BookmarkNotificationType");               
        if (myTypeNode == null) 
        {
            myTypeNode = m_xDocument.CreateElement("BookmarkNotificationType");
            m_xDocument.DocumentElement.AppendChild(myTypeNode);
        }
        // Four radios map to four reactions. The final else covers the add-form radio, which is
        // stored as eDisplayPopupDialog. The enum is written as its integer value.
        BookmarkReaction myType;
        if (m_radioDontDisplay.Checked)
        {
		    myType =  BookmarkReaction.eDoNothing;
        }
        else if (m_radioDisplayPopup.Checked)
        {
           myType =  BookmarkReaction.eDisplayFadingDialog;  
        }
		else if (m_radioDisplayList.Checked)
		{
			myType =  BookmarkReaction.eDisplayList;
		}
        else
        {
            myType =  BookmarkReaction.eDisplayPopupDialog;  
        }
		myTypeNode.InnerText = ((int) myType).ToString();

        XmlNode myTimeNode = m_xDocument.DocumentElement.SelectSingleNode("TimeToDisplayBookmark");               
        // The timeout element exists only while the fading dialog is chosen. For every other
        // reaction any existing element is removed.
        if (myType == BookmarkReaction.eDisplayFadingDialog) 
        {
            if (myTimeNode == null) 
            {
                myTimeNode = m_xDocument.CreateElement("TimeToDisplayBookmark");
                m_xDocument.DocumentElement.AppendChild(myTimeNode);
            }
            // Index 3 gives 20000. A missing selection (-1) falls back to 5000.
            int nTime = IndexToTime(m_comboDisplayTime.SelectedIndex);
            myTimeNode.InnerText = (nTime).ToString();
        }
        else if (myTimeNode != null)
        {
            // we must be sure to remove this node if we don't want the popup to be displayed
            m_xDocument.DocumentElement.RemoveChild(myTimeNode);
        }
		// bookmark text on video
		XmlNode myDisplayTextNode = m_xDocument.DocumentElement.SelectSingleNode("DisplayBookmarkTextOnVideo");               
		if (myDisplayTextNode == null)
		{
			myDisplayTextNode = m_xDocument.CreateElement("DisplayBookmarkTextOnVideo");
			m_xDocument.DocumentElement.AppendChild(myDisplayTextNode);
		}
		// Boolean.ToString writes "True" or "False".
		myDisplayTextNode.InnerText = m_chkDisplayTextOnVideo.Checked.ToString();
		// duration of bookmark text
		XmlNode myDurationNode = m_xDocument.DocumentElement.SelectSingleNode("TimeToDisplayBookmarkTextOnVideo");
		if (myDurationNode == null)
		{
			myDurationNode = m_xDocument.CreateElement("TimeToDisplayBookmarkTextOnVideo");
			m_xDocument.DocumentElement.AppendChild(myDurationNode);
		}
		// Hours are ignored. For example, a picker showing 00:02:15 stores 2*60+15 = 135. The
		// largest possible value is 59*60+59 = 3599.
		uint uSecsForBookmarkTextOnVideo = (uint) (m_pickerTime.Value.Minute*60 + m_pickerTime.Value.Second);
		myDurationNode.InnerText = ((uint) uSecsForBookmarkTextOnVideo).ToString();
		// on / off button for border around video text
		XmlNode myBorderNode = m_xDocument.DocumentElement.SelectSingleNode("DisplayBorderAroundText");
		if (myBorderNode == null)
		{
			myBorderNode = m_xDocument.CreateElement("DisplayBorderAroundText");
			m_xDocument.DocumentElement.AppendChild(myBorderNode);
		}
		myBorderNode.InnerText = m_radioDisplayBorder.Checked.ToString();

		// save every single field/alignment settings
		foreach (FieldAlignment pField in m_aFieldAlignments) {
			// remove node which specifies the alignment/field name 
			String sXPathExpr = String.Format("{0}[@{1} = {2}]", "TextOnVideo", "TextAlignment", (int)pField.eAlignment);
			XmlNode myFieldNode = m_xDocument.DocumentElement.SelectSingleNode(sXPathExpr);
			// SelectSingleNode returns only the first match, so this removes one element per
			// position before it is written again.
			if (myFieldNode != null)
				m_xDocument.DocumentElement.RemoveChild(myFieldNode);

			// only save field name for this alignment, if a field was selected
			if (pField.pRelatedCombo.SelectedIndex > 0) {
				myFieldNode = m_xDocument.CreateElement("TextOnVideo");
				// attribute 'Alignment'
				XmlAttribute pAlignmentAttrib = m_xDocument.CreateAttribute("TextAlignment");
				pAlignmentAttrib.InnerText = ((int)pField.eAlignment).ToString();
				myFieldNode.Attributes.Append(pAlignmentAttrib);
				// attribute 'FieldName'
				XmlAttribute pFieldAttrib = m_xDocument.CreateAttribute("FieldName");
				pFieldAttrib.InnerText = Module1.GetBookmarkFieldDatabaseName(pField.pRelatedCombo.Text);
				myFieldNode.Attributes.Append(pFieldAttrib);
				m_xDocument.DocumentElement.AppendChild(myFieldNode);
			}
		}

    }

	/// <summary>
	/// This handler and the two below only mark the data as changed. Nothing is written until
	/// SaveData runs.
	/// </summary>
	private void OnComboTimeSelectedchange(object sender, System.EventArgs e) {
		DataHasBeenModified(false);
	}

	private void OnComboFieldTextSelectedchange(object sender, System.EventArgs e) {
		// save choosen value for given video-corner
		DataHasBeenModified(false);
	}

	private void OnTimeToDisplayChanged(object sender, System.EventArgs e) {
		DataHasBeenModified(false);
	}

	/// <summary>
	/// All direct children of the group except the checkbox itself are enabled or disabled, which
	/// keeps the checkbox usable to turn the group back on. Disabling a child group or the panel
	/// also disables the controls inside it.
	/// </summary>
	private void SetTextGroupState() {
		// go through "display text on video" group and set all controls to either enabled or disabled
		foreach(Control pControl in this.m_grpTextOnVideo.Controls)
			if (!pControl.Equals(m_chkDisplayTextOnVideo))
				pControl.Enabled = m_chkDisplayTextOnVideo.Checked;
	}

	/// <summary>
	/// The three preview sizes are 240x180, 360x270 and 480x360. All combos are hidden first, so
	/// SetTextCombosState only has to show the ones that belong to the new size.
	/// </summary>
	private void SetTextPanelLayout() {
		Rectangle	panelPosition = new Rectangle();

		// make all details invisible, to make the to-be-displayed details visible and not have to worry
		// about overlapping details panels later
		HideTextCombos();

		// determine default size of frame
		if (m_radioSmallVideo.Checked) {
			panelPosition.Width = 240;
			panelPosition.Height = 180;
		} else if (m_radioMediumVideo.Checked) {
			panelPosition.Width = 360;
			panelPosition.Height = 270;
		} else {
			panelPosition.Width = 480;
			panelPosition.Height = 360;
		}
		// set real position of frame
		panelPosition.X = m_grpTextOnVideo.Width/2 - panelPosition.Width/2;
		// The panel is centred horizontally in the group and vertically in the space below the
		// size group. For example, with a group width of 520 and a small frame, X = 260-120 = 140.
		// With m_grpVideoSize.Bottom 60, a group height of 460 and a small frame, Y = 60+200-90 =
		// 170.
		panelPosition.Y = m_grpVideoSize.Bottom + (m_grpTextOnVideo.Height - m_grpVideoSize.Bottom)/2 - panelPosition.Height/2;
		m_TextPanel.Bounds = panelPosition;

		// show/move frame-related details
		SetTextCombosState();
	}

	// make all detail-combos invisible
	private void HideTextCombos() {
		// The exact type is compared, so only plain ComboBox children are hidden.
		foreach (Control pControl in this.m_TextPanel.Controls) {
			if (pControl.GetType() == typeof(System.Windows.Forms.ComboBox))
				pControl.Visible = false;
		}
	}

	// show detail-combos, which depont of the active frame size
	private void SetTextCombosState() {
		// every frame size shows the corner-combos which are set to left/right aligned
		// all other ones are relative to the top left position and are easily shifted in X and Y direction
		m_comboTopLeft.Left = 2;
		// The left column sits 2 pixels from the left edge and the right column 2 pixels from the
		// right edge. The top row is at 34, and the bottom row ends 34 pixels (2+32) above the
		// panel's bottom edge. For example, with a small panel 180 high and a combo 21 high, Top =
		// 180-21-34 = 125.
		m_comboTopLeft.Top = 34;
		m_comboTopRight.Top = 34;
		m_comboTopRight.Left = m_TextPanel.Width - m_comboTopRight.Width - 2;
		
		m_comboBottomLeft.Left = 2;
		m_comboBottomLeft.Top = m_TextPanel.Height - m_comboBottomLeft.Height - 2 - 32;
		m_comboBottomRight.Left = m_TextPanel.Width - m_comboBottomRight.Width - 2;
		m_comboBottomRight.Top = m_TextPanel.Height - m_comboBottomRight.Height - 2 - 32;

		m_comboMiddleLeft.Left = 2;
		m_comboMiddleLeft.Top = m_TextPanel.Height/2 - m_comboMiddleLeft.Height/2; 
		m_comboMiddleRight.Left = m_TextPanel.Width - m_comboMiddleRight.Width - 2;
		m_comboMiddleRight.Top = m_TextPanel.Height/2 - m_comboMiddleLeft.Height/2;

		m_comboTopCenter.Left = m_TextPanel.Width/2 - m_comboTopCenter.Width/2;
		m_comboTopCenter.Top = 34;

		m_comboMiddleCenter.Left = m_TextPanel.Width/2 - m_comboMiddleCenter.Width/2;
		m_comboMiddleCenter.Top = m_TextPanel.Height/2 - m_comboMiddleCenter.Height/2;

		m_comboBottomCenter.Left = m_TextPanel.Width/2 - m_comboBottomCenter.Width/2;
		m_comboBottomCenter.Top = m_TextPanel.Height - m_comboBottomCenter.Height - 2 - 32;
		
		// always show corner-combos
		m_comboTopLeft.Visible = true;
		m_comboTopRight.Visible = true;
		m_comboBottomLeft.Visible = true;
		m_comboBottomRight.Visible = true;
		
		// only medium and big frames have middle-left/right
		if (!m_radioSmallVideo.Checked) {
			m_comboMiddleLeft.Visible = true;
			m_comboMiddleRight.Visible = true;
			// only big frame has more combo for video-corners
			if (m_radioMediumVideo.Checked) {
			} else {
				m_comboTopCenter.Visible = true;
				m_comboMiddleCenter.Visible = true;
				m_comboBottomCenter.Visible = true;
			}
		}
	}

    /// <summary>
    /// Turns a stored time in milliseconds into a combo index, the reverse of IndexToTime. Any
    /// value outside 5000..30000 in steps of 5000 maps to index 0 (5 seconds).
    /// </summary>
    private int TimeToIndex(int nTime)
    {
        int nIndex;
        switch (nTime)
        {
            case 5000:
                nIndex = 0;
                break;
            case 10000:
                nIndex = 1;
                break;
            case 15000:
                nIndex = 2;
                break;
            case 20000:
                nIndex = 3;
                break;
            case 25000:
                nIndex = 4;
                break;
            case 30000:
                nIndex = 5;
                break;
            default:
                nIndex = 0;
                break;
        }
        return nIndex;
    }

    /// <summary>
    /// Turns a combo index into milliseconds. Any index outside 0..5, including -1 for no
    /// selection, gives 5000.
    /// </summary>
    private int IndexToTime(int nIndex)
    {
        int nTime;
        switch (nIndex)
        {
            case 0:
                nTime = 5000;
                break;
            case 1:
                nTime = 10000;
                break;
            case 2:
                nTime = 15000;
                break;
            case 3:
                nTime = 20000;
                break;
            case 4:
                nTime = 25000;
                break;
            case 5:
                nTime = 30000;
                break;
            default:
                nTime = 5000;
                break;
        }
        return nTime;
    }

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwBookmarkReactionSetup));
		this.m_grpNewBookmarkBehave = new System.Windows.Forms.GroupBox();
		this.m_grpNotificationType = new System.Windows.Forms.GroupBox();
		this.m_grpTextOnVideo = new System.Windows.Forms.GroupBox();
		this.m_grpBorder = new System.Windows.Forms.GroupBox();
		this.m_radioDontDisplayBorder = new System.Windows.Forms.RadioButton();
		this.m_radioDisplayBorder = new System.Windows.Forms.RadioButton();
		this.m_grpDuration = new System.Windows.Forms.GroupBox();
		this.m_lblTextTime = new System.Windows.Forms.Label();
		this.m_pickerTime = new System.Windows.Forms.DateTimePicker();
		this.m_lblMinutes = new System.Windows.Forms.Label();
		this.m_grpVideoSize = new System.Windows.Forms.GroupBox();
		this.m_radioSmallVideo = new System.Windows.Forms.RadioButton();
		this.m_radioMediumVideo = new System.Windows.Forms.RadioButton();
		this.m_radioLargeVideo = new System.Windows.Forms.RadioButton();
		this.m_TextPanel = new System.Windows.Forms.Panel();
		this.m_comboBottomCenter = new System.Windows.Forms.ComboBox();
		this.m_comboMiddleCenter = new System.Windows.Forms.ComboBox();
		this.m_comboTopCenter = new System.Windows.Forms.ComboBox();
		this.m_comboMiddleRight = new System.Windows.Forms.ComboBox();
		this.m_comboMiddleLeft = new System.Windows.Forms.ComboBox();
		this.m_comboBottomRight = new System.Windows.Forms.ComboBox();
		this.m_comboBottomLeft = new System.Windows.Forms.ComboBox();
		this.m_comboTopRight = new System.Windows.Forms.ComboBox();
		this.m_comboTopLeft = new System.Windows.Forms.ComboBox();
		this.m_chkDisplayTextOnVideo = new System.Windows.Forms.CheckBox();
		this.m_radioDisplayList = new System.Windows.Forms.RadioButton();
		this.m_radioDisplayAddForm = new System.Windows.Forms.RadioButton();
		this.m_radioDontDisplay = new System.Windows.Forms.RadioButton();
		this.m_comboDisplayTime = new System.Windows.Forms.ComboBox();
		this.m_radioDisplayPopup = new System.Windows.Forms.RadioButton();
		this.m_btnOk = new WinFormEx.VelverioShadeButton();
		this.m_btnCancel = new WinFormEx.VelverioShadeButton();
		this.m_grpNewBookmarkBehave.SuspendLayout();
		this.m_grpNotificationType.SuspendLayout();
		this.m_grpTextOnVideo.SuspendLayout();
		this.m_grpBorder.SuspendLayout();
		this.m_grpDuration.SuspendLayout();
		this.m_grpVideoSize.SuspendLayout();
		this.m_TextPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// m_grpNewBookmarkBehave
		// 
		this.m_grpNewBookmarkBehave.Controls.Add(this.m_grpNotificationType);
		resources.ApplyResources(this.m_grpNewBookmarkBehave, "m_grpNewBookmarkBehave");
		this.m_grpNewBookmarkBehave.Name = "m_grpNewBookmarkBehave";
		this.m_grpNewBookmarkBehave.TabStop = false;
		// 
		// m_grpNotificationType
		// 
		this.m_grpNotificationType.Controls.Add(this.m_grpTextOnVideo);
		this.m_grpNotificationType.Controls.Add(this.m_radioDisplayList);
		this.m_grpNotificationType.Controls.Add(this.m_radioDisplayAddForm);
		this.m_grpNotificationType.Controls.Add(this.m_radioDontDisplay);
		this.m_grpNotificationType.Controls.Add(this.m_comboDisplayTime);
		this.m_grpNotificationType.Controls.Add(this.m_radioDisplayPopup);
		resources.ApplyResources(this.m_grpNotificationType, "m_grpNotificationType");
		this.m_grpNotificationType.Name = "m_grpNotificationType";
		this.m_grpNotificationType.TabStop = false;
		// 
		// m_grpTextOnVideo
		// 
		this.m_grpTextOnVideo.Controls.Add(this.m_grpBorder);
		this.m_grpTextOnVideo.Controls.Add(this.m_grpDuration);
		this.m_grpTextOnVideo.Controls.Add(this.m_grpVideoSize);
		this.m_grpTextOnVideo.Controls.Add(this.m_TextPanel);
		this.m_grpTextOnVideo.Controls.Add(this.m_chkDisplayTextOnVideo);
		resources.ApplyResources(this.m_grpTextOnVideo, "m_grpTextOnVideo");
		this.m_grpTextOnVideo.Name = "m_grpTextOnVideo";
		this.m_grpTextOnVideo.TabStop = false;
		// 
		// m_grpBorder
		// 
		this.m_grpBorder.Controls.Add(this.m_radioDontDisplayBorder);
		this.m_grpBorder.Controls.Add(this.m_radioDisplayBorder);
		resources.ApplyResources(this.m_grpBorder, "m_grpBorder");
		this.m_grpBorder.Name = "m_grpBorder";
		this.m_grpBorder.TabStop = false;
		// 
		// m_radioDontDisplayBorder
		// 
		resources.ApplyResources(this.m_radioDontDisplayBorder, "m_radioDontDisplayBorder");
		this.m_radioDontDisplayBorder.Name = "m_radioDontDisplayBorder";
		this.m_radioDontDisplayBorder.TabStop = true;
		this.m_radioDontDisplayBorder.UseVisualStyleBackColor = true;
		this.m_radioDontDisplayBorder.Click += new System.EventHandler(this.OnRadioDontDisplayBorder);
		// 
		// m_radioDisplayBorder
		// 
		resources.ApplyResources(this.m_radioDisplayBorder, "m_radioDisplayBorder");
		this.m_radioDisplayBorder.Name = "m_radioDisplayBorder";
		this.m_radioDisplayBorder.TabStop = true;
		this.m_radioDisplayBorder.UseVisualStyleBackColor = true;
		this.m_radioDisplayBorder.Click += new System.EventHandler(this.OnRadioDisplayBorder);
		// 
		// m_grpDuration
		// 
		this.m_grpDuration.Controls.Add(this.m_lblTextTime);
		this.m_grpDuration.Controls.Add(this.m_pickerTime);
		this.m_grpDuration.Controls.Add(this.m_lblMinutes);
		resources.ApplyResources(this.m_grpDuration, "m_grpDuration");
		this.m_grpDuration.Name = "m_grpDuration";
		this.m_grpDuration.TabStop = false;
		// 
		// m_lblTextTime
		// 
		resources.ApplyResources(this.m_lblTextTime, "m_lblTextTime");
		this.m_lblTextTime.Name = "m_lblTextTime";
		// 
		// m_pickerTime
		// 
		resources.ApplyResources(this.m_pickerTime, "m_pickerTime");
		this.m_pickerTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		this.m_pickerTime.Name = "m_pickerTime";
		this.m_pickerTime.ShowUpDown = true;
		this.m_pickerTime.ValueChanged += new System.EventHandler(this.OnTimeToDisplayChanged);
		// 
		// m_lblMinutes
		// 
		resources.ApplyResources(this.m_lblMinutes, "m_lblMinutes");
		this.m_lblMinutes.Name = "m_lblMinutes";
		// 
		// m_grpVideoSize
		// 
		this.m_grpVideoSize.Controls.Add(this.m_radioSmallVideo);
		this.m_grpVideoSize.Controls.Add(this.m_radioMediumVideo);
		this.m_grpVideoSize.Controls.Add(this.m_radioLargeVideo);
		resources.ApplyResources(this.m_grpVideoSize, "m_grpVideoSize");
		this.m_grpVideoSize.Name = "m_grpVideoSize";
		this.m_grpVideoSize.TabStop = false;
		// 
		// m_radioSmallVideo
		// 
		resources.ApplyResources(this.m_radioSmallVideo, "m_radioSmallVideo");
		this.m_radioSmallVideo.Name = "m_radioSmallVideo";
		this.m_radioSmallVideo.TabStop = true;
		this.m_radioSmallVideo.UseVisualStyleBackColor = true;
		this.m_radioSmallVideo.Click += new System.EventHandler(this.OnRadioSmallVideo);
		// 
		// m_radioMediumVideo
		// 
		resources.ApplyResources(this.m_radioMediumVideo, "m_radioMediumVideo");
		this.m_radioMediumVideo.Name = "m_radioMediumVideo";
		this.m_radioMediumVideo.TabStop = true;
		this.m_radioMediumVideo.UseVisualStyleBackColor = true;
		this.m_radioMediumVideo.Click += new System.EventHandler(this.OnRadioMediumVideo);
		// 
		// m_radioLargeVideo
		// 
		resources.ApplyResources(this.m_radioLargeVideo, "m_radioLargeVideo");
		this.m_radioLargeVideo.Name = "m_radioLargeVideo";
		this.m_radioLargeVideo.TabStop = true;
		this.m_radioLargeVideo.UseVisualStyleBackColor = true;
		this.m_radioLargeVideo.Click += new System.EventHandler(this.OnRadioBigVideo);
		// 
		// m_TextPanel
		// 
		resources.ApplyResources(this.m_TextPanel, "m_TextPanel");
		this.m_TextPanel.Controls.Add(this.m_comboBottomCenter);
		this.m_TextPanel.Controls.Add(this.m_comboMiddleCenter);
		this.m_TextPanel.Controls.Add(this.m_comboTopCenter);
		this.m_TextPanel.Controls.Add(this.m_comboMiddleRight);
		this.m_TextPanel.Controls.Add(this.m_comboMiddleLeft);
		this.m_TextPanel.Controls.Add(this.m_comboBottomRight);
		this.m_TextPanel.Controls.Add(this.m_comboBottomLeft);
		this.m_TextPanel.Controls.Add(this.m_comboTopRight);
		this.m_TextPanel.Controls.Add(this.m_comboTopLeft);
		this.m_TextPanel.Name = "m_TextPanel";
		// 
		// m_comboBottomCenter
		// 
		this.m_comboBottomCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		resources.ApplyResources(this.m_comboBottomCenter, "m_comboBottomCenter");
		this.m_comboBottomCenter.FormattingEnabled = true;
		this.m_comboBottomCenter.Name = "m_comboBottomCenter";
		this.m_comboBottomCenter.SelectedIndexChanged += new System.EventHandler(this.OnComboFieldTextSelectedchange);
		// 
		// m_comboMiddleCenter
		// 
		this.m_comboMiddleCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		resources.ApplyResources(this.m_comboMiddleCenter, "m_comboMiddleCenter");
		this.m_comboMiddleCenter.FormattingEnabled = true;
		this.m_comboMiddleCenter.Name = "m_comboMiddleCenter";
		this.m_comboMiddleCenter.SelectedIndexChanged += new System.EventHandler(this.OnComboFieldTextSelectedchange);
		// 
		// m_comboTopCenter
		// 
		this.m_comboTopCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		resources.ApplyResources(this.m_comboTopCenter, "m_comboTopCenter");
		this.m_comboTopCenter.FormattingEnabled = true;
		this.m_comboTopCenter.Name = "m_comboTopCenter";
		this.m_comboTopCenter.SelectedIndexChanged += new System.EventHandler(this.OnComboFieldTextSelectedchange);
		// 
		// m_comboMiddleRight
		// 
		this.m_comboMiddleRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		resources.ApplyResources(this.m_comboMiddleRight, "m_comboMiddleRight");
		this.m_comboMiddleRight.FormattingEnabled = true;
		this.m_comboMiddleRight.Name = "m_comboMiddleRight";
		this.m_comboMiddleRight.SelectedIndexChanged += new System.EventHandler(this.OnComboFieldTextSelectedchange);
		// 
		// m_comboMiddleLeft
		// 
		this.m_comboMiddleLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		resources.ApplyResources(this.m_comboMiddleLeft, "m_comboMiddleLeft");
		this.m_comboMiddleLeft.FormattingEnabled = true;
		this.m_comboMiddleLeft.Name = "m_comboMiddleLeft";
		this.m_comboMiddleLeft.SelectedIndexChanged += new System.EventHandler(this.OnComboFieldTextSelectedchange);
		// 
		// m_comboBottomRight
		// 
		this.m_comboBottomRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		resources.ApplyResources(this.m_comboBottomRight, "m_comboBottomRight");
		this.m_comboBottomRight.FormattingEnabled = true;
		this.m_comboBottomRight.Name = "m_comboBottomRight";
		this.m_comboBottomRight.SelectedIndexChanged += new System.EventHandler(this.OnComboFieldTextSelectedchange);
		// 
		// m_comboBottomLeft
		// 
		this.m_comboBottomLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		resources.ApplyResources(this.m_comboBottomLeft, "m_comboBottomLeft");
		this.m_comboBottomLeft.FormattingEnabled = true;
		this.m_comboBottomLeft.Name = "m_comboBottomLeft";
		this.m_comboBottomLeft.SelectedIndexChanged += new System.EventHandler(this.OnComboFieldTextSelectedchange);
		// 
		// m_comboTopRight
		// 
		this.m_comboTopRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		resources.ApplyResources(this.m_comboTopRight, "m_comboTopRight");
		this.m_comboTopRight.FormattingEnabled = true;
		this.m_comboTopRight.Name = "m_comboTopRight";
		this.m_comboTopRight.SelectedIndexChanged += new System.EventHandler(this.OnComboFieldTextSelectedchange);
		// 
		// m_comboTopLeft
		// 
		this.m_comboTopLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		resources.ApplyResources(this.m_comboTopLeft, "m_comboTopLeft");
		this.m_comboTopLeft.FormattingEnabled = true;
		this.m_comboTopLeft.Name = "m_comboTopLeft";
		this.m_comboTopLeft.SelectedIndexChanged += new System.EventHandler(this.OnComboFieldTextSelectedchange);
		// 
		// m_chkDisplayTextOnVideo
		// 
		resources.ApplyResources(this.m_chkDisplayTextOnVideo, "m_chkDisplayTextOnVideo");
		this.m_chkDisplayTextOnVideo.Name = "m_chkDisplayTextOnVideo";
		this.m_chkDisplayTextOnVideo.UseVisualStyleBackColor = true;
		this.m_chkDisplayTextOnVideo.Click += new System.EventHandler(this.OnCheckDisplayTextOnVideo);
		// 
		// m_radioDisplayList
		// 
		resources.ApplyResources(this.m_radioDisplayList, "m_radioDisplayList");
		this.m_radioDisplayList.Name = "m_radioDisplayList";
		this.m_radioDisplayList.UseVisualStyleBackColor = true;
		this.m_radioDisplayList.Click += new System.EventHandler(this.OnCheckDisplayBookmarkList);
		// 
		// m_radioDisplayAddForm
		// 
		resources.ApplyResources(this.m_radioDisplayAddForm, "m_radioDisplayAddForm");
		this.m_radioDisplayAddForm.Name = "m_radioDisplayAddForm";
		this.m_radioDisplayAddForm.UseVisualStyleBackColor = true;
		this.m_radioDisplayAddForm.Click += new System.EventHandler(this.OnCheckDisplayAddBookmarkDialog);
		// 
		// m_radioDontDisplay
		// 
		resources.ApplyResources(this.m_radioDontDisplay, "m_radioDontDisplay");
		this.m_radioDontDisplay.Name = "m_radioDontDisplay";
		this.m_radioDontDisplay.UseVisualStyleBackColor = true;
		this.m_radioDontDisplay.Click += new System.EventHandler(this.OnCheckDontDisplayBookmarkNotification);
		// 
		// m_comboDisplayTime
		// 
		this.m_comboDisplayTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_comboDisplayTime.FormattingEnabled = true;
		resources.ApplyResources(this.m_comboDisplayTime, "m_comboDisplayTime");
		this.m_comboDisplayTime.Name = "m_comboDisplayTime";
		this.m_comboDisplayTime.SelectedIndexChanged += new System.EventHandler(this.OnComboTimeSelectedchange);
		// 
		// m_radioDisplayPopup
		// 
		resources.ApplyResources(this.m_radioDisplayPopup, "m_radioDisplayPopup");
		this.m_radioDisplayPopup.Name = "m_radioDisplayPopup";
		this.m_radioDisplayPopup.UseVisualStyleBackColor = true;
		this.m_radioDisplayPopup.Click += new System.EventHandler(this.OnCheckDisplayBookmarkNotification);
		// 
		// m_btnOk
		// 
		resources.ApplyResources(this.m_btnOk, "m_btnOk");
		this.m_btnOk.Name = "m_btnOk";
		this.m_btnOk.UseVisualStyleBackColor = true;
		this.m_btnOk.Click += new System.EventHandler(this.OnButtonOk);
		// 
		// m_btnCancel
		// 
		resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
		this.m_btnCancel.Name = "m_btnCancel";
		this.m_btnCancel.UseVisualStyleBackColor = true;
		this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
		// 
		// CqwBookmarkReactionSetup
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ControlBox = false;
		this.Controls.Add(this.m_btnCancel);
		this.Controls.Add(this.m_btnOk);
		this.Controls.Add(this.m_grpNewBookmarkBehave);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.Name = "CqwBookmarkReactionSetup";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.m_grpNewBookmarkBehave.ResumeLayout(false);
		this.m_grpNotificationType.ResumeLayout(false);
		this.m_grpNotificationType.PerformLayout();
		this.m_grpTextOnVideo.ResumeLayout(false);
		this.m_grpTextOnVideo.PerformLayout();
		this.m_grpBorder.ResumeLayout(false);
		this.m_grpBorder.PerformLayout();
		this.m_grpDuration.ResumeLayout(false);
		this.m_grpDuration.PerformLayout();
		this.m_grpVideoSize.ResumeLayout(false);
		this.m_grpVideoSize.PerformLayout();
		this.m_TextPanel.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion


	////////////////////////////////////////////////
	private class FieldAlignment {
		/// <summary>
		/// Ties one text position to the combo that selects the field shown there. SaveData writes
		/// eAlignment as the TextAlignment attribute.
		/// </summary>
		public FieldAlignment(ContentAlignment eAlign, ComboBox pCombo) {
			eAlignment = eAlign;
			pRelatedCombo = pCombo;
		}
		public ContentAlignment		eAlignment;
		public ComboBox				pRelatedCombo;
	}
	////////////////////////////////////////////////

    }



}
