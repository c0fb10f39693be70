/*
 * Two-valued mode, with Single at 0 and Multiple at 1.
 */
namespace GARVEREN.DataAccess.Models.Attributes
{
    public enum ReferencesMode
    {
        Single = 0,
        Multiple = 1
    }
}
