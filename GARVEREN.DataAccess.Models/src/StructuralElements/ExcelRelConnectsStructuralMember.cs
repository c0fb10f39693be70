/*
 * Holds a support on a single member: the member name, an optional position, and for each axis a
 * constraint type with a stiffness. There are no resistances, since only the stiffness forms of
 * the constraint interfaces are implemented.
 */
using System;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
    public sealed class ExcelRelConnectsStructuralMember : ExcelObjectBase, IExcelHasTranslationConstraints<ForcePerLength?>, IExcelHasRotationConstraints<RotationalStiffness?>
    {
        /// <summary>
        /// Declaring the three-argument constructor removes the implicit parameterless one, so this
        /// empty constructor keeps argument-free construction and object initializers available.
        /// </summary>
        public ExcelRelConnectsStructuralMember()
        {
        }

        /// <summary>
        /// Sets only the inherited Id and Name plus the member name. Position, every constraint
        /// type and stiffness, and ParentId are left null.
        /// </summary>
        public ExcelRelConnectsStructuralMember(Guid id, string name, string member)
        {
            Id = id;
            Name = name;
            Member = member;
        }

        public string Member { get; set; }
        public ExcelPosition? Position { get; set; }
        public ExcelConstraintType? TranslationXType { get; set; }

        public ForcePerLength? TranslationXStiffness { get; set; }

        public ExcelConstraintType? TranslationYType { get; set; }

        public ForcePerLength? TranslationYStiffness { get; set; }

        public ExcelConstraintType? TranslationZType { get; set; }

        public ForcePerLength? TranslationZStiffness { get; set; }

        public ExcelConstraintType? RotationXType { get; set; }

        public RotationalStiffness? RotationXStiffness { get; set; }

        public ExcelConstraintType? RotationYType { get; set; }

        public RotationalStiffness? RotationYStiffness { get; set; }

        public ExcelConstraintType? RotationZType { get; set; }

        public RotationalStiffness? RotationZStiffness { get; set; }

        public Guid? ParentId { get; set; }
    }
}
