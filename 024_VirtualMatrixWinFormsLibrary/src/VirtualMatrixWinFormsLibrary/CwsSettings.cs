namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The VMC's settings service. The built callers (LayoutSettingsControl) only create it; the
    /// layout itself goes through the VMC's settings face (CqsRemoteDBSettingsManager).
    /// </summary>
    public partial class CwsSettings
    {
    }
}
