/*
 * Lists the supported member kinds and the change states, numbered zero to three.
 */
namespace GARVEREN.App.Models
{
    public enum MemberTypes 
    {
        Beam,
        Column,
        Joist,
        HorizontalBrace,
        VerticalBrace
    }

    public enum MemberTypeStatus
    {
        UNCHANGED = 0,
        ADDED = 1,
        MODIFIED = 2,
        DELETED = 3
    }
}
