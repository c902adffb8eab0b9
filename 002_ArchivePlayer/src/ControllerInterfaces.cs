/*
 * Declares the kinds of request a video area can receive, and two contracts. One is for a playback
 * controller that adds and removes devices together with an assistant site's address, type, ID and
 * database details, and that requests frame steps, play, stop and seeks, each returning an
 * MqsResult. The other starts and stops a wait animation.
 */
using System;
using System.Collections.Generic;

using DalvaTo;

namespace ArchivePlayer
{    
    public enum VideoAreaRequestType
    {
        ActivatePlaybacks,
        DeactivatePlaybacks,
        RemoveActivePlaybacks,

        MovePlaybacks,
        MovePlaybacksToTime,

        StartPlay,
        StopPlay,

        GetPlaybackLimits,

        ActivateBookmarksRecordSet,
        DeactivateBookmarksRecordSet,
    }

    public interface IPlaybackController
    {        
        MqsResult AddPlaybackDevice(CapDeviceInfo devInfo, System.Net.IPAddress AssistantSiteIp, MqsSiteType AssistantSiteType, MqsSiteID AssistantSiteId, MqsDBInformation dbInfo);
        MqsResult AddPlaybackDevices(List<CapDeviceInfo> devices, System.Net.IPAddress AssistantSiteIp, MqsSiteType AssistantSiteType, MqsSiteID AssistantSiteId, MqsDBInformation dbInfo);
        MqsResult RemovePlaybackDevice(CapDeviceInfo devInfo);
        MqsResult RequestGetNextFrame();
        MqsResult RequestGetPreviousFrame();
        /// <summary>
        /// The step-and-speed pair has the same shape as the one CapVideoWindow.DrawPlaybackSpeed
        /// turns into icons.
        /// </summary>
        MqsResult RequestPlay(int nPlayStep, uint nSpeedPercent);
        MqsResult RequestStopPlay();
        MqsResult RequestMovePlaybackToTime(DateTime time);
    }

    public interface IWaitAnimation
    {
        bool StartWaitAnimation();
        bool StopWaitAnimation();
    }
}
