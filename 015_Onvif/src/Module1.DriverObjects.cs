using System;
using System.Xml;
using OnvifWcfLib;
using OnvifWcfLib.Imaging;
using OnvifWcfLib.Ptz;

// The driver's native constructors of the objects that its host creates for a camera (credentials, the
// shared client, the event clients) and the starters of the PTZ and imaging doers, which the host calls;
// their native half was not in the tree.
internal unsafe partial class Module1
{
    /// <summary>UserCredentials: the WS-Security flag at 0, the user name at 4, the password at 32, the clock skew allowed at 60.</summary>
    internal static UserCredentials* InitUserCredentials(UserCredentials* d, sbyte* pszUserName, sbyte* pszPassword, bool bWsSecurity, int maxClockSkewMinutes)
    {
        *(bool*)d = bWsSecurity;
        bfq((std.cz*)((byte*)d + 4), pszUserName);
        bfq((std.cz*)((byte*)d + 32), pszPassword);
        *(int*)((byte*)d + 60) = maxClockSkewMinutes;
        return d;
    }

    /// <summary>A shared pointer to a new WcfOnvifClient, whose count block (uses at 4, weak references at 8, the client at 12) it alone holds.</summary>
    internal static std.jo* InitClientPtr(std.jo* d)
    {
        var rep = (byte*)@new(16);
        var client = (WcfOnvifClient*)@new(16);
        *(int*)(rep + 4) = 1;
        *(int*)(rep + 8) = 1;
        *(int*)(rep + 12) = (int)client;
        cuf(client);
        *(int*)d = (int)client;
        *(int*)((byte*)d + 4) = (int)rep;
        return d;
    }

    /// <summary>A doer's own copy of the shared pointer to the client: the doer deletes it when its command is done.</summary>
    internal static IfpClientProcess* NewClientProcess(std.jo* spClient)
    {
        var p = (std.jo*)@new(8);
        InitClientPtrBase((std.jt*)p);
        AssignClientPtr(p, spClient);
        return (IfpClientProcess*)p;
    }

    internal static EventPropertiesInfoHolder* InitEventPropertiesInfoHolder(EventPropertiesInfoHolder* d)
    {
        InitInfoRoot((fq*)((byte*)d + 4));
        return d;
    }

    /// <summary>A pull-point client of the event service: its credentials, event properties, the debug entity of its messages and its device's limits (0: none).</summary>
    internal static WcfPullPointClient* InitPullPointClient(WcfPullPointClient* d, UserCredentials* credentials, s_DebugEntity* pDbg, int maxTimeoutParamSecs, int maxMessageLimit)
    {
        cov(&d->credentials, credentials);
        InitEventPropertiesInfoHolder(&d->propHolder);
        d->maxEventsCacheSize = pDbg;
        d->maxTimeoutParamSecs = maxTimeoutParamSecs;
        d->maxMessageLimit = maxMessageLimit;
        return d;
    }

    /// <summary>A PTZ performer: its first field is the holder of its "last command wins" runner.</summary>
    internal static OnvifPtzPerformer* InitPtzPerformer(OnvifPtzPerformer* d, string runnerName)
    {
        var holder = (lr*)@new(16);
        InitRunnerRoot((ls*)((byte*)holder + 4));
        SetLastCommandRunner(holder, new PtzLastCommandRunner(runnerName));
        *(lr**)d = holder;
        return d;
    }

    internal static void DestroyPtzPerformer(OnvifPtzPerformer* d)
    {
        DestroyPtzCommandRunnerHolder((PtzCommandRunnerHolder*)*(lr**)d);
        delete(*(lr**)d);
    }

    internal static IAsyncResult BeginPtzContinuousMove(IfpClientProcess* pSpClient, std.cz* sPtzServiceUri, std.cz* sMediaProfileToken, OnvifPtzParam* ptzMoveSpeed, UserCredentials* credentials, int timeoutSeconds)
    {
        // As StartContinuousMove: a negative timeout sends none.
        string timeout = timeoutSeconds >= 0 ? XmlConvert.ToString(TimeSpan.FromSeconds(timeoutSeconds)) : null;
        Action<string, string, PTZSpeed, WcfCredentials, string> caller = new PtzAsyncDoer(pSpClient).DoContinuousMove;
        return caller.BeginInvoke(new string(bff(sPtzServiceUri)), new string(bff(sMediaProfileToken)), BuildPTZSpeed(ptzMoveSpeed), GetWcfCredentials(credentials), timeout, PtzAsyncDoer.OnPtzContinuousMoveCompleted, null);
    }

