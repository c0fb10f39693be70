/*
 * Hinge placement: None 0, Begin 1, End 2, Both 3.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelHingesPosition
    {
        None = 0,
        Begin = 1,
        End = 2,
        Both = 3
    }
}
