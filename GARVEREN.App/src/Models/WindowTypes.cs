/*
 * Distinguishes the two window kinds: export and import.
 */
namespace GARVEREN.App.Models
{
    enum WindowTypes
    {
        Export,
        Import
    }
}
