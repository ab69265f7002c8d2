namespace CE.EnumAndConstants
{
    /// <summary>
    /// The applications offered in the menu, numbered as the user enters them.
    /// </summary>
    public enum ConfigureSiteEnum
    {
        Atlantis = 1,
        Sales = 2,
        MobileSales = 3
    }
}
