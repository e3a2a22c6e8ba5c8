/*
 * Drives the program from its start as a user would, through Windows Forms: accepting or declining
 * the terms, the trial state, the screen picker, and the download, export, print and stop actions
 * of the screens. Modal dialogs are closed by BaseDeDatos.CerrandoMensajes. Downloads talk to the
 * indicator program started by IndicadorDePrueba, whose folder is filled with files written by the
 * helpers. Each test then pumps Application.DoEvents until the database or a grid shows the
 * result, up to a time limit.
 */
using System.Linq;
using System.Windows.Forms;
using Lego.CapaInterfaz;
using Lego.CapaInterfaz.Licencia;
using Lego.CapaInterfaz.TerminosCondiciones;
using Lego.CapaLogica.Licencia;
using Xunit;

namespace Lego.Tests
{
    public class InicioTests
    {
        /// <summary>
        /// The start as a user goes through it: the terms are accepted and the trial reminder
        /// closed; then the main window is shown, as Application.Run shows it. It is never closed,
        /// since closing it ends the process.
        /// </summary>
        private static FormularioMDI Iniciar()
        {
            // Accepting writes TermCond into a configuration file; they are put back afterwards.
            var configuraciones = System.IO.Directory.GetFiles(System.AppDomain.CurrentDomain.BaseDirectory, "*.config")
                .ToDictionary(archivo => archivo, System.IO.File.ReadAllText);
            // Stays null if Program.Iniciar ends without a main window.
            FormularioMDI principal = null;
            // Each dialog raised while the program starts is handed to the callback below.
            BaseDeDatos.CerrandoMensajes(() => principal = Program.Iniciar(), f =>
            {
                // In the terms dialog the box is ticked before the accept button is clicked.
                if (f is frmTermCondition)
                {
                    ((CheckBox)BaseDeDatos.Todos(f).Single(c => c.Name == "chckBxtermcond")).Checked = true;
                    ((Button)BaseDeDatos.Todos(f).Single(c => c.Name == "btntermcond")).PerformClick();
                }
                else
                {
                    // Any other dialog must be the trial reminder, and it is closed.
                    Assert.IsType<frmLicencia>(f).Close();
                }
            });
            foreach (var configuracion in configuraciones) System.IO.File.WriteAllText(configuracion.Key, configuracion.Value);
            // Closing the main window ends the process, which here would end the test run.
            principal.FormClosed -= (FormClosedEventHandler)System.Delegate.CreateDelegate(typeof(FormClosedEventHandler), principal,
                typeof(FormularioMDI).GetMethod("FormularioMDI_FormClosed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic));
            principal.Show();
            return principal;
        }

        [Fact]
        public void RechazarLosTerminosTerminaElPrograma()
        {
            // A new data folder for the program.
            BaseDeDatos.CarpetaDeDatos();
            FormularioMDI principal = null;
            BaseDeDatos.CerrandoMensajes(() => principal = Program.Iniciar(),
                f => ((Button)BaseDeDatos.Todos(Assert.IsType<frmTermCondition>(f)).Single(c => c.Name == "btnSalir")).PerformClick());
            // Declining leaves no main window.
            Assert.Null(principal);

            // Declining also told the message loop to quit: the next dialog ends before its timer
            // ticks once.
            bool tic = false;
            // If the message loop still ran, the timer would tick after 100 ms and close the box;
            // with quit pending, MessageBox.Show returns before that.
            using (var reloj = new Timer { Interval = 100 })
            {
                reloj.Tick += (s, e) => { tic = true; Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close()); };
                reloj.Start();
                MessageBox.Show("sonda");
            }
            Assert.False(tic);
        }

        [Fact]
        public void UnaInstalacionNuevaAbreLaVentanaPrincipalEnPruebaConLaPantallaDeEquipos()
        {
            BaseDeDatos.CarpetaDeDatos();
            FormularioMDI principal = Iniciar();

            Assert.NotNull(principal);
            // A new install is in the trial state.
            Assert.Equal(LicenciaPc.Estado.Prueba, LicenciaPc.Evaluar().Estado);
            // The equipment screen is the only child window at start.
            Assert.IsType<FrmEquipos>(principal.MdiChildren.Single());
            // The picker is enabled and lists eight screens, the last one being the licence entry.
            Assert.True(principal.cmbVentanas.Enabled);
            Assert.Equal(new[] { "Equipos", "PLU", "Receta", "Auditorías", "Formularios", "Ayuda", "Descargas", "Lego PRO" },
                principal.cmbVentanas.Items.Cast<string>());

            // Two USB stick devices, created in the dialog: each gets its name file.
            string formularios = System.IO.Path.Combine(Application.StartupPath, "Datos", "Formularios");
            // Devices 91 and 92 are created through the equipment dialog, one after the other.
            foreach (string serie in new[] { "91", "92" })
            {
                ((Button)BaseDeDatos.Todos(principal.ActiveMdiChild).Single(c => c.Text == "Crear")).PerformClick();
                // After "Crear", the creation dialog is the active child.
                var alta = principal.ActiveMdiChild;
                BaseDeDatos.Todos(alta).Single(c => c.Name == "txtNumeroSerie").Text = serie;
                BaseDeDatos.Todos(alta).Single(c => c.Name == "txtNombre").Text = "Pen" + serie;
                // Messages raised by saving are closed.
                BaseDeDatos.CerrandoMensajes(() => ((Button)BaseDeDatos.Todos(alta).Single(c => c.Name == "BtnGuardarCambiosEquipo")).PerformClick());
                // The folder name is the serial number padded with zeros to eight digits.
                string archivo = System.IO.Path.Combine(formularios, "000000" + serie, "NOMEQUI.txt");
                Assert.Equal("Pen" + serie, System.IO.File.ReadAllText(archivo));
                // The folder lies under the program's own directory rather than the test folder,
                // so it is deleted.
                System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(archivo), true);
            }
        }

