namespace DalvaTo
{
    // NOTE:
    // One device of a device group: its address and name.
    public class MqsGroupDeviceItem
    {
        public MqsDeviceAddress deviceAddress;
        public string name;

        public MqsGroupDeviceItem(MqsDeviceAddress devAddr, string devName)
        {
            deviceAddress = devAddr;
            name = devName;
        }
    }
}
