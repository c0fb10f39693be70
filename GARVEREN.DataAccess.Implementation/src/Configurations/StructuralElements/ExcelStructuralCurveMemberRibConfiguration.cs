/*
 * Maps the properties of ExcelStructuralCurveMemberRib to spreadsheet columns, in the same chained
 * style as the curve member configuration. A rib refers to a surface member, a cross-section and
 * point connections, and some headers are tied to specific versions. The four width columns use a
 * private unit method rather than a fixed length converter. In that method the conversion depends
 * on the value's runtime type and on the instance's EffectiveWidth: only a Length is turned into a
 * number, and only the Width mode turns a number back into a Length.
 */
namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    using System;
    using GARVEREN.DataAccess.Models.Attributes;
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Libraries;
    using GARVEREN.DataAccess.Models.StructuralElements;
    using GARVEREN.DataAccess.Models.Subtypes;
    using UnitsNet;
    using UnitsNet.Units;

    internal sealed class ExcelStructuralCurveMemberRibConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveMemberRib>
    {
        public ExcelStructuralCurveMemberRibConfiguration()
        {
            // The dependencies match the reference targets below: the surface member for Member2D,
            // the cross-section for CrossSection, and point connections for Nodes and
            // InternalNodes.
            this.HasDependencyOn(
                typeof(ExcelStructuralPointConnection),
                typeof(ExcelStructuralCrossSection),
                typeof(ExcelStructuralSurfaceMember));

            // Define the name and constraints of the properties
            this.Property(x => x.Member2D)
                .HasOrder((int)Order.Member2D)
                .HasHeader("2D member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember), ReferencesMode.Single, ';');
            // Two headers are set: "Cross section" with no version and "Cross-section" tied to
            // version 1.0.5.
            this.Property(x => x.CrossSection)
                .HasOrder((int)Order.CrossSection)
                .HasReferenceTo(typeof(ExcelStructuralCrossSection), ReferencesMode.Single, ';')
                .HasHeader("Cross section")
                .HasHeader("Cross-section", new Version(1, 0, 5));
            this.Property(x => x.Nodes)
                .HasOrder((int)Order.Nodes)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple, ';');
            this.Property(x => x.Segments)
                .HasOrder((int)Order.Segments)
                .ShouldBeReadAs(typeof(string));

            // As on the curve member, the begin and end node names are excluded from import with
            // ShouldImport(false); Nodes and InternalNodes are configured as references.
            this.Property(x => x.NodeStartName)
                .HasOrder((int)Order.NodeStartName)
                .ShouldImport(false)
                .HasHeader("Begin node");
            this.Property(x => x.NodeEndName)
                .HasOrder((int)Order.NodeEndName)
                .ShouldImport(false)
                .HasHeader("End node");

            this.Property(x => x.InternalNodes)
                .HasOrder((int)Order.InternalNodes)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple, ';');
            this.Property(x => x.Length)
                .HasOrder((int)Order.Length)
                .HasHeader("Length {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet);
            this.Property(x => x.GeometricalShape)
                .HasOrder((int)Order.GeometricalShape)
                .ShouldImport(false);

            this.Property(x => x.Alignment)
                .HasOrder((int)Order.Alignment);
            this.Property(x => x.EccentricityEz)
                .HasOrder((int)Order.EccentricityEz)
                .HasHeader("Eccentricity ez {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0");
            this.Property(x => x.TypeOfConnection)
                .HasOrder((int)Order.TypeOfConnection);

            // "Position of the rib" is tied to version 1.0.0, while "Shape of the rib" carries no
            // version.
            this.Property(x => x.Position)
                .HasOrder((int)Order.Position)
                .HasHeader("Position of the rib", new Version(1, 0, 0))
                .HasHeader("Shape of the rib");

            this.Property(x => x.Layer)
                .HasOrder((int)Order.Layer);
            this.Property(x => x.Behaviour)
                .HasOrder((int)Order.Behaviour)
                .HasHeader("Behaviour in analysis");

            this.Property(x => x.EffectiveWidth)
                .HasOrder((int)Order.EffectiveWidth);
            // The widths may hold either a Length or a plain number depending on EffectiveWidth,
            // so they use the method below. Format "0" writes them as whole numbers.
            this.Property(x => x.WidthLeftForCheck)
                .HasOrder((int)Order.WidthLeftForCheck)
                .HasHeader("Width left for check {unit}")
                .HasFormat("0")
                .HasUnitConfiguration(this.ConfiguredLengthUnitWithMillimetersAndInchesOrDouble);
            this.Property(x => x.WidthRightForCheck)
                .HasOrder((int)Order.WidthRightForCheck)
                .HasHeader("Width right for check {unit}")
                .HasFormat("0")
                .HasUnitConfiguration(this.ConfiguredLengthUnitWithMillimetersAndInchesOrDouble);
            this.Property(x => x.WidthLeftForForces)
                .HasOrder((int)Order.WidthLeftForForces)
                .HasHeader("Width left for internal forces {unit}")
                .HasFormat("0")
                .HasUnitConfiguration(this.ConfiguredLengthUnitWithMillimetersAndInchesOrDouble);
            this.Property(x => x.WidthRightForForces)
                .HasOrder((int)Order.WidthRightForForces)
                .HasHeader("Width right for internal forces {unit}")
                .HasFormat("0")
                .HasUnitConfiguration(this.ConfiguredLengthUnitWithMillimetersAndInchesOrDouble);

            this.Property(x => x.Color)
                .HasOrder((int)Order.Color);
            // ParentId starts at 1.0.6 here, whereas the curve member configuration starts it at
            // 1.0.5.
            this.Property(x => x.ParentId)
                .HasOrder((int)Order.ParentId)
                .HasHeader("Parent ID")
                .IsVersionedFrom(new Version(1, 0, 6));
        }

        /// <summary>
        /// Configures the  Length unit for <see cref="object"/> instance of <see cref="ExcelStructuralCurveMemberRib"/>
        /// for metric and imperial from <see cref="Length"/> instance in <see cref="double"/> or militers and inches.
        /// </summary>
        /// <param name="unitConfig">The unit configuration.</param>
        private void ConfiguredLengthUnitWithMillimetersAndInchesOrDouble(ExcelObjectUnitPropertyConfiguration<ExcelStructuralCurveMemberRib, object> unitConfig)
        {
           // Registers a pair of delegates and the "[mm]" label. The first delegate turns a Length
           // into a number, and the second turns a number back into a Length when the instance's
           // mode calls for it.
           unitConfig.HasMetricUnit(
                 (instance, value) =>
                 {
                     // A Length becomes its millimetre count, so 0.25 m gives 250. Any other
                     // value, such as a plain number, passes through unchanged.
                     if (value is Length lengthValue)
                     {
                         return lengthValue.Millimeters;
                     }

                     return value;
                 },
           (instance, value) =>
             {
                 // Only when EffectiveWidth is Width is the value cast to double and read as
                 // millimetres, so 250 becomes a 250 mm Length. In any other mode the value is
                 // returned as it is.
                 if (instance.EffectiveWidth == ExcelRibWidth.Width)
                 {
                     return new Length((double)value, LengthUnit.Millimeter);
                 }

                 return value;
             },
             "[mm]");
            // Mirrors the metric pair with inches and the "[in]" label. A Length of 0.0254 m gives
            // 1, and with EffectiveWidth Width a value of 10 becomes a 10 in Length.
            unitConfig.HasImperialUnit(
                 (instance, value) =>
                 {
                     if (value is Length lengthValue)
                     {
                         return lengthValue.Inches;
                     }

                     return value;
                 },
           (instance, value) =>
           {
               if (instance.EffectiveWidth == ExcelRibWidth.Width)
               {
                   return new Length((double)value, LengthUnit.Inch);
               }

               return value;
           },
             "[in]");
        }

        /// <summary>
        /// Describes the ordering of the properties.
        /// </summary>
        private enum Order
        {
            /// <summary>
            /// Values count up from 2, so Member2D is 2, EffectiveWidth 16 and ParentId 22.
            /// Inserting a member shifts every later position by one.
            /// </summary>
            Member2D = 2,
            CrossSection,
            Nodes,
            Segments,
            NodeStartName,
            NodeEndName,
            InternalNodes,
            Length,
            GeometricalShape,
            Alignment,
            EccentricityEz,
            TypeOfConnection,
            Position,
            Layer,
            Behaviour,
            EffectiveWidth,
            WidthLeftForCheck,
            WidthRightForCheck,
            WidthLeftForForces,
            WidthRightForForces,
            Color,
            ParentId,
        }
    }
}
