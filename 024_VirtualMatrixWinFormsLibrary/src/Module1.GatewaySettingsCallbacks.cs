partial class Module1
{
    /// <summary>
    /// Settings callback for a time-settings reply. The incoming settings pointer is reinterpreted
    /// as a CqGateway, and its m_nUniqueId tells rvm which gateway the reply belongs to. The native
    /// e_QS_RESULT is translated by ConvertToCqResult, and the reply-data pointer is passed on
    /// without being touched.
    /// </summary>
    internal static unsafe void rot(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetTimeSettings* pMoreInfoGetTimeSettings)
    {
        // The pointer cast does not convert or shift the address, so m_nUniqueId is read correctly
        // only when a points at memory laid out as a CqGateway. C# evaluates arguments left to
        // right, so the id is read before ConvertToCqResult runs.
        rvm(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetTimeSettings);
    }

    /// <summary>
    /// This variant carries no reply data: rvo receives only the gateway id and the converted
    /// result. Callbacks of this two-argument shape report an operation whose outcome is just the
    /// result code.
    /// </summary>
    internal static unsafe void rou(CgwSettings* a, e_QS_RESULT eResult)
    {
        rvo(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Group-list reply. The s_QS_MoreInfoGetListOfGroups pointer reaches rvq as the same address
    /// the caller supplied, and nothing in this method copies, reads or frees the structure it
    /// points to.
    /// </summary>
    internal static unsafe void rov(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfGroups* pMoreInfoListOfGroups)
    {
        rvq(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoListOfGroups);
    }

    internal static unsafe void row(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetGroupSettings* pMoreInfoGroupSettings)
    {
        rvs(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGroupSettings);
    }

    /// <summary>
    /// Result-only acknowledgement forwarded to rvu. It follows the same id lookup and result
    /// conversion as rou.
    /// </summary>
    internal static unsafe void rox(CgwSettings* a, e_QS_RESULT eResult)
    {
        rvu(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// User-list reply forwarded to rvw. The list structure stays wherever the caller placed it, so
    /// its lifetime is governed outside this method.
    /// </summary>
    internal static unsafe void roy(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfUsers* pMoreInfoListOfUsers)
    {
        rvw(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoListOfUsers);
    }

    /// <summary>
    /// Per-user settings reply. It follows the same three-argument pattern as the group-settings
    /// callback above it, with the data pointer forwarded to rvy.
    /// </summary>
    internal static unsafe void roz(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetUserSettings* pMoreInfoUserSettings)
    {
        rvy(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoUserSettings);
    }

    internal static unsafe void rpa(CgwSettings* a, e_QS_RESULT eResult)
    {
        rwa(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Group-authorization reply. The parameter's name differs from its type, but the code forwards
    /// whatever s_QS_MoreInfoGetGroupAuthorization pointer it receives straight to rwc.
    /// </summary>
    internal static unsafe void rpb(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetGroupAuthorization* pMoreInfoGetGroupActions)
    {
        rwc(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetGroupActions);
    }

    internal static unsafe void rpc(CgwSettings* a, e_QS_RESULT eResult)
    {
        rwe(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Active Directory settings reply handed to rwg. The only work done here is the id lookup and
    /// the result conversion.
    /// </summary>
    internal static unsafe void rpd(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetActiveDirectorySettings* pMoreInfoGetActiveDirectorySettings)
    {
        rwg(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetActiveDirectorySettings);
    }

    internal static unsafe void rpe(CgwSettings* a, e_QS_RESULT eResult)
    {
        rwi(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Reply carrying the database disk utilization limit, forwarded unchanged to rwk.
    /// </summary>
    internal static unsafe void rpf(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetDBDiskMaxUtilization* pMoreInfoGetDBDiskMaxUtilization)
    {
        rwk(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetDBDiskMaxUtilization);
    }

    internal static unsafe void rpg(CgwSettings* a, e_QS_RESULT eResult)
    {
        rwm(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Each callback names its receiver explicitly, and the pairing does not follow name order: rph
    /// goes to rwu while rpm goes to rwo. Adding or moving a callback therefore means wiring its
    /// receiver by hand.
    /// </summary>
    internal static unsafe void rph(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetNetworkSettings* pMoreInfoGetNetworkSettings)
    {
        rwu(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetNetworkSettings);
    }

    internal static unsafe void rpi(CgwSettings* a, e_QS_RESULT eResult)
    {
        rww(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Network-check reply; its data structure differs from the one in the network-settings reply
    /// above, and it goes to rwz.
    /// </summary>
    internal static unsafe void rpj(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoCheckNetworkSettings* pMoreInfoCheckNetworkSettings)
    {
        rwz(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoCheckNetworkSettings);
    }

    internal static unsafe void rpk(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetUserInterfaceSettings* pMoreInfoGetUserInterfaceSettings)
    {
        rxb(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetUserInterfaceSettings);
    }

    internal static unsafe void rpl(CgwSettings* a, e_QS_RESULT eResult)
    {
        rxd(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Alarm-settings list reply forwarded to rwo. It is followed by a single-alarm reply and a
    /// set-alarm reply, each with its own receiver.
    /// </summary>
    internal static unsafe void rpm(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfAlarmSettings* pMoreInfoGetListOfAlarmSettings)
    {
        rwo(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetListOfAlarmSettings);
    }

    internal static unsafe void rpn(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetAlarmSettings* pMoreInfoGetAlarmSettings)
    {
        rwq(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetAlarmSettings);
    }

    /// <summary>
    /// This callback forwards two pointers, the device address and the set-alarm info, in that
    /// order after the id and converted result. A receiver that swaps them would read the wrong
    /// structure, because both are raw pointers.
    /// </summary>
    internal static unsafe void rpo(CgwSettings* a, e_QS_RESULT eResult, s_QS_DeviceAddress* pDevAddr, s_QS_MoreInfoSetAlarmSettings* pSetAlarmSettings)
    {
        rws(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pDevAddr, pSetAlarmSettings);
    }

    /// <summary>
    /// Alarm-distribution reply sent to rxf; the distribution data is not inspected here.
    /// </summary>
    internal static unsafe void rpp(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetAlarmDistribution* pMoreInfoGetAlarmsDistribution)
    {
        rxf(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetAlarmsDistribution);
    }

    internal static unsafe void rpq(CgwSettings* a, e_QS_RESULT eResult)
    {
        rxh(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Video-analytics settings reply forwarded to rxj, followed by its result-only acknowledgement
    /// rps.
    /// </summary>
    internal static unsafe void rpr(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetVideoAnalyticsSettings* pMoreInfoGetVideoAnalyticsSettings)
    {
        rxj(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetVideoAnalyticsSettings);
    }

    internal static unsafe void rps(CgwSettings* a, e_QS_RESULT eResult)
    {
        rxl(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Camera-masking settings reply forwarded to rxn.
    /// </summary>
    internal static unsafe void rpt(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetCameraMaskingSettings* pMoreInfoGetCameraMaskingSettings)
    {
        rxn(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetCameraMaskingSettings);
    }

    internal static unsafe void rpu(CgwSettings* a, e_QS_RESULT eResult)
    {
        rxp(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Bookmark settings reply. Its receiver rze sits in a different name range from its
    /// neighbours, which again shows that receivers are chosen per callback.
    /// </summary>
    internal static unsafe void rpv(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetBookmarkSettings* pMoreInfo)
    {
        rze(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rpw(CgwSettings* a, e_QS_RESULT eResult)
    {
        rzf(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// VMC configuration reply handed to rzh, with a matching result-only acknowledgement in rpy.
    /// </summary>
    internal static unsafe void rpx(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetVmcConfiguration* pMoreInfo)
    {
        rzh(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rpy(CgwSettings* a, e_QS_RESULT eResult)
    {
        rzj(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Motion-recording settings reply forwarded to rzl.
    /// </summary>
    internal static unsafe void rpz(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetMotionRecordingSettings* pMoreInfo)
    {
        rzl(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rqa(CgwSettings* a, e_QS_RESULT eResult)
    {
        rzn(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Authentication settings reply forwarded to rxr, followed by its acknowledgement rqc.
    /// </summary>
    internal static unsafe void rqb(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetAuthenticationSettings* pMoreInfoGetAuthenticationSettings)
    {
        rxr(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetAuthenticationSettings);
    }

    internal static unsafe void rqc(CgwSettings* a, e_QS_RESULT eResult)
    {
        rxt(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Prealarm settings reply forwarded to rxv.
    /// </summary>
    internal static unsafe void rqd(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetPrealarmSettings* pMoreInfoGetPrealarmSettings)
    {
        rxv(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetPrealarmSettings);
    }

    internal static unsafe void rqe(CgwSettings* a, e_QS_RESULT eResult)
    {
        rxx(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Auto-recording settings reply forwarded to rxz.
    /// </summary>
    internal static unsafe void rqf(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetAutoRecordingSettings* pMoreInfoGetAutoRecordingSettings)
    {
        rxz(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetAutoRecordingSettings);
    }

    internal static unsafe void rqg(CgwSettings* a, e_QS_RESULT eResult)
    {
        ryb(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Control-list reply. The next two callbacks deliver control drivers and per-control settings,
    /// each through its own receiver.
    /// </summary>
    internal static unsafe void rqh(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfControls* pMoreInfoGetListOfControls)
    {
        ryd(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetListOfControls);
    }

    internal static unsafe void rqi(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfControlDrivers* pMoreInfoGetListOfControlDrivers)
    {
        ryf(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetListOfControlDrivers);
    }

    internal static unsafe void rqj(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetControlSettings* pMoreInfoControlSettings)
    {
        ryh(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoControlSettings);
    }

    internal static unsafe void rqk(CgwSettings* a, e_QS_RESULT eResult)
    {
        ryj(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// SELMEVIA settings reply forwarded to rtn. From here through rqw the receivers run from rtn
    /// to rty, apart from rqu, which uses rtu.
    /// </summary>
    internal static unsafe void rql(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetSELMEVIASettings* pMoreInfo)
    {
        rtn(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rqm(CgwSettings* a, e_QS_RESULT eResult)
    {
        rto(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Third-party site list reply. The following callbacks cover the set-site, get-site,
    /// frame-format and authorization replies for the same site family.
    /// </summary>
    internal static unsafe void rqn(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfThirdPartySites* pMoreInfo)
    {
        rtp(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rqo(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoSetThirdPartySiteSettings* pMoreInfo)
    {
        rtq(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rqp(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetThirdPartySiteSettings* pMoreInfo)
    {
        rtr(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rqq(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetThirdPartyFrameFormat* pMoreInfo)
    {
        rts(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rqr(CgwSettings* a, e_QS_RESULT eResult)
    {
        rtt(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    internal static unsafe void rqs(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetThirdPartySiteAuthorization* pMoreInfo)
    {
        rtv(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rqt(CgwSettings* a, e_QS_RESULT eResult)
    {
        rtw(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    internal static unsafe void rqu(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfNonUPNPSites* pMoreInfo)
    {
        rtu(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    /// <summary>
    /// The result parameter is named Result here rather than eResult, but it goes through the same
    /// ConvertToCqResult call before reaching rtx.
    /// </summary>
    internal static unsafe void rqv(CgwSettings* a, e_QS_RESULT Result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo)
    {
        rtx(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(Result), pMoreInfo);
    }

    internal static unsafe void rqw(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfURLs* pMoreInfo)
    {
        rty(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rqx(CgwSettings* a, e_QS_RESULT eResult)
    {
        rtz(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Archive settings reply forwarded to rua, followed by its acknowledgement rqz.
    /// </summary>
    internal static unsafe void rqy(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetArchiveSettings* pMoreInfo)
    {
        rua(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rqz(CgwSettings* a, e_QS_RESULT eResult)
    {
        rub(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Network adapter list reply forwarded to ruc.
    /// </summary>
    internal static unsafe void rra(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfNetworkAdapters* pMoreInfo)
    {
        ruc(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rrb(CgwSettings* a, e_QS_RESULT eResult)
    {
        rud(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    internal static unsafe void rrc(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfSites* pMoreInfo)
    {
        rue(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    /// <summary>
    /// Central notification settings reply forwarded to ruf.
    /// </summary>
    internal static unsafe void rrd(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetCentralNotificationSettings* pMoreInfo)
    {
        ruf(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rre(CgwSettings* a, e_QS_RESULT eResult)
    {
        rug(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// RVS settings reply forwarded to ruh.
    /// </summary>
    internal static unsafe void rrf(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetRVSSettings* pMoreInfo)
    {
        ruh(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void rrg(CgwSettings* a, e_QS_RESULT eResult)
    {
        rui(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Frames-per-second settings reply forwarded to ruj.
    /// </summary>
    internal static unsafe void rrh(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetFPSSettings* pMoreInfoGetFPSSettings)
    {
        ruj(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetFPSSettings);
    }

    internal static unsafe void rri(CgwSettings* a, e_QS_RESULT eResult)
    {
        ruk(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Switcher settings reply. The parameter name mentions a rear panel, but the type is
    /// s_QS_MoreInfoGetSwitcherSettings, and that pointer is what rul receives.
    /// </summary>
    internal static unsafe void rrj(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetSwitcherSettings* pMoreInfoGetRearPanelSettings)
    {
        rul(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetRearPanelSettings);
    }

    internal static unsafe void rrk(CgwSettings* a, e_QS_RESULT eResult)
    {
        rum(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Macro-list reply forwarded to ryl. The next callback delivers a single macro to ryn.
    /// </summary>
    internal static unsafe void rrl(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfMacros* pMoreInfoListOfMacro)
    {
        ryl(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoListOfMacro);
    }

    internal static unsafe void rrm(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetMacro* pMoreInfoMacro)
    {
        ryn(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoMacro);
    }

    internal static unsafe void rrn(CgwSettings* a, e_QS_RESULT eResult)
    {
        ryp(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Current-user details reply forwarded to ryr.
    /// </summary>
    internal static unsafe void rro(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetCurrentUserDetails* pMoreInfo)
    {
        ryr(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    /// <summary>
    /// Schedule-list reply. It is followed by the single-schedule reply, its acknowledgement, and
    /// the scheduler-state reply.
    /// </summary>
    internal static unsafe void rrp(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfSchedules* pMoreInfoListOfSchedules)
    {
        ryt(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoListOfSchedules);
    }

    internal static unsafe void rrq(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetSchedule* pMoreInfoSchedule)
    {
        ryv(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoSchedule);
    }

    internal static unsafe void rrr(CgwSettings* a, e_QS_RESULT eResult)
    {
        ryx(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    internal static unsafe void rrs(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetSchedulerState* pMoreInfoSchedulerState)
    {
        ryz(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoSchedulerState);
    }

    internal static unsafe void rrt(CgwSettings* a, e_QS_RESULT eResult)
    {
        rzb(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Sound card speaker volume reply forwarded to run, followed by its acknowledgement rrv.
    /// </summary>
    internal static unsafe void rru(CgwSettings* a, e_QS_RESULT eResult, s_QS_MoreInfoGetSoundCardSpeakerVolume* pMoreInfoVolume)
    {
        run(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoVolume);
    }

    internal static unsafe void rrv(CgwSettings* a, e_QS_RESULT eResult)
    {
        ruo(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// Builds the alarm-event query for a report object. Unlike the forwarding callbacks, it
    /// returns a value to its caller instead of passing a result on.
    /// </summary>
    internal static unsafe s_QS_DBQuery* sac(CgwReport* a, s_QS_DB* hDB)
    {
        // owd receives the CqGateway pointer itself rather than its m_nUniqueId. The query type
        // QS_DB_SELECT_ALARM_EVENTS and the three zero arguments are fixed, so only hDB varies
        // between calls.
        s_QS_DBQuery* pRetVal = owd((CqGateway*) a, hDB, 0, e_QS_DBQueryType.QS_DB_SELECT_ALARM_EVENTS, 0, 0);
        // The query pointer is returned exactly as owd produced it, with no check, so callers see
        // owd's result unchanged.
        return pRetVal;
    }

    /// <summary>
    /// Report callbacks use the same id lookup and result conversion as the settings callbacks.
    /// This one delivers alarm events to saw.
    /// </summary>
    internal static unsafe void sae(CgwReport* a, e_QS_RESULT Result, s_QS_MoreInfoDBGetAlarmEvents* pMoreInfoAlarmEvents)
    {
        saw(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(Result), pMoreInfoAlarmEvents);
    }

    /// <summary>
    /// Bookmark-list reply for reports, forwarded to sbl. The next two callbacks deliver bookmarks
    /// from an XML query and from a plain query.
    /// </summary>
    internal static unsafe void saf(CgwReport* a, e_QS_RESULT Result, s_QS_MoreInfoGetListOfBookmarks* pMoreInfoGetListOfBookmarks)
    {
        sbl(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(Result), pMoreInfoGetListOfBookmarks);
    }

    internal static unsafe void sag(CgwReport* a, e_QS_RESULT eResult, s_QS_MoreInfoDBGetBookmarksByXMLQuery* pMoreInfoGetBookmarksByXmlQuery)
    {
        sbf(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetBookmarksByXmlQuery);
    }

    internal static unsafe void sah(CgwReport* a, e_QS_RESULT eResult, s_QS_MoreInfoDBGetBookmarks* pMoreInfoGetBookmarks)
    {
        sbi(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfoGetBookmarks);
    }

    internal static unsafe void sai(CgwReport* a, e_QS_RESULT result, s_QS_DeviceAddress* pDevAddress)
    {
        sbc(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(result));
    }

    internal static unsafe void saj(CgwReport* a, e_QS_RESULT result)
    {
        saz(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(result));
    }

    /// <summary>
    /// Tx device map reply forwarded to sbo.
    /// </summary>
    internal static unsafe void sak(CgwReport* a, e_QS_RESULT Result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfoTxDeviceMap)
    {
        sbo(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(Result), pMoreInfoTxDeviceMap);
    }

    internal static unsafe void sal(CgwReport* a, e_QS_RESULT Result, s_QS_MoreInfoGetAssistantRecordingStatus* pMoreInfoGetAssistantRecordingStatus)
    {
        sbr(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(Result), pMoreInfoGetAssistantRecordingStatus);
    }

    /// <summary>
    /// Log-record reply forwarded to sbu, followed by the log site list reply sent to sbx.
    /// </summary>
    internal static unsafe void sam(CgwReport* a, e_QS_RESULT result, s_QS_MoreInfoGetLogRecords* pMoreInfoGetLogRecords)
    {
        sbu(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(result), pMoreInfoGetLogRecords);
    }

    internal static unsafe void san(CgwReport* a, e_QS_RESULT result, s_QS_MoreInfoGetLogListOfSites* pMoreInfoGetLogListOfSites)
    {
        sbx(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(result), pMoreInfoGetLogListOfSites);
    }

    internal static unsafe void sao(CgwReport* a, e_QS_RESULT result, s_QS_MoreInfoGetListOfMacroStatuses* pMoreInfoGetListOfMacroStatuses)
    {
        sca(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(result), pMoreInfoGetListOfMacroStatuses);
    }

    /// <summary>
    /// Export-logs site list reply forwarded to scd, with its acknowledgement saq sent to scg.
    /// </summary>
    internal static unsafe void sap(CgwReport* a, e_QS_RESULT result, s_QS_MoreInfoExportLogsGetListOfSites* pMoreInfoExportLogsGetListOfSites)
    {
        scd(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(result), pMoreInfoExportLogsGetListOfSites);
    }

    internal static unsafe void saq(CgwReport* a, e_QS_RESULT result)
    {
        scg(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(result));
    }

    /// <summary>
    /// Cluster callbacks reinterpret a CgwCluster pointer the same way. This one delivers cluster
    /// settings to sea.
    /// </summary>
    internal static unsafe void scp(CgwCluster* a, e_QS_RESULT eResult, s_QS_MoreInfoGetClusterSettings* pMoreInfo)
    {
        sea(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void scr(CgwCluster* a, e_QS_RESULT eResult)
    {
        seb(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult));
    }

    /// <summary>
    /// The cluster collection callbacks below cover getting and setting a collection, listing its
    /// clusters, getting and setting one cluster, and fetching a map bitmap in the collection.
    /// </summary>
    internal static unsafe void sct(CgwCluster* a, e_QS_RESULT eResult, s_QS_MoreInfoGetClusterCollection* pMoreInfo)
    {
        sed(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void scv(CgwCluster* a, e_QS_RESULT eResult, s_QS_MoreInfoSetClusterCollection* pMoreInfo)
    {
        see(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void scx(CgwCluster* a, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfClustersInCollection* pMoreInfo)
    {
        sef(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void scz(CgwCluster* a, e_QS_RESULT eResult, s_QS_MoreInfoGetClusterInCollection* pMoreInfo)
    {
        seg(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void sdb(CgwCluster* a, e_QS_RESULT eResult, s_QS_MoreInfoSetClusterInCollection* pMoreInfo)
    {
        seh(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    internal static unsafe void sdd(CgwCluster* a, e_QS_RESULT eResult, s_QS_MoreInfoMapGetBitmapInCollection* pMoreInfo)
    {
        sei(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(eResult), pMoreInfo);
    }

    /// <summary>
    /// This callback and the two after it pass the native e_QS_RESULT to their receivers without
    /// ConvertToCqResult. sdx, sdy and sdz therefore receive the untranslated value.
    /// </summary>
    internal static unsafe void sdf(CgwCluster* a, e_QS_RESULT result, s_QS_MoreInfoGetCluster* pMoreInfo)
    {
        sdx(((CqGateway*) a)->m_nUniqueId, result, pMoreInfo);
    }

    internal static unsafe void sdg(CgwCluster* a, e_QS_RESULT result, s_QS_MoreInfoMapGetBitmap* pMoreInfo)
    {
        sdy(((CqGateway*) a)->m_nUniqueId, result, pMoreInfo);
    }

    internal static unsafe void sdh(CgwCluster* a, e_QS_RESULT result)
    {
        sdz(((CqGateway*) a)->m_nUniqueId, result);
    }

    /// <summary>
    /// The cluster-list reply does convert its result, as most callbacks in this file do.
    /// </summary>
    internal static unsafe void sdi(CgwCluster* a, e_QS_RESULT result, s_QS_MoreInfoGetListOfClusters* pMoreInfo)
    {
        sej(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(result), pMoreInfo);
    }

    /// <summary>
    /// Backup and restore acknowledgements: ser forwards to sez and ses forwards to sfc. Each
    /// carries only the id and the converted result.
    /// </summary>
    internal static unsafe void ser(CgwBackupRestore* a, e_QS_RESULT result)
    {
        sez(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(result));
    }

    internal static unsafe void ses(CgwBackupRestore* a, e_QS_RESULT result)
    {
        sfc(((CqGateway*) a)->m_nUniqueId, ConvertToCqResult(result));
    }

    internal static unsafe void sff(CqDatabase* a, e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfTxs* pMoreInfo)
    {
    }

    internal static unsafe void sfg(CqDatabase* a, e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfDevices* pMoreInfo, uint nRequestContextId)
    {
    }

    internal static unsafe void sfh(CqDatabase* a, e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo)
    {
    }

    /// <summary>
    /// Opens a database handle by passing the gateway pointer, the assistant link and the database
    /// information to pbr. The returned s_QS_DB pointer goes back to the caller unchanged.
    /// </summary>
    internal static unsafe s_QS_DB* sfm(CgwDatabase* a, s_QS_LinkToAssistant* hAssistantLink, s_QS_DBInformation* pDBInformation)
    {
        s_QS_DB* pRetVal = pbr((CqGateway*) a, hAssistantLink, pDBInformation);
        return pRetVal;
    }

    /// <summary>
    /// Database callbacks forward the native e_QS_RESULT without ConvertToCqResult. This one passes
    /// the device address and the open-DB info to shp in that order.
    /// </summary>
    internal static unsafe void sge(CgwDatabase* a, e_QS_RESULT result, s_QS_DeviceAddress* pDevAddr, s_QS_MoreInfoOpenDB* pMoreInfoOpenDB)
    {
        shp(((CqGateway*) a)->m_nUniqueId, result, pDevAddr, pMoreInfoOpenDB);
    }

    internal static unsafe void sgf(CgwDatabase* a, e_QS_RESULT result)
    {
        shq(((CqGateway*) a)->m_nUniqueId, result);
    }

    /// <summary>
    /// Forwards the database handle itself to shr, so the receiver gets the s_QS_DB pointer rather
    /// than a copy of its contents.
    /// </summary>
    internal static unsafe void sgg(CgwDatabase* a, e_QS_RESULT result, s_QS_DB* hDatabase)
    {
        shr(((CqGateway*) a)->m_nUniqueId, result, hDatabase);
    }

    internal static unsafe void sgh(CgwDatabase* a, e_QS_RESULT result, s_QS_MoreInfoDBGetListOfTxs* pMoreInfo)
    {
        shs(((CqGateway*) a)->m_nUniqueId, result, pMoreInfo);
    }

    /// <summary>
    /// The new context id is passed as the last argument to sht. It is the only scalar besides the
    /// gateway id and the result in these database callbacks.
    /// </summary>
    internal static unsafe void sgi(CgwDatabase* a, e_QS_RESULT result, s_QS_MoreInfoDBGetListOfDevices* pMoreInfo, uint nNewContextID)
    {
        sht(((CqGateway*) a)->m_nUniqueId, result, pMoreInfo, nNewContextID);
    }

    /// <summary>
    /// Device-list change notification forwarded to shv with the native result.
    /// </summary>
    internal static unsafe void sgj(CgwDatabase* a, e_QS_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo)
    {
        shv(((CqGateway*) a)->m_nUniqueId, result, pMoreInfo);
    }

    /// <summary>
    /// Bookmark database configuration reply forwarded to shw. The following four callbacks are
    /// result-only acknowledgements sent to shx, shy, shz and sia.
    /// </summary>
    internal static unsafe void sgk(CgwDatabase* a, e_QS_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo)
    {
        shw(((CqGateway*) a)->m_nUniqueId, eResult, pMoreInfo);
    }

    internal static unsafe void sgl(CgwDatabase* a, e_QS_RESULT eResult)
    {
        shx(((CqGateway*) a)->m_nUniqueId, eResult);
    }

    internal static unsafe void sgm(CgwDatabase* a, e_QS_RESULT eResult)
    {
        shy(((CqGateway*) a)->m_nUniqueId, eResult);
    }

    internal static unsafe void sgn(CgwDatabase* a, e_QS_RESULT eResult)
    {
        shz(((CqGateway*) a)->m_nUniqueId, eResult);
    }

    internal static unsafe void sgo(CgwDatabase* a, e_QS_RESULT eResult)
    {
        sia(((CqGateway*) a)->m_nUniqueId, eResult);
    }

    /// <summary>
    /// Reply saying whether the bookmark database can be reached, forwarded to sib.
    /// </summary>
    internal static unsafe void sgp(CgwDatabase* a, e_QS_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible)
    {
        sib(((CqGateway*) a)->m_nUniqueId, eResult, pMoreInfoIsBookmarkDBAccessible);
    }

    /// <summary>
    /// Current bookmark fields reply forwarded to sie, followed by the add-bookmark reply sent to
    /// sic.
    /// </summary>
    internal static unsafe void sgq(CgwDatabase* a, e_QS_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields)
    {
        sie(((CqGateway*) a)->m_nUniqueId, eResult, pMoreInfoGetBookmarkCurrentFields);
    }

    internal static unsafe void sgr(CgwDatabase* a, e_QS_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfoAddBookmark)
    {
        sic(((CqGateway*) a)->m_nUniqueId, eResult, pMoreInfoAddBookmark);
    }

    internal static unsafe void sgs(CgwDatabase* a, e_QS_RESULT eResult)
    {
        sid(((CqGateway*) a)->m_nUniqueId, eResult);
    }

    /// <summary>
    /// Marks the gateway behind a CqDatabase pointer as no longer alive and sets its m_nUniqueId to
    /// zero. Any forwarding callback reached through this object afterwards passes id 0 to its
    /// receiver.
    /// </summary>
    internal static unsafe void sho(CqDatabase* a)
    {
        ((CqGateway*) a)->m_bIsAlive = 0;
        ((CqGateway*) a)->m_nUniqueId = 0;
    }
}
