/*
 * Step contract for the four IIS steps, to be called in the order they are declared.
 */
namespace CE.Interface
{
    public interface ISetupIIS : IObjectBase
    {
        bool AddAppPool();
        bool AddNewSite();
        bool AddBinding();
        bool AddCertificateToStore();
    }
}
