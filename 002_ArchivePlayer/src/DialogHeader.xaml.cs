/*
 * A WPF dialog header that exposes its title and description text blocks as string properties and
 * lets the user drag the enclosing window by pressing the left button on the header.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ArchivePlayer
{
    public partial class CapDialogHeader : UserControl
    {
        #region Constructor
        public CapDialogHeader()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Public Methods
        public string Title
        {
            get { return m_txtTitle.Text; }
            set { m_txtTitle.Text = value; }
        }

        public string Description
        {
            get { return m_txtDescription.Text; }
            set { m_txtDescription.Text = value; }
        }
        #endregion Public Methods

        #region Override Methods
        /// <summary>
        /// WPF's DragMove only works while the left button is down, which is why it is called from
        /// this handler. The null check covers a header not hosted in a Window.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            Window ParentWindow = CapUtil.FindParentWindow(this);
            if ( ParentWindow != null )
                ParentWindow.DragMove();
        }
        #endregion Override Methods
    }
}
