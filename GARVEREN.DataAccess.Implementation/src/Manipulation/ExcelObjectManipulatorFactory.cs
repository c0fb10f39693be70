/*
 * Picks the object manipulator for a model type. The type is matched against a fixed table of
 * supported model types, and the matching enum value selects one of the injected manipulators,
 * which are indexed by their Supports value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Models.Libraries;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Manipulation
{
    internal sealed class ExcelObjectManipulatorFactory : IExcelObjectManipulatorFactory
    {
        private readonly IDictionary<SupportedManipulationsFor, IExcelObjectManipulator> manipulators;
        private readonly IDictionary<Type, SupportedManipulationsFor> mapping = new Dictionary<Type, SupportedManipulationsFor>()
        {
            {typeof(ExcelStructuralProxyElement), SupportedManipulationsFor.StructuralProxyElement},
            {typeof(ExcelStructuralCrossSection), SupportedManipulationsFor.StructuralCrossSection}
        };

        public ExcelObjectManipulatorFactory(IEnumerable<IExcelObjectManipulator> manipulators)
        {
            // ToDictionary throws if two manipulators report the same Supports value.
            this.manipulators = Guard.IsNotNull(manipulators, nameof(manipulators)).ToDictionary(manipulator => manipulator.Supports);
        }

        public IExcelObjectManipulator GetManipulator(Type objectType)
        {
            Guard.IsNotNull(objectType, nameof(objectType));

            foreach (var type in this.mapping.Keys)
                if (type.IsAssignableFrom(objectType)) return this.manipulators[this.mapping[type]];

            // Types outside the table yield null rather than an exception.
            return null;
        }
    }
}
