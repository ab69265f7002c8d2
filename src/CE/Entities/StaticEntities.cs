using CE.EnumAndConstants;

namespace CE.Entities
{
    /// <summary>
    /// What the user entered, shared by all steps.
    /// </summary>
    public static class StaticEntities
    {
        public static string Username;
        public static string Password;
        public static ConfigureSiteEnum SelectedSite;
    }
}
