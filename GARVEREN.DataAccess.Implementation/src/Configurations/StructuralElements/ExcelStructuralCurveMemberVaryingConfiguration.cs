namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    using System;
    using GARVEREN.DataAccess.Models.Attributes;
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Libraries;
    using GARVEREN.DataAccess.Models.StructuralElements;

    /// <summary>
    /// Describes the configurations of the attributes of <see cref="ExcelStructuralCurveMemberVarying"/> type.
    /// </summary>
    internal sealed class ExcelStructuralCurveMemberVaryingConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveMemberVarying>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralCurveMemberVaryingConfiguration"/> class.
        /// </summary>
        public ExcelStructuralCurveMemberVaryingConfiguration()
        {
            // Every cross-section cell refers to a cross-section, so that sheet has to be
            // available first.
            this.HasDependencyOn(typeof(ExcelStructuralCrossSection));

            // This whole sheet exists only from format 1.0.5 and is absent in earlier files.
            this.IsVersionedFrom(new Version(1, 0, 5));

            // Define the name and constraints of the properties
            this.Property(instance => instance.CrossSections)
                .HasOrder((int)Order.CrossSections)
                .HasReferenceTo(typeof(ExcelStructuralCrossSection), ReferencesMode.Multiple, ',')
                .IsVariable(true, true)
                .HasHeader("Cross section {index}", new Version(1, 0, 0))
                .HasHeader("Cross sections {index}");
            // Spans and Alignments are numbered columns like the cross-sections, but the number is
            // not used as the header.
            this.Property(instance => instance.Spans)
                .HasOrder((int)Order.Spans)
                .IsVariable(true, false)
                .HasHeader("Span {index}")
                .HasFormat("0.00");
            this.Property(instance => instance.Alignments)
                .HasOrder((int)Order.Alignments)
                .IsVariable(true, false)
                .HasHeader("Alignment {index}");
        }

        /// <summary>
        /// Describes the ordering of the properties.
        /// </summary>
        private enum Order
        {
            CrossSections = 2,
            Spans,
            Alignments,
        }
    }
}
