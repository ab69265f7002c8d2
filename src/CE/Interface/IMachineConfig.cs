/*
 * Step contract for adding the Atlantis settings to machine.config.
 */
namespace CE.Interface
{
    public interface IMachineConfig : IObjectBase
    {
        bool AddAtlantisEntries();
    }
}