        [Fact]
        public void CadaEntradaDelSelectorAbreSuPantalla()
        {
            BaseDeDatos.Nueva();
            // Device 21 on port 502, slave 1, at the loopback address.
            new CapaLogica.LogicaEquipos().CrearEquipo(21, "Balanza de prueba", 502, 1, "127.0.0.1");
            FormularioMDI principal = Iniciar();
            // The only device is selected at start.
            Assert.Equal(21, principal.EquipoSeleccionado.Nro_Serie);
            var esperadas = new[] { typeof(FrmEquipos), typeof(FrmPlu), typeof(CapaInterfaz.Receta.FrmReceta), typeof(FrmAuditorias), typeof(FrmFormularios), typeof(FrmAyuda), typeof(FrmDescargas) };
            for (int i = 0; i < esperadas.Length; i++)
            {
                // An empty result means no dialog appeared; entries 0 to 6 each leave exactly one
                // child window of the expected type.
                Assert.Empty(BaseDeDatos.CerrandoMensajes(() => principal.cmbVentanas.SelectedIndex = i));
                Assert.IsType(esperadas[i], principal.MdiChildren.Single());
            }
            // Entry 7 opens only the licence dialog, which is closed.
            var dialogos = BaseDeDatos.CerrandoMensajes(() => principal.cmbVentanas.SelectedIndex = 7, f => Assert.IsType<frmLicencia>(f).Close());
            Assert.Single(dialogos);
        }

        /// <summary>
        /// Asks the active screen for a download from the indicator ("Bajar de la balanza", the
        /// COM tab) and lets the program run until hecho holds, or 20 seconds.
        /// </summary>
        private static void BajarDeLaBalanza(FormularioMDI principal, System.Func<bool> hecho)
        {
            ((Button)BaseDeDatos.Todos(principal.ActiveMdiChild).Single(c => c.Name == "BtnImportar")).PerformClick();
            // The import dialog is now the active child.
            var dialogo = principal.ActiveMdiChild;
            ((TabControl)BaseDeDatos.Todos(dialogo).Single(c => c.Name == "tbcMetodoConexion")).SelectedIndex = 1;
            // Clicking the dialog's button starts the download; DoEvents keeps the program running
            // while hecho is polled, and any dialog shown meanwhile is closed.
            BaseDeDatos.CerrandoMensajes(() =>
            {
                ((Button)BaseDeDatos.Todos(dialogo).Single(c => c.Name == "BtnGuardarCambiosEquipo")).PerformClick();
                var reloj = System.Diagnostics.Stopwatch.StartNew();
                while (!hecho() && reloj.Elapsed.TotalSeconds < 20) Application.DoEvents();
            });
        }

