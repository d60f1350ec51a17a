namespace BeldeRia.Directories.Model
{
    /// <summary>The positions of the data folders in DirectoriesVM's list, in the order it adds them.</summary>
    public enum LocationType
    {
        pos_DB,
        pos_TSCache,
        pos_Studies,
        pos_Logs,
        pos_OPT
    }
}
