/*
 * Models a rigid link between named nodes as a settable record. For each of the six axes it pairs
 * a constraint type with a stiffness and a resistance value.
 */
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
    public sealed class ExcelRelConnectsRigidLink : ExcelObjectBase,
        IExcelHasTranslationConstraints<ForcePerLength?, Force?>, IExcelHasTranslationConstraints<ForcePerLength?>,
        IExcelHasRotationConstraints<RotationalStiffness?, Torque?>, IExcelHasRotationConstraints<RotationalStiffness?>
    {
        public string[] Nodes { get; set; }

        /// <summary>
        /// Translation stiffness is a force per length and translation resistance is a force.
        /// Rotation uses RotationalStiffness and Torque, matching the interface type arguments on
        /// the class.
        /// </summary>
        public ForcePerLength? TranslationXStiffness { get; set; }
        public Force? TranslationXResistance { get; set; }

        public ForcePerLength? TranslationYStiffness { get; set; }
        public Force? TranslationYResistance { get; set; }

        public ForcePerLength? TranslationZStiffness { get; set; }
        public Force? TranslationZResistance { get; set; }

        public RotationalStiffness? RotationXStiffness { get; set; }
        public Torque? RotationXResistance { get; set; }

        public RotationalStiffness? RotationYStiffness { get; set; }
        public Torque? RotationYResistance { get; set; }
        public RotationalStiffness? RotationZStiffness { get; set; }
        public Torque? RotationZResistance { get; set; }

        /// <summary>
        /// Unlike the other connection models here, the hinge position and all six constraint types
        /// have initializers. A link created without setting them reads as HingesPosition None and
        /// Rigid on every axis rather than null. They stay nullable, so a caller can still set them
        /// to null explicitly.
        /// </summary>
        public ExcelHingesPosition? HingesPosition { get; set; } = ExcelHingesPosition.None;

        public ExcelConstraintType? TranslationXType { get; set; } = ExcelConstraintType.Rigid;
        public ExcelConstraintType? TranslationYType { get; set; } = ExcelConstraintType.Rigid;
        public ExcelConstraintType? TranslationZType { get; set; } = ExcelConstraintType.Rigid;

        public ExcelConstraintType? RotationXType { get; set; } = ExcelConstraintType.Rigid;
        public ExcelConstraintType? RotationYType { get; set; } = ExcelConstraintType.Rigid;
        public ExcelConstraintType? RotationZType { get; set; } = ExcelConstraintType.Rigid;
    }
}
