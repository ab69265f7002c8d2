/*
 * Step contract for running the developer batch file; returns true on success.
 */
namespace CE.Interface
{
    public interface IAtlantisDeveloperSetup : IObjectBase
    {
        bool RunDeveloperBatFile();
    }
}
