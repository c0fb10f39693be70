/*
 * Describes a rigid connection from one Node to sets of 1D and 2D members. 2D members are
 * referenced by edge index or by internal edge name. Per-axis constraint types, stiffnesses and
 * resistances follow, all nullable, and the class validates none of them.
 */
using System;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
    /// <summary>
    /// Its quantities are per unit length of a line rather than at a point. Translation stiffness
    /// is a Pressure (force per length per length) with a ForcePerLength resistance, and rotation
    /// uses RotationalStiffnessPerLength with TorquePerLength. Both interface forms are implemented
    /// for each.
    /// </summary>
    public sealed class ExcelRelConnectsRigidMember : ExcelObjectBase, IExcelHasTranslationConstraints<Pressure?, ForcePerLength?>, IExcelHasTranslationConstraints<Pressure?>,
        IExcelHasRotationConstraints<RotationalStiffnessPerLength?, TorquePerLength?>, IExcelHasRotationConstraints<RotationalStiffnessPerLength?>
    {
        public string Node { get; set; }
        public string[] Members2D { get; set; }
        /// <summary>
        /// Entries are nullable ints, so one slot in the array can be empty while others hold an
        /// edge index.
        /// </summary>
        public int?[] Edges { get; set; }
        public string[] InternalEdges { get; set; }
        public string[] Members1D { get; set; }

        public ExcelBoundaryNodeCondition? Type { get; set; }

        public ExcelConstraintType? TranslationXType { get; set; }
        public ExcelConstraintType? TranslationYType { get; set; }
        public ExcelConstraintType? TranslationZType { get; set; }

        public ExcelConstraintType? RotationXType { get; set; }
        public ExcelConstraintType? RotationYType { get; set; }
        public ExcelConstraintType? RotationZType { get; set; }

        // Stiffness
        public Pressure? TranslationXStiffness { get; set; }
        public ForcePerLength? TranslationXResistance { get; set; }

        public Pressure? TranslationYStiffness { get; set; }
        public ForcePerLength? TranslationYResistance { get; set; }

        public Pressure? TranslationZStiffness { get; set; }
        public ForcePerLength? TranslationZResistance { get; set; }

        public RotationalStiffnessPerLength? RotationXStiffness { get; set; }
        public TorquePerLength? RotationXResistance { get; set; }

        public RotationalStiffnessPerLength? RotationYStiffness { get; set; }
        public TorquePerLength? RotationYResistance { get; set; }

        public RotationalStiffnessPerLength? RotationZStiffness { get; set; }
        public TorquePerLength? RotationZResistance { get; set; }
    }
}
