namespace ApiWinFormsBase
{
	public partial class CqwSiteTree
	{
		/// <summary>Terminates the tree as Terminate does; true when the tree was loaded, so OnSiteTreeTerminated follows.</summary>
		public unsafe bool TerminateStarted()
		{
			if (m_pCqxSiteTree == null)
				return false;
			Terminate();
			return true;
		}
	}
}
