namespace GARVEREN.Services
{
    /// <summary>
    /// The detail of a member a comparison row is about.
    /// </summary>
    public enum SDS2Type
    {
        NODES,
        MATERIAL,
        MEMBERTYPE,
        ROTATIONTYPE,
        SECTIONSIZE,
        SHEARLOAD,
        AXIALLOAD,
        MOMENTLOAD,
        WEAKAXISMOMENTLOAD,
        TENSIONLOAD,
        COMPRESSIONLOAD,
        MOMENTTYPE,
        CONNECTIONTYPE
    }
}
