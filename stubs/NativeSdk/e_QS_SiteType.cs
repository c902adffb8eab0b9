// Stand-in for the native SDK's enum e_QS_SiteType: the members that the code names.
public enum e_QS_SiteType
{
    e_QS_SiteTypeVista_HS_Csb,
    e_QS_SiteTypeVista_HS_RQ_Csb,
    e_QS_SiteTypeVista_HS200_Csb,
    e_QS_SiteTypeVista_HS50_Csb,
    e_QS_SiteTypeVista_SHS_Csb,
    e_QS_SiteTypeVista_HS_RQ_AV_Csb,
    e_QS_SiteTypeVCW_GigE_CZMo_TGb,
    e_QS_SiteTypeVCW_GigE_CZMo_OLB,
    e_QS_SiteTypeVCW_GigE_CZMo_OSB,
    e_QS_SiteTypeVantage_Tgb1,
    e_QS_SiteTypeVantage_V16_Pcie10Gb,
    e_QS_SiteTypeVantage_V16_TGb,
    e_QS_SiteTypeVero_V8_24p_Pcie10Gb_TGb,
    e_QS_SiteTypeVero_V8_24p_Pcie24G,
    e_QS_SiteTypeVero_V8_24p_Pcie10G_0P3M,
    e_QS_SiteTypeDarwin_Pcie10Gb,
    e_QS_SiteTypeTigaM_Mux,
    e_QS_SiteTypeVue_GigE_CZMo_TGb,
    e_QS_SiteTypeVue_GigE_CZMo_OLB,
    e_QS_SiteTypeVue_GigE_CZMo_OSB,
}
