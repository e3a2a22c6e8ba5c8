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
            FormularioMDI principal = null;
            BaseDeDatos.CerrandoMensajes(() => principal = Program.Iniciar(), f =>
            {
                if (f is frmTermCondition)
                {
                    ((CheckBox)BaseDeDatos.Todos(f).Single(c => c.Name == "chckBxtermcond")).Checked = true;
                    ((Button)BaseDeDatos.Todos(f).Single(c => c.Name == "btntermcond")).PerformClick();
                }
                else
                {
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
            BaseDeDatos.CarpetaDeDatos();
            FormularioMDI principal = null;
            BaseDeDatos.CerrandoMensajes(() => principal = Program.Iniciar(),
                f => ((Button)BaseDeDatos.Todos(Assert.IsType<frmTermCondition>(f)).Single(c => c.Name == "btnSalir")).PerformClick());
            Assert.Null(principal);

            // Declining also told the message loop to quit: the next dialog ends before its timer
            // ticks once.
            bool tic = false;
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
            Assert.Equal(LicenciaPc.Estado.Prueba, LicenciaPc.Evaluar().Estado);
            Assert.IsType<FrmEquipos>(principal.MdiChildren.Single());
            Assert.True(principal.cmbVentanas.Enabled);
            Assert.Equal(new[] { "Equipos", "PLU", "Receta", "Auditorías", "Formularios", "Ayuda", "Descargas", "Lego PRO" },
                principal.cmbVentanas.Items.Cast<string>());
        }

        [Fact]
        public void CadaEntradaDelSelectorAbreSuPantalla()
        {
            BaseDeDatos.Nueva();
            new CapaLogica.LogicaEquipos().CrearEquipo(21, "Balanza de prueba", 502, 1, "127.0.0.1");
            FormularioMDI principal = Iniciar();
            Assert.Equal(21, principal.EquipoSeleccionado.Nro_Serie);
            var esperadas = new[] { typeof(FrmEquipos), typeof(FrmPlu), typeof(CapaInterfaz.Receta.FrmReceta), typeof(FrmAuditorias), typeof(FrmFormularios), typeof(FrmAyuda), typeof(FrmDescargas) };
            for (int i = 0; i < esperadas.Length; i++)
            {
                Assert.Empty(BaseDeDatos.CerrandoMensajes(() => principal.cmbVentanas.SelectedIndex = i));
                Assert.IsType(esperadas[i], principal.MdiChildren.Single());
            }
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
            var dialogo = principal.ActiveMdiChild;
            ((TabControl)BaseDeDatos.Todos(dialogo).Single(c => c.Name == "tbcMetodoConexion")).SelectedIndex = 1;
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
            using (var indicador = new IndicadorDePrueba())
            {
                BaseDeDatos.Nueva();
                new CapaLogica.LogicaEquipos().CrearEquipo(22, "Balanza", indicador.Puerto, 1, "127.0.0.1");
                string tarjeta = System.IO.Path.Combine(indicador.Tarjeta, "selnobex", "00000022", "PLU") + System.IO.Path.DirectorySeparatorChar;
                System.IO.Directory.CreateDirectory(tarjeta);
                var nombres = new System.Collections.Generic.List<CapaEntidades.NombreSP> { new CapaEntidades.NombreSP { Nro_SP = 1, Nombre = "Harina" } };
                CapaHelpers.HelperReceta.EscribeArchivoNOMBRESP(tarjeta, 22, nombres);
                CapaHelpers.HelperReceta.EscribeArchivoReceta(tarjeta, 22, nombres, new System.Collections.Generic.List<CapaEntidades.Receta> { new CapaEntidades.Receta { Codigo = "R1", Nombre = "Pan", SP1 = "500" } });
                FormularioMDI principal = Iniciar();
                principal.cmbVentanas.SelectedIndex = 2;
                var grilla = (DataGridView)BaseDeDatos.Todos(principal.ActiveMdiChild).Single(c => c.Name == "dvgRecetas");

                BajarDeLaBalanza(principal, () => grilla.Rows.Count > 0);

                Assert.Equal("Pan", new CapaLogica.LogicaReceta().LeerRecetaBD(22).Single().Nombre);
                Assert.Equal(new[] { "R1", "Pan", "500" }, new[] { 0, 2, 3 }.Select(i => grilla.Rows[0].Cells[i].Value));
                Assert.Equal("Harina", grilla.Columns[3].HeaderText);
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
                new CapaLogica.LogicaPLU().GuardarCodigo(new CapaEntidades.PLU { Nro_Serie = 23, Nro_Campo = 1, Codigo = "101", Descripcion1 = "Manzana", Descripcion2 = "Roja" });
                string tarjeta = System.IO.Path.Combine(indicador.Tarjeta, "selnobex", "00000023", "PLU") + System.IO.Path.DirectorySeparatorChar;
                System.IO.Directory.CreateDirectory(tarjeta);
                var campos = new CapaDatos.DatosNombreCampos().LeeCamposBD(23).OrderBy(c => c.Nro_Campo).ToList();
                CapaHelpers.HelperPlu.EscribeArchivoNOMCOD(tarjeta, 23, campos);
                CapaHelpers.HelperPlu.EscribeArchivoPLU(tarjeta, 23, campos, new CapaDatos.DatosPLU().LeeCodigosDB(23));
                new CapaLogica.LogicaPLU().EliminarPLU("101", 1, equipo);
                FormularioMDI principal = Iniciar();
                principal.cmbVentanas.SelectedIndex = 1;

                BajarDeLaBalanza(principal, () => new CapaDatos.DatosPLU().LeeCodigosDB(23).Any());

                Assert.Equal("Manzana", new CapaDatos.DatosPLU().LeeCodigosDB(23).Single().Descripcion1);
            }
        }
    }
}
