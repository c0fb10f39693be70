namespace GARVEREN.Services
{
    /// <summary>
    /// How a member, or one of its details, compares between the workbook and the job.
    /// </summary>
    public enum STATUS
    {
        UNCHANGED,
        MODIFIED,
        ADDED,
        DELETED
    }
}
