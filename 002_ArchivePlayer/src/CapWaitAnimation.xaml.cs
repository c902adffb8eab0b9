namespace ArchivePlayer
{
	/// <summary>
	/// The small window that CapWindowBase shows over its owner while a request is pending.
	/// </summary>
	public partial class CapWaitAnimation : System.Windows.Window
	{
		public CapWaitAnimation()
		{
			InitializeComponent();
		}
	}
}
