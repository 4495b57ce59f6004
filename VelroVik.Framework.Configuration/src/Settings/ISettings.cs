namespace VelroVik.Framework.Settings
{
    /// <summary>
    /// Marks a class as a settings section that ConfigurationFactory can return.
    /// </summary>
    public interface ISettings
    {
    }
}
