/*
 * Combination rules numbered 0 to 12: the En-prefixed entries are 0 to 7 and the Ibc-prefixed
 * entries are 8 to 12.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelLoadCaseCombinationStandard
    {
        EnUlsSetB,
        EnUlsSetC,
        EnAccidental1,
        EnAccidental2,
        EnSeismic,
        EnSlsCharacteristic,
        EnSlsFrequent,
        EnSlsQuasiPermanent,
        IbcLrfdUltimate,
        IbcAsdUltimate,
        IbcAsdServiceability,
        IbcAsdSeismic,
        IbcLrfdSeismic
    }
}
