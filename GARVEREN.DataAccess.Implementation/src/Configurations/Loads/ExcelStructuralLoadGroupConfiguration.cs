/*
 * Maps load group properties to three ordered columns. No property references another object type,
 * so no dependency is declared.
 */
namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Loads;

    internal sealed class ExcelStructuralLoadGroupConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralLoadGroup>
    {
        private enum Order
        {
            LoadGroupType = 2,
            Relation = 3,
            Load = 4
        }

        public ExcelStructuralLoadGroupConfiguration()
        {
            this.Property(x => x.LoadGroupType).HasOrder((int)Order.LoadGroupType);
            this.Property(x => x.Relation).HasOrder((int)Order.Relation);
            // The Load property is written under the header "Load type" rather than its own name.
            this.Property(x => x.Load).HasOrder((int)Order.Load).HasHeader("Load type");
        }
    }
}
