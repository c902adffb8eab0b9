/*
 * Checks that GetXmlDocDifference reports attributes that are new or changed between two documents
 * and leaves out attributes that did not change.
 */
using System.Xml;
using Xunit;

public class XmlDifferenceTests
{
    static XmlDocument Load(string xml)
    {
        var doc = new XmlDocument();
        doc.LoadXml(xml);
        return doc;
    }

    [Fact]
    public void GetXmlDocDifference_ListsAddedAndChangedAttributes()
    {
        XmlDocument diff = Client.Module1.GetXmlDocDifference(Load("<Cfg a=\"1\" b=\"2\" />"), Load("<Cfg a=\"1\" b=\"3\" c=\"4\" />"));

        // Attribute a is unchanged and absent from the result.
        Assert.Equal("<Update><AddedAttrs c=\"4\" /><ChangedAttrs><b Old=\"2\" New=\"3\" /></ChangedAttrs></Update>", diff.OuterXml);
    }
}