    internal static IAsyncResult BeginPtzStop(IfpClientProcess* pSpClient, std.cz* sPtzServiceUri, std.cz* sMediaProfileToken, UserCredentials* credentials)
    {
        Action<string, string, WcfCredentials> caller = new PtzAsyncDoer(pSpClient).DoStop;
        return caller.BeginInvoke(new string(bff(sPtzServiceUri)), new string(bff(sMediaProfileToken)), GetWcfCredentials(credentials), PtzAsyncDoer.OnPtzStopCompleted, null);
    }

    internal static IAsyncResult BeginPtzSetPreset(IfpClientProcess* pSpClient, std.cz* sPtzServiceUri, std.cz* sMediaProfileToken, sbyte* pszPresetName, UserCredentials* credentials)
    {
        Action<string, string, string, WcfCredentials> caller = new PtzAsyncDoer(pSpClient).DoSetPreset;
        return caller.BeginInvoke(new string(bff(sPtzServiceUri)), new string(bff(sMediaProfileToken)), new string(pszPresetName), GetWcfCredentials(credentials), PtzAsyncDoer.OnPtzSetPresetCommandCompleted, null);
    }

    internal static IAsyncResult BeginPtzGotoPreset(IfpClientProcess* pSpClient, std.cz* sPtzServiceUri, std.cz* sMediaProfileToken, sbyte* pszPresetName, UserCredentials* credentials)
    {
        Action<string, string, string, WcfCredentials> caller = new PtzAsyncDoer(pSpClient).DoGotoPreset;
        return caller.BeginInvoke(new string(bff(sPtzServiceUri)), new string(bff(sMediaProfileToken)), new string(pszPresetName), GetWcfCredentials(credentials), PtzAsyncDoer.OnPtzGotoPresetCommandCompleted, null);
    }

    internal static IAsyncResult BeginPtzRemovePreset(IfpClientProcess* pSpClient, std.cz* sPtzServiceUri, std.cz* sMediaProfileToken, sbyte* pszPresetName, UserCredentials* credentials)
    {
        Action<string, string, string, WcfCredentials> caller = new PtzAsyncDoer(pSpClient).DoRemovePreset;
        return caller.BeginInvoke(new string(bff(sPtzServiceUri)), new string(bff(sMediaProfileToken)), new string(pszPresetName), GetWcfCredentials(credentials), PtzAsyncDoer.OnPtzRemovePresetCommandCompleted, null);
    }

    /// <summary>A continuous focus move of the video source at speed (negative: nearer).</summary>
    internal static IAsyncResult BeginMoveFocus(IfpClientProcess* pSpClient, std.cz* sImagingServiceUri, std.cz* sVideoSourceToken, float speed, UserCredentials* credentials)
    {
        MoveFocusCaller caller = new ImagingAsyncDoer(pSpClient).DoMoveFocus;
        var focusMove = new FocusMove { Continuous = new ContinuousFocus { Speed = speed } };
        return caller.BeginInvoke(new string(bff(sImagingServiceUri)), new string(bff(sVideoSourceToken)), focusMove, GetWcfCredentials(credentials), ImagingAsyncDoer.OnMoveFocusCompleted, null);
    }

    internal static IAsyncResult BeginStopFocus(IfpClientProcess* pSpClient, std.cz* sImagingServiceUri, std.cz* sVideoSourceToken, UserCredentials* credentials)
    {
        StopFocusCaller caller = new ImagingAsyncDoer(pSpClient).DoStopFocus;
        return caller.BeginInvoke(new string(bff(sImagingServiceUri)), new string(bff(sVideoSourceToken)), GetWcfCredentials(credentials), ImagingAsyncDoer.OnStopFocusCompleted, null);
    }
}
