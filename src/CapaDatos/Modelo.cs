/*
 * Holds one ValvatroEntities context for the whole program. It is created the first time Instancia
 * is read and is never replaced, so every caller shares the same tracked entities.
 */
using static Lego.CapaDatos.ContextClass;

namespace Lego.CapaDatos
{
    /// <summary>
    /// The one long-lived context that every Datos&lt;Derivado, T&gt; shares.
    /// </summary>
    public sealed class Modelo
    {
        private static readonly object padlock = new object();
        private static Modelo _instancia;

        public ValvatroEntities Contexto { get; private set; }

        private Modelo()
        {
            Contexto = new ValvatroEntities();
        }

        public static Modelo Instancia
        {
            get
            {
                // The lock makes the check and the creation one step, so two threads can't each
                // build a context.
                lock (padlock)
                {
                    if (_instancia == null)
                    {
                        _instancia = new Modelo();
                    }
                    return _instancia;
                }
            }
        }
    }
}