        /// <summary>
        /// The recipe screen runs the download it was asked for when the import dialog closes and
        /// the screen is active again; the set-point names then head the recipes grid.
        /// </summary>
        [Fact]
        public void AlCerrarseElDialogoLaPantallaDeRecetasBajaLasDeLaBalanza()
        {
            // The indicator program is started first, and the database is created after it.
            using (var indicador = new IndicadorDePrueba())
            {
                BaseDeDatos.Nueva();
                new CapaLogica.LogicaEquipos().CrearEquipo(22, "Balanza", indicador.Puerto, 1, "127.0.0.1");
                // The device folder on the card is "selnobex", then the serial padded to eight
                // digits, then "PLU".
                string tarjeta = System.IO.Path.Combine(indicador.Tarjeta, "selnobex", "00000022", "PLU") + System.IO.Path.DirectorySeparatorChar;
                System.IO.Directory.CreateDirectory(tarjeta);
                var nombres = new System.Collections.Generic.List<CapaEntidades.NombreSP> { new CapaEntidades.NombreSP { Nro_SP = 1, Nombre = "Harina" } };
                // The files are written in the program's own format, so the download brings back
                // this name and this recipe.
                CapaHelpers.HelperReceta.EscribeArchivoNOMBRESP(tarjeta, 22, nombres);
                CapaHelpers.HelperReceta.EscribeArchivoReceta(tarjeta, 22, nombres, new System.Collections.Generic.List<CapaEntidades.Receta> { new CapaEntidades.Receta { Codigo = "R1", Nombre = "Pan", SP1 = "500" } });
                FormularioMDI principal = Iniciar();
                // Entry 2 is the recipe screen.
                principal.cmbVentanas.SelectedIndex = 2;
                var grilla = (DataGridView)BaseDeDatos.Todos(principal.ActiveMdiChild).Single(c => c.Name == "dvgRecetas");

                // With no recipes nor set-point names yet, a recipe can be begun; it needs a name.
                var agregar = (Button)BaseDeDatos.Todos(principal.ActiveMdiChild).Single(c => c.Name == "BtnAgregar");
                // Adding stays enabled with no recipes and no names.
                Assert.True(agregar.Enabled);
                agregar.PerformClick();
                var alta = principal.ActiveMdiChild;
                var mensajes = BaseDeDatos.CerrandoMensajes(() => ((Button)BaseDeDatos.Todos(alta).Single(c => c.Name == "BtnIngresar")).PerformClick());
                // The only message says the name is required.
                Assert.Contains("obligatorio", mensajes.Single());
                alta.Close();

                // Done as soon as the grid shows a row.
                BajarDeLaBalanza(principal, () => grilla.Rows.Count > 0);

                Assert.Equal("Pan", new CapaLogica.LogicaReceta().LeerRecetaBD(22).Single().Nombre);
                // Cells 0, 2 and 3 hold the code, the name and the first set point.
                Assert.Equal(new[] { "R1", "Pan", "500" }, new[] { 0, 2, 3 }.Select(i => grilla.Rows[0].Cells[i].Value));
                // Column 3 is headed by the first set-point name.
                Assert.Equal("Harina", grilla.Columns[3].HeaderText);
                // Columns 1 and 4 are hidden.
                Assert.False(grilla.Columns[1].Visible);
                Assert.False(grilla.Columns[4].Visible);
            }
        }

