/*
 * Step contract for enabling the IIS Windows features; returns true on success.
 */
namespace CE.Interface
{
    public interface IEnableIISFeatures : IObjectBase
    {
        bool SetupIIS();
    }
}
