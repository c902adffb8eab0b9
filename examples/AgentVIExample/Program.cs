using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

// Does the analytics agent's part around AgentVIHelper: a wrapper that holds the sensor name table
// (a GCHandle kept as an int at byte 20), the sensor rule table built from rules.xml (or the file
// named by the first argument), and each rule's alarm type and sensor.
internal static class Program
{
    private static unsafe int Main(string[] args)
    {
        Dictionary<int, string> sensorNames = new Dictionary<int, string> { { 1, "Entrance" }, { 2, "Parking" }, { 3, "Lobby" }, { 4, "Loading bay" } };
        GCHandle sensorNamesHandle = GCHandle.Alloc(sensorNames);
        CqaAgentVIWrapper wrapper = default(CqaAgentVIWrapper);
        *(int*)((byte*)&wrapper + 20) = (int)GCHandle.ToIntPtr(sensorNamesHandle);

        string path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rules.xml");
        Dictionary<uint, Guid> sensorRules = new Dictionary<uint, Guid>();
        AgentVIHelper.BuildSensorRuleTable(sensorRules, File.ReadAllText(path));
        foreach (KeyValuePair<uint, Guid> rule in sensorRules)
        {
            e_QS_AlarmType alarmType = AgentVIHelper.GetAlarmType(null, rule.Value, "", null);
            Console.WriteLine("rule {0}: alarm type {1}, sensor {2} ({3})", rule.Value, alarmType, rule.Key, AgentVIHelper.GetSensorName(&wrapper, rule.Key));
        }

        sensorNamesHandle.Free();
        return 0;
    }
}