        /// <summary>
        /// The code files come down from the indicator under the names the program gives them.
        /// </summary>
        [Fact]
        public void LaPantallaDePluBajaLosCodigosDeLaBalanza()
        {
            using (var indicador = new IndicadorDePrueba())
            {
                BaseDeDatos.Nueva();
                new CapaLogica.LogicaEquipos().CrearEquipo(23, "Balanza", indicador.Puerto, 1, "127.0.0.1");
                var equipo = new CapaLogica.LogicaEquipos().ConsultarEquipos().Single();
                // Code 101 is saved only so that the files can be written from the database.
                new CapaLogica.LogicaPLU().GuardarCodigo(new CapaEntidades.PLU { Nro_Serie = 23, Nro_Campo = 1, Codigo = "101", Descripcion1 = "Manzana", Descripcion2 = "Roja" });
                string tarjeta = System.IO.Path.Combine(indicador.Tarjeta, "selnobex", "00000023", "PLU") + System.IO.Path.DirectorySeparatorChar;
                System.IO.Directory.CreateDirectory(tarjeta);
                var campos = new CapaDatos.DatosNombreCampos().LeeCamposBD(23).OrderBy(c => c.Nro_Campo).ToList();
                CapaHelpers.HelperPlu.EscribeArchivoNOMCOD(tarjeta, 23, campos);
                CapaHelpers.HelperPlu.EscribeArchivoPLU(tarjeta, 23, campos, new CapaDatos.DatosPLU().LeeCodigosDB(23));
                // It is then deleted, so only the download can bring it back.
                new CapaLogica.LogicaPLU().EliminarPLU("101", 1, equipo);
                FormularioMDI principal = Iniciar();
                // Entry 1 is the code screen.
                principal.cmbVentanas.SelectedIndex = 1;

                // Done as soon as device 23 has any code.
                BajarDeLaBalanza(principal, () => new CapaDatos.DatosPLU().LeeCodigosDB(23).Any());

                Assert.Equal("Manzana", new CapaDatos.DatosPLU().LeeCodigosDB(23).Single().Descripcion1);

                // A code that exists is refused and the dialog keeps what was typed.
                ((Button)BaseDeDatos.Todos(principal.ActiveMdiChild).Single(c => c.Name == "BtnAgregar")).PerformClick();
                var alta = principal.ActiveMdiChild;
                // Code 101 exists again after the download.
                BaseDeDatos.Todos(alta).Single(c => c.Name == "txtCodigo").Text = "101";
                BaseDeDatos.Todos(alta).Single(c => c.Name == "txtDescripcion1").Text = "Pera";
                BaseDeDatos.CerrandoMensajes(() => ((Button)BaseDeDatos.Todos(alta).Single(c => c.Name == "BtnIngresar")).PerformClick());
                // The add dialog stays open after the refusal.
                Assert.False(alta.IsDisposed);
                // The stored description is still "Manzana", not "Pera".
                Assert.Equal("Manzana", new CapaDatos.DatosPLU().LeeCodigosDB(23).Single().Descripcion1);
            }
        }

