namespace AutoShutdown.Models
{
    /// <summary>
    /// Arayüzün gösterildiği dil.
    /// </summary>
    public enum AppLanguage
    {
        Turkish,
        English
    }
}
