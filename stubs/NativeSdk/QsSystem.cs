/*
 * Builds the whole model once, in the static constructor. Load reads users, the Nucleus, the
 * bookmark settings, the sites and then the groups, in that order, because group members are
 * looked up by part1 among the sites already read, and the Nucleus is not among them. Recordings,
 * bookmarks and alarms each point to a device of their own site, matched by type and id, and First
 * throws when none matches. Post queues work and starts a single background worker on first use.
 * Run waits on the same lock, runs the items in queue order and writes any exception to standard
 * error, so the thread keeps running.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

/// <summary>
/// Stand-in for what stands behind the native client SDK: the Nucleus, its sites and recorders,
/// their cameras and microphones, and the databases with their recordings. The system is read
/// from SdkSystem.xml beside this assembly, or from the file that the environment variable
/// NATIVESDK_SYSTEM names. Requests are answered on one worker thread, as the SDK's own
/// communication thread did, through the reply delegates that the caller hands in.
/// </summary>
public static class QsSystem
{
    public sealed class User { public string Name, Password; public uint Id, Priority; public int[] Actions; }
    public sealed class Device
    {
        public QsSite Site; public int Type, Id; public string Name, AdditionalData, MaskingXml; public bool Ptz;
    }
    // A recording's frames are digitally signed; the frame of the second at BadFrame fails its check.
    public sealed class Recording { public Device Device; public DateTime Start, End; public DateTime? BadFrame; }
    public sealed class Bookmark { public Device Device; public DateTime Time; public string Text; }
    public sealed class Database
    {
        public QsSite Site; public string Name, Drive, Path; public bool IsArchive;
        public List<Recording> Recordings = new List<Recording>();
        public List<Bookmark> Bookmarks = new List<Bookmark>();
    }
    public sealed class Drive { public string Path; public int Type; public ulong TotalMB, FreeMB; }
    public sealed class Alarm { public Device Device; public int Type; public uint Value; public DateTime Time; }
    public sealed class AuditRecord { public DateTime Time; public string Dialog, Message; }
    public sealed class QsSite
    {
        public string Name, Ip, AccessUser; public int Type, Part1, Part2, SubType; public uint AccessPort;
        public List<Device> Devices = new List<Device>();
        public List<Database> Databases = new List<Database>();
        public List<Drive> Drives = new List<Drive>();
        public List<Alarm> Alarms = new List<Alarm>();
    }

    public sealed class Group { public string Name; public List<Device> Devices = new List<Device>(); }

    public static readonly List<User> Users = new List<User>();
    public static readonly List<Group> Groups = new List<Group>();
    public static readonly List<QsSite> Sites = new List<QsSite>();
    public static QsSite Nucleus;
    public static string BookmarkSettingsXml;
    /// <summary>The Nucleus's audit log: logins and logouts, as they happen.</summary>
    public static readonly List<AuditRecord> AuditLog = new List<AuditRecord>();

    public static void Audit(string dialog, string message)
    {
        lock (AuditLog) AuditLog.Add(new AuditRecord { Time = DateTime.Now, Dialog = dialog, Message = message });
    }
    public static string LoggedInUser;

    private static readonly object s_lock = new object();
    private static Thread s_worker;
    private static readonly Queue<Action> s_queue = new Queue<Action>();

    static QsSystem()
    {
        string path = Environment.GetEnvironmentVariable("NATIVESDK_SYSTEM");
        if (string.IsNullOrEmpty(path))
            path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(QsSystem).Assembly.CodeBase).LocalPath), "SdkSystem.xml");
        Load(XDocument.Load(path).Root);
    }

    private static string A(XElement e, string name, string def = "") { return (string)e.Attribute(name) ?? def; }
    private static int I(XElement e, string name, int def = 0) { return (int?)e.Attribute(name) ?? def; }

    private static QsSite ReadSite(XElement e)
    {
        var site = new QsSite
        {
            Name = A(e, "name"), Ip = A(e, "ip", "127.0.0.1"), Type = I(e, "type"), Part1 = I(e, "part1"), Part2 = I(e, "part2"),
            SubType = I(e, "subType"), AccessUser = A(e, "accessUser"), AccessPort = (uint)I(e, "accessPort"),
        };
        foreach (XElement d in e.Elements("Device"))
            site.Devices.Add(new Device { Site = site, Type = I(d, "type"), Id = I(d, "id"), Name = A(d, "name"), AdditionalData = A(d, "additionalData"),
                MaskingXml = d.Element("Masking") == null ? "" : d.Element("Masking").ToString(SaveOptions.DisableFormatting), Ptz = (bool?)d.Attribute("ptz") ?? false });
        foreach (XElement d in e.Elements("Drive"))
            site.Drives.Add(new Drive { Path = A(d, "path"), Type = I(d, "type"), TotalMB = (ulong)I(d, "totalMB"), FreeMB = (ulong)I(d, "freeMB") });
        foreach (XElement d in e.Elements("Database"))
        {
            var db = new Database { Site = site, Name = A(d, "name"), Drive = A(d, "drive"), Path = A(d, "path"), IsArchive = (bool?)d.Attribute("archive") ?? false };
            foreach (XElement r in d.Elements("Recording"))
                db.Recordings.Add(new Recording
                {
                    Device = site.Devices.First(x => x.Type == I(r, "type") && x.Id == I(r, "id")),
                    Start = DateTime.Parse(A(r, "start"), CultureInfo.InvariantCulture),
                    End = DateTime.Parse(A(r, "end"), CultureInfo.InvariantCulture),
                    BadFrame = r.Attribute("badFrame") == null ? (DateTime?)null : DateTime.Parse(A(r, "badFrame"), CultureInfo.InvariantCulture),
                });
            foreach (XElement b in d.Elements("Bookmark"))
                db.Bookmarks.Add(new Bookmark
                {
                    Device = site.Devices.First(x => x.Type == I(b, "type") && x.Id == I(b, "id")),
                    Time = DateTime.Parse(A(b, "time"), CultureInfo.InvariantCulture),
                    Text = A(b, "text"),
                });
            site.Databases.Add(db);
        }
        foreach (XElement a in e.Elements("Alarm"))
            site.Alarms.Add(new Alarm
            {
                Device = site.Devices.First(x => x.Type == I(a, "type") && x.Id == I(a, "id")),
                Type = I(a, "alarmType"), Value = (uint)I(a, "value"),
                Time = DateTime.Parse(A(a, "time"), CultureInfo.InvariantCulture),
            });
        return site;
    }

    private static void Load(XElement root)
    {
        foreach (XElement u in root.Elements("User"))
            Users.Add(new User
            {
                Name = A(u, "name"), Password = A(u, "password"), Id = (uint)I(u, "id"), Priority = (uint)I(u, "priority"),
                Actions = A(u, "actions").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray(),
            });
        Nucleus = ReadSite(root.Element("Nucleus"));
        XElement bookmarks = root.Element("BookmarkSettings");
        BookmarkSettingsXml = bookmarks == null ? "" : bookmarks.ToString(SaveOptions.DisableFormatting);
        foreach (XElement s in root.Elements("Site"))
            Sites.Add(ReadSite(s));
        foreach (XElement g in root.Elements("Group"))
        {
            var group = new Group { Name = A(g, "name") };
            foreach (XElement m in g.Elements("Member"))
                group.Devices.Add(Sites.First(x => x.Part1 == I(m, "site")).Devices.First(d => d.Type == I(m, "type") && d.Id == I(m, "id")));
            Groups.Add(group);
        }
    }

    public static QsSite FindSite(int type, int part1, int part2)
    {
        if (Nucleus.Type == type && Nucleus.Part1 == part1 && Nucleus.Part2 == part2) return Nucleus;
        return Sites.FirstOrDefault(s => s.Type == type && s.Part1 == part1 && s.Part2 == part2);
    }

    public static Device FindDevice(int siteType, int part1, int part2, int devType, int devId)
    {
        QsSite site = FindSite(siteType, part1, part2);
        return site == null ? null : site.Devices.FirstOrDefault(d => d.Type == devType && d.Id == devId);
    }

    /// <summary>Queues work for the SDK's worker thread, where every reply and event is raised.</summary>
    public static void Post(Action work)
    {
        lock (s_lock)
        {
            s_queue.Enqueue(work);
            if (s_worker == null)
            {
                s_worker = new Thread(Run) { IsBackground = true, Name = "NativeSdk worker" };
                s_worker.Start();
            }
            Monitor.Pulse(s_lock);
        }
    }

    private static void Run()
    {
        for (;;)
        {
            Action work;
            lock (s_lock)
            {
                while (s_queue.Count == 0) Monitor.Wait(s_lock);
                work = s_queue.Dequeue();
            }
            try { work(); }
            catch (Exception ex) { Console.Error.WriteLine("NativeSdk worker: " + ex); }
        }
    }
}
