// What a keypad socket asks of its listener: the members that KeypadTcpSocket calls.
public interface IKeypadTcpListsnerCallbacks
{
    void SendCommandKeypress(string sIP, string sCommand);
    void RequestPerformPtzAction(uint nMonitorId, uint nRectangle, e_QS_PtzCommand ePtzCommand, uint nParam1, uint nParam2);
}
