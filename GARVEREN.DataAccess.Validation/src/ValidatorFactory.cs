/*
 * Resolves a FluentValidation validator for a type by scanning the validators supplied at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FluentValidation;

using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Validation
{
    internal sealed class ValidatorFactory : IValidatorFactory
    {
        private readonly HashSet<IValidator> cache;

        public ValidatorFactory(IEnumerable<IValidator> validators)
        {
            IValidator[] array = Guard.IsNotNull(validators, nameof(validators)).ToArray();

            // The HashSet keeps only one of any validators that compare equal.
            this.cache = new HashSet<IValidator>(array);
        }

        /// <inheritdoc />
        public IValidator<T> GetValidator<T>() => (IValidator<T>)this.GetValidator(typeof(T));

        /// <inheritdoc />
        public IValidator GetValidator(Type type)
        {
            // SingleOrDefault returns null when no validator accepts the type and throws when more
            // than one does. The generic overload's cast passes a null result through as null.
            return this.cache.SingleOrDefault(validator => validator.CanValidateInstancesOfType(type));
        }
    }
}
