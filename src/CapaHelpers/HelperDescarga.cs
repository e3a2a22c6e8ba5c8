/*
 * Two holder classes pair a name with a status: ResultDescarga with a success flag and
 * HelperDescarga with a download state from estados_carga. They only store and return values.
 */
namespace Lego.CapaHelpers
{
    class ResultDescarga
    {
        private bool _resultado;
        private string _nombre;

        public string Nombre 
        { 
            get { return (_nombre); }
            set { _nombre = value; } 
        }

        public bool Estado
        {
            get { return (_resultado); }
            set { _resultado = value; }
        }
    }
    class HelperDescarga
    {
        /// <summary>
        /// Values are only stored and returned here; nothing in these classes moves from one state
        /// to another.
        /// </summary>
        public enum estados_carga
        {
            desconectado,
            descargando,
            descargaCompleta,
            intento_conexion
        }
        private estados_carga _estado;
        private string _nombre;

        public string Nombre 
        { 
            get { return ( _nombre); }
            set { _nombre = value; } 
        }

        public estados_carga Estado
        {
            get { return ( _estado); }
            set { _estado = value; }
        }

    }
}
