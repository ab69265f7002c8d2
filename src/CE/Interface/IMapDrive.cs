/*
 * Step contract for mapping the network drive; returns true on success.
 */
namespace CE.Interface
{
    public interface IMapDrive : IObjectBase
    {
        bool MapNetworkDrive();
    }
}
