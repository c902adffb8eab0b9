// Stand-ins for the native functions of 015's Module1 (the driver's C++ half: STL plumbing, gcroot holders,
// the native data model's accessors) that the managed code calls and that are not in this tree. Each throws
// NotSupportedException: the native half that would run them is missing.
using System;

internal partial class Module1
{
    static Exception Missing() { return new NotSupportedException("015: the native half of the driver is not in this tree"); }

    internal static unsafe uint cxb(std.sp* a0) { throw Missing(); } // Module1.StreamCfgVectors.cs:41
    internal static unsafe void cxe(std.sp* a0) { throw Missing(); } // Module1.StreamCfgVectors.cs:43
    internal static unsafe void cxd(std.sp* a0, uint a1) { throw Missing(); } // Module1.StreamCfgVectors.cs:47
    internal static unsafe uint cxi(std.sq* a0) { throw Missing(); } // Module1.StreamCfgVectors.cs:82
    internal static unsafe void cxl(std.sq* a0) { throw Missing(); } // Module1.StreamCfgVectors.cs:84
    internal static unsafe void cxk(std.sq* a0, uint a1) { throw Missing(); } // Module1.StreamCfgVectors.cs:86
    internal static unsafe void bfo(std.es* a0, ResolutionRect* a1, std._Container_base12* a2) { throw Missing(); } // Module1.StreamCfgVectors.cs:99
    internal static unsafe uint bgv(std.en* a0) { throw Missing(); } // Module1.StreamCfgVectors.cs:117
    internal static unsafe void bkj(int a0) { throw Missing(); } // Module1.StreamCfgVectors.cs:142
    internal static unsafe void bfo(std.es* a0, std.es* a1) { throw Missing(); } // Module1.StreamCfgVectors.cs:234
    internal static unsafe void cyg(std.es* a0, int a1) { throw Missing(); } // Module1.StreamCfgVectors.cs:304
    internal static unsafe void bmo(std.jt* a0) { throw Missing(); } // Module1.StreamCfgVectors.cs:368
    internal static unsafe std._Nonscalar_ptr_iterator_tag bji(ResolutionRect* a0, ResolutionRect* a1) { throw Missing(); } // Module1.StreamCfgVectors.cs:421
    internal static unsafe ResolutionRect* cyx(ResolutionRect* a0, ResolutionRect* a1, ResolutionRect* a2, std._Nonscalar_ptr_iterator_tag a3) { throw Missing(); } // Module1.StreamCfgVectors.cs:422
    internal static unsafe void czz(ResolutionRect* a0, uint a1, ResolutionRect* a2, std.fm* a3, ResolutionRect* a4, std._Nonscalar_ptr_iterator_tag a5) { throw Missing(); } // Module1.StreamCfgVectors.cs:443
    internal static unsafe void dls() { throw Missing(); } // Module1.StreamCfgVectors.cs:461
    internal static unsafe void bmz(std.jt* a0, int a1, int a2, bool a3) { throw Missing(); } // Module1.StreamCfgVectors.cs:490
    internal static unsafe void dae(std.td* a0, std.cz* a1, std.cz* a2) { throw Missing(); } // Module1.StreamCfgVectors.cs:501
    internal static unsafe void dac(std.td* a0, std.cz* a1, std.cz* a2) { throw Missing(); } // Module1.StreamCfgVectors.cs:512
    internal static unsafe void daf(std.te* a0, VideoStreamCfg* a1, VideoStreamCfg* a2) { throw Missing(); } // Module1.StreamCfgVectors.cs:523
    internal static unsafe void dad(std.te* a0, VideoStreamCfg* a1, VideoStreamCfg* a2) { throw Missing(); } // Module1.StreamCfgVectors.cs:534
    internal static unsafe ResolutionRect* dag(ResolutionRect* a0, ResolutionRect* a1, ResolutionRect* a2, std.fm* a3, ResolutionRect* a4, std._Nonscalar_ptr_iterator_tag a5) { throw Missing(); } // Module1.StreamCfgVectors.cs:543
    internal static unsafe std.cz* dam(std.cz* a0, std.cz* a1, std.cz* a2, std.sw* a3, std.cz* a4, std._Nonscalar_ptr_iterator_tag a5) { throw Missing(); } // Module1.StreamCfgVectors.cs:599
    internal static unsafe VideoStreamCfg* dao(VideoStreamCfg* a0, VideoStreamCfg* a1, VideoStreamCfg* a2, std.ta* a3, VideoStreamCfg* a4, std._Nonscalar_ptr_iterator_tag a5) { throw Missing(); } // Module1.StreamCfgVectors.cs:608
    internal static unsafe std.cz* cfl(std.cz* a0) { throw Missing(); } // Module1.StreamCfgVectors.cs:651
    internal static unsafe void dbl(std.fj* a0, ResolutionRect* a1, ResolutionRect* a2) { throw Missing(); } // Module1.StreamCfgVectors.cs:667
    internal static unsafe void dbm(std.td* a0, std.cz* a1, std.cz* a2) { throw Missing(); } // Module1.StreamCfgVectors.cs:684
    internal static unsafe void dbn(std.te* a0, VideoStreamCfg* a1, VideoStreamCfg* a2) { throw Missing(); } // Module1.StreamCfgVectors.cs:695
    internal static unsafe void bsa(OnvifPullPointEventer* a0) { throw Missing(); } // Module1.SiteConfigTypes.cs:72
    internal static unsafe void bsb(OnvifPullPointEventer* a0) { throw Missing(); } // Module1.SiteConfigTypes.cs:93
    internal static unsafe void bxe(std.pk* a0, std.pk* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:437
    internal static unsafe void bxn(std.ox* a0, std.ox* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:438
    internal static unsafe void bxv(std.oy* a0, std.oy* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:439
    internal static unsafe void byc(std.pl* a0, std.pl* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:441
    internal static unsafe ProfileConfigsGroup* dmp(ProfileConfigsGroup* a0) { throw Missing(); } // Module1.SiteConfigTypes.cs:444
    internal static unsafe bool cey(std.cz* a0, std.cz* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:491
    internal static unsafe bool cez(std.ox* a0, std.ox* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:503
    internal static unsafe bool cfa(std.oy* a0, std.oy* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:503
    internal static unsafe bool cfb(std.pl* a0, std.pl* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:503
    internal static unsafe bool dmq(ProfileConfigsGroup* a0, ProfileConfigsGroup* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:518
    internal static unsafe bool cfc(std.ox* a0, std.ox* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:577
    internal static unsafe bool cfd(std.oy* a0, std.oy* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:582
    internal static unsafe void bdc(std._Iterator_base12* a0) { throw Missing(); } // Module1.SiteConfigTypes.cs:629
    internal static unsafe void bda(std._Iterator_base12* a0, std._Iterator_base12* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:658
    /// <summary>
    /// This is declared to return an e_QSR_RESULT but never does: no result code, success or
    /// failure, comes back to the caller.
    /// </summary>
    internal static unsafe e_QSR_RESULT bwo(OnvifSiteConfig* a0, std.cz* a1, UserCredentials* a2, TimePassCheckerRef* a3) { throw Missing(); } // Module1.SiteConfigTypes.cs:677
    internal static unsafe bool bvw(int a0, OnvifServiceParam* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:682
    internal static unsafe bool bwd(int a0, OnvifServiceParam* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:697
    internal static unsafe void bwm(std.oz* a0, std.oz* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:716
    internal static unsafe void cbm(std.oz* a0, std.oz* a1) { throw Missing(); } // Module1.SiteConfigTypes.cs:868
    internal static unsafe void DisposeSubscriptionInfoStore(PullPointSubscriptionInfoStore* a0) { throw Missing(); } // Module1.PullPointClient.cs:91
    internal static unsafe void bgo(std.cz* a0) { throw Missing(); } // Module1.ConfigVectors.cs:17
    internal static unsafe void bhi(std.cz* a0) { throw Missing(); } // Module1.ConfigVectors.cs:31
    internal static unsafe void bcv(sbyte* a0, sbyte* a1, uint a2) { throw Missing(); } // Module1.ConfigVectors.cs:48
    internal static unsafe void bcu(sbyte* a0, sbyte* a1, uint a2) { throw Missing(); } // Module1.ConfigVectors.cs:49
    internal static unsafe void cjz(std.pm* a0, OnvifServiceParam* a1, OnvifServiceParam* a2) { throw Missing(); } // Module1.ConfigVectors.cs:97
    internal static unsafe OnvifServiceParam* cfq(OnvifServiceParam* a0) { throw Missing(); } // Module1.ConfigVectors.cs:97
    internal static unsafe OnvifServiceParam* ckb(OnvifServiceParam* a0, OnvifServiceParam* a1, OnvifServiceParam* a2, std.pp* a3, std._Nonscalar_ptr_iterator_tag a4) { throw Missing(); } // Module1.ConfigVectors.cs:125
    internal static unsafe void cke(std.ps* a0, OnvifVideoSource* a1, OnvifVideoSource* a2) { throw Missing(); } // Module1.ConfigVectors.cs:131
    internal static unsafe OnvifVideoSource* cfx(OnvifVideoSource* a0) { throw Missing(); } // Module1.ConfigVectors.cs:131
    internal static unsafe OnvifVideoSource* ckg(OnvifVideoSource* a0, OnvifVideoSource* a1, OnvifVideoSource* a2, std.pv* a3, std._Nonscalar_ptr_iterator_tag a4) { throw Missing(); } // Module1.ConfigVectors.cs:157
    internal static unsafe void ckj(std.py* a0, OnvifAudioSource* a1, OnvifAudioSource* a2) { throw Missing(); } // Module1.ConfigVectors.cs:163
    internal static unsafe OnvifAudioSource* cge(OnvifAudioSource* a0) { throw Missing(); } // Module1.ConfigVectors.cs:163
    internal static unsafe OnvifAudioSource* ckl(OnvifAudioSource* a0, OnvifAudioSource* a1, OnvifAudioSource* a2, std.qb* a3, std._Nonscalar_ptr_iterator_tag a4) { throw Missing(); } // Module1.ConfigVectors.cs:189
    internal static unsafe void cjc(PtzConfigSpaceInfo* a0, PtzConfigSpaceInfo* a1) { throw Missing(); } // Module1.ConfigVectors.cs:206
    internal static unsafe PtzConfigSpaceInfo* ckp(PtzConfigSpaceInfo* a0, PtzConfigSpaceInfo* a1, PtzConfigSpaceInfo* a2, std.qh* a3, std._Nonscalar_ptr_iterator_tag a4) { throw Missing(); } // Module1.ConfigVectors.cs:216
    internal static unsafe void ckq(std.qe* a0, PtzConfigSpaceInfo* a1, PtzConfigSpaceInfo* a2) { throw Missing(); } // Module1.ConfigVectors.cs:228
    internal static unsafe void cjd(std.qe* a0, PtzConfigSpaceInfo* a1, PtzConfigSpaceInfo* a2) { throw Missing(); } // Module1.ConfigVectors.cs:239
    internal static unsafe OnvifServiceParam* ckw(OnvifServiceParam* a0, OnvifServiceParam* a1, OnvifServiceParam* a2, std.pp* a3, OnvifServiceParam* a4, std._Nonscalar_ptr_iterator_tag a5) { throw Missing(); } // Module1.ConfigVectors.cs:295
    internal static unsafe OnvifVideoSource* cky(OnvifVideoSource* a0, OnvifVideoSource* a1, OnvifVideoSource* a2, std.pv* a3, OnvifVideoSource* a4, std._Nonscalar_ptr_iterator_tag a5) { throw Missing(); } // Module1.ConfigVectors.cs:302
    internal static unsafe OnvifAudioSource* cla(OnvifAudioSource* a0, OnvifAudioSource* a1, OnvifAudioSource* a2, std.qb* a3, OnvifAudioSource* a4, std._Nonscalar_ptr_iterator_tag a5) { throw Missing(); } // Module1.ConfigVectors.cs:309
    internal static unsafe PtzConfigSpaceInfo* clc(PtzConfigSpaceInfo* a0, PtzConfigSpaceInfo* a1, PtzConfigSpaceInfo* a2, std.qh* a3, PtzConfigSpaceInfo* a4, std._Nonscalar_ptr_iterator_tag a5) { throw Missing(); } // Module1.ConfigVectors.cs:316
    internal static unsafe void cdu(std.pc* a0, std.pc* a1) { throw Missing(); } // Module1.ConfigVectors.cs:570
    internal static unsafe void cdv(std.pe* a0, std.pe* a1) { throw Missing(); } // Module1.ConfigVectors.cs:586
    internal static unsafe void cdw(std.pi* a0, std.pi* a1) { throw Missing(); } // Module1.ConfigVectors.cs:602
    internal static unsafe void cnu(std.pm* a0, OnvifServiceParam* a1, OnvifServiceParam* a2) { throw Missing(); } // Module1.ConfigVectors.cs:623
    internal static unsafe void cny(std.pm* a0, OnvifServiceParam* a1, OnvifServiceParam* a2) { throw Missing(); } // Module1.ConfigVectors.cs:634
    internal static unsafe void cnv(std.ps* a0, OnvifVideoSource* a1, OnvifVideoSource* a2) { throw Missing(); } // Module1.ConfigVectors.cs:645
    internal static unsafe void cnz(std.ps* a0, OnvifVideoSource* a1, OnvifVideoSource* a2) { throw Missing(); } // Module1.ConfigVectors.cs:656
    internal static unsafe void cnw(std.py* a0, OnvifAudioSource* a1, OnvifAudioSource* a2) { throw Missing(); } // Module1.ConfigVectors.cs:667
    internal static unsafe void coa(std.py* a0, OnvifAudioSource* a1, OnvifAudioSource* a2) { throw Missing(); } // Module1.ConfigVectors.cs:678
    internal static unsafe void cob(std.qe* a0, PtzConfigSpaceInfo* a1, PtzConfigSpaceInfo* a2) { throw Missing(); } // Module1.ConfigVectors.cs:713
    internal static unsafe void cpg(rm* a0) { throw Missing(); } // Module1.ConfigVectors.cs:808
    internal static unsafe void cou(OnvifSiteConfigReceiver* a0) { throw Missing(); } // Module1.ConfigVectors.cs:818
    internal static unsafe bool cpc(OnvifSiteConfigReceiver* a0, std.cz* a1, sbyte* a2, sbyte* a3, e_StreamType a4, e_TransportProtocol a5) { throw Missing(); } // Module1.ConfigVectors.cs:867
    internal static unsafe bool cpd(OnvifSiteConfigReceiver* a0, std.cz* a1, sbyte* a2, sbyte* a3, e_StreamType a4, e_TransportProtocol a5) { throw Missing(); } // Module1.ConfigVectors.cs:881
    internal static unsafe EventPropertiesInfo bkt(OnvifBaseNotifEventer* a0) { throw Missing(); } // Onvif2_alradex1.cs:311
    internal static unsafe void bll(OnvifBaseNotifEventer* a0, System.Collections.Generic.List<EventMessage> a1) { throw Missing(); } // Onvif2_alradex1.cs:319
    internal static unsafe void bli(OnvifBaseNotifEventer* a0) { throw Missing(); } // Onvif2_alradex1.cs:324
    internal static unsafe void bnk(std.ke* a0, uint a1) { throw Missing(); } // Onvif2_alradex1.cs:349
    internal static unsafe void bob(std.kw* a0) { throw Missing(); } // Onvif2_alradex1.cs:355
    internal static unsafe void bht(std.gb* a0, std.gb* a1) { throw Missing(); } // Module1.AllocatorsAndEventers.cs:122
    internal static unsafe void bhv(std.gd* a0, std.gd* a1) { throw Missing(); } // Module1.AllocatorsAndEventers.cs:128
    internal static unsafe void bjn(std.eu* a0, sbyte** a1, sbyte** a2) { throw Missing(); } // Module1.AllocatorsAndEventers.cs:222
    internal static unsafe void bju(std.es* a0, std.es* a1) { throw Missing(); } // Module1.AllocatorsAndEventers.cs:268
    internal static unsafe void bke(std.fj* a0, ResolutionRect* a1, ResolutionRect* a2) { throw Missing(); } // Module1.AllocatorsAndEventers.cs:294
    internal static unsafe void bfj(er* a0) { throw Missing(); } // Module1.AllocatorsAndEventers.cs:347
    internal static unsafe void boa(std.ke* a0) { throw Missing(); } // Module1.AllocatorsAndEventers.cs:606
    internal static unsafe void bny(OnvifEventerRunner* a0) { throw Missing(); } // Module1.AllocatorsAndEventers.cs:628
    internal static unsafe void bor(IOnvifEventer* a0) { throw Missing(); } // Module1.AllocatorsAndEventers.cs:632
    internal static unsafe void boi(std.kw* a0) { throw Missing(); } // Module1.AllocatorsAndEventers.cs:674
    internal static unsafe void bpz(std.le* a0, c.__l3.kv* a1) { throw Missing(); } // Module1.AllocatorsAndEventers.cs:739
    internal static unsafe void bqc(std.le* a0, c.__l3.kv* a1) { throw Missing(); } // Module1.AllocatorsAndEventers.cs:773
    internal static unsafe void TestEventPropertiesSoapResponseFromString(string a0) { throw Missing(); } // Module1.EventParsingAndBytes.cs:146
    internal static unsafe void dmx(std._Container_base12* a0, std._Container_base12* a1) { throw Missing(); } // Module1.EventParsingAndBytes.cs:364
    internal static unsafe void dli(std._Container_base12* a0) { throw Missing(); } // Module1.EventParsingAndBytes.cs:379
    internal static unsafe void dgt(std.vd* a0, byte* a1, std._Container_base12* a2) { throw Missing(); } // Module1.EventParsingAndBytes.cs:442
    internal static unsafe void bda(std._Iterator_base12* a0) { throw Missing(); } // Module1.EventParsingAndBytes.cs:447
    internal static unsafe void dgt(std.vd* a0, std.vd* a1) { throw Missing(); } // Module1.EventParsingAndBytes.cs:453
    internal static unsafe void dhc(std.vd* a0, int a1) { throw Missing(); } // Module1.EventParsingAndBytes.cs:458
    internal static unsafe uint dhh(std.uu* a0) { throw Missing(); } // Module1.EventParsingAndBytes.cs:487
    internal static unsafe byte* dij(byte* a0, byte* a1, byte* a2, std.uy* a3, byte* a4, std._Scalar_ptr_iterator_tag a5) { throw Missing(); } // Module1.EventParsingAndBytes.cs:547
    internal static unsafe byte* dik(byte* a0, byte* a1, byte* a2, std.uy* a3, std._Scalar_ptr_iterator_tag a4) { throw Missing(); } // Module1.EventParsingAndBytes.cs:554
    internal static unsafe void dir(byte* a0, byte* a1) { throw Missing(); } // Module1.EventParsingAndBytes.cs:630
    internal static unsafe System.Collections.Generic.List<System.Xml.XmlNode> dix(System.Xml.XmlNodeList a0, System.Xml.XmlNodeList a1, System.Xml.XmlDocument a2) { throw Missing(); } // Module1.EventParsingAndBytes.cs:657
    internal static unsafe WcfOnvifClient* bmp(std.jt* a0) { throw Missing(); } // Module1.ImagingAndClient.cs:36
    internal static unsafe void dlr(std.exception* a0) { throw Missing(); } // Module1.ImagingAndClient.cs:522
    internal static unsafe void bfm(std.es* a0) { throw Missing(); } // Module1.ImagingAndClient.cs:867
    internal static unsafe void bdb(std._Iterator_base12* a0, std._Iterator_base12* a1) { throw Missing(); } // Module1.ImagingAndClient.cs:887
    internal static unsafe void bgw(std.en* a0, int a1, int a2) { throw Missing(); } // Module1.ImagingAndClient.cs:971
    internal static unsafe void cwj(std.sp* a0, int a1, int a2) { throw Missing(); } // Module1.ImagingAndClient.cs:1011
    internal static unsafe void cwo(std.sq* a0, int a1, int a2) { throw Missing(); } // Module1.ImagingAndClient.cs:1038
    internal static unsafe ResolutionRect* bjq(std.es* a0) { throw Missing(); } // Module1.ImagingAndClient.cs:1044
    internal static unsafe void bjr(std.es* a0) { throw Missing(); } // Module1.ImagingAndClient.cs:1049
    internal static unsafe int bwy(std.cz* a0, uint a1, uint a2, sbyte* a3, uint a4) { throw Missing(); } // Module1.SiteConfigTypes.cs:798
}
