/*
 * Keeps the software's trial, activation and validity state in rows of the configuration table,
 * each picked by a fixed Id, and reads or rewrites their Valor text. BuscarActivacion runs the
 * check: it loads the rows, subtracts the calendar days elapsed since the date in row 8 from the
 * trial days (row 5) or validity days (row 9), and writes both back through setValor. BuildCodInst
 * composes an installation code from the product, the fixed disk serial and caller data,
 * Base64-encodes it, appends a CRC16 in hex and stores it in row 10. RegistrarActivacion needs
 * that row filled: it checks an activation code's CRC, decodes both codes, compares their fields
 * by position and, on success, rewrites rows 1, 3 and 7 and then either row 9 or rows 4, 7 and 9.
 */
using System;
using System.Linq;
using System.Text;
using Management = System.Management;
using System.Data;
using Lego.CapaEntidades;
using Lego.CapaDatos;
using log4net;
using System.Windows.Forms;
using System.Reflection;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Types;
using System.Globalization;

namespace Lego.CapaLogica
{
    class LlaveSoft
    {
        /// <summary>
        /// busca si existe la activacion
        /// </summary>
        /// <returns>true->existe; false->!existe</returns>
        /// <param name="nroSerie">si existe devuelve el numero de serie asociado al codigo de activacion</param>
        /// <param name="bloqueado">
        /// devuelve true si el sistema tiene modificada la fecha en la BD, es anterior a la más reciente en la misma
        /// </param>
        /// <param name="demo">indica si el software está funcionando en modo demo (por caducidad del demo)</param>
        /// <param name="prueba">indica si el software está en modo demo pero no ha caducado el plazo (se permite la activación)</param>
        /// <param name="msg">mensaje con advertencias sobre alguna modificación indebida en la fecha o sobre la caducidad del demo.</param>
        public static bool BuscarActivacion(out string nroSerie, out bool bloqueado, out bool demo, out bool prueba, out string msg)
        {
            // Returns true when the software may run fully: inside the trial, activated with
            // validity days left (or with trial days left after validity ran out), or registered.
            // Rows are read straight through the entity context, while every write goes through
            // setValor, one row per call.
            bool activado = false;
            string nroSerieRet = "";
            bool registrado = false;
            Int32 diasPrueba = 0;
            Int32 diasValidez = 0;
            // If row 8 is missing or empty, this default (the moment of the call) stands as the
            // start date, so the elapsed calendar days computed later come to 0 unless midnight
            // passes meanwhile.
            DateTime fechaUltimoInicioPrueba = DateTime.Now;
            bool retorno = false;
            bloqueado = demo = prueba = false;
            msg = string.Empty;
            Configuraciones config = new Configuraciones();
            using (CapaDatos.ContextClass.ValvatroEntities context = new CapaDatos.ContextClass.ValvatroEntities())
            {
                // Each row is matched to a local by its Id, and an absent row leaves the default
                // above. The Convert calls throw on text that does not parse as the expected type,
                // and nothing in this method catches that.
                var config1 = from u in
                                  context.configuraciones
                              select new { Id = u.Id, Campo = u.Campo, Valor = u.Valor, Seccion = u.Seccion, Indice = u.Indice, Descripcion = u.Descripcion, Observaciones = u.Observaciones };
                if (config1.Any())
                {
                    foreach (var config2 in config1)
                    {
                        if (config2.Id == 1) //Activado
                        {
                            activado = Convert.ToBoolean(config2.Valor);
                        }
                        if (config2.Id == 2)
                        {
                            Convert.ToBoolean(config2.Valor);
                        }
                        if (config2.Id == 3) //SerieSoft
                        {
                            nroSerieRet = config2.Valor.ToString();
                        }
                        if (config2.Id == 4) // Registrado;
                        {
                            registrado = Convert.ToBoolean(config2.Valor);
                        }
                        /**************** DIAS DE PRUEBA ****************/
                        if (config2.Id == 5) // DiasPrueba;
                        {
                            // Row 5 holds the remaining trial days, which the code below lowers
                            // and writes back, not a fixed trial length.
                            diasPrueba = Convert.ToInt32(config2.Valor);
                        }
                        if (config2.Id == 6)  //Fecha de instalacion
                        {
                            Convert.ToDateTime(config2.Valor);
                        }
                        if (config2.Id == 7) //Fecha de ultima ejecución = a la fecha de activación
                        {
                            if (!string.IsNullOrEmpty(config2.Valor))
                            {
                                Convert.ToDateTime(config2.Valor);
                            }
                        }
                        if (config2.Id == 8) //Fecha de último inicio de prueba
                        {
                            if (!string.IsNullOrEmpty(config2.Valor))
                            {
                                // Parsed with the current culture, while the date is written back
                                // in the dd/MM/yyyy HH:mm:ss layout, so reading it back depends on
                                // that culture taking the day first.
                                fechaUltimoInicioPrueba = Convert.ToDateTime(config2.Valor);
                            }
                        }
                        /**************** DIAS DE PRUEBA ****************/
                        /**************** DIAS VALIDEZ ****************/
                        if (config2.Id == 9) // DiasValidez;
                        {
                            if (!string.IsNullOrEmpty(config2.Valor))
                            {
                                // Row 9 holds the remaining validity days; an empty value leaves
                                // 0, which the activated branch treats as no validity left.
                                diasValidez = Convert.ToInt32(config2.Valor);
                            }
                        }
                        /**************** DIAS VALIDEZ****************/
                    }
                }
            }
            // Not activated: trial mode. Trial days above 0 allow running; otherwise the result is
            // false with demo set.
            if (!activado)
            {
                if (diasPrueba > 0)
                {
                    //Control de que la el dia de hoy sea posterior a la última ejecución.
                    if (DateTime.Now > fechaUltimoInicioPrueba)
                    {
                        //Debo grabar la fecha de hoy
                        TimeSpan dias = DateTime.Now.Date - fechaUltimoInicioPrueba.Date;
                        diasPrueba -= dias.Days;
                        fechaUltimoInicioPrueba = DateTime.Now;
                        if (diasPrueba < 0) { diasPrueba = 0; }
                        // Both rows are rewritten so the next call counts only from today; without
                        // saving row 8 the same days would be subtracted again.
                        setValor(5, diasPrueba.ToString());
                        setValor(8, fechaUltimoInicioPrueba.ToString("dd/MM/yyyy HH:mm:ss"));
                        //Devolvemos prueba a true si todavía no expiró
                        if (diasPrueba != 0)
                        {
                            retorno = true;
                            prueba = true;
                        }
                    }
                    else if (DateTime.Now < fechaUltimoInicioPrueba)
                    {
                        // The clock reads earlier than the saved start date: nothing is written
                        // and the result is false, so an earlier clock earns no days.
                        bloqueado = true;
                        msg = "La fecha del sistema operativo es incorrecta, por favor verificar y volver a intentar.";
                    }
                    else
                    {
                        // Exactly equal times mean no day has passed, so the trial goes on without
                        // writing.
                        retorno = true;
                        prueba = true;
                    }
                }
                else
                {//Si esta en modo demo devuelve true
                    // Zero or negative trial days: result false, demo set, and nroSerie comes from
                    // row 3.
                    demo = true;
                    msg = "Ha expirado el tiempo de prueba, el sistema continuará en modo Demo.";
                }
            }
            /******************Si esta activado compruebo los días de validez***********/
            else
            {
                // Activated but not registered: the validity days count down from the same row 8
                // date as the trial. Registered installs return true with no date check.
                if (!registrado)
                {
                    if (DateTime.Now > fechaUltimoInicioPrueba)
                    {
                        if (diasValidez > 0)
                        {
                            //Debo grabar la fecha de hoy
                            TimeSpan dias = DateTime.Now.Date - fechaUltimoInicioPrueba.Date;
                            // Same calendar-day arithmetic as the trial: 30 validity days and one
                            // day since row 8 leave 29, floored at 0.
                            diasValidez -= dias.Days;
                            fechaUltimoInicioPrueba = DateTime.Now;
                            if (diasValidez < 0) { diasValidez = 0; }
                            setValor(9, diasValidez.ToString());
                            setValor(8, fechaUltimoInicioPrueba.ToString("dd/MM/yyyy HH:mm:ss"));
                            if (diasValidez != 0)
                            {
                                retorno = true;
                            }
                            else
                            {
                                // Validity used up: rows 1 and 3 are cleared so the next call
                                // lands in the trial branch. The result is still true if row 5 had
                                // trial days left; this branch does not lower them.
                                activado = false;
                                nroSerieRet = "";
                                setValor(1, activado.ToString());
                                setValor(3, nroSerieRet);
                                if (diasPrueba > 0)
                                {
                                    retorno = true;
                                }
                            }
                        }
                        else
                        {
                            // Row 9 empty or 0 while activated: deactivate at once and return
                            // false; the trial days are not consulted here.
                            activado = false;
                            nroSerieRet = "";
                            setValor(1, activado.ToString());
                            setValor(3, nroSerieRet);
                        }
                    }
                    else if (DateTime.Now < fechaUltimoInicioPrueba)
                    {
                        // As in the trial branch, a clock behind row 8 blocks and writes nothing.
                        bloqueado = true;
                        msg = "La fecha del sistema operativo es incorrecta, por favor verificar y volver a intentar.";
                    }
                    else
                    {
                        retorno = true;
                    }
                }
                else
                {
                    retorno = true;
                }
            }
            // Row 3's value, or empty when this call just cleared it.
            nroSerie = nroSerieRet;
            return retorno;
        }

