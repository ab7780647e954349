namespace ValsaTor
{
    /// <summary>
    /// Marks a class that is exported to the Lua side.
    /// </summary>
    public interface IWrap
    {
    }
}
