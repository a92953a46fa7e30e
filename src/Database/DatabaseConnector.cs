/*
 * Declares a connector type that holds no state and whose constructor does nothing.
 */
namespace MeldaLix.Database
{
    class DatabaseConnector
    {
        public DatabaseConnector() 
        {
        }

    }
}
