/*
 * The build kinds that GameSettings.devType can record.
 */
namespace ValsaTor
{
    public enum DevType
    {
        Debug,
        Release,
    }
}
