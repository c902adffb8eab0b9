using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// Stand-in for the maps that the system's sites hold (the Map elements of a Site in SdkSystem.xml,
/// or the file that NATIVESDK_SYSTEM names): their names by site.
/// </summary>
public static class QsMaps
{
    private static readonly Dictionary<string, List<string>> s_maps = new Dictionary<string, List<string>>();

    static QsMaps()
    {
        string path = System.Environment.GetEnvironmentVariable("NATIVESDK_SYSTEM");
        if (string.IsNullOrEmpty(path))
            path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new System.Uri(typeof(QsMaps).Assembly.CodeBase).LocalPath), "SdkSystem.xml");
        foreach (XElement site in XDocument.Load(path).Root.Elements("Site"))
            s_maps[(string)site.Attribute("part1") + "." + (string)site.Attribute("part2")] =
                site.Elements("Map").Select(m => (string)m.Attribute("name")).ToList();
    }

    /// <summary>The names of the maps of the site whose ID is "part1.part2".</summary>
    public static IList<string> ForSite(string siteID)
    {
        List<string> maps;
        return s_maps.TryGetValue(siteID, out maps) ? maps : new List<string>();
    }
}
