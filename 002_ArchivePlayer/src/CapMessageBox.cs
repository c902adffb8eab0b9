/*
 * Shows a modal WPF dialog in place of the stock message box. A static Show overload builds an
 * instance, and the constructor stores text, caption, button set, icon and countdown, then calls
 * InitializeMessageBox. InitializeMessageBox fills the header, label, icon host and buttons from
 * those fields, and may start a one-second timer. ShowDialog blocks until a button click or the
 * timer closes the window, then Show returns the stored result. Each button carries its
 * MessageBoxResult in Tag, so one click handler serves every button layout, and a window closed
 * any other way returns the Cancel default.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace ArchivePlayer
{
    public partial class CapMessageBox : Window
    {
        private string            m_sText;
        private string            m_sCaption;
        private MessageBoxButton  m_eButton;
        private MessageBoxResult  m_eResult;
        private MessageBoxImage   m_eImage;
        /// <summary>
        /// Remaining countdown in milliseconds: the label shows it divided by 1000, each one-second
        /// tick subtracts 1000, and zero means no countdown.
        /// </summary>
        private uint              m_nTime;
        /// <summary>
        /// Windows Forms timer, created only when a countdown is requested; its Tick is raised
        /// through the creating thread's message loop, so OnTimerTick runs on the UI thread and may
        /// update controls and close the window.
        /// </summary>
        private System.Windows.Forms.Timer m_Timer;

        private CapMessageBox(string sText, string sCaption, MessageBoxButton eButton)
        {
            // InitializeComponent creates the named controls that InitializeMessageBox later
            // writes to, so it must run before that call.
            InitializeComponent();
            
            m_sText     = sText;
            m_sCaption  = sCaption;
            m_eButton   = eButton;
            m_eImage    = MessageBoxImage.None;
            m_nTime     = 0;
            // Cancel is the default result, returned whenever the window closes without a button
            // click, such as through the timer or the title bar.
            m_eResult   = MessageBoxResult.Cancel;

            InitializeMessageBox();
        }
        
        private CapMessageBox(string sText, string sCaption, MessageBoxButton eButton, MessageBoxImage image)
        {
            InitializeComponent();
            
            m_sText     = sText;
            m_sCaption  = sCaption;
            m_eButton   = eButton;
            m_eImage    = image;
            m_nTime     = 0;
            m_eResult   = MessageBoxResult.Cancel;
            InitializeMessageBox();
        }

        /// <summary>
        /// Only constructor that sets a countdown; used by the timed Show overload.
        /// </summary>
        private CapMessageBox(string sText, string sCaption, MessageBoxButton eButton, MessageBoxImage image, uint nTime)
        {
            InitializeComponent();
            
            m_sText     = sText;
            m_sCaption  = sCaption;
            m_eButton   = eButton;
            m_eImage    = image;
            m_nTime     = nTime;
            m_eResult   = MessageBoxResult.Cancel;
            InitializeMessageBox();
        }
        
        /// <summary>
        /// Read by the static Show methods after ShowDialog returns; holds the clicked button's Tag
        /// or the Cancel default.
        /// </summary>
        private MessageBoxResult Result
        {
            get { return m_eResult; }
        }
        
        private void InitializeMessageBox()
        {
            m_DialogHeader.Title = m_sCaption;
            m_DialogHeader.Description = "";

            m_TextLabel.Content = m_sText;
            
            // With no icon the host is collapsed so it takes no space in the layout.
            if(m_eImage == MessageBoxImage.None)
            {
                m_PictureBoxHost.Visibility = Visibility.Collapsed;
            }
            else
            {
                System.Windows.Forms.PictureBox pictureBox = new System.Windows.Forms.PictureBox();
                
                // Error and Stop share Hand's value, Warning shares Exclamation's and Information
                // shares Asterisk's, so these four cases cover every icon the enum defines besides
                // None.
                switch(m_eImage)
                {
                    case MessageBoxImage.Hand:          pictureBox.Image = SystemIcons.Error.ToBitmap();        break;
                    case MessageBoxImage.Exclamation:   pictureBox.Image = SystemIcons.Exclamation.ToBitmap();  break;
                    case MessageBoxImage.Asterisk:      pictureBox.Image = SystemIcons.Information.ToBitmap();  break;
                    case MessageBoxImage.Question:      pictureBox.Image = SystemIcons.Question.ToBitmap();     break;
                }

                // The host only receives a child when one of the system icons was chosen above.
                if(pictureBox.Image != null)
                {
                    this.m_PictureBoxHost.Child = pictureBox;
                }
            }
            
            // Buttons sit left, center and right. A single choice uses only the center button, two
            // choices use the outer pair with center collapsed, and three use all of them. The Tag
            // set on each visible button is what OnMsgBoxButtonClick later returns.
            switch(m_eButton)
            {
                case MessageBoxButton.OK:
                {
                    this.m_btnLeft.Visibility = Visibility.Collapsed;
                    this.m_btnRight.Visibility = Visibility.Collapsed;
                    this.m_btnCenter.Content = "OK";
                    this.m_btnCenter.Tag = MessageBoxResult.OK;
                    
                    break;
                }
                
                case MessageBoxButton.OKCancel:
                {
                    this.m_btnLeft.Content = "OK";
                    this.m_btnLeft.Tag = MessageBoxResult.OK;
                    
                    this.m_btnRight.Content = "Cancel";
                    this.m_btnRight.Tag = MessageBoxResult.Cancel;
                    
                    this.m_btnCenter.Visibility = Visibility.Collapsed;
                    
                    break;
                }

                
                case MessageBoxButton.YesNo:
                {
                    this.m_btnLeft.Content = "Yes";
                    this.m_btnLeft.Tag = MessageBoxResult.Yes;
                    
                    this.m_btnRight.Content = "No";
                    this.m_btnRight.Tag = MessageBoxResult.No;

                    this.m_btnCenter.Visibility = Visibility.Collapsed;
                    
                    break;
                }
                    
                case MessageBoxButton.YesNoCancel:
                {
                    this.m_btnLeft.Content = "Yes";
                    this.m_btnLeft.Tag = MessageBoxResult.Yes;
                    
                    this.m_btnCenter.Content = "No";
                    this.m_btnCenter.Tag = MessageBoxResult.No;

                    this.m_btnRight.Content = "Cancel";
                    this.m_btnRight.Tag = MessageBoxResult.Cancel;

                    break;
                }
            }

            // Example: nTime 2500 shows "2 secs"; ticks leave 1500 ("1 secs"), then 500 ("0
            // secs"), then the third tick clamps to 0 and closes, so a partial second costs a
            // whole extra tick.
            if(m_nTime > 0)
            {
                this.m_TimerLabel.Content = String.Format("{0} secs", m_nTime / 1000);
                m_Timer = new System.Windows.Forms.Timer();
                m_Timer.Interval = 1000;
                m_Timer.Tick += new EventHandler(OnTimerTick);
                m_Timer.Start();
            }
            else
            {
                m_TimerLabel.Visibility = Visibility.Collapsed;
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Clamping below 1000 avoids unsigned wraparound: subtracting 1000 from 500 as a uint
            // would give a huge value instead of zero.
            if(m_nTime < 1000)
                m_nTime = 0;
            else
                m_nTime -= 1000;
            this.m_TimerLabel.Content = String.Format("{0} secs", m_nTime / 1000);
            
            if(m_nTime == 0)
            {
                m_Timer.Stop();
                // Close ends ShowDialog without touching m_eResult, so a timed-out dialog reports
                // Cancel.
                Close();
            }
        }

        /// <summary>
        /// Without an owner the dialog is centered on the screen.
        /// </summary>
        public static MessageBoxResult  Show(string sText, string sCaption, MessageBoxButton eButton)
        {
            CapMessageBox dlg = new CapMessageBox(sText, sCaption, eButton);
            dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            
            dlg.ShowDialog();

            return dlg.Result;
        }

        /// <summary>
        /// Owner is set so CenterOwner can place the dialog over that window.
        /// </summary>
        public static MessageBoxResult Show(string sText, string sCaption, MessageBoxButton eButton, Window owner)
        {
            CapMessageBox dlg = new CapMessageBox(sText, sCaption, eButton);
            
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dlg.Owner = owner;

            dlg.ShowDialog();

            return dlg.Result;
        }
        
        public static MessageBoxResult Show(string sText, string sCaption, MessageBoxButton eButton, MessageBoxImage image)
        {
            CapMessageBox dlg = new CapMessageBox(sText, sCaption, eButton, image);
            
            dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            dlg.ShowActivated = true;
            
            dlg.ShowDialog();

            return dlg.Result;
        }
        
        public static MessageBoxResult Show(string sText, string sCaption, MessageBoxButton eButton, MessageBoxImage image, Window owner)
        {
            CapMessageBox dlg = new CapMessageBox(sText, sCaption, eButton, image);
            
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dlg.Owner = owner;

            dlg.ShowDialog();

            return dlg.Result;
        }
        
        public static MessageBoxResult Show(string sText, string sCaption, MessageBoxButton eButton, MessageBoxImage image, Window owner, bool bTopMost)
        {
            CapMessageBox dlg = new CapMessageBox(sText, sCaption, eButton, image);
            
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dlg.Owner = owner;
            // bTopMost keeps the dialog above other windows that are not topmost.
            dlg.Topmost = bTopMost;

            dlg.ShowDialog();

            return dlg.Result;
        }
        
        /// <summary>
        /// No startup location is set here, so WPF's default placement applies; this is the only
        /// overload that passes a countdown.
        /// </summary>
        public static MessageBoxResult Show(string sText, string sCaption, MessageBoxButton eButton, MessageBoxImage image, uint nTime)
        {
            CapMessageBox dlg = new CapMessageBox(sText, sCaption, eButton, image, nTime);
            
            dlg.ShowDialog();
            
            return dlg.Result;
        }
         
        private void OnMsgBoxButtonClick(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            // Tag holds the MessageBoxResult assigned to this button in InitializeMessageBox, so
            // the cast recovers the user's choice.
            m_eResult = (MessageBoxResult)(btn.Tag);
            
            Close();
        }
    }
}
