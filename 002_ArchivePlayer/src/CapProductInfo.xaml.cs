namespace ArchivePlayer
{
	/// <summary>
	/// The product title strip at the top of the main window; pressing on it drags the window.
	/// </summary>
	public partial class CapProductInfo : System.Windows.Controls.UserControl
	{
		public CapProductInfo()
		{
			InitializeComponent();
		}
	}
}
