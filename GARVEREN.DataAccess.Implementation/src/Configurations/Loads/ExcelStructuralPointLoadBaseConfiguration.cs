/*
 * Defines the worksheet columns shared by every point-load model: which properties appear, their
 * position, header text, number format and unit settings, and which other sheets they reference.
 * The class is abstract and generic over the load type, its quantity type and its direction enum.
 * Each derived configuration runs this constructor through base() and then adds what depends on
 * the quantity, such as the unit configuration of Value. The three types passed to HasDependencyOn
 * are the same three that the reference columns point to.
 */
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    internal abstract class ExcelStructuralPointLoadBaseConfiguration<TForce, TValue, TDirection> : ExcelObjectCommonConfiguration<TForce>
        where TForce : ExcelStructuralPointLoadBase<TValue, TDirection>
        where TValue : struct, IQuantity
        where TDirection : struct, System.Enum
    {
        /// <summary>
        /// Protected because the class is abstract, so only derived load configurations call it,
        /// before adding their own settings.
        /// </summary>
        protected ExcelStructuralPointLoadBaseConfiguration()
        {
            HasDependencyOn(
                typeof(ExcelStructuralPointConnection),
                typeof(ExcelStructuralLoadCase),
                typeof(ExcelStructuralCurveMember));

            Property(x => x.Type)
                .HasOrder(Order.Type);

            Property(x => x.Direction)
                .HasOrder(Order.Direction);

            Property(x => x.ForceAction)
                .HasOrder(Order.ForceAction);

            Property(x => x.ReferenceNode)
            .HasOrder(Order.ReferenceNode)
            .HasReferenceTo(typeof(ExcelStructuralPointConnection));

            Property(x => x.ReferenceMember)
                .HasOrder(Order.ReferenceMember)
                .HasReferenceTo(typeof(ExcelStructuralCurveMember));

            // No unit configuration is set here because TValue differs per load type; each derived
            // class supplies one that matches its quantity.
            Property(x => x.Value)
                 .HasOrder(Order.Value)
                 .HasHeader("Value {unit}")
                 .HasFormat("0.00");

            Property(x => x.LoadCase)
                .HasOrder(Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase));

            Property(x => x.CoordinateSystem)
                .HasOrder(Order.CoordinateSystem);

            Property(x => x.Origin)
                .HasOrder(Order.Origin);

            Property(x => x.CoordinateDefinition)
                .HasOrder(Order.CoordinateDefinition);

            // Position and step columns show three decimals, while Value shows two and Repeat, a
            // count, shows none.
            Property(x => x.PositionX)
            .HasOrder(Order.PositionX)
            .HasHeader("Position x {unit}")
            .HasFormat("0.000")
            .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);

            Property(x => x.DeltaX)
                .HasOrder(Order.DeltaX)
                .HasHeader("Delta x {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);

            Property(x => x.Repeat)
                .HasOrder(Order.Repeat)
                .HasHeader("Repeat (n)")
                .HasFormat("0");
        }

        /// <summary>
        /// Each position is one more than the previous one, starting from Type = 2, so LoadCase is
        /// 9 and DeltaX is 15. Repeat (14) comes before DeltaX (15) even though DeltaX is
        /// configured first in the constructor.
        /// </summary>
        protected enum Order
        {
            Type = 2,
            Direction = Type + 1,
            ForceAction = Direction + 1,
            ReferenceNode = ForceAction + 1,
            ReferenceMember = ReferenceNode + 1,
            Value = ReferenceMember + 1,
            DirectionVector = Value + 1,
            LoadCase = DirectionVector + 1,
            CoordinateSystem = LoadCase + 1,
            Origin = CoordinateSystem + 1,
            CoordinateDefinition = Origin + 1,
            PositionX = CoordinateDefinition + 1,
            Repeat = PositionX + 1,
            DeltaX = Repeat + 1,
        }
    }
}
