/*
 * Holds a device address buffer together with a column and a row, as three public fields with no
 * logic of their own.
 */
namespace VirtualMatrixWinFormsLibrary
{
    using LorraVel.ManagedUtil;

    /// <summary>
    /// Summary description for MonitorCellLocation.
    /// </summary>
    public class MonitorCellLocation
    {
        public MQS_DeviceAddressBuffer  devAddr;
        public int nCol;
        public int nRow;

        public MonitorCellLocation()
        {
        }
    }
}
