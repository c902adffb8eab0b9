/*
 * Turns event notifications in the ONVIF schema into EventMessage objects, and supplies the topic
 * and item helpers around them. BuildEventMessage parses the topic text with ParseFullTopic, which
 * resolves each prefix to a namespace through FindTopicNS over the device's topic tree in
 * epInfo.Topics. It then reads the Source, Key and Data children with ReadMultipleItemElement.
 * GetAllEventFullTopics walks the same tree through the recursive AddFullTopics to list every
 * complete topic chain, and DetermineEventMessageKindByTopic classifies one chain. The equality
 * helpers share one null rule: two nulls are equal, and a single null is unequal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using OnvifWcfLib.Event;

internal unsafe partial class Module1
{
	/// <summary>
	/// Produces "Name=Value"; for example, Name "State" and Value "true" give "State=true".
	/// </summary>
	internal static string GetSimpleItemString(SimpleItem si)
	{
		string text = si.Name + "=" + si.Value;
		return text;
	}

	/// <summary>
	/// A null item set prints as an empty string, so log lines still build.
	/// </summary>
	internal static string GetMultipleItemPresentation(MultipleItem data)
	{
		if (data != null)
		{
			return data.GetItemPresentation();
		}
		return "";
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AreTopicListsEqual(TopicsPath ts1, TopicsPath ts2)
	{
		// Compares position by position on Namespace and Name only, so segments that differ only
		// in Prefix still count as equal.
		if (ts1.Count != ts2.Count)
		{
			return false;
		}
		for (int i = 0; i < ts1.Count; i++)
		{
			MessageTopic messageTopic = ts1[i];
			MessageTopic messageTopic2 = ts2[i];
			if (messageTopic.Namespace != messageTopic2.Namespace || messageTopic.Name != messageTopic2.Name)
			{
				return false;
			}
		}
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsMultipleItemNamedOf(MultipleItem item, List<string> name)
	{
		// With both arguments null the result is true; a null item with a non-null list gives
		// false; otherwise IsNamedOf decides.
		if (item != null || name != null)
		{
			if (item == null || !item.IsNamedOf(name))
			{
				return false;
			}
		}
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AreSimpleItemsEqual(ValueType s1, ValueType s2)
	{
		// The boxed values are cast to SimpleItem, so passing any other value type throws
		// InvalidCastException.
		if (s1 != null || s2 != null)
		{
			if (s1 == null || s2 == null || !(((SimpleItem)s1).Name == ((SimpleItem)s2).Name) || !(((SimpleItem)s1).Value == ((SimpleItem)s2).Value))
			{
				return false;
			}
		}
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AreMultipleItemsEqual(MultipleItem s1, MultipleItem s2)
	{
		if (s1 != null || s2 != null)
		{
			if (s1 == null || s2 == null || !s1.EqualsTo(s2))
			{
				return false;
			}
		}
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AreMultipleStringsEqual(List<string> s1, List<string> s2)
	{
		// Order-sensitive: ["a","b"] and ["b","a"] are unequal.
		if (s1 == null && s2 == null)
		{
			return true;
		}
		if (s1 == null && s2 != null || s1 != null && s2 == null)
		{
			return false;
		}
		int num = s1.Count;
		if (num != s2.Count)
		{
			return false;
		}
		for (int i = 0; i < num; i++)
		{
			if (s1[i] != s2[i])
			{
				return false;
			}
		}
		return true;
	}

	internal static MultipleItem ReadMultipleItemElement(XmlNode multipleItemElem)
	{
		MultipleItem multipleItem = new MultipleItem();
		// Only element children become items; text and comment nodes are skipped, and each item
		// keeps the child's Name and Value attributes.
		foreach (XmlNode xmlNode in multipleItemElem)
		{
			XmlElement xmlElement = xmlNode as XmlElement;
			if (xmlElement != null)
			{
				string text2 = xmlElement.GetAttribute("Name", "");
				string text = xmlElement.GetAttribute("Value", "");
				if (text2 != null && text != null)
				{
					SimpleItem simpleItem = new SimpleItem(text2, text);
					multipleItem.Add(simpleItem);
				}
			}
		}
		return multipleItem;
	}

	internal static void ResetEventState(EventMessageHandler* handler)
	{
		// Reads the 32-bit value at byte offset 8 of the handler as a GCHandle to a producer list
		// and empties that list. It then stores the QSR_GetTickCount result as 64 bits at offset
		// 24 and zeroes the byte at offset 32.
		IntPtr handle = new IntPtr(*(int*)((byte*)handler + 8));
		IList<MessageProducer> timeEpisode = (IList<MessageProducer>)GCHandle.FromIntPtr(handle).Target;
		if (timeEpisode.Count > 0)
		{
			timeEpisode.Clear();
		}
		*(long*)((byte*)handler + 24) = (long)QSR_GetTickCount();
		*(sbyte*)((byte*)handler + 32) = 0;
	}

	internal static void LogProducerRI(MessageProducer msgOrigin, s_DebugEntity* pDbg)
	{
		string topic = "";
		// Each segment is written as "prefix:name/", with the prefix only when a namespace is set;
		// Device then IO under prefix tns1 gives "tns1:Device/tns1:IO/".
		foreach (MessageTopic messageTopic in msgOrigin.TopicPath)
		{
			string arg;
			if (!string.IsNullOrEmpty(messageTopic.Namespace))
			{
				arg = messageTopic.Prefix + ":";
			}
			else
			{
				arg = string.Empty;
			}
			topic = topic + arg + messageTopic.Name + "/";
		}
		string text = "@@@ Producer:\n";
		text += string.Format(" --- Topic: {0};\n", topic);
		if (msgOrigin.Source != null)
		{
			text = text + " --- Source: " + GetMultipleItemPresentation(msgOrigin.Source) + "\n";
		}
		if (msgOrigin.Key != null)
		{
			text = text + " --- Key: " + GetMultipleItemPresentation(msgOrigin.Key) + "\n";
		}
		if (msgOrigin.DataName != null)
		{
			text = text + " --- DataName: " + string.Join(";", (IEnumerable<string>)msgOrigin.DataName) + "\n";
		}
		// Level 32, then the fields at offsets 0, 4 and 8 of the debug entity and the address at
		// offset 12, are passed as they stand.
		ODS_BASIC(32u, text, *(int*)pDbg, (uint)(*(int*)((byte*)pDbg + 4)), *(int*)((byte*)pDbg + 8), (sbyte*)((byte*)pDbg + 12));
	}

	internal static string FindTopicNSInsideElement(XmlElement topicElem, string topicPrefix)
	{
		// Depth-first search that checks the element itself before its children; the first match
		// wins, and MessageDescription subtrees are never searched.
		if (topicElem.LocalName == "MessageDescription")
		{
			return null;
		}
		if (topicElem.Prefix == topicPrefix)
		{
			return topicElem.NamespaceURI;
		}
		foreach (XmlElement xmlElement in topicElem.ChildNodes.OfType<XmlElement>())
		{
			string text = FindTopicNSInsideElement(xmlElement, topicPrefix);
			if (text != null)
			{
				return text;
			}
		}
		return null;
	}

	internal static string FindTopicNS(EventPropertiesInfo epInfo, string topicPrefix)
	{
		// Root topics are tried in array order; null means no element in the tree uses this
		// prefix.
		XmlElement[] topics = epInfo.Topics;
		for (int i = 0; i < topics.Length; i++)
		{
			XmlElement xmlElement = topics[i];
			string text = FindTopicNSInsideElement(xmlElement, topicPrefix);
			if (text != null)
			{
				return text;
			}
		}
		return null;
	}

	internal static void AddFullTopics(XmlElement topicElem, TopicsPath accumulatedChain, List<TopicsPath> fullTopicsList)
	{
		// A MessageDescription marks a leaf, so the chain built so far becomes one full topic,
		// e.g. Device>IO>Port>MessageDescription yields Device/IO/Port. Branches without such a
		// leaf add nothing.
		if (topicElem.LocalName == "MessageDescription")
		{
			if (accumulatedChain.Count > 0)
			{
				fullTopicsList.Add(accumulatedChain);
			}
			return;
		}
		MessageTopic messageTopic = new MessageTopic(topicElem.NamespaceURI, topicElem.Prefix, topicElem.LocalName);
		// Children get the path returned by Add, not accumulatedChain, so each level extends its
		// own chain.
		TopicsPath topicsPath = accumulatedChain.Add(messageTopic);
		foreach (XmlElement xmlElement in topicElem.ChildNodes.OfType<XmlElement>())
		{
			AddFullTopics(xmlElement, topicsPath, fullTopicsList);
		}
	}

	internal static IEnumerable<TopicsPath> GetAllEventFullTopics(EventPropertiesInfo info)
	{
		// Every root starts its walk from the same empty path.
		List<TopicsPath> list = new List<TopicsPath>();
		TopicsPath topicsPath = new TopicsPath();
		XmlElement[] topics = info.Topics;
		for (int i = 0; i < topics.Length; i++)
		{
			XmlElement xmlElement = topics[i];
			AddFullTopics(xmlElement, topicsPath, list);
		}
		return list;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsTopicOfNames1(TopicsPath topicsPath, params string[] names)
	{
		// Prefix match on names only: Device/IO/Port/State matches {"Device","IO","Port"}, but
		// Device/IO does not.
		if (topicsPath.Count < names.Length)
		{
			return false;
		}
		for (int i = 0; i < names.Length; i++)
		{
			if (topicsPath[i].Name != names[i])
			{
				return false;
			}
		}
		return true;
	}

	internal static EventMessageKind DetermineEventMessageKindByTopic(TopicsPath fullTopic)
	{
		// Check order decides the result. Exact leading-name matches come first, then substring
		// tests over all segments, in the order DigitalInput, then Motion or LineDetector, then
		// Tamper or GlobalSceneChange; a topic with both a Motion and a Tamper segment yields
		// Motion.
		string[] array = new string[2] { "VideoAnalitics", "MotionDetection" };
		if (IsTopicOfNames1(fullTopic, array))
		{
			return EventMessageKind.Motion;
		}
		array = new string[2] { "VideoEncoder", "Connections" };
		if (IsTopicOfNames1(fullTopic, array))
		{
			return EventMessageKind.VideoEncoderConnections;
		}
		array = new string[2] { "UserAlarm", "AlarmIN" };
		if (IsTopicOfNames1(fullTopic, array))
		{
			return EventMessageKind.Sensor;
		}
		string[] array2 = new string[3] { "Device", "IO", "Port" };
		if (IsTopicOfNames1(fullTopic, array2))
		{
			return EventMessageKind.Sensor;
		}
		array2 = new string[3] { "Device", "IO", "VirtualPort" };
		if (IsTopicOfNames1(fullTopic, array2))
		{
			return EventMessageKind.Sensor;
		}
		foreach (MessageTopic item in fullTopic)
		{
			if (ContainsAnyCased(item.Name, "DigitalInput"))
			{
				return EventMessageKind.Sensor;
			}
		}
		foreach (MessageTopic item2 in fullTopic)
		{
			if (ContainsAnyCased(item2.Name, "Motion") || ContainsAnyCased(item2.Name, "LineDetector"))
			{
				return EventMessageKind.Motion;
			}
		}
		foreach (MessageTopic item3 in fullTopic)
		{
			if (ContainsAnyCased(item3.Name, "Tamper") || ContainsAnyCased(item3.Name, "GlobalSceneChange"))
			{
				return EventMessageKind.Tampering;
			}
		}
		return EventMessageKind.Unknown;
	}

	internal static TopicsPath ParseFullTopic(string fullTopic, EventPropertiesInfo epInfo)
	{
		string prefix = string.Empty;
		string ns = string.Empty;
		// Splits on every '/' and then at the first ':' only; "tns1:Device/Trigger" gives
		// tns1-qualified Device plus an unqualified Trigger with empty namespace and prefix. An
		// unresolved prefix doubles as its own namespace. A null topic yields an empty path.
		char[] array = new char[1] { '/' };
		char[] array2 = new char[1] { ':' };
		List<MessageTopic> list = new List<MessageTopic>();
		if (fullTopic != null)
		{
			string[] array3 = fullTopic.Split(array);
			foreach (string text2 in array3)
			{
				MessageTopic messageTopic;
				string[] array5 = text2.Split(array2, 2);
				if (array5.Length > 1)
				{
					string text3 = array5[0];
					string text4 = FindTopicNS(epInfo, text3) ?? text3;
					messageTopic = new MessageTopic(text4, text3, array5[1]);
				}
				else
				{
					messageTopic = new MessageTopic(ns, prefix, text2);
				}
				list.Add(messageTopic);
			}
		}
		return new TopicsPath((IEnumerable<MessageTopic>)list);
	}

	internal static EventMessage BuildEventMessage(NotificationMessageHolderType notificationMessage, EventPropertiesInfo epInfo, s_DebugEntity* pDbg)
	{
		// Expects the first Topic node to be XmlText; any other node type makes the cast yield
		// null and reading Value throws.
		XmlNode topicNode = notificationMessage.Topic.Any[0];
		string text = (topicNode as XmlText).Value;
		TopicsPath tp = ParseFullTopic(text, epInfo);
		XmlElement xmlElement4 = notificationMessage.Message;
		// The topic is parsed before this check so the log line can show it.
		if (xmlElement4 == null)
		{
			ODS_BASIC(32u, string.Format("FromNotificationMessage - NULL Message.Topic: {0};\n", text), *(int*)pDbg, (uint)(*(int*)((byte*)pDbg + 4)), *(int*)((byte*)pDbg + 8), (sbyte*)((byte*)pDbg + 12));
			return null;
		}
		string text2 = null;
		string text3 = null;
		if (xmlElement4.HasAttribute("PropertyOperation"))
		{
			text2 = xmlElement4.GetAttribute("PropertyOperation");
		}
		if (xmlElement4.HasAttribute("UtcTime"))
		{
			text3 = xmlElement4.GetAttribute("UtcTime");
		}
		// Children are matched by local name in the ONVIF schema namespace; a missing child leaves
		// that item set null.
		XmlElement xmlElement = xmlElement4["Source", "http://www.onvif.org/ver10/schema"];
		MultipleItem multipleItem = ((xmlElement != null) ? ReadMultipleItemElement(xmlElement) : null);
		XmlElement xmlElement3 = xmlElement4["Key", "http://www.onvif.org/ver10/schema"];
		MultipleItem multipleItem2 = ((xmlElement3 != null) ? ReadMultipleItemElement(xmlElement3) : null);
		XmlElement xmlElement2 = xmlElement4["Data", "http://www.onvif.org/ver10/schema"];
		MultipleItem multipleItem3 = ((xmlElement2 != null) ? ReadMultipleItemElement(xmlElement2) : null);
		DateTime dt;
		// UtcTime is parsed as UTC, and a malformed value throws FormatException; without the
		// attribute the current UTC time is used.
		if (text3 != null)
		{
			dt = XmlConvert.ToDateTime(text3, XmlDateTimeSerializationMode.Utc);
		}
		else
		{
			dt = DateTime.UtcNow;
		}
		// PropertyOperation passes through as raw text, or null when absent.
		return new EventMessage(tp, dt, text2, multipleItem, multipleItem2, multipleItem3);
	}
}
