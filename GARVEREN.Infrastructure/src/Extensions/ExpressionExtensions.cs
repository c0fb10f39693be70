/*
 * Turns member-access lambdas into property paths. ParseExpression takes one access at a time,
 * from the outermost member inward, reports it through a callback and returns the inner
 * expression. It returns null at anything it does not recognise, such as the lambda parameter. The
 * two path methods collect parts in that target-first order and then reverse them.
 * DissectExpression instead compiles the lambda into a getter and returns the member's
 * PropertyInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace GARVEREN.Infrastructure.Extensions
{
  internal static class ExpressionExtensions
  {
    public static string GetExpressionPathAsString<T>(this Expression<T> expression)
    {
      return GetExpressionPathAsString(expression.Body);
    }

    /// <summary>
    /// E.g. for x =&gt; x.Members[2].Name, with Members an array, the walk yields Name, then
    /// Members[2], then stops at x, giving Members[2].Name after the reverse.
    /// </summary>
    public static string GetExpressionPathAsString(this Expression expression)
    {
      var propertyPath = new List<string>();

      while (expression != null)
      {
        expression = ParseExpression(expression, (memberExpression, isCollection, collectionIndex) =>
        {
          if (isCollection)
          {
            propertyPath.Add($"{memberExpression.Member.Name}[{collectionIndex}]");
            return;
          }

          propertyPath.Add(memberExpression.Member.Name);
        });
      }

      propertyPath.Reverse();

      return string.Join(".", propertyPath);
    }

    public static IReadOnlyList<ExpressionPartInfo> GetExpressionParts<T>(this Expression<T> expression)
    {
      var partInfos = new List<ExpressionPartInfo>();

      Expression nextExpression = expression.Body;
      int count = 0;
      while (nextExpression != null)
      {
        nextExpression = ParseExpression(nextExpression, (memberExpression, isCollection, collectionIndex) =>
        {
          // count is 0 only for the first part parsed, the member the lambda finally reads, which
          // ends up last after the reverse. Property is null when a member is a field.
          partInfos.Add(new ExpressionPartInfo(memberExpression.Member as PropertyInfo)
          {
            IsTarget = count == 0,
            IsCollection = isCollection,
            CollectionIndex = collectionIndex
          });
        });

        count++;
      }

      partInfos.Reverse();
      return partInfos;
    }

    private static Expression ParseExpression(Expression expression, Action<MemberExpression, bool, int> callback)
    {
      if (expression is MemberExpression memberExpression)
      {
        callback(memberExpression, false, -1);
        return memberExpression.Expression;
      }

      // Array indexing appears as a binary ArrayIndex node. The index must be a literal constant,
      // so an index held in a captured variable matches nothing and ends the walk there.
      if (expression is BinaryExpression binaryExpression && binaryExpression.Left is MemberExpression collectionMemberExpression &&
          binaryExpression.Right is ConstantExpression collectionIndexExpressionConstant)
      {
        callback(collectionMemberExpression, true, (int)collectionIndexExpressionConstant.Value);
        return collectionMemberExpression.Expression;
      }

      // Covers a conversion wrapping a member, such as boxing a value-type property in a lambda
      // typed to return object.
      if (expression is UnaryExpression unaryExpression && unaryExpression.Operand is MemberExpression operand)
      {
        callback(operand, false, -1);
        return operand.Expression;
      }

      return null;
    }

    public static (Func<TObject, TObjectValue> Accessor, PropertyInfo Property) DissectExpression<TObject, TObjectValue>(
      this Expression<Func<TObject, TObjectValue>> expression)
    {
      Guard.IsNotNull(expression, nameof(expression));

      //The body must be x.Parameter
      if (!(expression.Body is MemberExpression memberExpression))
      {
        throw new ArgumentException("Invalid expression", nameof(expression));
      }

      // The body is a member access here. x => x.A.B also passes, and the accessor then reads B
      // through A; a boxing conversion body was rejected above.
      Func<TObject, TObjectValue> accessor = expression.Compile();
      PropertyInfo property = memberExpression.Member as PropertyInfo;

      return (accessor, property);
    }

    #region Nested type: ExpressionPartInfo

    /// <summary>
    /// One step of a path in root-to-target order; CollectionIndex is -1 for parts reached without
    /// indexing.
    /// </summary>
    internal sealed class ExpressionPartInfo
    {
      public ExpressionPartInfo(PropertyInfo property)
      {
        Property = property;
        IsTarget = false;
      }

      public PropertyInfo Property { get; set; }
      public bool IsTarget { get; set; }
      public bool IsCollection { get; set; }
      public int CollectionIndex { get; set; }
    }

    #endregion
  }
}
