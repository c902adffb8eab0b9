/// <summary>
/// Groups the alarm flag, trigger and macro names, logic condition and activation times. Every
/// reference field starts non-null.
/// </summary>
public class BookmarkAlarmAndMacroCondition
{

	public BookmarkAlarmAndMacroCondition()
	{
	}

	public bool bMarkAsAlarm;

	public string sTriggerName = "";

	public BookmarkLogicCondition pLogicCondition = new BookmarkLogicCondition();

	public string sMacroName = "";

	public BookmarkActivationTime[] aActivationTimes = new BookmarkActivationTime[0];
}
