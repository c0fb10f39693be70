/*
 * Combines the unique name and row data with a read-only Guid Id.
 */
using System;

namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelObject : IExcelHasUniqueName, IExcelModuleObject
    {
        Guid Id { get; }
    }
}