        /// <summary>
        /// The audits screen exports and prints the tickets it lists, with the values stored.
        /// </summary>
        [Fact]
        public void LosTicketsListadosSeExportanYSeImprimenComoSeGuardaron()
        {
            BaseDeDatos.Nueva();
            new CapaLogica.LogicaEquipos().CrearEquipo(8, "Balanza");
            // Ticket 1 with net 12345 and no axles.
            byte[] primero = Ticket.Registro(1, new System.DateTime(2026, 3, 5, 8, 5, 0), 1, 12345, new int[0]);
            // Overwrites the four bytes at offset 24 with 4100 in machine byte order; the CSV then
            // reads 41 in column 6.
            System.Array.Copy(System.BitConverter.GetBytes(4100), 0, primero, 24, 4);
            CapaHelpers.HelperAuditoria.IngresarAuditoriaEnBytes(primero, 8);
            // Ticket 2: function 7, two axles, net 99999.
            CapaHelpers.HelperAuditoria.IngresarAuditoriaEnBytes(Ticket.Registro(2, System.DateTime.Today, 7, 99999, new[] { 700, 800 }), 8);
            FormularioMDI principal = Iniciar();
            principal.cmbVentanas.SelectedIndex = 3;
            var pantalla = principal.ActiveMdiChild;
            // Reads a private field of the audits screen by its name.
            System.Func<string, object> campo = nombre => typeof(FrmAuditorias).GetField(nombre, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(pantalla);
            // Calls the screen's private Listadas to get the audits it lists.
            System.Func<System.Collections.Generic.List<CapaEntidades.Auditoria>> listadas = () => (System.Collections.Generic.List<CapaEntidades.Auditoria>)typeof(FrmAuditorias)
                .GetMethod("Listadas", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(pantalla, null);

            string csv = System.IO.Path.Combine(BaseDeDatos.Carpeta(), "auditorias.csv");
            CapaHelpers.HelperAuditoria.exportarAuditoriasxCSV(listadas(), ';', csv);
            string[,] filas = CapaHelpers.HelperCSV.RecuperarCSV(System.IO.File.ReadAllText(csv), ';');
            // Ticket 1 at 08:05, with 41 in column 6.
            Assert.Equal(new[] { "1", "08:05", "41" }, new[] { filas[0, 0], filas[0, 2], filas[0, 6] });
            // Ticket 2 shows 2, 7 and 2 in columns 11, 17 and 18.
            Assert.Equal(new[] { "2", "2", "7", "2" }, new[] { filas[1, 0], filas[1, 11], filas[1, 17], filas[1, 18] });

            ((TextBox)campo("txtHasta")).Text = "1";
            ((Button)campo("btnBuscar")).PerformClick();
            // After "Hasta" is set to 1 and the search runs, only ticket 1 is listed, so the
            // report is built from it alone.
            var informe = new CapaLogica.LogicaInformes().getDocumentoFromAuditorias(principal.EquipoSeleccionado, listadas());
            // Writes the MigraDoc document as DDL text, so its numbers can be searched.
            string texto = MigraDocCore.DocumentObjectModel.IO.DdlWriter.WriteToString(informe);
            Assert.Contains("128,45", texto);
            Assert.Contains("123,45", texto);
            // The net of ticket 2 must not appear.
            Assert.DoesNotContain("999,99", texto);
        }

        /// <summary>
        /// The downloads screen, used as it opens: every device ticked with its line, the new
        /// tickets downloaded past one whose CRC is bad, and "Detener" back to idle.
        /// </summary>
        [Fact]
        public void LaPantallaDeDescargasBajaLosTicketsPasaUnoMaloYSeDetiene()
        {
            // Here the database is created before the indicator program starts.
            BaseDeDatos.Nueva();
            using (var indicador = new IndicadorDePrueba())
            {
                new CapaLogica.LogicaEquipos().CrearEquipo(31, "Camiones", indicador.Puerto, 1, "127.0.0.1");
                // Tickets go under "Pesadas" in the device folder.
                string pesadas = System.IO.Path.Combine(indicador.Tarjeta, "Selnobex", "00000031", "Pesadas");
                System.IO.Directory.CreateDirectory(pesadas);
                byte[] malo = Ticket.Registro(3, System.DateTime.Today, 1, 30, new int[0]);
                // Inverting byte 50 spoils ticket 3's CRC.
                malo[50] ^= 0xFF;
                // The file starts with six zero bytes, followed by the four records in order.
                System.IO.File.WriteAllBytes(System.IO.Path.Combine(pesadas, "00000000.bin"), new byte[6]
                    .Concat(Ticket.Registro(1, System.DateTime.Today, 1, 10, new int[0], "A"))
                    .Concat(Ticket.Registro(2, System.DateTime.Today, 7, 20, new[] { 700, 800 }, "B"))
                    .Concat(malo).Concat(Ticket.Registro(4, System.DateTime.Today, 1, 40, new int[0])).ToArray());
                FormularioMDI principal = Iniciar();
                // Entry 6 is the downloads screen.
                principal.cmbVentanas.SelectedIndex = 6;
                var pantalla = principal.ActiveMdiChild;
                System.Func<string, Control> control = nombre => BaseDeDatos.Todos(pantalla).Single(c => c.Name == nombre);
                // The device is ticked in the first row as soon as the screen opens.
                Assert.True((bool)((DataGridView)control("dgvEquipos")).Rows[0].Cells[0].Value);
                // A control named after the device, "Camiones", is present.
                Assert.NotNull(control("Camiones"));

                ((Button)control("btnImportarAudit")).PerformClick();
                var reloj = System.Diagnostics.Stopwatch.StartNew();
                while (new CapaLogica.LogicaAuditorias().LeeCantAuditorias(31) < 3 && reloj.Elapsed.TotalSeconds < 90) Application.DoEvents();
                // Ticket 3 is skipped, and ticket 4 after it is still stored.
                Assert.Equal(new[] { 1, 2, 4 }, new CapaLogica.LogicaAuditorias().LeerAuditoriasEquipo(31).Select(a => a.Ticket));
                // Ticket 2 keeps its two axles.
                Assert.Equal(2, new CapaDatos.DatosAuditoriasEjes().LeeAuditEjes(31, 2).Count);

                ((Button)control("BtnCancelaImportacion")).PerformClick();
                // Pumps events for two seconds so the stop can take effect.
                for (reloj.Restart(); reloj.Elapsed.TotalSeconds < 2;) Application.DoEvents();
                // Import and the picker are enabled again.
                Assert.True(control("btnImportarAudit").Enabled && principal.cmbVentanas.Enabled);
                // The stop button is hidden once the screen is idle.
                Assert.False(control("BtnCancelaImportacion").Visible);
            }
        }
    }
}
