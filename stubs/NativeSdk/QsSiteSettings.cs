/*
 * Loads the Settings element of the system file once, in the static constructor. Time zones,
 * language files, control drivers and action names become static lists that all sites share. Of
 * then creates one instance per site the first time that site is asked for, under a lock. Each
 * instance copies attribute values and child elements from that same element into its own fields
 * and lists, so a change made to one site stays in memory and reaches neither other sites nor the
 * file. A missing attribute gives an empty string, zero or false, and a missing Settings element
 * gives an empty one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// Stand-in for the settings records that a site serves (time, network, language file, cluster sets,
/// authorization groups and their actions, VMC configuration, controls, schedules): each site starts from the Settings
/// element of the system's data file (SdkSystem.xml, or the file NATIVESDK_SYSTEM names) and keeps its
/// changes in memory. The time zones, language files, actions and control drivers are the system's; the
/// macros are the site's (QsApi.Macros.cs).
/// </summary>
public sealed class QsSiteSettings
{
    public sealed class TimeZoneEntry { public int Id; public string Name; public bool NoDaylight; }
    public sealed class Adapter { public string Name, Ip, Mask, Gateway; public bool Dhcp; }
    public sealed class ClusterCollection { public uint Id; public string Name; public bool Working; }
    public sealed class AuthorizationGroup { public int Nr; public string Name; public HashSet<int> Actions; }
    public sealed class ControlDriver { public string Name; public int Type; public uint Capabilities, Version; }
    public sealed class Control { public string Name, Ip; public uint Interface, BaudRate, ComPort, Address, Port; public bool AutoStart; }
    public sealed class Schedule { public uint Id; public string Macro; public int Type, Data, Week; public TimeSpan From, To; public List<DateTime> Dates = new List<DateTime>(); }

    public static readonly List<TimeZoneEntry> TimeZones = new List<TimeZoneEntry>();
    public static readonly List<string> LanguageFiles = new List<string>();
    public static readonly List<ControlDriver> Drivers = new List<ControlDriver>();
    public static readonly SortedDictionary<int, string> Actions = new SortedDictionary<int, string>();

    public TimeSpan ClockOffset;
    public int TimeZoneId;
    public bool Daylight;
    public string NucleusIp, NucleusDns;
    public bool UseDns, SyncTime;
    public List<Adapter> Adapters = new List<Adapter>();
    public int CurrentAdapter;
    public int LanguageFile;
    public List<ClusterCollection> Collections = new List<ClusterCollection>();
    public List<AuthorizationGroup> Groups = new List<AuthorizationGroup>();
    public string VmcConfigurationXml;
    public List<Control> Controls = new List<Control>();
    public List<Schedule> Schedules = new List<Schedule>();
    public int SchedulerState;

    private static readonly XElement s_settings;
    private static readonly Dictionary<QsSystem.QsSite, QsSiteSettings> s_sites = new Dictionary<QsSystem.QsSite, QsSiteSettings>();

    static QsSiteSettings()
    {
        string path = Environment.GetEnvironmentVariable("NATIVESDK_SYSTEM");
        if (string.IsNullOrEmpty(path))
            path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(QsSiteSettings).Assembly.CodeBase).LocalPath), "SdkSystem.xml");
        s_settings = XDocument.Load(path).Root.Element("Settings") ?? new XElement("Settings");
        foreach (XElement e in s_settings.Elements("TimeZone"))
            TimeZones.Add(new TimeZoneEntry { Id = I(e, "id"), Name = A(e, "name"), NoDaylight = B(e, "noDaylight") });
        foreach (XElement e in s_settings.Elements("LanguageFile"))
            LanguageFiles.Add(A(e, "name"));
        foreach (XElement e in s_settings.Elements("ControlDriver"))
            Drivers.Add(new ControlDriver { Name = A(e, "name"), Type = I(e, "type"), Capabilities = (uint)I(e, "capabilities"), Version = (uint)I(e, "version") });
        foreach (XElement e in s_settings.Elements("Action"))
            Actions[I(e, "type")] = A(e, "name");
    }

    private static string A(XElement e, string name, string def = "") { return (string)e.Attribute(name) ?? def; }
    private static int I(XElement e, string name) { return (int?)e.Attribute(name) ?? 0; }
    private static bool B(XElement e, string name) { return (bool?)e.Attribute(name) ?? false; }

    /// <summary>The site's records, made from the system's Settings the first time they are asked.</summary>
    public static QsSiteSettings Of(QsSystem.QsSite site)
    {
        lock (s_sites)
        {
            QsSiteSettings settings;
            if (!s_sites.TryGetValue(site, out settings))
                s_sites[site] = settings = new QsSiteSettings(s_settings);
            return settings;
        }
    }

    private QsSiteSettings(XElement e)
    {
        TimeZoneId = I(e, "timeZone");
        Daylight = B(e, "daylight");
        NucleusIp = A(e, "nucleusIp", "0.0.0.0");
        NucleusDns = A(e, "nucleusDns");
        UseDns = B(e, "useDns");
        SyncTime = B(e, "syncTime");
        LanguageFile = I(e, "languageFile");
        SchedulerState = I(e, "schedulerState");
        foreach (XElement a in e.Elements("Adapter"))
            Adapters.Add(new Adapter { Name = A(a, "name"), Dhcp = B(a, "dhcp"), Ip = A(a, "ip"), Mask = A(a, "mask"), Gateway = A(a, "gateway") });
        foreach (XElement c in e.Elements("ClusterCollection"))
            Collections.Add(new ClusterCollection { Id = (uint)I(c, "id"), Name = A(c, "name"), Working = B(c, "working") });
        foreach (XElement g in e.Elements("AuthorizationGroup"))
            Groups.Add(new AuthorizationGroup { Nr = I(g, "nr"), Name = A(g, "name"),
                Actions = new HashSet<int>(A(g, "actions").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse)) });
        foreach (XElement c in e.Elements("Control"))
            Controls.Add(new Control { Name = A(c, "name"), Interface = (uint)I(c, "interface"), Ip = A(c, "ip", "0.0.0.0"), Port = (uint)I(c, "port"),
                BaudRate = (uint)I(c, "baudRate"), ComPort = (uint)I(c, "comPort"), Address = (uint)I(c, "address"), AutoStart = B(c, "autoStart") });
        foreach (XElement s in e.Elements("Schedule"))
            Schedules.Add(new Schedule { Id = (uint)I(s, "id"), Macro = A(s, "macro"), Type = I(s, "type"), Data = I(s, "data"), Week = I(s, "week"),
                From = TimeSpan.Parse(A(s, "from", "00:00")), To = TimeSpan.Parse(A(s, "to", "00:00")) });
        XElement vmc = e.Element("VmcConfiguration");
        VmcConfigurationXml = vmc == null ? "<VmcConfiguration />" : vmc.ToString(SaveOptions.DisableFormatting);
    }

    /// <summary>The site's clock: the machine's, moved by what the time settings set.</summary>
    public DateTime LocalTime { get { return DateTime.Now + ClockOffset; } }
}
