namespace ValnoNia.Domain.Interfaces
{
    /// <summary>
    /// Every persisted entity is identified by its Id.
    /// </summary>
    public interface IEntity
    {
        int Id { get; set; }
    }
}
