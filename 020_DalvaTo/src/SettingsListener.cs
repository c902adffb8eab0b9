namespace DalvaTo
{
    public partial class SettingsListener : ReplyManager
    {
    }
}