        #region Seteo de campos en la tabla de configuración

        /// <summary>
        /// Loads all configuration rows, picks the one with this Id and saves the new text. If no
        /// row has the Id, FirstOrDefault yields null and the assignment throws
        /// NullReferenceException.
        /// </summary>
        public static void setValor(int id, string valor)
        {
            Configuraciones conf = Datos<DatosConfiguraciones, Configuraciones>.Instancia.Recuperar().Where(c => c.Id == id).FirstOrDefault();
            conf.Valor = valor;
            Datos<DatosConfiguraciones, Configuraciones>.Instancia.Modificar(conf);
        }

        #endregion

        #region Fuciones Configuraciones propias de Llave Soft.

        public static bool getNotificacionValue()
        {
            // A missing Notificacion row counts as true; otherwise its text must parse as a
            // Boolean.
            Configuraciones notificacion = getConfiguracionByCampo("Notificacion");
            return notificacion == null || Convert.ToBoolean(notificacion.Valor);
        }

        public static int getConfiguracionIdByCampo(string c)
        {
            Configuraciones configuracionByCampo = getConfiguracionByCampo(c);
            int result;
            // 0 stands for no row with that Campo.
            if (configuracionByCampo != null)
            {
                result = configuracionByCampo.Id;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        private static Configuraciones getConfiguracionByCampo(string campo)
        {
            // Matches Campo ignoring surrounding spaces and letter case, so " notificacion" finds
            // Notificacion, and the first match wins. A row with a null Campo makes Trim throw
            // here.
            return Datos<DatosConfiguraciones, Configuraciones>.Instancia.Recuperar().Where((Configuraciones d) => d.Campo.Trim().ToLower().Equals(campo.Trim().ToLower())).FirstOrDefault();
        }

        public static bool isConfiguracionByCampo(string campo)
        {
            // Same match as getConfiguracionByCampo, true when any row fits.
            return Datos<DatosConfiguraciones, Configuraciones>.Instancia.Recuperar().Where((Configuraciones d) => d.Campo.Trim().ToLower().Equals(campo.Trim().ToLower())).FirstOrDefault() != null;
        }

        public static bool createConfiguracionNotificacion(string campo, string value)
        {
            // Builds a Notificacion row set to True in the Llave Software section.
            Configuraciones configuracionNotificacion = new Configuraciones
            {
                Campo = "Notificacion",
                Valor = "True",
                Seccion = "Llave Software",
                Indice = "",
                Descripcion = "Booleano que determina si se muestra o no la ventana de activación pendiente.",
                Observaciones = ""
            };
            // Each call adds a row; the value returned comes from the first Notificacion row found
            // afterwards, which may be an earlier one.
            Datos<DatosConfiguraciones, Configuraciones>.Instancia.Agregar(configuracionNotificacion);
            Configuraciones configuracionNotificacion1 = getConfiguracionByCampo("Notificacion");
            bool result;
            if (configuracionNotificacion1 != null)
            {
                result = Convert.ToBoolean(configuracionNotificacion1.Valor);
            }
            else
            {
                result = false;
            }
            return result;
        }

        public static long getDiasDePrueba()
        {
            // Reads row 5, the remaining trial days; throws if that row is missing or its text is
            // not a number.
            return Convert.ToInt64(Datos<DatosConfiguraciones, Configuraciones>.Instancia.Recuperar().Where(c => c.Id == 5).FirstOrDefault().Valor);
        }

        public static long getDiasValidez()
        {
            Configuraciones dv = Datos<DatosConfiguraciones, Configuraciones>.Instancia.Recuperar().Where(c => c.Id == 9).FirstOrDefault();
            // A row 9 value of P reads as 9999 days. Empty text makes Convert.ToInt64 throw, which
            // RegistrarActivacion catches and turns into 0.
            if (dv.Valor == "P")
            {
                dv.Valor = "9999";
            }
            return Convert.ToInt64(dv.Valor);
        }
        #endregion

        /// <summary>
        /// Crea el código de instalación, lo encripta y lo almacena en la tabla de Configuración
        /// </summary>
        /// <returns></returns>
        public static bool BuildCodInst(string SOS, string razSoc, string estacion, out string response)
        {
            try
            {
                // Fields are joined with colons in a fixed order that RegistrarActivacion reads
                // back by position, so none of them may contain a colon.
                string aplicación = Application.ProductName;
                string versión = Application.ProductVersion;
                string serie = GetSerialNumber();
                // Without a fixed disk serial the method returns false with an empty response and
                // leaves row 10 as it was.
                if (!string.IsNullOrEmpty(serie))
                {//Por ahora lo encripto simplemente en base64
                    string encripta = Encrypt($"{aplicación}:{versión}:{SOS}:{serie}:{razSoc}:{estacion}");
                    // The CRC is taken over the Base64 text, and RegistrarActivacion strips and
                    // checks it before decoding. The same string is stored in row 10 and returned
                    // in response.
                    AddCRC16(ref encripta);
                    setValor(10, encripta);
                    response = encripta;
                    return true;
                }
                else
                {
                    response = "";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // On any failure, including setValor finding no row 10, response carries the
                // exception text instead of a code.
                response = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Logger named after this class, used by RegistrarActivacion.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Verifica que el código de Activación sea correcto para el código de Instalación dado
        /// y en ese caso registra la activación
        /// </summary>
        /// <param name="codAct"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool RegistrarActivacion(string codAct, out string msg)
        {
            bool retorno = false;
            msg = "";
            // Requires row 2 to read true; otherwise the result is false with a message that no
            // installation code exists yet. A missing row 2 throws, since this check sits outside
            // the try.
            if (Convert.ToBoolean(Datos<DatosConfiguraciones, Configuraciones>.Instancia.Recuperar().Where(c => c.Id == 2).FirstOrDefault().Valor))
            {
                string instalacion = string.Empty;
                string[] codAux;
                string codInstal = string.Empty;
                string codAux2 = string.Empty;
                string codInstal2 = string.Empty;
                string[] codAux3;
                string activación = string.Empty;
                string versiónActual = string.Empty;
                SqlHierarchyId nuevaVersión = new SqlHierarchyId();
                SqlHierarchyId versiónActivable = new SqlHierarchyId();
                string instalNaSod = string.Empty;
                string SOSNaSod = string.Empty;
                string disco = string.Empty;
                string discoIngre = string.Empty;
                string fehNac = string.Empty;
                string ndoc = string.Empty;
                Configuraciones c;

                try
                {
                    // On success verifyCRC16 strips the four hex digits from codAct through ref,
                    // leaving the Base64 text to decode. A Base64 failure makes Decrypt return
                    // "-1", which splits into one field, so the index reads below throw and end in
                    // the generic message.
                    if (LlaveSoft.verifyCRC16(ref codAct))
                    {
                        codAux = LlaveSoft.Decrypt(codAct).Split(':');
                    }
                    else
                    {
                        msg = "Código de Activación incorrecto.";
                        log.Error("Código de Activación incorrecto");
                        return retorno;
                    }
                    c = Datos<DatosConfiguraciones, Configuraciones>.Instancia.Recuperar().Where(cc => cc.Id == 10).FirstOrDefault();
                    // Row 10 is filled by BuildCodInst and goes through the same CRC check and
                    // decoding.
                    if (!string.IsNullOrEmpty(c.Valor))
                    {
                        codInstal2 = c.Valor;
                        if (LlaveSoft.verifyCRC16(ref codInstal2))
                        {
                            codAux3 = LlaveSoft.Decrypt(codInstal2).Split(':');
                        }
                        else
                        {
                            msg = "Código de Instalación incorrecto.";
                            log.Error("Código de Instalación incorrecto.");
                            return retorno;
                        }
                    }
                    else
                    {
                        msg = "Todavía no se ha generado el código de instalación.";
                        log.Error("No existe codigo de instalacion");
                        return retorno;
                    }
                    // Positions: installation fields are 0 application, 2 SOS and 3 disk serial;
                    // activation fields are 0 date as ddMMyyyy, 1 application, 2 version, 3 SOS, 4
                    // disk serial and 8 days. An activation code with fewer than nine fields
                    // throws IndexOutOfRangeException.
                    instalacion = codAux3[0];
                    activación = codAux[1];
                    SOSNaSod = codAux3[2];
                    instalNaSod = codAux[3];
                    disco = codAux3[3];
                    discoIngre = codAux[4];
                    codAux[2] = codAux[2].Substring(0, codAux[2].Length - 4);
                    string[] octetos = codAux[2].Split('.');
                    octetos[1] = (Convert.ToInt32(octetos[1]) + 1).ToString();
                    codAux[2] = octetos[0] + "." + octetos[1] + ".0.0";
                    // SqlHierarchyId paths compare level by level as numbers, so /1/10/0/0/ ranks
                    // above /1/9/0/0/, unlike a plain string comparison.
                    versiónActivable = SqlHierarchyId.Parse("/" + codAux[2].Replace('.', '/') + "/");
                    versiónActual = System.Windows.Forms.Application.ProductVersion;
                    nuevaVersión = SqlHierarchyId.Parse("/" + versiónActual.Replace('.', '/') + "/");
                    // The activation date must be exactly eight digits, day then month then year;
                    // it is stored in row 7 as dd/MM/yyyy.
                    DateTime dateTime = DateTime.ParseExact(codAux[0], "ddMMyyyy", System.Globalization.CultureInfo.CurrentCulture);
                    fehNac = dateTime.ToString("dd/MM/yyyy");
                    ndoc = codAux[8];
                    // Checks run in this order and the first failure returns with its message; no
                    // row is written until all four pass.
                    if (disco != discoIngre)
                    {
                        msg = "El disco rígido actual no es el mismo del cual se generó el código de instalación.";
                        log.Error("Disco rígido con número de serie incorrecto");
                        return retorno;
                    }
                    if (instalacion != activación)
                    {
                        msg = "Código incorrecto, el software no es el mismo para el cual se generó.";
                        log.Error("Codigo invalido para este software");
                        return retorno;
                    }
                    if ((nuevaVersión >= versiónActivable).IsTrue)
                    {
                        string lastVersion = versiónActivable.ToString().Substring(1, versiónActivable.ToString().Length - 1).Replace('/', '.');
                        msg = "El código solo es válido para versiones de software inferiores a: " + lastVersion;
                        log.Error($"Codigo valido solo para versiones inferiores a V{lastVersion}");
                        return retorno;
                    }
                    if (SOSNaSod != instalNaSod)
                    {
                        msg = "No es posible validar la SOS informada, por favor ponerse en contacto con Selnobex.";
                        log.Error("SOS invalida");
                        return retorno;
                    }
                    // verifyCRC16 removed the CRC earlier; adding it back over the same text
                    // restores the code as entered, which row 3 keeps and BuscarActivacion returns
                    // as nroSerie.
                    LlaveSoft.AddCRC16(ref codAct);
                    setValor(1, true.ToString());
                    setValor(3, codAct);
                    setValor(7, fehNac);
                    // A days field of -1 means permanent; any other value must be numeric and is
                    // added to the remaining validity days.
                    if ("-1" != ndoc)
                    {
                        msg = "Activación exitosa, este software tendrá validez por un lapso de " + ndoc + " días a partir de hoy.";
                        Int64 resultado;
                        try
                        {
                            // Existing days are kept and extended: 12 days left plus a code for 30
                            // gives 42. Row 9 set to P counts as 9999; empty or unreadable counts
                            // as 0. The countdown in BuscarActivacion still measures from the date
                            // in row 8, which this method leaves alone.
                            resultado = getDiasValidez();
                        }
                        catch
                        {
                            resultado = 0;
                        }
                        Int64 sumaResultado = resultado + Convert.ToInt64(ndoc);
                        setValor(7, fehNac);
                        setValor(9, sumaResultado.ToString());
                        log.Info("Activación exitosa, validez por " + ndoc + " días");
                    }
                    else
                    {
                        msg = "Activación exitosa, este software tiene validez permanente, no deberá volver a activarlo.";
                        log.Info("Activación exitosa, validez por " + ndoc + "días");
                        // Permanent: row 4 set true makes BuscarActivacion return true without any
                        // date check, and rows 7 and 9 are emptied.
                        setValor(4, true.ToString());
                        setValor(7, "");
                        setValor(9, "");
                    }
                    retorno = true;
                }
                catch (Exception ex)
                {
                    // Any exception in the checks, decoding or writes ends here with a generic
                    // message and a false result; the full exception goes to the log.
                    msg = "Código de activación incorrecto.";
                    log.Error("Error en código de activación: " + ex?.ToString());
                }
            }
            else
            {
                msg = "Todavía no se ha generado el código de instalación.";
                log.Error("No se ha generado el código de instalación aun");
            }
            return retorno;
        }

        public static string Encrypt(string code)
        {
            string result = string.Empty;
            // Plain Base64 over UTF-8 bytes, fully reversed by Decrypt; the output is ASCII, which
            // AddCRC16 relies on.
            result = Convert.ToBase64String(Encoding.UTF8.GetBytes(code));
            return result;
        }

        public static string Decrypt(string encryptCode)
        {
            String result = String.Empty;
            try
            {
                UTF8Encoding encoder = new UTF8Encoding();
                Decoder utf8Decode = encoder.GetDecoder();
                // Invalid Base64 lands in the catch and yields "-1", which callers get in place of
                // decoded text.
                Byte[] decode = Convert.FromBase64String(encryptCode);
                int charCount = utf8Decode.GetCharCount(decode, 0, decode.Length);
                Char[] decoded_char = new Char[charCount];
                utf8Decode.GetChars(decode, 0, decode.Length, decoded_char, 0);
                result = new String(decoded_char);
            }
            catch (Exception)
            {
                result = "-1";
            }
            return result;
        }

        /// <summary>
        /// Retorna el número de serie del disco rígido
        /// </summary>
        /// <returns></returns>
        public static string GetSerialNumber()
        {
            string serialNumber = string.Empty;
            try
            {
                // Queries WMI disk drives; among those whose MediaType contains FIXED the last one
                // enumerated wins, so with two fixed disks the result depends on enumeration
                // order.
                Management.ManagementClass managementClass = new Management.ManagementClass("Win32_DiskDrive");
                Management.ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
                foreach (var item in managementObjectCollection)
                {

                    if (Convert.ToString(item["MediaType"]).ToUpper().Contains("FIXED"))
                    {
                        serialNumber = item["SerialNumber"].ToString().Trim();
                    }
                }
                return serialNumber;
            }
            catch
            {
                // Any WMI error, or a fixed disk with no SerialNumber, ends here with whatever was
                // found so far, possibly empty.
                return serialNumber;
            }

        }


        #region CRC16

        /// <summary>
        /// Calcula el CRC16-CCITT
        /// Polinomio x16+x12+x5+1
        /// </summary>
        /// <param name="c">Caracter ASCII para el cual calcular el CRC16</param>
        /// <param name="nByte">Cantidad de Bytes ha calcular. Si el mensaje lo tengo en codigo ASCII cada caracter es un Byte</param>
        /// <returns>CRC16</returns>
        private static UInt16 GenCrc16(byte[] c, int nByte)
        {
            // CRC-16 with polynomial 0x1021, start value 0 and no final XOR; per byte, the high
            // half of the running CRC is XORed with the byte, shifted through eight polynomial
            // steps, and combined with the low half moved up. The text 123456789 gives 31C3.
            UInt16 CCITT_POLY = 0x1021;  // polinimio en HEX

            UInt16 val = 0;
            UInt16 flag;
            UInt16 crc = (UInt16)(0 & 0xFFFF);   // semilla
            UInt16 i;
            UInt16 x = 0;  //indice del caracter a procesar en la cadena
            byte num;  // byte/caracter que se esta procesando
            UInt16 temp;

            for (i = 0; i < nByte; i++)
            {
                temp = (UInt16)(c[x] & 0xFF);
                num = (byte)temp;
                // Only the high byte mixes with input here; the low byte re-enters unchanged
                // through crc << 8 below, which matches the bit-by-bit form.
                temp = (UInt16)((crc >> 8 ^ (num)) << 8);

                for (val = 0; val < 8; val++)
                {
                    flag = (UInt16)(temp & 0x8000);
                    if (flag != 0)
                    {
                        temp = (UInt16)((temp << 1) ^ CCITT_POLY);
                    }
                    else
                    {
                        temp = (UInt16)(temp << 1);
                    }
                }
                crc = (UInt16)((crc << 8) ^ temp);
                x += 1;
            }

            return crc;
        }

        /// <summary>
        /// Agrega al final de la cadena el CRC16 en formato HEX
        /// </summary>
        /// <param name="str">Cadena a procesar</param>
        /// <returns>
        /// True->Todo Ok
        /// False->Error
        /// </returns>
        public static bool AddCRC16(ref string str)
        {
            UInt16 u16Res;
            // Empty text gets no CRC and false.
            if (str.Length < 1)
            {
                return false;
            }

            byte[] s = Encoding.ASCII.GetBytes(str.ToString());
            u16Res = GenCrc16(s, s.Length);
            // Always four uppercase hex digits, padded with zeros, so verifyCRC16 can cut exactly
            // four characters: 123456789 becomes 12345678931C3.
            str = str + u16Res.ToString("X4");
            return true;
        }

        /// <summary>
        /// Verifica si los ultimos 4 caracteres de la cadena son el CRC16 de la cadena recibida
        /// </summary>
        /// <param name="str">Cadena Recibida</param>
        /// <returns>
        /// True->El CRC recibido es correcto, el codigo es correcto
        /// False->Hay un error o fallo en el codigo
        /// </returns>
        public static bool verifyCRC16(ref string str)
        {
            // Needs at least one data character before the four hex digits.
            if (str.Length < 5)
            {
                return false;
            }

            string sCrc = str.Substring(str.Length - 4);
            byte[] s;
            UInt16 u16Aux;
            UInt16 u16CRC;

            //Convert string to UInt
            if (!UInt16.TryParse(sCrc, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out u16CRC))
            {
                return false;
            }
            // Hex parsing accepts either letter case, and the CRC is recomputed over everything
            // before the last four characters.
            sCrc = str.Substring(0, str.Length - 4);
            s = Encoding.ASCII.GetBytes(sCrc.ToString());
            u16Aux = GenCrc16(s, s.Length);
            if (u16Aux == u16CRC)
            {
                // Only on a match does the caller's string lose its CRC; on failure it is left as
                // received.
                str = str.Substring(0, str.Length - 4);
                return true;
            }
            return false;
        }

        #endregion

    }
}
