using System;
using Microsoft.Win32;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using WinFormEx;
using LorraVel.ManagedUtil;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// LTUファイル情報
	/// </summary>
	public class SELMEVIAFile
	{
		public string					strSELMEVIAFileName;								//参照中のLTUファイル名
		public string					strCultureName;								//CultureInfoの名前
		public string					strVersionString;							//バージョン情報
	}

    /// <summary>
    /// サイトID　の概要の説明です
    /// </summary>
    public class SiteID
    {
        public uint    Part1;
        public uint    Part2;
    }

	/// <summary>
	/// デバイスアドレス　の概要の説明です
	/// </summary>
	public class DeviceAddress
	{
		/// <summary>
		/// Readonly fixes only the reference: the instance is never null, and Part1 and Part2 are
		/// still set in place.
		/// </summary>
		public readonly SiteID siteID = new SiteID();
		public e_QS_SiteType eSiteType;
		public e_QS_DeviceType eDeviceType;
		public uint deviceID;
	}
    /// <summary>
    /// サイト　の概要の説明です
    /// </summary>
    public class MacroSite
    {
        public readonly SiteID siteID = new SiteID();
        public byte[] ip;
        public e_QS_SiteType eSiteType;
        public string strSiteName;
        /// <summary>
        /// A list control holding this site displays its name.
        /// </summary>
        public override string ToString()
        {
            return strSiteName;
        }

    }
	/// <summary>
	/// デバイス　の概要の説明です
	/// </summary>
	public class MacroDevice
	{
		public readonly DeviceAddress devAddr = new DeviceAddress();
		public string strDevName;
	}


	/// <summary>
	/// ビデオフォーマット　の概要の説明です
	/// </summary>
	public class VideoFormat
	{	
		public uint		dwQuality;								//!< 画質
		public int		bHaveSourceRect;						//!< 表示範囲を設定しているかどうか
		public Rectangle	sourceRect;							//!< 表示範囲
		public uint		Mode;									//!< ビデオモード
		public e_QS_LowBandWidthType	eLowBandWidthType;				//!< 低帯域モード
	}

	/// <summary>
	/// FPS要求　の概要の説明です
	/// </summary>
	public class FpsRequest
	{
		public uint		Type;	//!< 要求種別
		public uint		nMinFps;							//!< 最小ＦＰＳ：１～３０
		public uint		nMaxFps;							//!< 最大ＦＰＳ：１～３０
	}

	/// <summary>
	/// カメラプリセット　の概要の説明です
	/// </summary>
	public class Preset
	{
		public readonly DeviceAddress devAddr = new DeviceAddress();
		public int		nPreset;
		public string	strPresetName;
	}
	/// <summary>
	/// カメラアシストスイッチ　の概要の説明です
	/// </summary>
	public class Auxiliary
	{
		public readonly DeviceAddress devAddr = new DeviceAddress();
		public int		nAuxiliary;
		public string	strAuxiliaryName;
	}

	/// <summary>
	/// モニタへの表示状態　の概要の説明です
	/// </summary>
	public class DisplayOnMonitor {
		//VideoSource
		public readonly MacroSite Tx	= new MacroSite();
		public readonly MacroDevice sourceDevice = new MacroDevice();
        
		//PanTiltmDirect
		public readonly MacroSite Assistant	= new MacroSite();
		/// <summary>
		/// Unlike the readonly members, preset and auxiliary start as null until a caller assigns
		/// them.
		/// </summary>
		public Preset preset;
		public Auxiliary auxiliary;

		//MonitorDisplay
		public readonly MacroSite   monitorSite      = new MacroSite();
		public readonly MacroDevice monitorDevice    = new MacroDevice();
		public e_QS_MonitorRect		eRect;

		//VideoFormat
		public readonly VideoFormat videoFormat      = new VideoFormat();
		/// <summary>
		/// Readonly members are created with the object, so they are never null; callers fill their
		/// fields in place.
		/// </summary>
		public readonly FpsRequest   fpsRequest      = new FpsRequest();
	}



    /// <summary>
    /// マクロコマンド　の概要の説明です
    /// </summary>
    public abstract class MacroCmd
    {
        public e_QS_MacroCmdType    eType;

        /// <summary>
        /// Every command gets its type at construction; eType stays public and writable afterwards.
        /// </summary>
        public MacroCmd(e_QS_MacroCmdType eType)
        {
            this.eType = eType;
        }
    }

	/// <summary>
	/// ポーズコマンド　の概要の説明です
	/// </summary>
	public class MacroCmdPause : MacroCmd {
		/// <summary>
		/// ポーズ時間。ミリ秒単位
		/// </summary>
		public uint	nDuration;

		/// <summary>
		/// The pause type is fixed here; nDuration starts at zero milliseconds.
		/// </summary>
		public MacroCmdPause() : base(e_QS_MacroCmdType.QS_MACROCMD_PAUSE) {
		}
	}

	/// <summary>
	/// 録画映像モニタ表示コマンド　の概要の説明です
	/// </summary>
	public class MacroCmdRecordDisplayOnMonitor : MacroCmd {
		/// <summary>
		/// 持続時間。ミリ秒単位
		/// </summary>
		public uint		nDuration;
		/// <summary>
		/// 表示ビデオ情報
		/// </summary>
		public ArrayList	deviceList;

		public int				bDisplayAlarmText;	//!< アラームテキスト表示フラグ：１：する　０またはNULL：しない
		/// <summary>
		/// アラームテキスト表示の持続時間。ミリ秒単位
		/// </summary>
		public uint		nAlarmTextDuration;
		/// <summary>
		/// ビデオ上に点滅表示するかどうか。１：点滅する　０：点滅しない
		/// </summary>
		public int			bBlink;
		/// <summary>
		/// 画面に表示する時座標情報
		/// </summary>
		public uint		nPositionX;
		public uint		nPositionY;	//!< 画面に表示するＹ座標情報

		/// <summary>
		/// The caller chooses the command subtype, so this class serves more than one command type.
		/// </summary>
		public MacroCmdRecordDisplayOnMonitor(e_QS_MacroCmdType eCmdSubType) : base(eCmdSubType) {
			eType = eCmdSubType;
		}
	}

	/// <summary>
	/// テキストモニタ表示コマンド　の概要の説明です
	/// </summary>
	public class MacroCmdDisplayTextOnMonitor : MacroCmd {
		/// <summary>
		/// 持続時間。ミリ秒単位
		/// </summary>
		public uint		nDuration;
		/// <summary>
		/// モニタサイト情報
		/// </summary>
		public readonly MacroSite   monitorSite      = new MacroSite();
		/// <summary>
		/// モニタデバイス情報
		/// </summary>
		public readonly MacroDevice monitorDevice    = new MacroDevice();
		/// <summary>
		/// 表示する画面矩形位置
		/// </summary>
		public e_QS_MonitorRect	eRect;
		/// <summary>
		/// テキスト
		/// </summary>
		public string		strText;
		/// <summary>
		/// 点滅表示する？
		/// </summary>
		public int			bBlink;
		/// <summary>
		/// タイトル表示時のX座標
		/// </summary>
		public uint		nPositionX;
		/// <summary>
		/// タイトル表示時のY座標
		/// </summary>
		public uint		nPositionY;

		/// <summary>
		/// As with the recorded-video command, the subtype comes from the caller.
		/// </summary>
		public MacroCmdDisplayTextOnMonitor(e_QS_MacroCmdType eCmdSubType) : base(eCmdSubType) {
			eType = eCmdSubType;
		}
	}


	/// <summary>
	/// コンボボックスモニタ表示モード へ与える整数全体を管理する
	/// </summary>
	public class MacroMonitorMode {
		public MQS_MonitorMode	eMode;

		/// <summary>
		/// The combo box shows the localized mode name.
		/// </summary>
		public override string ToString() {
			return VelverioStringTable.LoadMonitorModeName(eMode);
		}
	}
}
