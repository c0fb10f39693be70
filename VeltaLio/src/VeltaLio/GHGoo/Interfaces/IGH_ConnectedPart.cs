using Grasshopper.Kernel.Types;

namespace VeltaLio.GHGoo.Interfaces
{
    /// <summary>Goo holding a part a pin grid can connect.</summary>
    public interface IGH_ConnectedPart : IGH_Goo
    {
    }
}
