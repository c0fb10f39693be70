/*
 * Base validator for Excel objects that registers two rules in its constructor. Name must not be
 * empty. Id is passed to HasDefaultValue with a callback that gives the instance a new Guid.
 */
using System;
using System.Linq.Expressions;

using FluentValidation;

using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Interfaces;

namespace GARVEREN.DataAccess.Validation.FluentValidation
{
    internal abstract class ExcelBaseValidator<TExcelObject> : AbstractValidator<TExcelObject>
        where TExcelObject : ExcelObjectBase, IExcelObject
    {
        protected ExcelBaseValidator()
        {
            // Expression.Property looks up the property by name on TExcelObject. A name it cannot
            // find would make it throw while a derived validator is being constructed.
            ParameterExpression param = Expression.Parameter(typeof(TExcelObject), "item");

            // ReSharper disable once VirtualMemberCallInConstructor
            this.RuleFor(Expression.Lambda<Func<TExcelObject, string>>(Expression.Property(param, nameof(ExcelObjectBase.Name)), param))
                .NotEmpty();

            // Each lambda is given its own parameter expression, and the Guid lambda is built with
            // the same pattern as the Name lambda.
            param = Expression.Parameter(typeof(TExcelObject), "item");

            // ReSharper disable once VirtualMemberCallInConstructor
            this.RuleFor(Expression.Lambda<Func<TExcelObject, Guid>>(Expression.Property(param, nameof(ExcelObjectBase.Id)), param))
                .HasDefaultValue(instance => instance.Id = Guid.NewGuid());
        }
    }
}
