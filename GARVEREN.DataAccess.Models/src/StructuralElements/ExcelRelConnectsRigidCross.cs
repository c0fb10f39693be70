/*
 * Carries one spreadsheet row describing a rigid cross link as a plain property bag with no
 * behaviour. Members lists the connected items by name. Type and the six per-axis constraint types
 * say how each degree of freedom is held, and the stiffness and resistance groups give the values.
 * Every value is nullable, so an empty entry stays distinct from zero.
 */
using System;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
    /// <summary>
    /// Implements each constraint interface in both its stiffness-and-resistance form and its
    /// stiffness-only form, so the same properties satisfy both. The translation pair is
    /// ForcePerLength and Force; the rotation pair is RotationalStiffness and Torque.
    /// </summary>
    public sealed class ExcelRelConnectsRigidCross : ExcelObjectBase,
        IExcelHasTranslationConstraints<ForcePerLength?, Force?>, IExcelHasTranslationConstraints<ForcePerLength?>,
        IExcelHasRotationConstraints<RotationalStiffness?, Torque?>, IExcelHasRotationConstraints<RotationalStiffness?>
    {
        public string[] Members { get; set; }
        public Guid? ParentId { get; set; }

        public ExcelBoundaryNodeCondition? Type { get; set; }

        public ExcelConstraintType? TranslationXType { get; set; }
        public ExcelConstraintType? TranslationYType { get; set; }
        public ExcelConstraintType? TranslationZType { get; set; }

        public ExcelConstraintType? RotationXType { get; set; }
        public ExcelConstraintType? RotationYType { get; set; }
        public ExcelConstraintType? RotationZType { get; set; }

        // stifftness
        public ForcePerLength? TranslationXStiffness { get; set; }

        public ForcePerLength? TranslationYStiffness { get; set; }
        public ForcePerLength? TranslationZStiffness { get; set; }

        public RotationalStiffness? RotationXStiffness { get; set; }

        public RotationalStiffness? RotationYStiffness { get; set; }

        public RotationalStiffness? RotationZStiffness { get; set; }

        // resistance
        public Force? TranslationXResistance { get; set; }

        public Force? TranslationYResistance { get; set; }
        public Force? TranslationZResistance { get; set; }

        public Torque? RotationXResistance { get; set; }
        public Torque? RotationYResistance { get; set; }
        public Torque? RotationZResistance { get; set; }
    }
}
