/*
 * Step contract for adding the local host entries; returns true on success.
 */
namespace CE.Interface
{
    public interface IHostEntries : IObjectBase
    {
        bool AddHostEntry();
    }
}
