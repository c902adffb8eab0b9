/// <summary>
/// Stand-in for the state of the native settings object (001's CqxSettings): the session it serves,
/// whether its settings are open (activated), and on which site. The settings requests of
/// QsApi.SiteSettings.cs answer for that site.
/// </summary>
public class QsSettingsSession
{
    public QsApi.RecorderCheck Recorder;
    public bool Active;
    public QsSystem.QsSite Site;
}
