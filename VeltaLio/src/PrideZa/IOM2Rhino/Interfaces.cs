namespace PrideZa.IOM2Rhino.Interfaces
{
    /// <summary>A part of a connection that can cut, or be cut by, another.</summary>
    public interface ICuttingObject
    {
    }

    /// <summary>A part a pin grid can connect; every connected part can also take part in a cut.</summary>
    public interface IConnectedPart : ICuttingObject
    {
    }
}
