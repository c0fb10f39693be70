/*
 * Maps load case properties to five ordered columns. The only reference is LoadGroup, which points
 * at a single load group row, so that type is the one declared dependency.
 */
namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    using GARVEREN.DataAccess.Models.Attributes;
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Loads;

    internal sealed class ExcelStructuralLoadCaseConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralLoadCase>
    {
        private enum Order
        {
            Description = 2,
            ActionType = 3,
            LoadGroup = 4,
            LoadType = 5,
            Duration = 6
        }

        public ExcelStructuralLoadCaseConfiguration()
        {
            // LoadGroup is the only property here that references another object type, so it is
            // the only dependency.
            this.HasDependencyOn(typeof(ExcelStructuralLoadGroup));

            // Every column uses the default header; only positions 2 to 6 are set.
            this.Property(x => x.Description).HasOrder((int)Order.Description);
            this.Property(x => x.ActionType).HasOrder((int)Order.ActionType);

            this.Property(x => x.LoadGroup)
                .HasOrder((int)Order.LoadGroup)
                .HasReferenceTo(typeof(ExcelStructuralLoadGroup), ReferencesMode.Single);

            this.Property(x => x.LoadType).HasOrder((int)Order.LoadType);
            this.Property(x => x.Duration).HasOrder((int)Order.Duration);
        }
    }
}
