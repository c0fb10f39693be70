/*
 * Maps the properties of ExcelStructuralCurveActionThermal through the fluent builder of
 * ExcelObjectCommonConfiguration, with the whole mapping marked as versioned from 1.0.7. Each
 * property gets an ordinal from the private Order enum. The five temperature properties share one
 * header pattern and the Celsius/Fahrenheit unit helper. Member, rib and load case are references
 * to other mapped types, and those three types are declared as dependencies.
 */
using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    internal sealed class ExcelStructuralCurveActionThermalConfiguration
        : ExcelObjectCommonConfiguration<ExcelStructuralCurveActionThermal>
    {
        public ExcelStructuralCurveActionThermalConfiguration()
        {
            // This version applies to the whole type, not to a single property as in the other
            // curve action configurations.
            IsVersionedFrom(new Version(1, 0, 7));
            // Lists exactly the three types referenced by Member, MemberRib and LoadCase below.
            HasDependencyOn(typeof(ExcelStructuralCurveMember), typeof(ExcelStructuralCurveMemberRib), typeof(ExcelStructuralLoadCase));

            Property(instance => instance.ForceAction)
                .HasOrder((int) Order.ForceAction);
            Property(instance => instance.Variation)
                .HasOrder((int) Order.Variation);
            // DeltaT and the four edge temperatures (TempL, TempR, TempT, TempB) use the same
            // temperature unit helper and set no numeric format.
            Property(instance => instance.DeltaT)
                .HasOrder((int)Order.DeltaT)
                .HasHeader("deltaT {unit}")
                .HasUnitConfiguration(ConfigureTemperatureUnitWithDegreesCelciusAndDegreesFahrenheit);
            Property(instance => instance.TempL)
                .HasOrder((int)Order.TempL)
                .HasHeader("TempL {unit}")
                .HasUnitConfiguration(ConfigureTemperatureUnitWithDegreesCelciusAndDegreesFahrenheit);
            Property(instance => instance.TempR)
                .HasOrder((int)Order.TempR)
                .HasHeader("TempR {unit}")
                .HasUnitConfiguration(ConfigureTemperatureUnitWithDegreesCelciusAndDegreesFahrenheit);
            Property(instance => instance.TempT)
                .HasOrder((int) Order.TempT)
                .HasHeader("TempT {unit}")
                .HasUnitConfiguration(ConfigureTemperatureUnitWithDegreesCelciusAndDegreesFahrenheit);
            Property(instance => instance.TempB)
                .HasOrder((int) Order.TempB)
                .HasHeader("TempB {unit}")
                .HasUnitConfiguration(ConfigureTemperatureUnitWithDegreesCelciusAndDegreesFahrenheit);
            // Member and MemberRib each reference one object through ReferencesMode.Single.
            Property(instance => instance.Member)
                .HasOrder((int)Order.Member)
                .HasReferenceTo(typeof(ExcelStructuralCurveMember), ReferencesMode.Single);
            Property(instance => instance.MemberRib)
                .HasOrder((int)Order.MemberRib)
                .HasReferenceTo(typeof(ExcelStructuralCurveMemberRib), ReferencesMode.Single);
            Property(instance => instance.LoadCase)
                .HasOrder((int) Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase), ReferencesMode.Single);
            Property(instance => instance.CoordinateDefinition)
                .HasOrder((int) Order.CoordinateDefinition);
            Property(instance => instance.Origin)
                .HasOrder((int) Order.Origin);
            // Start and end points use the metres/feet helper but set no numeric format.
            Property(instance => instance.StartPoint)
                .HasOrder((int) Order.StartPoint)
                .HasHeader("Start point {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);
            Property(instance => instance.EndPoint)
                .HasOrder((int) Order.EndPoint)
                .HasHeader("End point {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);
            // ParentId sets only an ordinal, with no header or version of its own.
            Property(instance => instance.ParentId)
                .HasOrder((int)Order.ParentId);
        }

        /// <summary>
        /// ForceAction starts at 2, so DeltaT is 4, LoadCase 11 and ParentId 16; a member inserted
        /// mid-list renumbers all later entries.
        /// </summary>
        private enum Order
        {
            ForceAction = 2,
            Variation,
            DeltaT,
            TempL,
            TempR,
            TempT,
            TempB,
            Member,
            MemberRib,
            LoadCase,
            CoordinateDefinition,
            Origin,
            StartPoint,
            EndPoint,
            ParentId
        }
    }
}
