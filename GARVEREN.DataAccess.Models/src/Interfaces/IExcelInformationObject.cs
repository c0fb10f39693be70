namespace GARVEREN.DataAccess.Models.Interfaces
{
    /// <summary>
    /// An object of an information worksheet (model or project), written as one record.
    /// </summary>
    public interface IExcelInformationObject : IExcelObject
    {
        string Description { get; set; }
        string Status { get; set; }
    }
}
