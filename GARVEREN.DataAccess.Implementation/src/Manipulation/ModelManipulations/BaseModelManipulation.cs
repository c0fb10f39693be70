using System;
using System.Collections.Generic;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Manipulation.ModelManipulations
{
    /// <inheritdoc />
    internal abstract class BaseModelManipulation : IExcelModelManipulation
    {
        /// <inheritdoc />
        public virtual ExcelModelManipulationOrder Order => ExcelModelManipulationOrder.NotSpecified;

        /// <summary>
        /// Gets the should execute condition.
        /// </summary>
        protected virtual Func<Type, Version, bool> ShouldExecuteCondition { get; } = (type, Version) => true;

        /// <inheritdoc />
        public bool ShouldExecute(Type objectType, Version targetVersion)
        {
            // Both arguments are checked here, so ShouldExecuteCondition overrides may assume they
            // are never null.
            Guard.IsNotNull(objectType, nameof(objectType));
            Guard.IsNotNull(targetVersion, nameof(targetVersion));

            return ShouldExecuteCondition(objectType, targetVersion);
        }

        /// <inheritdoc />
        public IReadOnlyList<IExcelModuleObject> Execute(Type objectType, IReadOnlyList<IExcelModuleObject> objects,
                                                         Dictionary<Type, HashSet<string>> unsupportedObjects, Version targetVersion)
        {
            // Null checks always run before GuardExecute, so overrides only need type-specific
            // checks.
            Guard.IsNotNull(objectType, nameof(objectType));
            Guard.IsNotNull(objects, nameof(objects));
            Guard.IsNotNull(unsupportedObjects, nameof(unsupportedObjects));
            Guard.IsNotNull(targetVersion, nameof(targetVersion));

            // GuardExecute runs before any manipulation, so a failed check leaves the list and the
            // dictionary untouched.
            GuardExecute(objectType, objects, unsupportedObjects, targetVersion);

            return ManipulateModelObjects(objectType, objects, unsupportedObjects, targetVersion);
        }

        /// <summary>
        /// Performs guard checks on the parameters given into the Execute function.
        /// </summary>
        /// <param name="objectType"> Type of the object. </param>
        /// <param name="objects">        The excel objects.</param>
        /// <param name="unsupportedObjects"> The dictionary with unsupported objects (should always be provided by reference because it is modified by the underlying manipulators.). </param>
        /// <param name="targetVersion"> The target GARVEREN version. </param>
        protected virtual void GuardExecute(Type objectType, IReadOnlyList<IExcelModuleObject> objects,
                                            Dictionary<Type, HashSet<string>> unsupportedObjects, Version targetVersion)
        {
        }

        /// <summary>
        /// Manipulates the model objects.
        /// </summary>
        /// <param name="objectType"> Type of the object. </param>
        /// <param name="objects">        The excel objects.</param>
        /// <param name="unsupportedObjects"> The dictionary with unsupported objects (should always be provided by reference because it is modified by the underlying manipulators.). </param>
        /// <param name="targetVersion"> The target GARVEREN version. </param>
        protected abstract IReadOnlyList<IExcelModuleObject> ManipulateModelObjects(Type objectType, IReadOnlyList<IExcelModuleObject> objects,
                                                                                    Dictionary<Type, HashSet<string>> unsupportedObjects, Version targetVersion);

        /// <summary>
        /// Adds the given items to the unsupported objects dictionary.
        /// </summary>
        /// <param name="unsupportedObjects"> The unsupported objects dictionary to add to. </param>
        /// <param name="objectType">             Type of the object. </param>
        /// <param name="items">                      The items.</param>
        protected void AddToUnsupportedObjects(Dictionary<Type, HashSet<string>> unsupportedObjects, Type objectType,
                                               params IExcelModuleObject[] items)
        {
            // The set for a type is created on first use; names are stored in a HashSet, so adding
            // the same name twice has no effect.
            if (!unsupportedObjects.ContainsKey(objectType))
            {
                unsupportedObjects.Add(objectType, new HashSet<string>());
            }

            foreach (IExcelModuleObject item in items)
            {
                // Only ObjectName is recorded, so later reference checks can match referencing
                // objects by name alone.
                unsupportedObjects[objectType].Add(item.ObjectName);
            }
        }
    }
}
