/*
 * Maps load combinations to columns. A combination lists factors, multipliers and several load
 * cases as variable-length column groups, with {index} in each header standing for an entry's
 * position. Load cases are the only referenced type, and they are resolved in Multiple mode
 * because one row names many of them.
 */
namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    using System;
    using GARVEREN.DataAccess.Models.Attributes;
    using GARVEREN.DataAccess.Models.Loads;

    internal sealed class ExcelStructuralLoadCombinationConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralLoadCombination>
    {
        private enum Order
        {
            Description = 2,
            Category = 3,
            NationalStandard = 4,
            Type = 5,
            LoadFactors = 6,
            LoadMultipliers = 7,
            LoadCases = 8
        }

        public ExcelStructuralLoadCombinationConfiguration()
        {
            this.HasDependencyOn(typeof(ExcelStructuralLoadCase));

            this.Property(x => x.Description).HasOrder((int)Order.Description);
            this.Property(x => x.Category).HasOrder((int)Order.Category);
            this.Property(x => x.NationalStandard).HasOrder((int)Order.NationalStandard);
            // Type sits at position 5 but is versioned from 2.1.0, later than the other columns in
            // this sheet.
            this.Property(x => x.Type).HasOrder((int)Order.Type).IsVersionedFrom(new Version(2, 1, 0));

            this.Property(x => x.LoadFactors)
                .HasOrder((int)Order.LoadFactors)
                .HasHeader("Load Factor {index}")
                .IsVariable(true, false)
                .HasFormat("0.00");

            // Two headers are registered for multipliers: one tied to version 1.0.4 and a default
            // one without a version.
            this.Property(x => x.LoadMultipliers)
                .HasOrder((int)Order.LoadMultipliers)
                .HasHeader("Load Multiplier {index}", new Version(1, 0, 4))
                .HasHeader("Multiplier {index}")
                .IsVariable(true, false)
                .HasFormat("0.00");

            // This is the only group with IsVariable(true, true). The factors and multipliers use
            // (true, false).
            this.Property(x => x.LoadCases)
                .HasOrder((int)Order.LoadCases)
                .HasHeader("Load Case name {index}")
                .IsVariable(true, true)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase), ReferencesMode.Multiple);
        }
    }
}
