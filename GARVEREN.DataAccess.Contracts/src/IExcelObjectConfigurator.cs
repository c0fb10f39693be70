using GARVEREN.Infrastructure.Configuration;

namespace GARVEREN.DataAccess.Contracts
{
    /// <summary>
    /// Holds the configuration of every object kind a workbook has.
    /// </summary>
    internal interface IExcelObjectConfigurator : IObjectConfigurator<IExcelObjectConfiguration>
    {
    }
}
