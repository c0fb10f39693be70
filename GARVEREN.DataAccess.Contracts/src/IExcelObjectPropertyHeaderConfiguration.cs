/*
 * Describes one versioned column header, exposed both with and without its placeholders.
 */
namespace GARVEREN.DataAccess.Contracts
{
    using System;

    internal interface IExcelObjectPropertyHeaderConfiguration
    {
        bool WithPlaceholder { get; }

        string Header { get; }

        Version Version { get; }

        string HeaderWithoutPlaceholders { get; }
    }
}
