/*
 * Sets up the column layout for rigid-member connection records, which link a point connection to
 * 2D members, edges, internal edges and 1D members. The constructor makes one chained call per
 * property. Each call gives the property its order number from the private enum and, where needed,
 * a header, a shared numeric format string, a unit configuration and a reference to another record
 * type. The four referenced types are also declared as dependencies before any property is set up.
 */
using System;

using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Attributes;

namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    internal sealed class ExcelRelConnectsRigidMemberConfiguration
        : ExcelObjectCommonConfiguration<ExcelRelConnectsRigidMember>
    {
        /// <summary>
        /// Order numbers passed to HasOrder for each property. The values run from 2 to 25 with no
        /// gaps or repeats, so 1 is not assigned here. A new property needs a value that no other
        /// member of this enum uses.
        /// </summary>
        private enum Order
        {
            // Note! 
            //   - starting from 1
            //   - these values must be unique
            Node = 2,
            Members2D = 3,
            Edges = 4,
            InternalEdges = 5,
            Members1D = 6,
            Type = 7,
            TranslationXType = 8,
            TranslationYType = 9,
            TranslationZType = 10,
            RotationXType = 11,
            RotationYType = 12,
            RotationZType = 13,
            TranslationXStiffness = 14,
            TranslationXResistance = 15,
            TranslationYStiffness = 16,
            TranslationYResistance = 17,
            TranslationZStiffness = 18,
            TranslationZResistance = 19,
            RotationXStiffness = 20,
            RotationXResistance = 21,
            RotationYStiffness = 22,
            RotationYResistance = 23,
            RotationZStiffness = 24,
            RotationZResistance = 25,
        }

        /// <summary>
        /// One format string is used by all twelve stiffness and resistance properties, including
        /// the resistance columns. Changing it changes the format of both.
        /// </summary>
        private const string stiffnessFormat = "0.000000";

        public ExcelRelConnectsRigidMemberConfiguration()
            : base()
        {
            // Names the same four types that the Node, Members2D, InternalEdges and Members1D
            // properties reference below. A new reference target added below is not in this list
            // unless it is also added here.
            HasDependencyOn(typeof(ExcelStructuralPointConnection), typeof(ExcelStructuralSurfaceMember), typeof(ExcelStructuralCurveEdge), typeof(ExcelStructuralCurveMember));
                       
            // Node is the only reference here set up with ReferencesMode.Single and a ';'
            // separator. The other references use the default overload.
            Property(x => x.Node).HasOrder((int)Order.Node).HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Single, ';');
            Property(x => x.Members2D).HasOrder((int)Order.Members2D).HasHeader("2D Members").HasReferenceTo(typeof(ExcelStructuralSurfaceMember));
            // Edges gets only an order number: it has no header, format or reference, unlike
            // InternalEdges.
            Property(x => x.Edges).HasOrder((int)Order.Edges);
            // Two headers are registered for this property: "Internal edge" with no version, and
            // "Internal edges" tied to version 1.0.0.
            Property(x => x.InternalEdges).HasOrder((int)Order.InternalEdges).HasHeader("Internal edge").HasHeader("Internal edges", new Version(1, 0, 0)).HasReferenceTo(typeof(ExcelStructuralCurveEdge));
            Property(x => x.Members1D).HasOrder((int)Order.Members1D).HasHeader("1D Members").HasReferenceTo(typeof(ExcelStructuralCurveMember));
            Property(x => x.Type).HasOrder((int)Order.Type);

            // The six degree-of-freedom type properties take the short headers ux, uy, uz, fix,
            // fiy and fiz. The same headers appear in the structural-member configuration.
            Property(x => x.TranslationXType).HasOrder((int)Order.TranslationXType).HasHeader("ux");
            Property(x => x.TranslationYType).HasOrder((int)Order.TranslationYType).HasHeader("uy");
            Property(x => x.TranslationZType).HasOrder((int)Order.TranslationZType).HasHeader("uz");
            Property(x => x.RotationXType).HasOrder((int)Order.RotationXType).HasHeader("fix");
            Property(x => x.RotationYType).HasOrder((int)Order.RotationYType).HasHeader("fiy");
            Property(x => x.RotationZType).HasOrder((int)Order.RotationZType).HasHeader("fiz");

            // The calls are grouped with all stiffnesses first, but the enum interleaves the
            // numbers per axis. For example, TranslationXStiffness is 14 and
            // TranslationXResistance is 15. Each property's order number comes from the enum, not
            // from the sequence of calls. Translation stiffness here uses the pressure unit
            // configuration, and rotation stiffness uses the per-length rotational stiffness
            // configuration.
            Property(x => x.TranslationXStiffness).HasOrder((int)Order.TranslationXStiffness).HasHeader("Stiffness X {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);
            Property(x => x.TranslationYStiffness).HasOrder((int)Order.TranslationYStiffness).HasHeader("Stiffness Y {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);
            Property(x => x.TranslationZStiffness).HasOrder((int)Order.TranslationZStiffness).HasHeader("Stiffness Z {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);
            Property(x => x.RotationXStiffness).HasOrder((int)Order.RotationXStiffness).HasHeader("Stiffness Fix {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);
            Property(x => x.RotationYStiffness).HasOrder((int)Order.RotationYStiffness).HasHeader("Stiffness Fiy {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);
            Property(x => x.RotationZStiffness).HasOrder((int)Order.RotationZStiffness).HasHeader("Stiffness Fiz {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);

            // Translation resistance uses the force-per-length unit configuration. The
            // structural-member configuration uses that same configuration for translation
            // stiffness.
            Property(x => x.TranslationXResistance).HasOrder((int)Order.TranslationXResistance).HasHeader("Resistance X {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.TranslationYResistance).HasOrder((int)Order.TranslationYResistance).HasHeader("Resistance Y {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.TranslationZResistance).HasOrder((int)Order.TranslationZResistance).HasHeader("Resistance Z {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            // Rotation resistance uses the torque-per-length unit configuration and is the last
            // group of properties in this constructor.
            Property(x => x.RotationXResistance).HasOrder((int)Order.RotationXResistance).HasHeader("Resistance Fix {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureTorquePerLengthUnitWithMeganewtonMetersPerMeterAndKilopoundForceFeetPerFoot);
            Property(x => x.RotationYResistance).HasOrder((int)Order.RotationYResistance).HasHeader("Resistance Fiy {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureTorquePerLengthUnitWithMeganewtonMetersPerMeterAndKilopoundForceFeetPerFoot);
            Property(x => x.RotationZResistance).HasOrder((int)Order.RotationZResistance).HasHeader("Resistance Fiz {unit}").HasFormat(stiffnessFormat).HasUnitConfiguration(ConfigureTorquePerLengthUnitWithMeganewtonMetersPerMeterAndKilopoundForceFeetPerFoot);
        }
    }
}
