/*
 * Holds one string, an export directory, in the "SettingSummary" section of CqwDataRegistry, and
 * loads or saves it under the value name "SettingSummaryPath".
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VirtualMatrixWinFormsLibrary
{
  public class CqwRegistrySettingsSummary : CqwDataRegistry
  {
    public string m_sExportDirectory;

    public CqwRegistrySettingsSummary()
      : base("SettingSummary")
    {
      bool flag = false;
      try
      {
        // Starts as an empty string rather than null, so a save before any load still passes a
        // string.
        this.m_sExportDirectory = "";
        flag = true;
      }
      finally
      {
        if (!flag)
          base.Dispose(true);
      }
    }

    /// <summary>
    /// Runs the base Destructor while disposing, before base.Dispose(true) in the finally block.
    /// </summary>
    private void ReleaseResources() => this.Destructor();

    protected override void LoadDataPrivate() => this.ReadDataPrivate("SettingSummaryPath", ref this.m_sExportDirectory);

    protected override void SaveDataPrivate() => this.WriteDataPrivate("SettingSummaryPath", this.m_sExportDirectory);

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          this.ReleaseResources();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
        base.Dispose(false);
    }
  }
}
