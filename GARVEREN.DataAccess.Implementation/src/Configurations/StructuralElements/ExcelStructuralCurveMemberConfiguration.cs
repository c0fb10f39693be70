/*
 * Maps the properties of ExcelStructuralCurveMember to spreadsheet columns. The constructor builds
 * one property configuration per member, chaining a position from the private Order enum with
 * headers, unit conversions, number formats, references to other sheets and version bounds. The
 * injected resolver is queried only for the three LCS coordinates and the two eccentricities ey
 * and ez, and what it returns is attached to those properties. Unit conversions come from helper
 * methods of the base class: metres or feet for lengths and coordinates, millimetres or inches for
 * eccentricities, and degrees for the rotation.
 */
namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    using System;
    using GARVEREN.DataAccess.Implementation.Compatibility;
    using GARVEREN.DataAccess.Models.Attributes;
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Libraries;
    using GARVEREN.DataAccess.Models.StructuralElements;
    using GARVEREN.DataAccess.Models.Subtypes;
    using UnitsNet;
    using UnitsNet.Units;

    /// <summary>
    /// Describes the configurations of the attributes of <see cref="ExcelStructuralCurveMember"/> type.
    /// </summary>
    internal sealed class ExcelStructuralCurveMemberConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveMember>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralCurveMemberConfiguration"/> class.
        /// </summary>
        /// <param name="compatibilityResolver">The compatibility resolver.</param>
        public ExcelStructuralCurveMemberConfiguration(IExcelObjectPropertyCompatibilityResolver compatibilityResolver)
        {
            // Declares the three types this configuration depends on.
            // ExcelStructuralCurveMemberVarying is in the list because ArbitraryDefinition below
            // refers to it, just as CrossSection and the node lists refer to the other two.
            this.HasDependencyOn(
                typeof(ExcelStructuralPointConnection),
                typeof(ExcelStructuralCrossSection),
                typeof(ExcelStructuralCurveMemberVarying));

            // Define the name and constraints of the properties
            this.Property(x => x.CrossSection)
                .HasOrder((int)Order.CrossSection)
                .HasReferenceTo(typeof(ExcelStructuralCrossSection), ReferencesMode.Single, ';');
            this.Property(x => x.Type)
                .HasOrder((int)Order.Type);
            this.Property(x => x.Nodes)
                .HasOrder((int)Order.Nodes)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple, ';');
            // Segments is configured with ShouldBeReadAs(typeof(string)), so its cell is read as
            // string rather than as the property's own type.
            this.Property(x => x.Segments)
                .HasOrder((int)Order.Segments)
                .ShouldBeReadAs(typeof(string));

            // ShouldImport(false) excludes the begin and end node names from import, and they only
            // get their own headers. Nodes and InternalNodes, by contrast, are configured as
            // references.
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
            // The {unit} placeholder in the header goes with the unit configuration. Lengths use
            // metres or feet with three decimals, so 12.3456 is written as 12.346.
            // GeometricalShape below is, like the node names, not imported.
            this.Property(x => x.Length)
                .HasOrder((int)Order.Length)
                .HasHeader("Length {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");
            this.Property(x => x.GeometricalShape)
                .HasOrder((int)Order.GeometricalShape)
                .ShouldImport(false);

            // The LCS, its rotation and the X, Y and Z coordinates take Order values 12 to 16 in a
            // row. The rotation uses degrees with two decimals.
            this.Property(x => x.LCSAdjustmentLCS)
                .HasOrder((int)Order.LCSAdjustmentLCS)
                .HasHeader("LCS");
            this.Property(x => x.LCSAdjustmentRotation)
                .HasOrder((int)Order.LCSAdjustmentRotation)
                .HasHeader("LCS Rotation {unit}")
                .HasUnitConfiguration(this.ConfigureAngleUnitWithDegrees)
                .HasFormat("0.00");
            // Compatibilities are looked up by the member type and by the property name taken with
            // nameof. Renaming one of these properties therefore changes the key handed to the
            // resolver.
            this.Property(x => x.LCSAdjustmentX)
                .HasOrder((int)Order.LCSAdjustmentX)
                .HasHeader("Coordinate X {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000")
                .HasCompatibilities(compatibilityResolver.ResolveAll(typeof(ExcelStructuralCurveMember), nameof(ExcelStructuralCurveMember.LCSAdjustmentX)));
            this.Property(x => x.LCSAdjustmentY)
                .HasOrder((int)Order.LCSAdjustmentY)
                .HasHeader("Coordinate Y {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000")
                .HasCompatibilities(compatibilityResolver.ResolveAll(typeof(ExcelStructuralCurveMember), nameof(ExcelStructuralCurveMember.LCSAdjustmentY)));
            this.Property(x => x.LCSAdjustmentZ)
                .HasOrder((int)Order.LCSAdjustmentZ)
                .HasHeader("Coordinate Z {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000")
                .HasCompatibilities(compatibilityResolver.ResolveAll(typeof(ExcelStructuralCurveMember), nameof(ExcelStructuralCurveMember.LCSAdjustmentZ)));

            // Define the ones after the coordinate system
            this.Property(x => x.SystemLine)
                .HasOrder((int)Order.SystemLine);

            // ey and ez use millimetres or inches with format "0", so 12.6 is written as 13. They
            // are bounded with IsVersionedTo(1.0.5), while the eight begin/end eccentricities
            // below use IsVersionedFrom(1.0.6).
            this.Property(x => x.EccentricityEy)
                .HasOrder((int)Order.EccentricityEy)
                .HasHeader("Eccentricity ey {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .HasCompatibilities(compatibilityResolver.ResolveAll(typeof(ExcelStructuralCurveMember), nameof(ExcelStructuralCurveMember.EccentricityEy)))
                .IsVersionedTo(new Version(1, 0, 5));
            this.Property(x => x.EccentricityEz)
                .HasOrder((int)Order.EccentricityEz)
                .HasHeader("Eccentricity ez {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .HasCompatibilities(compatibilityResolver.ResolveAll(typeof(ExcelStructuralCurveMember), nameof(ExcelStructuralCurveMember.EccentricityEz)))
                .IsVersionedTo(new Version(1, 0, 5));

            // The structural and analysis eccentricities come in Y/Z and begin/end pairs with
            // Order values 20 to 27. They share the millimetre or inch setup of ey and ez but get
            // no compatibilities.
            this.Property(x => x.StructuralEccentricityYBegin)
                .HasOrder((int)Order.StructuralEccentricityYBegin)
                .HasHeader("Structural Y Eccentricity of Beg Node {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));
            this.Property(x => x.StructuralEccentricityYEnd)
                .HasOrder((int)Order.StructuralEccentricityYEnd)
                .HasHeader("Structural Y Eccentricity of End Node {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));
            this.Property(x => x.StructuralEccentricityZBegin)
                .HasOrder((int)Order.StructuralEccentricityZBegin)
                .HasHeader("Structural Z Eccentricity of Beg Node {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));
            this.Property(x => x.StructuralEccentricityZEnd)
                .HasOrder((int)Order.StructuralEccentricityZEnd)
                .HasHeader("Structural Z Eccentricity of End Node {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));

            this.Property(x => x.AnalysisEccentricityYBegin)
                .HasOrder((int)Order.AnalysisEccentricityYBegin)
                .HasHeader("Analysis Y Eccentricity of Beg Node {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));
            this.Property(x => x.AnalysisEccentricityYEnd)
                .HasOrder((int)Order.AnalysisEccentricityYEnd)
                .HasHeader("Analysis Y Eccentricity of End Node {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));
            this.Property(x => x.AnalysisEccentricityZBegin)
                .HasOrder((int)Order.AnalysisEccentricityZBegin)
                .HasHeader("Analysis Z Eccentricity of Beg Node {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));
            this.Property(x => x.AnalysisEccentricityZEnd)
                .HasOrder((int)Order.AnalysisEccentricityZEnd)
                .HasHeader("Analysis Z Eccentricity of End Node {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));

            // Layer, Behaviour and Color keep their plain Order positions 28 to 30; only Behaviour
            // gets a custom header.
            this.Property(x => x.Layer)
                .HasOrder((int)Order.Layer);
            this.Property(x => x.Behaviour)
                .HasOrder((int)Order.Behaviour)
                .HasHeader("Behaviour in analysis");
            this.Property(x => x.Color)
                .HasOrder((int)Order.Color);
            // ArbitraryDefinition is configured near the end yet gets Order value 3, right after
            // CrossSection, because positions come from the enum. It holds a single reference to a
            // varying member and, like ParentId, is versioned from 1.0.5.
            this.Property(x => x.ArbitraryDefinition)
                .HasOrder((int)Order.ArbitraryDefinition)
                .HasHeader("Arbitrary definition")
                .HasReferenceTo(typeof(ExcelStructuralCurveMemberVarying), ReferencesMode.Single, ';')
                .IsVersionedFrom(new Version(1, 0, 5));
            this.Property(x => x.ParentId)
                .HasOrder((int)Order.ParentId)
                .HasHeader("Parent ID")
                .IsVersionedFrom(new Version(1, 0, 5));
        }

        /// <summary>
        /// Describes the ordering of the properties.
        /// </summary>
        private enum Order
        {
            /// <summary>
            /// Values count up from 2, so CrossSection is 2, ArbitraryDefinition 3 and ParentId 31.
            /// Inserting a member here shifts every later position by one.
            /// </summary>
            CrossSection = 2,
            ArbitraryDefinition,
            Type,
            Nodes,
            Segments,
            NodeStartName,
            NodeEndName,
            InternalNodes,
            Length,
            GeometricalShape,
            LCSAdjustmentLCS,
            LCSAdjustmentRotation,
            LCSAdjustmentX,
            LCSAdjustmentY,
            LCSAdjustmentZ,
            SystemLine,
            EccentricityEy,
            EccentricityEz,
            StructuralEccentricityYBegin,
            StructuralEccentricityYEnd,
            StructuralEccentricityZBegin,
            StructuralEccentricityZEnd,
            AnalysisEccentricityYBegin,
            AnalysisEccentricityYEnd,
            AnalysisEccentricityZBegin,
            AnalysisEccentricityZEnd,
            Layer,
            Behaviour,
            Color,
            ParentId,
        }
    }
}
