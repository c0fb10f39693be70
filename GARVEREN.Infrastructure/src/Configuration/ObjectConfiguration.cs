/*
 * Base for a per-type configuration. It records the configured type, an ordered list of property
 * configurations that derived classes add through ConfiguredProperties, and the types this
 * configuration depends on. HasDependencyOn must run before HasDependencyOnAdditional, which
 * otherwise throws. DependsOn reads the stored array directly.
 */
using System;
using System.Collections.Generic;
using GARVEREN.Infrastructure.Exceptions;

namespace GARVEREN.Infrastructure.Configuration
{
  /// <summary>
  ///   A configuration for a specifc object
  /// </summary>
  /// <typeparam name="TPropertyConfiguration"></typeparam>
  internal abstract class ObjectConfiguration<TPropertyConfiguration> : IObjectConfiguration<TPropertyConfiguration>
  {
    /// <summary>
    /// Stays null until HasDependencyOn runs, so DependsOn returns null rather than an empty list
    /// when no dependency was declared.
    /// </summary>
    private Type[] _dependsOnTypes = null;

    public Type ConfiguredType { get; }
    /// <summary>
    /// Exposes the same list that derived classes fill, so later additions are visible through
    /// Properties at once.
    /// </summary>
    public IReadOnlyList<TPropertyConfiguration> Properties => ConfiguredProperties;
    protected readonly List<TPropertyConfiguration> ConfiguredProperties = new List<TPropertyConfiguration>();

    protected ObjectConfiguration(Type configuredType)
    {
      ConfiguredType = Guard.IsNotNull(configuredType, nameof(configuredType));
    }

    protected void HasDependencyOn(params Type[] dependingOnTypes)
    {
      Guard.IsNotNull(dependingOnTypes, nameof(dependingOnTypes));
      Guard.HasAtLeastNElements(dependingOnTypes, 1, nameof(dependingOnTypes));

      // Replaces any earlier set rather than appending to it.
      _dependsOnTypes = dependingOnTypes;
    }

    protected void HasDependencyOnAdditional(params Type[] dependingOnTypes)
    {
      Guard.IsNotNull(dependingOnTypes, nameof(dependingOnTypes));
      Guard.HasAtLeastNElements(dependingOnTypes, 1, nameof(dependingOnTypes));

      if (_dependsOnTypes == null || _dependsOnTypes.Length == 0)
      {
        throw new StructuralAnalysisFormatException("An error occurred while trying to configure additional types on which " + ConfiguredType.Name + " depends.",
          new FluentConfigurationException("DependsOnAdditional() can only be used when types have already been configured using DependsOn()"));
      }

      // Copies into a new array, e.g. [A] plus [B, C] gives [A, B, C]; duplicates are kept.
      var typeList = new List<Type>(_dependsOnTypes);
      typeList.AddRange(dependingOnTypes);
      _dependsOnTypes = typeList.ToArray();
    }


    /// <summary>
    ///   The other object configurations (and therefore types) that need to be present for this object configuration to
    ///   work
    /// </summary>
    public IReadOnlyList<Type> DependsOn => _dependsOnTypes;

    public override string ToString()
    {
      return "Object configuration for '" + ConfiguredType.Name + "'";
    }
  }
}
