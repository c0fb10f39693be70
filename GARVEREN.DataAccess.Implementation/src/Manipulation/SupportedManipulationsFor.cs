/*
 * Names the object kinds a manipulator reports that it supports.
 */
namespace GARVEREN.DataAccess.Implementation.Manipulation
{
    public enum SupportedManipulationsFor
    {
        StructuralProxyElement,
        StructuralCrossSection
    }
}
