/*
 * Checks the event parsing helpers on fixed SOAP texts. PropertiesResponse is a GetEventProperties
 * response with one motion topic under VideoAnalitics, and Message is a single notification's
 * message element. The first test parses the response into signatures, builds an event message
 * from a notification on that topic and matches the two by topic path and source names. The second
 * adds a sibling topic and a comment to the response and checks that every child topic is read,
 * both as signatures and as full topics.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using OnvifWcfLib.Event;
using Xunit;

public class EventTests
{
    /// <summary>
    /// The topic is spelled VideoAnalitics here, and the tests expect exactly that spelling back in
    /// the parsed topic path.
    /// </summary>
    const string PropertiesResponse =
        "<s:Envelope xmlns:s='http://www.w3.org/2003/05/soap-envelope' xmlns:tev='http://www.onvif.org/ver10/events/wsdl'" +
        " xmlns:wstop='http://docs.oasis-open.org/wsn/t-1' xmlns:tns1='http://www.onvif.org/ver10/topics' xmlns:tt='http://www.onvif.org/ver10/schema'>" +
        "<s:Body><tev:GetEventPropertiesResponse><wstop:TopicSet>" +
        "<tns1:VideoAnalitics wstop:topic='true'><tns1:MotionDetection wstop:topic='true'>" +
        "<tt:MessageDescription IsProperty='true'>" +
        "<tt:Source><tt:SimpleItem Name='VideoSourceConfigurationToken' Type='tt:ReferenceToken'/></tt:Source>" +
        "<tt:Data><tt:SimpleItem Name='State' Type='xs:boolean'/></tt:Data>" +
        "</tt:MessageDescription></tns1:MotionDetection></tns1:VideoAnalitics>" +
        "</wstop:TopicSet></tev:GetEventPropertiesResponse></s:Body></s:Envelope>";

    /// <summary>
    /// The message carries a UtcTime, a Changed operation, one source item and one data item, all
    /// checked after BuildEventMessage.
    /// </summary>
    const string Message =
        "<tt:Message xmlns:tt='http://www.onvif.org/ver10/schema' UtcTime='2026-01-02T03:04:05Z' PropertyOperation='Changed'>" +
        "<tt:Source><tt:SimpleItem Name='VideoSourceConfigurationToken' Value='vsc1'/></tt:Source>" +
        "<tt:Data><tt:SimpleItem Name='State' Value='true'/></tt:Data></tt:Message>";

    // The camera's event properties give the motion signature; a notification on its topic becomes an
    // event message of that producer, with each level's prefix resolved through the advertised topic set.
    [Fact]
    public unsafe void MotionNotificationMatchesAdvertisedTopic()
    {
        // A default debug entity on the stack; only its address is passed to the parser.
        s_DebugEntity dbg = default(s_DebugEntity);
        GetEventPropertiesData props = Module1.ReadAndParseGetEventPropertiesResponse(new StringReader(PropertiesResponse), &dbg);
        // Single fails unless exactly one signature is parsed.
        MessageSignature signature = Assert.Single(props.Signatures);
        Assert.Equal(new[] { "VideoAnalitics", "MotionDetection" }, signature.TopicPath.Select(t => t.Name));
        Assert.True(signature.IsProperty);
        Assert.Equal(new List<string> { "VideoSourceConfigurationToken" }, signature.SourceName);
        Assert.Equal(new List<string> { "State" }, signature.DataName);
        Assert.Equal(EventMessageKind.Motion, Module1.DetermineEventMessageKindByTopic(signature.TopicPath));

        var doc = new XmlDocument();
        doc.LoadXml(PropertiesResponse);
        // TopicSet is found by local name and the WS-Topics namespace, whatever prefix the
        // document uses.
        var topicSet = (XmlElement)doc.GetElementsByTagName("TopicSet", "http://docs.oasis-open.org/wsn/t-1")[0];
        // Only element children are kept, so text and comment nodes in the topic set never reach
        // the helpers.
        var info = new EventPropertiesInfo { Topics = topicSet.ChildNodes.OfType<XmlElement>().ToArray() };
        var messageDoc = new XmlDocument();
        messageDoc.LoadXml(Message);
        // The topic expression is a single text node with tns1 prefixes and slashes between the
        // levels.
        var notification = new NotificationMessageHolderType
        {
            Topic = new TopicExpressionType { Any = new XmlNode[] { messageDoc.CreateTextNode("tns1:VideoAnalitics/tns1:MotionDetection") } },
            Message = messageDoc.DocumentElement,
        };

        EventMessage message = Module1.BuildEventMessage(notification, info, &dbg);
        Assert.True(Module1.AreTopicListsEqual(signature.TopicPath, message.Producer.TopicPath));
        Assert.True(Module1.IsMultipleItemNamedOf(message.Producer.Source, signature.SourceName));
        Assert.Equal(new List<string> { "true" }, message.DataValue);
        Assert.Equal("Changed", message.PropertyOperation);
        // The time is compared after ToUniversalTime, so the check holds whatever DateTimeKind the
        // parser returns.
        Assert.Equal(new System.DateTime(2026, 1, 2, 3, 4, 5, System.DateTimeKind.Utc), message.UtcTime.ToUniversalTime());
    }

    // A topic with several child topics gives a signature and a full topic for each; a comment among them is passed over.
    [Fact]
    public unsafe void EachChildTopicOfATopicIsRead()
    {
        // Inserts a comment and a Tamper topic right after MotionDetection, inside the same
        // VideoAnalitics; Tamper's description is not a property and has no source or data.
        string response = PropertiesResponse.Replace("</tns1:MotionDetection>",
            "</tns1:MotionDetection><!-- tamper --><tns1:Tamper wstop:topic='true'><tt:MessageDescription IsProperty='false'/></tns1:Tamper>");
        s_DebugEntity dbg = default(s_DebugEntity);
        GetEventPropertiesData props = Module1.ReadAndParseGetEventPropertiesResponse(new StringReader(response), &dbg);
        // Signatures come out in document order, and the comment gives none.
        Assert.Equal(new[] { "MotionDetection", "Tamper" }, props.Signatures.Select(s => s.TopicPath.Last().Name));

        var doc = new XmlDocument();
        doc.LoadXml(response);
        var topicSet = (XmlElement)doc.GetElementsByTagName("TopicSet", "http://docs.oasis-open.org/wsn/t-1")[0];
        var info = new EventPropertiesInfo { Topics = topicSet.ChildNodes.OfType<XmlElement>().ToArray() };
        // GetAllEventFullTopics gives one full path per leaf topic, in the same order as the
        // signatures.
        Assert.Equal(new[] { "MotionDetection", "Tamper" }, Module1.GetAllEventFullTopics(info).Select(t => t.Last().Name));
    }
}
