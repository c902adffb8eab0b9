namespace DalvaTo
{
    public partial class ReportListener : ReplyManager
    {
    }
}
