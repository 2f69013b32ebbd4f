namespace MideZa.Core.Constants.Entities
{
    public enum EntityEvents
    {
        Created = 0,
        Updated = 1,
        Deleted = 2
    }
}
