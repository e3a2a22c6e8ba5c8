using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Lego.CapaLogica.Licencia
{
    /// <summary>
    /// The licence of this PC: signed licences when there are any, otherwise the trial and the
    /// legacy activation that LlaveSoft keeps in the configuration rows.
    /// </summary>
    public static class LicenciaPc
    {
        public enum Estado
        {
            Licenciada,
            CanjePendiente,
            Prueba,
            Demo,
            FechaInvalida
        }

        public class Situacion
        {
            public Estado Estado { get; set; }
            public bool Habilitado { get; set; }
            public bool Permanente { get; set; }
            public DateTime? Vence { get; set; }
            public int DiasParaVencer { get; set; }
            public int DiasGraciaCanje { get; set; }
            public int DiasPrueba { get; set; }
            public IEnumerable<LicenciaFirmada> Licencias { get; set; }
        }

        public class ActivacionAnterior
        {
            public string Sos { get; set; }
            public string RazonSocial { get; set; }
            public string Estacion { get; set; }
        }

        public class ResultadoCarga
        {
            public bool Ok { get; set; }
            public int Nuevas { get; set; }
            public string Mensaje { get; set; }
        }

        /// <summary>
        /// Signed licences are checked against the maker's public key, which this program does not
        /// hold; without it no licence can be verified, so none is valid.
        /// </summary>
        public static IEnumerable<LicenciaFirmada> LicenciasValidas()
        {
            return new List<LicenciaFirmada>();
        }

        /// <summary>
        /// Counts the trial down through LlaveSoft.BuscarActivacion: a clock earlier than the last
        /// use gives FechaInvalida, a trial with days left Prueba, a finished one Demo, and a legacy
        /// activation CanjePendiente until it is exchanged for a signed licence.
        /// </summary>
        public static Situacion Evaluar()
        {
            List<LicenciaFirmada> licencias = LicenciasValidas().ToList();
            string serie, mensaje;
            bool bloqueado, demo, prueba;
            bool habilitado = LlaveSoft.BuscarActivacion(out serie, out bloqueado, out demo, out prueba, out mensaje);
            var situacion = new Situacion { Licencias = licencias, Habilitado = habilitado };
            if (bloqueado)
            {
                situacion.Estado = Estado.FechaInvalida;
                situacion.Habilitado = false;
            }
            else if (habilitado && prueba)
            {
                situacion.Estado = Estado.Prueba;
                situacion.DiasPrueba = (int)LlaveSoft.getDiasDePrueba();
                situacion.DiasParaVencer = situacion.DiasPrueba;
                situacion.Vence = DateTime.Today.AddDays(situacion.DiasPrueba);
            }
            else if (habilitado)
            {
                situacion.Estado = Estado.CanjePendiente;
                int dias;
                situacion.DiasGraciaCanje = int.TryParse(ValorConfiguracion(9), out dias) ? dias : 0;
            }
            else
            {
                situacion.Estado = Estado.Demo;
            }
            return situacion;
        }

        /// <summary>
        /// The code that identifies this PC, or null when it cannot be identified.
        /// </summary>
        public static string CodigoEquipo()
        {
            return IdentidadEquipo.Codigo();
        }

        public static string FuenteEquipo()
        {
            return IdentidadEquipo.Fuente();
        }

        /// <summary>
        /// The order number, company and workstation of the legacy installation code, when it
        /// exists and passes its check.
        /// </summary>
        public static ActivacionAnterior LeerActivacionAnterior()
        {
            string codigo = ValorConfiguracion(10);
            if (string.IsNullOrEmpty(codigo) || !LlaveSoft.verifyCRC16(ref codigo)) return null;
            string[] partes = LlaveSoft.Decrypt(codigo).Split(':');
            if (partes.Length < 6) return null;
            return new ActivacionAnterior { Sos = partes[2], RazonSocial = partes[4], Estacion = partes[5] };
        }

        /// <summary>
        /// Letters with accents lose them, so the text fits the Latin alphabet; other characters
        /// outside Latin-1 become '?'.
        /// </summary>
        public static string TextoLatino(string texto)
        {
            var resultado = new StringBuilder();
            foreach (char c in texto.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark) continue;
                resultado.Append(c <= 0xFF ? c : '?');
            }
            return resultado.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Loads signed licences, one a line. Each must be verified with the maker's public key,
        /// which this program does not hold, so every licence is refused and the reason given.
        /// </summary>
        public static ResultadoCarga Cargar(string texto)
        {
            List<string> lineas = (texto ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            if (lineas.Count == 0)
            {
                return new ResultadoCarga { Ok = false, Mensaje = "No se encontró ninguna licencia en el texto." };
            }
            return new ResultadoCarga
            {
                Ok = false,
                Mensaje = "No se cargó ninguna de las " + lineas.Count + " licencias: este programa no tiene la clave pública del fabricante para verificar su firma."
            };
        }

        /// <summary>
        /// Exchanges a legacy activation for signed licences through the licence server.
        /// </summary>
        public static void CanjearOnline(int segundos)
        {
            ActivacionAnterior anterior = LeerActivacionAnterior();
            if (anterior == null || !Convert.ToBoolean(ValorConfiguracion(1))) return;
            LicenciaApi.Respuesta respuesta = LicenciaApi.Activar(anterior.Sos, anterior.RazonSocial, anterior.Estacion, segundos);
            if (respuesta.Ok) Cargar(string.Join("\n", respuesta.Licencias));
        }

        /// <summary>
        /// True when the signed licences already tell who this PC is, so the legacy rows need not
        /// be read for it.
        /// </summary>
        public static bool DatosTelemetria()
        {
            return LicenciasValidas().Any();
        }

        private static string ValorConfiguracion(int id)
        {
            using (var contexto = new CapaDatos.ContextClass.ValvatroEntities())
            {
                return contexto.configuraciones.Where(c => c.Id == id).Select(c => c.Valor).FirstOrDefault();
            }
        }
    }

    public class LicenciaFirmada
    {
        public string Sos { get; set; }
        public string RazonSocial { get; set; }
        public string Estacion { get; set; }
        public DateTime FechaEmision { get; set; }
        public bool Permanente { get; set; }
        public int Dias { get; set; }
    }
}
