namespace ApiWinFormsBase
{
  public abstract partial class CqwSettings
  {
    /// <summary>True while the save that ModifyCurrentRecord started was asked to keep the record (and the dialog) open.</summary>
    protected bool IsKeepLocked()
    {
      return m_bKeepLocked;
    }
  }
}
