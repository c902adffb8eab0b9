/************************************************************************/
/*	VelverioMsgBox 클래스에 대한 구현 파일                                   */
/*----------------------------------------------------------------------*/
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace WinFormEx
{
	/// <summary>
	/// Message box form built on VelverioWinForm. It shows up to three shade buttons, an icon and
	/// an optional seconds countdown for a given MessageBoxButtons and MessageBoxIcon pair. Every
	/// constructor is private, so boxes are made only through the static Show, ShowTopMost and
	/// ShowModeless methods. Each of those first looks for an open box with the same caption and
	/// text under the same parent. If one is found, its countdown restarts and Cancel is returned
	/// instead of a second box appearing.
	/// </summary>
	public class VelverioMsgBox :VelverioWinForm
	{
		#region 레이아웃 구조체
		/// <summary>
		/// Distances measured once from the resource layout in InitializeMsgBox, so that buttons
		/// and the timer label can be placed again at the same offset from the bottom of the client
		/// area.
		/// </summary>
		private class s_DlgLayout
		{
			/// <summary>
			/// Bounds of the left button as laid out; its width serves as the width for every
			/// button position computed later.
			/// </summary>
			public Rectangle	rectBtn;		//	버튼 영역
			/// <summary>
			/// Client height minus button top. For example, a client height of 200 and buttons at
			/// 160 give 40, and 200 - 40 puts the buttons back at 160.
			/// </summary>
			public int			iVSpace;		//	버튼까지의 수직 여백
			/// <summary>
			/// Client height minus the timer label's top, used the same way to place the label when
			/// a countdown is shown.
			/// </summary>
			public int			iVSpaceT;		//	타이머 텍스트까지의 수직여백
		}	//	s_DlgLayout
		#endregion

		#region 참조용	정적 함수
		#region Show(...)
		/// <summary>
		/// Modal box owned by a plain Form. uTime is in milliseconds and the box closes itself when
		/// it runs out; 0 means no countdown. Duplicates are searched in parent.OwnedForms, so
		/// parent must not be null.
		/// </summary>
		public static DialogResult
		Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, uint uTime, Form parent )
		{
			VelverioMsgBox	pSameMessageBox	= null;
			DialogResult eResult		= DialogResult.None;
			VelverioMsgBox	pMsgBox			= null;


			//	중복하여 Message Box가 생성되는 것을 방지
			pSameMessageBox = FindSameMessageBox( caption, text, parent );
			if( pSameMessageBox != null )
			{
				// The open duplicate keeps its own pending result. This call reports Cancel, and
				// the existing box's countdown starts over; a box without a countdown is left as
				// it is.
				pSameMessageBox.ResetTime();
				eResult = DialogResult.Cancel;
			}

			//	Mesage Box 생성
			else
			{
				pMsgBox = new VelverioMsgBox( text, caption, buttons, icon, uTime, parent );
				// ShowDialog(parent) makes parent the owner, which is what lets FindSameMessageBox
				// see this box while it is open. It blocks until a button, the timeout or
				// DestroyMsgBox closes the box.
				eResult = pMsgBox.ShowDialog( parent );
			}

			return( eResult );
		}	//	Show


		/// <summary>
		/// Same flow as the user-control overload below, with textAlignment applied to the message
		/// label before layout. Duplicates are looked up in the user control's own list, not in
		/// owned forms.
		/// </summary>
		public static DialogResult
		Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
			uint uTime, ContentAlignment textAlignment, VelverioUserControl pUserControl )
		{
			VelverioMsgBox		pSameMessageBox;
			DialogResult	eResult;
			VelverioMsgBox		pMsgBox		= null;


			pSameMessageBox = null;
			pSameMessageBox = pUserControl.FindMessageBox( caption, text );
			if( pSameMessageBox != null )
			{
				pSameMessageBox.ResetTime();
				eResult = DialogResult.Cancel;
			}
			else
			{
				pMsgBox = new VelverioMsgBox( text, caption, buttons, icon, uTime, textAlignment, pUserControl );
				// Registering before ShowDialog blocks lets a repeated call during the modal loop
				// find this box through FindMessageBox, and lets
				// DestroyMsgBox(VelverioUserControl) reach it.
				pUserControl.AddVelverioMsgBoxItem( pMsgBox );
				eResult = pMsgBox.ShowDialog( pUserControl );
				// Runs after the modal loop ends, whichever path closed the box.
				pUserControl.RemoveVelverioMsgBoxItem( pMsgBox );
			}

			return( eResult );
		}	//	Show


		/// <summary>
		/// User-control variant with the label's default text alignment and a countdown of uTime
		/// milliseconds.
		/// </summary>
		public static DialogResult
		Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
			uint uTime, VelverioUserControl pUserControl )
		{
			VelverioMsgBox		pSameMessageBox;
			DialogResult	eResult;
			VelverioMsgBox		pMsgBox		= null;


			pSameMessageBox = null;
			pSameMessageBox = pUserControl.FindMessageBox( caption, text );
			if( pSameMessageBox != null )
			{
				pSameMessageBox.ResetTime();
				eResult = DialogResult.Cancel;
			}
			else
			{
				pMsgBox = new VelverioMsgBox( text, caption, buttons, icon, uTime, pUserControl );
				pUserControl.AddVelverioMsgBoxItem( pMsgBox );
				eResult = pMsgBox.ShowDialog( pUserControl );
				pUserControl.RemoveVelverioMsgBoxItem( pMsgBox );
			}

			return( eResult );
		}	//	Show


		/// <summary>
		/// User-control variant with no countdown: the constructor sets the display time to 0.
		/// </summary>
		public static DialogResult
		Show( string text, string caption, 
			MessageBoxButtons buttons, MessageBoxIcon icon,
			VelverioUserControl pUserControl )
		{
			VelverioMsgBox		pSameMessageBox;
			DialogResult	eResult;
			VelverioMsgBox		pMsgBox		= null;


			pSameMessageBox = null;
			pSameMessageBox = pUserControl.FindMessageBox( caption, text );
			if( pSameMessageBox != null )
			{
				pSameMessageBox.ResetTime();
				eResult = DialogResult.Cancel;
			}
			else
			{
				pMsgBox = new VelverioMsgBox( text, caption, buttons, icon, pUserControl );
				pUserControl.AddVelverioMsgBoxItem( pMsgBox );
				eResult = pMsgBox.ShowDialog( pUserControl );
				pUserControl.RemoveVelverioMsgBoxItem( pMsgBox );
			}

			return( eResult );
		}	//	Show


		/// <summary>
		/// Form-owned variant with no countdown; duplicate detection works as in the timed Form
		/// overload.
		/// </summary>
		public static DialogResult
		Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, Form parent )
		{
			VelverioMsgBox	pSameMessageBox	= null;
			DialogResult eResult		= DialogResult.None;
			VelverioMsgBox	pMsgBox			= null;


			pSameMessageBox = FindSameMessageBox( caption, text, parent );
			if( pSameMessageBox != null )
			{
				pSameMessageBox.ResetTime();
				eResult = DialogResult.Cancel;
			}
			else
			{
				pMsgBox = new VelverioMsgBox( text, caption, buttons, icon, parent );
				eResult = pMsgBox.ShowDialog( parent );
			}

			return( eResult );
		}	//	Show
		#endregion


		#region ShowTopMost(...)
		/// <summary>
		/// Same as the timed user-control Show, except that the box is made topmost.
		/// </summary>
		public static DialogResult
		ShowTopMost( string text, string caption,
			MessageBoxButtons buttons, MessageBoxIcon icon,
			uint uTime, VelverioUserControl pUserControl )
		{
			VelverioMsgBox pSameMessageBox			= null;
			DialogResult eResult				= DialogResult.None;
			VelverioMsgBox pMsgBox					= null;


			pSameMessageBox = pUserControl.FindMessageBox( caption, text );
			if( pSameMessageBox != null )
			{
				pSameMessageBox.ResetTime();
				eResult = DialogResult.Cancel;
			}
			else
			{
				pMsgBox = new VelverioMsgBox( text, caption, buttons, icon, uTime, pUserControl );
				// Set before ShowDialog, so the box opens above non-topmost windows.
				pMsgBox.TopMost = true;
				pUserControl.AddVelverioMsgBoxItem( pMsgBox );
				eResult = pMsgBox.ShowDialog( pUserControl );
				pUserControl.RemoveVelverioMsgBoxItem( pMsgBox );
			}

			return( eResult );
		}	//	ShowTopMost
		#endregion


		#region ShowModeless(...)
		/// <summary>
		/// Shows the box without blocking and returns OK as soon as it is on screen, so the caller
		/// does not learn which button is later pressed.
		/// </summary>
		public static DialogResult
		ShowModeless( string text, string caption,
			MessageBoxButtons buttons, MessageBoxIcon icon,
			uint uTime, VelverioUserControl pUserControl )
		{
			VelverioMsgBox pSameMessageBox = null;
			DialogResult eResult = DialogResult.None;
			VelverioMsgBox pMsgBox = null;


			pSameMessageBox = pUserControl.FindMessageBox( caption, text );
			if( pSameMessageBox != null )
			{
				pSameMessageBox.ResetTime();
				eResult = DialogResult.Cancel;
			}
			else
			{
				pMsgBox = new VelverioMsgBox( text, caption, buttons, icon, uTime, pUserControl );
				// No removal follows this call. The box stays in the list until CloseDialog takes
				// it out when a button, the timeout or DestroyMsgBox closes it, provided the
				// parent it holds is a VelverioUserControl.
				pUserControl.AddVelverioMsgBoxItem( pMsgBox );
				pMsgBox.Show( pUserControl );
				eResult = DialogResult.OK;
			}

			return( eResult );
		}	//	ShowModeless
		#endregion


		#region DestroyMsgBox(...)
		/// <summary>
		/// Closes every box registered with the user control, each with DialogResult.None, so any
		/// caller blocked in ShowDialog returns.
		/// </summary>
		public static void
		DestroyMsgBox( VelverioUserControl hUserControl )
		{
			uint			i;
			VelverioMsgBox		hItem		= null;
			// Closing a box takes it out of the list, so the boxes are closed from the last down.
			uint nItem = hUserControl.GetNumberOfItems();

			// i is a uint, so it counts from nItem down to 1 and reads index i - 1; a test such as
			// i >= 0 would always hold for a uint. With nItem 0 the body never runs.
			for( i = nItem ; i > 0 ; i-- )
			{
				hItem = hUserControl.GetItemInIndex( i - 1 );
				if( hItem != null )
				{
					hItem.CloseDialog( DialogResult.None );
				}
			}
		}	//	DestroyMsgBox


		/// <summary>
		/// Closes each VelverioMsgBox among the form's owned forms with DialogResult.None; other
		/// owned forms are skipped by the as cast.
		/// </summary>
		public static void
		DestroyMsgBox( Form pParent )
		{
			int			i;
			VelverioMsgBox	pMsgBox;
			


			Form[] pForms;
			Form pForm;
			pForms	= null;
			pForm	= null;
			pMsgBox	= null;

			pForms = pParent.OwnedForms;
			for( i = 0 ; i < pForms.Length ; i++ )
			{
				pForm = pForms[i];
				pMsgBox = pForm as VelverioMsgBox;
				if( pMsgBox != null )
				{
					pMsgBox.CloseDialog( DialogResult.None );
				}
			}
		}	//	DestroyMsgBox
		#endregion
		#endregion

		#region 프로퍼티
		/// <summary>
		/// Read by FindSameMessageBox to compare an open box with a new request.
		/// </summary>
		public string Caption
		{
			get
			{
				string	str;


				str = m_strCaption;
				return( str );
			}
		}	//	Caption


		/// <summary>
		/// The text the box was built with, compared alongside Caption when duplicates are
		/// searched.
		/// </summary>
		public string Message
		{
			get
			{
				string	str;


				str = m_strText;
				return( str );
			}
		}	//	Message
		#endregion

		#region 공개 함수
		/// <summary>
		/// Restarts the countdown from its full length. For example, with m_iTime 5000 and
		/// m_iCurTime 3000, the elapsed time drops to 0, the next tick shows "4 sec.", and the box
		/// stays open about 5 more seconds. A box with no countdown (m_iTime 0) is left alone.
		/// </summary>
		public void ResetTime()
		{
			if( m_iTime != 0 )
			{
				m_iCurTime = 0;
			}
		}	//	ResetTime
		#endregion

		#region 상속 함수
		protected override void OnClosed( EventArgs e )
		{
			
		}	//	OnClosed
		#endregion

		#region 그외 함수
		#region 생성자
		/********************************************************************/
		/*!		
		// \Function		VelverioMsgBox::VelverioMsgBox()
		//
		// \Description		클래스의 생성자
		// 
		// \Parameter		text : 메세지
		// \Parameter		caption : 타이틀
		// \Parameter		buttons : 버튼 갯수
		// \Parameter		icon : 메세지 박스에 표시되는 아이콘
		// \Parameter		uTime : 시간 제한 디스플레이. 0을 입력하면 무한정으로 디스플레이
		// \Parameter		textAlignment : 메세지 글자 배치
		// \Parameter		parent : 부모 컨트롤
		//
		// \Return			없음
		///********************************************************************/
		private
		VelverioMsgBox( string text,
			string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon, uint uTime,
			ContentAlignment textAlignment, VelverioUserControl parent )
			: base( ( VelverioAttributes ) null, parent )
		{
			// The parent's attributes are applied when it has them; the box is built either way.
			ObtainAttributesFromParent( parent );
			{
				// InitializeComponent creates the controls, so it must run before any control is
				// touched; InitializeMsgBox runs last because it reads every field set here.
				InitializeComponent();

				m_bMoving = false;
				m_point0 = new Point( 0, 0 );
				m_eResult	= DialogResult.None;
				m_eButtons	= buttons;
				m_eIcon		= icon;
				m_strCaption = caption;
				m_strText	= text;
				m_iTime		= uTime;
				m_iCurTime	= 0;

				#region 메세지 글자 배치
				// Applied before InitializeMsgBox fills the label and measures the layout around
				// it.
				m_lblText.TextAlign = textAlignment;
				#endregion

				InitializeMsgBox();
			}
		}	//	VelverioMsgBox


		/********************************************************************/
		/*!		
		// \Function		VelverioMsgBox::VelverioMsgBox()
		//
		// \Description		클래스의 생성자
		// 
		// \Parameter		text : 메세지
		// \Parameter		caption : 타이틀
		// \Parameter		buttons : 버튼 갯수
		// \Parameter		icon : 메세지 박스에 표시되는 아이콘
		// \Parameter		uTime : 시간 제한 디스플레이. 0을 입력하면 무한정으로 디스플레이
		//
		// \Return			없음
		///********************************************************************/
		private
		VelverioMsgBox( string text,
			string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon, uint uTime, VelverioUserControl parent )
			: base( ( VelverioAttributes ) null, parent )
		{
			// Copies the parent's attributes when it has them; otherwise the base defaults stay.
			ObtainAttributesFromParent( parent );
			{
				InitializeComponent();

				m_bMoving = false;
				m_point0 = new Point( 0, 0 );
				m_eResult = DialogResult.None;
				m_eButtons = buttons;
				m_eIcon = icon;
				m_strCaption = caption;
				m_strText = text;
				m_iTime		= uTime;
				m_iCurTime	= 0;

				InitializeMsgBox();
			}
		}	//	VelverioMsgBox


		/********************************************************************/
		/*!		
		// \Function		VelverioMsgBox::VelverioMsgBox()
		//
		// \Description		클래스의 생성자
		// 
		// \Parameter		text : 메세지
		// \Parameter		caption : 타이틀
		// \Parameter		buttons : 버튼 갯수
		// \Parameter		icon : 메세지 박스에 표시되는 아이콘
		//
		// \Return			없음
		///********************************************************************/
		private
		VelverioMsgBox( string text,
			string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon, VelverioUserControl parent )
			: base( ( VelverioAttributes ) null, parent )
		{
			ObtainAttributesFromParent( parent );
			{
				InitializeComponent();

				m_bMoving = false;
				m_point0 = new Point( 0, 0 );
				m_eResult	= DialogResult.None;
				m_eButtons	= buttons;
				m_eIcon		= icon;
				m_strCaption = caption;
				m_strText	= text;
				// Without a uTime argument the countdown is off: the timer is never started and
				// the timer label is hidden.
				m_iTime		= 0;
				m_iCurTime	= 0;

				InitializeMsgBox();
			}
		}	//	VelverioMsgBox


		/********************************************************************/
		/*!		
		// \Function		VelverioMsgBox::VelverioMsgBox()
		//
		// \Description		클래스의 생성자
		// 
		// \Parameter		text : 메세지
		// \Parameter		caption : 타이틀
		// \Parameter		buttons : 버튼 갯수
		// \Parameter		icon : 메세지 박스에 표시되는 아이콘
		// \Parameter		uTime : 시간 제한 디스플레이. 0을 입력하면 무한정으로 디스플레이
		//
		// \Return			없음
		///********************************************************************/
		private
		VelverioMsgBox( string text,
			string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon, uint uTime, Form parent )
			: base( ( VelverioAttributes ) null, parent )
		{
			// A Form that is not a VelverioWinForm becomes null here and gives no attributes; the box
			// keeps the default colours.
			ObtainAttributesFromParent( parent as VelverioWinForm );
			{
				InitializeComponent();

				m_bMoving = false;
				m_point0 = new Point( 0, 0 );
				m_eResult = DialogResult.None;
				m_eButtons = buttons;
				m_eIcon = icon;
				m_strCaption = caption;
				m_strText = text;
				m_iTime = uTime;
				m_iCurTime = 0;

				InitializeMsgBox();
			}
		}	//	VelverioMsgBox


		/********************************************************************/
		/*!		
		// \Function		VelverioMsgBox::VelverioMsgBox()
		//
		// \Description		클래스의 생성자
		// 
		// \Parameter		text : 메세지
		// \Parameter		caption : 타이틀
		// \Parameter		buttons : 버튼 갯수
		// \Parameter		icon : 메세지 박스에 표시되는 아이콘
		//
		// \Return			없음
		///********************************************************************/
		private
		VelverioMsgBox( string text,
			string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon, Form parent )
			: base( ( VelverioAttributes ) null, parent )
		{
			// A Form that is not a VelverioWinForm becomes null here and contributes no
			// attributes.
			ObtainAttributesFromParent( parent as VelverioWinForm );
			{
				InitializeComponent();

				m_bMoving = false;
				m_point0 = new Point( 0, 0 );
				m_eResult = DialogResult.None;
				m_eButtons = buttons;
				m_eIcon = icon;
				m_strCaption = caption;
				m_strText = text;
				m_iTime = 0;
				m_iCurTime = 0;

				InitializeMsgBox();
			}
		}	//	VelverioMsgBox


		/********************************************************************/
		/*!		
		// \Function		VelverioMsgBox::VelverioMsgBox()
		//
		// \Description		클래스의 생성자
		// 
		// \Parameter		없음
		//
		// \Return			없음
		///********************************************************************/
		private
		VelverioMsgBox()
			: base( ( VelverioAttributes ) null )
		{
			// Parameterless setup: one button, no icon and no countdown. Caption and text stay
			// null.
			InitializeComponent();

			m_bMoving = false;
			m_point0 = new Point( 0, 0 );
			m_eResult = DialogResult.None;
			m_eButtons = MessageBoxButtons.OK;
			m_eIcon = MessageBoxIcon.None;
			m_iTime = 0;
			m_iCurTime = 0;

			InitializeMsgBox();
		}	//	VelverioMsgBox
		#endregion


		#region 언로드
		/********************************************************************/
		/*!		
		// \Function		VelverioMsgBox::Dispose()
		//
		// \Description		메모리 해제
		// 
		// \Parameter		disposing : 관리 리소스 해제 여부
		//
		// \Return			없음
		///********************************************************************/
		#region 리소스 릭 방지
		protected override void Dispose( bool disposing )
		{
			// Managed disposal. The designer container, which holds the timer, is disposed first,
			// and the finally block makes sure base.Dispose(true) still runs if that throws.
			if( disposing )
			{
				try
				{
				if( components != null )
				{
					components.Dispose();
				}
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				// Finalizer path: only the base class is told to release its resources.
				base.Dispose( false );
			}
		}	//	Dispose
		#endregion
		#endregion


		#region GetParent
		/// <summary>
		/// Returns the parent held by the base form. CloseDialog casts it to reach the user
		/// control's box list.
		/// </summary>
		private Control GetParent()
		{
			Control	pControl;


			pControl = m_parent;
			return( pControl );
		}	//	GetParent
		#endregion


		#region CloseDialog : 메세지 박스 닫기
		/********************************************************************/
		/*!		
		// \Function		VelverioMsgBox::CloseDialog()
		//
		// \Description		Dialog 닫기
		// 
		// \Parameter		eResult : 메세지 박스 반환값
		//
		// \Return			없음
		///********************************************************************/
		private void CloseDialog( DialogResult eResult )
		{
			VelverioUserControl pUserControl;

			// Every close path ends here: the three buttons, the countdown, and both DestroyMsgBox
			// overloads.
			m_eResult = eResult;

			// Stopping the timer first keeps a pending tick from running CloseDialog a second time
			// on a form that is already closing.
			if( m_timer.Enabled ) m_timer.Stop();

			pUserControl = GetParent() as VelverioUserControl;
			if( pUserControl != null )
			{
				// Removes the box from the list so FindMessageBox and DestroyMsgBox no longer see
				// it. This is the only removal for boxes opened by ShowModeless.
				pUserControl.RemoveVelverioMsgBoxItem( this );
			}

			// DialogResult is set before Close so that ShowDialog hands this value back to the
			// Show caller.
			this.DialogResult = eResult;
			this.Close();
		}	//	CloseDialog
		#endregion


		#region InitializeComponent : 컴포넌트 초기화
		/********************************************************************/
		/*!		
		// \Function		VelverioMsgBox::InitializeComponent()
		//
		// \Description		컴포넌트 초기화
		// 
		//
		// \Return			없음
		///********************************************************************/
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( VelverioMsgBox ) );
			this.components = new System.ComponentModel.Container();
			this.m_icon = new System.Windows.Forms.PictureBox();
			this.m_lblText = new System.Windows.Forms.Label();
			this.m_timer = new System.Windows.Forms.Timer( this.components );
			this.m_lblTimer = new System.Windows.Forms.Label();
			this.m_panel = new System.Windows.Forms.Panel();
			this.m_btnLeft = new VelverioShadeButton();
			this.m_btnMiddle = new VelverioShadeButton();
			this.m_btnRight = new VelverioShadeButton();
			( (System.ComponentModel.ISupportInitialize)( this.m_icon ) ).BeginInit();
			this.m_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_icon
			// 
			resources.ApplyResources( this.m_icon, "m_icon" );
			this.m_icon.Name = "m_icon";
			this.m_icon.TabStop = false;
			// 
			// m_lblText
			// 
			resources.ApplyResources( this.m_lblText, "m_lblText" );
			this.m_lblText.MinimumSize = new System.Drawing.Size( 221, 78 );
			this.m_lblText.Name = "m_lblText";
			this.m_lblText.UseMnemonic = false;
			// 
			// m_timer
			// 
			this.m_timer.Interval = 1000;
			this.m_timer.Tick += new System.EventHandler( this.OnTimerTick );
			// 
			// m_lblTimer
			// 
			resources.ApplyResources( this.m_lblTimer, "m_lblTimer" );
			this.m_lblTimer.Name = "m_lblTimer";
			// 
			// m_panel
			// 
			resources.ApplyResources( this.m_panel, "m_panel" );
			this.m_panel.Controls.Add( this.m_lblText );
			this.m_panel.Controls.Add( this.m_lblTimer );
			this.m_panel.Controls.Add( this.m_icon );
			this.m_panel.Controls.Add( this.m_btnRight );
			this.m_panel.Controls.Add( this.m_btnMiddle );
			this.m_panel.Controls.Add( this.m_btnLeft );
			this.m_panel.Name = "m_panel";
			// 
			// m_btnRight
			// 
			resources.ApplyResources( this.m_btnRight, "m_btnRight" );
			this.m_btnRight.Name = "m_btnRight";
			this.m_btnRight.UseVisualStyleBackColor = true;
			this.m_btnRight.Click += new System.EventHandler( this.OnClickRightButton );
			// 
			// m_btnMiddle
			// 
			resources.ApplyResources( this.m_btnMiddle, "m_btnMiddle" );
			this.m_btnMiddle.Name = "m_btnMiddle";
			this.m_btnMiddle.UseVisualStyleBackColor = true;
			this.m_btnMiddle.Click += new System.EventHandler( this.OnClickMiddleButton );
			// 
			// m_btnLeft
			// 
			resources.ApplyResources( this.m_btnLeft, "m_btnLeft" );
			this.m_btnLeft.Name = "m_btnLeft";
			this.m_btnLeft.UseVisualStyleBackColor = true;
			this.m_btnLeft.Click += new System.EventHandler( this.OnClickLeftButton );
			// 
			// VelverioMsgBox
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add( this.m_panel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "VelverioMsgBox";
			( (System.ComponentModel.ISupportInitialize)( this.m_icon ) ).EndInit();
			this.m_panel.ResumeLayout( false );
			this.m_panel.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();

		}	//	InitializeComponent
		#endregion


		#region 윈도우 메세지 처리
		private void OnMouseDown( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Left )
			{
				if( m_bMoving == false )
				{
					m_bMoving = true;
					m_point0 = e.Location;
				}
			}
		}	//	OnMouseDown


		private void OnMouseMove( object sender, MouseEventArgs e )
		{
			Point	point;
			Size	size;

			if( m_bMoving && e.Button == MouseButtons.Left )
			{
				size = new Size( m_point0.X, m_point0.Y );
				point = Point.Subtract( Control.MousePosition, size );
				this.DesktopLocation = point;
			}
		}	//	OnMouseMove


		private void OnMouseUp( object sender, MouseEventArgs e )
		{
			if( m_bMoving && e.Button == MouseButtons.Left )
			{
				m_bMoving = false;
			}
		}	//	OnMouseUp


		private void OnTimerTick( object sender, EventArgs e )
		{
			int		iDisplayTime;
			string	str;


			// Each tick adds 1000 ms, matching the timer's 1000 ms interval. For example, with
			// m_iTime 2500: the first tick shows "1 sec." and the second shows "0 sec." (500 /
			// 1000 = 0). On the third tick, 2500 - 3000 wraps as uint, the int cast gives -500,
			// which is clamped to 0, and since 3000 >= 2500 the box closes. Displayed seconds
			// round down, and closing can come up to a second after uTime.
			m_iCurTime += 1000;

			iDisplayTime = ( int ) ( m_iTime - m_iCurTime );
			if( iDisplayTime < 0 )
			{
				iDisplayTime = 0;
			}
			str = string.Format( "{0} sec.", iDisplayTime / 1000 );
			m_lblTimer.Text = str;

			//	일정시간이 지나면 닫기
			if( m_iCurTime >= m_iTime )
			{
				// A timeout closes with DialogResult.None, the same value DestroyMsgBox uses.
				CloseDialog( DialogResult.None );
			}
		}	//	OnTimerTick


		/// <summary>
		/// The left button gives Abort, OK (for OKCancel), Retry, or Yes (for YesNo and
		/// YesNoCancel). In the OK layout this button is hidden.
		/// </summary>
		private void OnClickLeftButton( object sender, EventArgs e )
		{
			DialogResult eResult;
			switch( m_eButtons )
			{
			case MessageBoxButtons.AbortRetryIgnore:	eResult = DialogResult.Abort;	break;
			case MessageBoxButtons.OK:					eResult = DialogResult.None;	break;
			case MessageBoxButtons.OKCancel:			eResult = DialogResult.OK;		break;
			case MessageBoxButtons.RetryCancel:			eResult = DialogResult.Retry;	break;
			case MessageBoxButtons.YesNo:				eResult = DialogResult.Yes;		break;
			case MessageBoxButtons.YesNoCancel:			eResult = DialogResult.Yes;		break;
			default:									eResult = DialogResult.None;	break;
			}
			CloseDialog( eResult );
		}	//	OnClickLeftButton


		/// <summary>
		/// The middle button is visible only in the OK, AbortRetryIgnore and YesNoCancel layouts,
		/// where it gives OK, Retry and No.
		/// </summary>
		private void OnClickMiddleButton( object sender, EventArgs e )
		{
			DialogResult eResult;
			switch( m_eButtons )
			{
			case MessageBoxButtons.AbortRetryIgnore:	eResult = DialogResult.Retry;	break;
			case MessageBoxButtons.OK:					eResult = DialogResult.OK;		break;
			case MessageBoxButtons.OKCancel:			eResult = DialogResult.None;	break;
			case MessageBoxButtons.RetryCancel:			eResult = DialogResult.None;	break;
			case MessageBoxButtons.YesNo:				eResult = DialogResult.None;	break;
			case MessageBoxButtons.YesNoCancel:			eResult = DialogResult.No;		break;
			default:									eResult = DialogResult.None;	break;
			}
			CloseDialog( eResult );
		}	//	OnClickMiddleButton


		/// <summary>
		/// The right button gives Ignore, Cancel or No. In the OK layout it is hidden.
		/// </summary>
		private void OnClickRightButton( object sender, EventArgs e )
		{
			DialogResult eResult;
			switch( m_eButtons )
			{
			case MessageBoxButtons.AbortRetryIgnore:	eResult = DialogResult.Ignore;	break;
			case MessageBoxButtons.OK:					eResult = DialogResult.None;	break;
			case MessageBoxButtons.OKCancel:			eResult = DialogResult.Cancel;	break;
			case MessageBoxButtons.RetryCancel:			eResult = DialogResult.Cancel;	break;
			case MessageBoxButtons.YesNo:				eResult = DialogResult.No;		break;
			case MessageBoxButtons.YesNoCancel:			eResult = DialogResult.Cancel;	break;
			default:									eResult = DialogResult.None;	break;
			}
			CloseDialog( eResult );
		}	//	OnClickRightButton
		#endregion
		#endregion

		#region 내부 반환 함수
		#region ObtainAttributesFromParent
		/// <summary>
		/// Copies the user control's attributes into this form through SetAttributes. It returns
		/// true only when the control is non-null and has attributes; the constructors ignore the
		/// result and keep the defaults otherwise.
		/// </summary>
		private bool
		ObtainAttributesFromParent( VelverioUserControl hControl )
		{
			bool		ReturnValue;
			VelverioAttributes	hAttributes = null;


			if( hControl != null )
			{
				hAttributes = hControl.GetAttributes();
				if( hAttributes != null )
				{
					SetAttributes( hAttributes );
					ReturnValue = true;
				}
				else
				{
					ReturnValue = false;
				}
			}
			else
			{
				ReturnValue = false;
			}

			return( ReturnValue );
		}	//	ObtainAttributesFromParent


		/// <summary>
		/// Form counterpart of the overload above, with the same rules for null form or null
		/// attributes.
		/// </summary>
		private bool
		ObtainAttributesFromParent( VelverioWinForm hForm )
		{
			bool		ReturnValue;
			VelverioAttributes	hAttributes = null;


			if( hForm != null )
			{
				hAttributes = hForm.GetAttributes();
				if( hAttributes != null )
				{
					SetAttributes( hAttributes );
					ReturnValue = true;
				}
				else
				{
					ReturnValue = false;
				}
			}
			else
			{
				ReturnValue = false;
			}

			return( ReturnValue );
		}	//	ObtainAttributesFromParent
		#endregion


		#region InitializeMsgBox : Dlg 초기화
		/********************************************************************/
		/*!		
		// \Function		VelverioMsgBox::InitializeMsgBox()
		//
		// \Description		Message Box 초기화
		// 
		//
		// \Return			없음
		//
		// \Remarks			아이콘, 버튼 위치 조정
		///********************************************************************/
		private void InitializeMsgBox()
		{
			int				iPadding;				//	패딩 공간
			int				iPadding2;
			int				iTemp;
			int				iTemp2;
			Icon			pIcon		= null;		//	아이콘
			string			str;
			Rectangle		rectClient	= new Rectangle();	//	다이얼로그 Client Rectangle
			Rectangle		rectTimer	= new Rectangle();	//	다이얼로그 타이머 영역
			Point			point		= new Point();
			// DlgLayout refers to the same object as m_DlgLayout, since s_DlgLayout is a class, so
			// the measurements written below are stored in the field.
			s_DlgLayout		DlgLayout	= m_DlgLayout;




			#region	메세지와 타이머 배치
			// The text is set first because the timer label and the buttons are stacked below the
			// message label's bottom edge.
			m_lblText.Text = m_strText;

			// Centres the timer label under the message label. For example, text Left 10, text
			// Width 220 and timer Width 60 give 10 + 110 - 30 = 90.
			m_lblTimer.Left	= m_lblText.Left + ( m_lblText.Width / 2 - m_lblTimer.Width / 2 );
			m_lblTimer.Top	= m_lblText.Bottom + 3;
			m_btnLeft.Top	= m_lblTimer.Bottom + 3;
			m_btnMiddle.Top	= m_lblTimer.Bottom + 3;
			m_btnRight.Top	= m_lblTimer.Bottom + 3;
			#endregion

			#region Dlg 크기 재조정
			// The form is sized to 6 px past the label's right edge and 6 px below the buttons,
			// before the client rectangle is read for every placement that follows.
			Width = m_lblText.Right + 6;
			Height = m_btnRight.Bottom + 6;
			#endregion

			#region 버튼 영역 취득
			rectClient = ClientRectangle;
			DlgLayout.rectBtn = m_btnLeft.Bounds;
			DlgLayout.rectBtn.X = m_btnLeft.Left;
			DlgLayout.rectBtn.Y	= m_btnLeft.Top;
			#endregion


			#region	타이머와 버튼까지의 수직 여백 취득
			rectTimer = m_lblTimer.Bounds;
			// Both vertical gaps are taken from the same client rectangle used for placing, so
			// Height - gap returns each control to its measured row.
			DlgLayout.iVSpace = rectClient.Height - DlgLayout.rectBtn.Top;
			DlgLayout.iVSpaceT = rectClient.Height - rectTimer.Top;
			#endregion

			#region	메세지 스트링 설정
			m_lblText.Text = m_strText;
			#endregion

			#region	다이얼로그 버튼 배치
			rectClient = ClientRectangle;
			// Two-button spacing with equal gaps. For example, client width 300 and button width
			// 80 give iPadding (300 - 160) / 3 = 46, the left button at 46, and the right button
			// at iTemp = 92 + 80 = 172, ending at 252.
			iPadding = ( rectClient.Width - DlgLayout.rectBtn.Width * 2 ) / 3;
			iTemp = iPadding * 2 + DlgLayout.rectBtn.Width;

			// Three-button spacing. With the same numbers, iPadding2 = (300 - 240) / 4 = 15, the
			// left button is at 15, the right at iTemp2 = 45 + 160 = 205, and the middle is
			// centred at (300 - 80) / 2 = 110.
			iPadding2 = ( rectClient.Width - DlgLayout.rectBtn.Width * 3 ) / 4;
			iTemp2 = iPadding2 * 3 + DlgLayout.rectBtn.Width * 2;
			#endregion

			#region	다이얼로그 아이콘 배치
			pIcon = null;
			// MessageBoxIcon.Error and Stop share Hand's value, Warning shares Exclamation's, and
			// Information shares Asterisk's, so those cases are covered here too. Any other value
			// leaves the resource image in place.
			switch( m_eIcon )
			{
			case MessageBoxIcon.None:
				m_icon.Image = null;
				break;
			case MessageBoxIcon.Hand:
				pIcon = ( Icon ) SystemIcons.Error.Clone();
				// SystemIcons are shared, so a copy is taken; ToBitmap makes a separate bitmap, and
				// the copy is disposed after the switch.
				m_icon.Image = pIcon.ToBitmap();
				break;
			case MessageBoxIcon.Question:
				pIcon = ( Icon ) SystemIcons.Question.Clone();
				m_icon.Image = pIcon.ToBitmap();
				break;
			case MessageBoxIcon.Exclamation:
				pIcon = ( Icon ) SystemIcons.Warning.Clone();
				m_icon.Image = pIcon.ToBitmap();
				break;
			case MessageBoxIcon.Asterisk:
				pIcon = ( Icon ) SystemIcons.Information.Clone();
				m_icon.Image = pIcon.ToBitmap();
				break;
			}

			if( pIcon != null )
			{
				pIcon.Dispose();
			}
			#endregion

			#region 버튼 카운트에 따라 배치
			// Only the buttons that are used stay visible. Captions come from VelverioStringTable by
			// key, and AcceptButton decides which button Enter presses.
			switch( m_eButtons )
			{
			case MessageBoxButtons.OK:
				m_btnLeft.Visible = false;
				m_btnRight.Visible = false;
				m_btnMiddle.Text = VelverioStringTable.LoadString( "IDS_CLOSE" );
				// A single button is centred horizontally on the button row.
				point = new Point( ( rectClient.Width - DlgLayout.rectBtn.Width ) / 2, rectClient.Height - DlgLayout.iVSpace );
				m_btnMiddle.Location = point;

				AcceptButton = m_btnMiddle;
				break;
			case MessageBoxButtons.OKCancel:
				m_btnMiddle.Visible = false;
				m_btnLeft.Text = VelverioStringTable.LoadString( "IDS_OK" );
				m_btnRight.Text = VelverioStringTable.LoadString( "IDS_CANCEL" );
				point = new Point( iPadding, rectClient.Height - DlgLayout.iVSpace );
				m_btnLeft.Location = point;
				point = new Point( iTemp, rectClient.Height - DlgLayout.iVSpace );
				m_btnRight.Location = point;

				// With OKCancel, Enter presses the left button, which returns OK.
				AcceptButton = m_btnLeft;
				break;
			case MessageBoxButtons.AbortRetryIgnore:
				m_btnLeft.Text = VelverioStringTable.LoadString( "IDS_ENABLE" );
				m_btnMiddle.Text = VelverioStringTable.LoadString( "IDS_DISABLE" );
				m_btnRight.Text = VelverioStringTable.LoadString( "IDS_CANCEL" );
				point = new Point( iPadding2, rectClient.Height - DlgLayout.iVSpace );
				m_btnLeft.Location = point;
				point = new Point( iTemp2, rectClient.Height - DlgLayout.iVSpace );
				m_btnRight.Location = point;
				point = new Point( ( rectClient.Width - DlgLayout.rectBtn.Width ) / 2, rectClient.Height - DlgLayout.iVSpace );
				m_btnMiddle.Location = point;

				// Enter presses the right button, which returns Ignore for AbortRetryIgnore.
				AcceptButton = m_btnRight;
				break;
			case MessageBoxButtons.YesNoCancel:
				m_btnLeft.Text = VelverioStringTable.LoadString( "IDS_YES" );
				m_btnMiddle.Text = VelverioStringTable.LoadString( "IDS_NO" );
				m_btnRight.Text = VelverioStringTable.LoadString( "IDS_CANCEL" );
				point = new Point( iPadding2, rectClient.Height - DlgLayout.iVSpace );
				m_btnLeft.Location = point;
				point = new Point( iTemp2, rectClient.Height - DlgLayout.iVSpace );
				m_btnRight.Location = point;
				point = new Point( ( rectClient.Width - DlgLayout.rectBtn.Width ) / 2, rectClient.Height - DlgLayout.iVSpace );
				m_btnMiddle.Location = point;

				// Enter presses the right button, which returns Cancel for YesNoCancel.
				AcceptButton = m_btnRight;
				break;
			case MessageBoxButtons.YesNo:
				m_btnMiddle.Visible = false;
				m_btnLeft.Text = VelverioStringTable.LoadString( "IDS_YES" );
				m_btnRight.Text = VelverioStringTable.LoadString( "IDS_NO" );
				point = new Point( iPadding, rectClient.Height - DlgLayout.iVSpace );
				m_btnLeft.Location = point;
				point = new Point( iTemp, rectClient.Height - DlgLayout.iVSpace );
				m_btnRight.Location = point;

				AcceptButton = m_btnLeft;
				break;
			case MessageBoxButtons.RetryCancel:
				m_btnMiddle.Visible = false;
				m_btnLeft.Text = VelverioStringTable.LoadString( "IDS_RETRY" );
				m_btnRight.Text = VelverioStringTable.LoadString( "IDS_CANCEL" );
				point = new Point( iPadding, rectClient.Height - DlgLayout.iVSpace );
				m_btnLeft.Location = point;
				point = new Point( iTemp, rectClient.Height - DlgLayout.iVSpace );
				m_btnRight.Location = point;

				// Enter presses the right button, which returns Cancel for RetryCancel.
				AcceptButton = m_btnRight;
				break;
			}	//	switch( m_eButtons )
			#endregion

			#region 타이머
			// The countdown starts here, during construction. The label shows whole seconds
			// rounded down: 5000 gives "5 sec." and 2500 gives "2 sec.".
			if( m_iTime != 0 )
			{
				rectTimer = m_lblTimer.Bounds;
				point = new Point( ( rectClient.Width - rectTimer.Width ) / 2, rectClient.Height - DlgLayout.iVSpaceT );
				m_lblTimer.Location = point;

				str = string.Format( "{0} sec.", ( m_iTime / 1000 ) );
				m_lblTimer.Text = str;

				m_timer.Start();
			}
			else
			{
				// With no countdown the timer is never started, so OnTimerTick never runs and the
				// box waits for a button or DestroyMsgBox.
				m_lblTimer.Visible = false;
			}
			#endregion


			#region 클라이언트 영역 갱신
			SetDialogHeader( m_strCaption, "" );
			#endregion

			#region 버튼과 겹친 부분 재조정
			// A visible button whose top lies above the message label's bottom edge is moved down
			// to 5 px below that edge.
			if( m_btnLeft.Visible && m_btnLeft.Top < m_lblText.Bottom )
			{
				m_btnLeft.Top = m_lblText.Bottom + 5;
				Width = m_btnLeft.Bottom + 5;
			}
			if( m_btnMiddle.Visible && m_btnMiddle.Top < m_lblText.Bottom )
			{
				m_btnMiddle.Top = m_lblText.Bottom + 5;
				Width = m_btnMiddle.Bottom + 5;
			}
			if( m_btnRight.Visible && m_btnRight.Top < m_lblText.Bottom )
			{
				m_btnRight.Top = m_lblText.Bottom + 5;
				Width = m_btnRight.Bottom + 5;
			}
			#endregion
		}	//	InitializeMsgBox
		#endregion


		#region 부모의 자식 MessageBox 검색
		/// <summary>
		/// Scans the parent's owned forms for the first VelverioMsgBox whose caption and message
		/// match. String == compares content, so a null caption matches only null. Returns null
		/// when there is no match.
		/// </summary>
		private static VelverioMsgBox
		FindSameMessageBox( string strCaption, string strMessage, Form pParent )
		{
			int			i;
			VelverioMsgBox	pMsgBox			= null;


			Form[] pForms;
			Form pForm;
			pForms = null;
			pForm = null;

			pForms = pParent.OwnedForms;
			for( i = 0 ; i < pForms.Length ; i++ )
			{
				pForm = pForms[i];
				pMsgBox = pForm as VelverioMsgBox;
				if( pMsgBox != null
					&& pMsgBox.Caption == strCaption
					&& pMsgBox.Message == strMessage )
				{
					return pMsgBox;
				}
			}	

			return null;
		}	//	FindSameMessageBox
		#endregion
		#endregion

		#region 윈도 컨트롤
		/// <summary>
		/// Shows the bitmap made from the chosen system icon, or nothing for MessageBoxIcon.None.
		/// </summary>
		private System.Windows.Forms.PictureBox m_icon;
		private System.Windows.Forms.Label m_lblText;
		private VelverioShadeButton m_btnLeft;
		private VelverioShadeButton m_btnMiddle;
		private VelverioShadeButton m_btnRight;
		/// <summary>
		/// Ticks every 1000 ms, and is started only when a countdown is set.
		/// </summary>
		private System.Windows.Forms.Timer m_timer;
		/// <summary>
		/// Shows the remaining seconds. It is hidden when there is no countdown.
		/// </summary>
		private System.Windows.Forms.Label m_lblTimer;
		#endregion

		#region 윈도 폼 요소 개체
		private System.Windows.Forms.Panel m_panel;
		private System.ComponentModel.IContainer components;
		#endregion

		#region private 멤버 변수
		/// <summary>
		/// Compared by FindSameMessageBox when searching for duplicates.
		/// </summary>
		private string m_strCaption;					//	타이틀
		private string m_strText;						//	메세지 텍스트
		private bool m_bMoving;
		private Point m_point0;
		/// <summary>
		/// Display time in milliseconds; 0 means the box never closes on its own.
		/// </summary>
		private uint m_iTime;							//	디스플레이 시간
		/// <summary>
		/// Elapsed milliseconds. It grows by 1000 per tick and is set back to 0 by ResetTime.
		/// </summary>
		private uint m_iCurTime;						//	현재 시간
		private DialogResult m_eResult;
		/// <summary>
		/// Chooses both the layout in InitializeMsgBox and the result each button click returns.
		/// </summary>
		private MessageBoxButtons m_eButtons;			//	버튼 종류
		private MessageBoxIcon m_eIcon;					//	아이콘 종류
		/// <summary>
		/// The reference is fixed at construction, and its contents are filled in by
		/// InitializeMsgBox.
		/// </summary>
		private readonly s_DlgLayout m_DlgLayout = new s_DlgLayout();	//	다이얼로그의 레이아웃
		#endregion
	}	//	VelverioMsgBox
}	//	namespace WinFormEx
