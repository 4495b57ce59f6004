/*
 * Contract for a database provider: it creates a connector and an id generator, both typed as
 * object.
 */
namespace VelroVik.Framework.Data
{
    public interface IDataProvider
    {
        object CreateConnector();

        object CreateIdGenerator();
    }
} 
