/*
 * Checks whether the database behind ValvatroEntities can be reached, and picks which named
 * connection, SQL_COMPACT or SQL_SERVER, is stored in the context type's static ConnectionName.
 * IsConnected builds a short-lived context, creates the database if it is missing, and opens the
 * connection, reporting any failure as false instead of throwing.
 */
using static Lego.CapaDatos.ContextClass;
using System.Data;

namespace Lego.CapaDatos
{
    internal class ConfigBD
    {
        public bool IsConnected()
        {
            try
            {
                using (ValvatroEntities context = new ValvatroEntities())
                {
                    context.Database.CreateIfNotExists();
                    context.Database.Connection.Open();
                    if (context.Database.Connection.State == ConnectionState.Open)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch 
            {
                // Any exception, whether from creating the database or opening the connection,
                // becomes false, so callers never see the cause.
                return false;
            }
           
        }

        ///<summary>configurar BD a utilizar </summary>
        public void SetTipoBD(int opcion)
        {
            string nombreConexion = string.Empty;
            switch (opcion)
            {
                case 0:
                    nombreConexion = "SQL_COMPACT";
                    break;
                case 1:
                    nombreConexion = "SQL_SERVER";
                    break;
                // Every value other than 1, including negatives, falls back to SQL_COMPACT; for
                // example, 2 gives SQL_COMPACT.
                default:
                    nombreConexion = "SQL_COMPACT";
                    break;
            }
            ValvatroEntities.ConnectionName = nombreConexion;
        }
    }
}
