/*
 * Declares the contracts for reshaping lists of module objects for a target version. Model-wide
 * manipulations report their order and whether they run for an object type and version. They then
 * transform that type's objects and share a dictionary of unsupported objects, keyed by type with
 * string sets. Per-type manipulators split one object into several, or rebuild one from the full
 * object list, and a factory picks the manipulator for a type.
 */
using System;
using System.Collections.Generic;
using GARVEREN.DataAccess.Implementation.Manipulation.ModelManipulations;
using GARVEREN.DataAccess.Models.Interfaces;

namespace GARVEREN.DataAccess.Implementation.Manipulation
{
    internal interface IExcelModelManipulation
    {
        ExcelModelManipulationOrder Order { get; }

        bool ShouldExecute(Type objectType, Version targetVersion);

        IReadOnlyList<IExcelModuleObject> Execute(Type objectType, IReadOnlyList<IExcelModuleObject> objects, Dictionary<Type, HashSet<string>> unsupportedObjects, Version targetVersion);
    }

    internal interface IExcelModelManipulator
    {
        IList<IExcelModuleObject> PerformModelManipulations(IList<IExcelModuleObject> objectsFromModel, Version targetGarverenVersion);
    }

    internal interface IExcelObjectManipulator
    {
        SupportedManipulationsFor Supports { get; }

        IReadOnlyList<IExcelModuleObject> Explode(IExcelModuleObject excelObject);

        IExcelModuleObject Implode(IExcelModuleObject excelObject, IList<IExcelModuleObject> allObjects);
    }

    internal interface IExcelObjectManipulatorFactory
    {
        IExcelObjectManipulator GetManipulator(Type objectType);
    }
}
