namespace ApiWinFormsBase
{
    /// <summary>
    /// Helpers over the SDK's settings objects for the library's settings controls.
    /// </summary>
    public static class ApiExternalSettings
    {
        public static unsafe void DeleteSettings(CqxSettings* pSettings)
        {
            Module1.DeleteSettings(pSettings);
        }
    }
}
