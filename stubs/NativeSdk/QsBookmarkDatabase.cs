using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

/// <summary>
/// Stand-in for the native SDK's bookmark database of a site: bookmarks kept as XML records
/// (Bookmark elements under one Bookmarks root), the database configuration (its fields, as
/// BookmarksDatabaseField elements), XPath queries over the records, clear, backup to a folder and
/// restore from it. A site's database starts with the bookmarks of the site's recording databases
/// in SdkSystem.xml and with the fields that its BookmarkSettings name.
/// </summary>
public sealed class QsBookmarkDatabase
{
    private static readonly Dictionary<QsSystem.QsSite, QsBookmarkDatabase> s_databases = new Dictionary<QsSystem.QsSite, QsBookmarkDatabase>();

    public readonly QsSystem.QsSite Site;
    public XmlDocument Records = new XmlDocument();
    public string ConfigurationXml;
    public bool Accessible = true;
    private int m_nNextId = 1;

    public const string BackupFileName = "Bookmarks.xml";

    public static QsBookmarkDatabase Of(QsSystem.QsSite site)
    {
        lock (s_databases)
        {
            QsBookmarkDatabase db;
            if (!s_databases.TryGetValue(site, out db))
                s_databases[site] = db = new QsBookmarkDatabase(site);
            return db;
        }
    }

    private QsBookmarkDatabase(QsSystem.QsSite site)
    {
        Site = site;
        Records.LoadXml("<Bookmarks/>");
        XmlDocument settings = new XmlDocument();
        settings.LoadXml(string.IsNullOrEmpty(QsSystem.BookmarkSettingsXml) ? "<BookmarkSettings/>" : QsSystem.BookmarkSettingsXml);
        XmlDocument config = new XmlDocument();
        config.LoadXml("<BookmarksDatabaseConfiguration/>");
        AddField(config, "Text");
        foreach (XmlElement f in settings.DocumentElement.SelectNodes("Field"))
            AddField(config, f.GetAttribute("name"));
        ConfigurationXml = config.OuterXml;
        foreach (QsSystem.Database d in site.Databases)
            foreach (QsSystem.Bookmark b in d.Bookmarks)
                Add(b.Device, b.Time, new Dictionary<string, string> { { "Text", b.Text } });
    }

    private static void AddField(XmlDocument config, string name)
    {
        XmlElement f = config.CreateElement("BookmarksDatabaseField");
        foreach (string[] v in new[] { new[] { "FieldName", name }, new[] { "FieldType", "0" }, new[] { "Searchable", "True" }, new[] { "ShowInList", "True" }, new[] { "ShowInPopup", "True" }, new[] { "Editable", "True" } })
        {
            XmlElement e = config.CreateElement(v[0]);
            e.InnerText = v[1];
            f.AppendChild(e);
        }
        config.DocumentElement.AppendChild(f);
    }

    public static string DeviceAddress(QsSystem.Device d)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}", d.Site.Type, d.Site.Part1, d.Site.Part2, d.Type, d.Id);
    }

    /// <summary>Adds a bookmark of the device at the time with its fields; returns its id.</summary>
    public int Add(QsSystem.Device device, DateTime time, IDictionary<string, string> fields)
    {
        lock (this)
        {
            XmlElement b = Records.CreateElement("Bookmark");
            int id = m_nNextId++;
            long seconds = (long)(time - new DateTime(1970, 1, 1)).TotalSeconds;
            Child(b, "id", id.ToString(CultureInfo.InvariantCulture));
            Child(b, "BookmarkType", "1");
            Child(b, "QS_DeviceAddress", device == null ? "" : DeviceAddress(device));
            Child(b, "DeviceName", device == null ? "" : device.Name);
            Child(b, "SiteName", Site.Name);
            Child(b, "ShortLocalTime", seconds.ToString(CultureInfo.InvariantCulture));
            Child(b, "LocalTime", (seconds * 1000).ToString(CultureInfo.InvariantCulture));
            Child(b, "GMTime", (seconds * 1000).ToString(CultureInfo.InvariantCulture));
            foreach (KeyValuePair<string, string> f in fields)
                Child(b, XmlConvert.EncodeLocalName(f.Key), f.Value);
            Records.DocumentElement.AppendChild(b);
            return id;
        }
    }

    private static void Child(XmlElement parent, string name, string value)
    {
        XmlElement e = parent.OwnerDocument.CreateElement(name);
        e.InnerText = value ?? "";
        parent.AppendChild(e);
    }

    /// <summary>The bookmarks that the XPath query selects, as one Bookmarks document; null when the query is not valid XPath.</summary>
    public string Query(string xpath, out int count)
    {
        lock (this)
        {
            count = 0;
            XmlNodeList nodes;
            try { nodes = Records.DocumentElement.SelectNodes(string.IsNullOrEmpty(xpath) ? "Bookmark" : xpath); }
            catch (System.Xml.XPath.XPathException) { return null; }
            XmlDocument result = new XmlDocument();
            result.LoadXml("<Bookmarks/>");
            foreach (XmlNode n in nodes)
            {
                XmlNode b = n.Name == "Bookmark" ? n : n.SelectSingleNode("ancestor-or-self::Bookmark");
                if (b == null) continue;
                result.DocumentElement.AppendChild(result.ImportNode(b, true));
                count++;
            }
            return result.OuterXml;
        }
    }

    /// <summary>Sets the given bookmark's fields on the bookmark with the id (its id stays); false when no bookmark has the id.</summary>
    public bool Modify(string id, string bookmarkXml)
    {
        lock (this)
        {
            XmlNode old = null;
            foreach (XmlNode b in Records.DocumentElement.SelectNodes("Bookmark"))
                if (b.SelectSingleNode("id") != null && b.SelectSingleNode("id").InnerText == id)
                    old = b;
            if (old == null) return false;
            XmlDocument d = new XmlDocument();
            try { d.LoadXml(bookmarkXml); }
            catch (XmlException) { return false; }
            foreach (XmlNode f in d.DocumentElement.ChildNodes)
            {
                if (f.NodeType != XmlNodeType.Element || f.Name == "id") continue;
                XmlNode mine = old.SelectSingleNode(f.Name);
                if (mine == null) old.AppendChild(Records.ImportNode(f, true));
                else mine.InnerXml = f.InnerXml;
            }
            return true;
        }
    }

    public void Clear()
    {
        lock (this) Records.LoadXml("<Bookmarks/>");
    }

    /// <summary>Writes the records to Bookmarks.xml in the folder; false when the folder does not exist.</summary>
    public bool Backup(string folder)
    {
        if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return false;
        lock (this) Records.Save(Path.Combine(folder, BackupFileName));
        return true;
    }

    /// <summary>Reads the records back from the folder's Bookmarks.xml; false when it holds none.</summary>
    public bool Restore(string folder)
    {
        string file = string.IsNullOrEmpty(folder) ? "" : Path.Combine(folder, BackupFileName);
        if (!File.Exists(file)) return false;
        XmlDocument d = new XmlDocument();
        try { d.Load(file); }
        catch (XmlException) { return false; }
        if (d.DocumentElement.Name != "Bookmarks") return false;
        lock (this) Records = d;
        return true;
    }
}
