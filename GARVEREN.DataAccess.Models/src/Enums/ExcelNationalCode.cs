/*
 * National codes are numbered 0 to 40 purely by position, so inserting a member shifts every later
 * value. IBC and NBR sit at 24 and 25, between EC_ entries, and SIA_26x is 40.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelNationalCode
    {
        EC_Standard_EN,
        EC_ONORM_EN,
        EC_NBN_EN,
        EC_BS_EN,
        EC_CYS_EN,
        EC_CSN_EN,
        EC_DS_EN,
        EC_NEN_EN,
        EC_SFS_EN,
        EC_NF_EN,
        EC_DIN_EN,
        EC_ELOT_EN,
        EC_IS_EN,
        EC_UNI_EN,
        EC_LU_EN,
        EC_MS_EN,
        EC_NS_EN,
        EC_PN_EN,
        EC_SR_EN,
        EC_SS_EN_SG,
        EC_STN_EN,
        EC_SIST_EN,
        EC_UNE_EN,
        EC_SS_EN_SE,
        IBC,
        NBR,
        EC_TKP_EN,
        EC_BAS_EN,
        EC_BDS_EN,
        EC_EVS_EN,
        EC_MSZ_EN,
        EC_IST_EN,
        EC_LVS_EN,
        EC_LST_EN,
        EC_MSA_EN,
        EC_MKC_EN,
        EC_NP_EN,
        EC_SRPS_EN,
        EC_SN_EN,
        EC_TS_EN,
        SIA_26x
    }
}
