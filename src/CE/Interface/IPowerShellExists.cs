/*
 * Step contract for checking that PowerShell is installed.
 */
namespace CE.Interface
{
    public interface IPowerShellExists : IObjectBase
    {
        bool IsPowershellExists();
    }
}
