global using Onvif;
using System;
using System.Collections.Generic;
using OnvifWcfLib;
using OnvifWcfLib.Imaging;

// The driver's managed types that its files name and that were not in the tree, written from their callers.

/// <summary>One command of a command runner; Execute runs it and returns its result.</summary>
interface IQsrCommand
{
    e_QSR_RESULT Execute();
}

/// <summary>One level of an event topic path: namespace URI, prefix and local name.</summary>
class MessageTopic
{
    public readonly string Namespace;
    public readonly string Prefix;
    public readonly string Name;

    public MessageTopic(string ns, string prefix, string name)
    {
        Namespace = ns;
        Prefix = prefix;
        Name = name;
    }
}

/// <summary>What an event message tells of, as DetermineEventMessageKindByTopic reads it from its topic.</summary>
enum EventMessageKind
{
    Unknown,
    Motion,
    VideoEncoderConnections,
    Sensor,
    Tampering,
}

/// <summary>The message descriptions that a GetEventProperties response holds.</summary>
class GetEventPropertiesData
{
    public readonly List<MessageSignature> Signatures;

    public GetEventPropertiesData(List<MessageSignature> signatures)
    {
        Signatures = signatures;
    }
}

namespace Onvif
{
    /// <summary>The lock object that serialises the PTZ commands sent to one device: the client it is for.</summary>
    class PtrLocker
    {
        public readonly IntPtr Client;

        public PtrLocker(IntPtr client)
        {
            Client = client;
        }
    }

    delegate void MoveFocusCaller(string uri, string videoSourceToken, FocusMove focusMove, WcfCredentials wcfCredentials);
    delegate void StopFocusCaller(string uri, string videoSourceToken, WcfCredentials wcfCredentials);
    delegate void SetImagingSettingsCaller(string uri, string videoSourceToken, ImagingSettings20 mySettings, WcfCredentials wcfCredentials);
}

/// <summary>Two values held together, as the XML diff pairs an old attribute with its new one.</summary>
class MyPair<T1, T2>
{
    public readonly T1 First;
    public readonly T2 Second;

    public MyPair(T1 first, T2 second)
    {
        First = first;
        Second = second;
    }
}
