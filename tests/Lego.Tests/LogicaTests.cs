using System.Collections.Generic;
using System.Linq;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Lego.CapaLogica;
using Xunit;

namespace Lego.Tests
{
    public class LogicaTests
    {
        [Fact]
        public void LosEquiposSeCreanYModificanComoLoHaceLaPantallaSinRepetirPuertoYEsclavo()
        {
            BaseDeDatos.Nueva();
            LogicaEquipos logica = new LogicaEquipos();
            logica.CrearEquipo(1, "Norte", 9600, 1, "COM3");
            logica.CrearEquipo(2, "Sur", 9600, 2, "COM3");
            logica.CrearEquipo(3, "Pendrive");

            Assert.True(logica.BuscaEquipo("COM3", 1));
            Assert.False(logica.BuscaEquipo("COM4", 1));
            Assert.True(logica.BuscaEquipo(3));
            Assert.Equal(2, logica.BuscaEquipoCOM("COM3").Count());

            Assert.False(logica.ModificarDatos(2, "Sur", 9600, 1, "COM3"));
            Assert.Equal(2, logica.ConsultarEquipos().Single(e => e.Nro_Serie == 2).Esclavo);
            Assert.True(logica.ModificarDatos(1, "Norte nuevo", 19200, 1, "COM3"));
            Assert.True(logica.ModificarDatos(2, "Sur", 502, 1, "127.0.0.1"));
            Assert.Equal(new[] { "Norte nuevo", "Sur", "Pendrive" }, logica.ConsultarEquipos().OrderBy(e => e.Nro_Serie).Select(e => e.Nombre));
        }

        [Fact]
        public void LosCodigosSeGuardanUnoAUnoYSeFiltranComoLoHaceLaPantalla()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(1, "Norte");
            Equipo equipo = new LogicaEquipos().ConsultarEquipos().Single();
            LogicaPLU logica = new LogicaPLU();

            Assert.True(logica.GuardarCodigo(new PLU { Nro_Serie = 1, Nro_Campo = 1, Codigo = "7", Descripcion1 = "Tomate", Descripcion2 = "Perita" }));
            Assert.False(logica.GuardarCodigo(new PLU { Nro_Serie = 1, Nro_Campo = 1, Codigo = "7", Descripcion1 = "Otro", Descripcion2 = "" }));
            Assert.True(logica.ExisteCodigo("7", 1, equipo));
            Assert.Single(logica.FiltrarCodigo(equipo, 1, "7"));
            Assert.Single(logica.FiltrarDescripcion1(equipo, 1, "Tom"));
            Assert.Single(logica.FiltrarDescripcion2(equipo, 1, "Per"));
            logica.ModificarCodigo(1, 1, "7", "Tomate redondo", "");
            Assert.Equal("Tomate redondo", logica.LeerCodigosDB(1, 1).Single().Descripcion1);
            logica.EliminarPLU("7", 1, equipo);
            Assert.Empty(logica.CodigosPorCampo(1, equipo));
        }

        [Fact]
        public void LasRecetasSeLeenIgualPorAmbasLogicasYAlGuardarseSeAgregaSuCopia()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(4, "Dosificadora");
            Equipo equipo = new LogicaEquipos().ConsultarEquipos().Single();
            LogicaReceta logica = new LogicaReceta();

            Assert.Equal("OK", logica.CrearReceta(new Receta { Codigo = "001", Nro_Serie = 4, Nombre = "Pan" }));
            Assert.Equal(new DatosReceta().LeerRecetaBD(4L).Select(r => r.Codigo), logica.LeerRecetaBD(4).Select(r => r.Codigo));

            Assert.True(logica.GuardarRecetaBD(new Receta { Codigo = "002", Nombre = "Torta", SP1 = "5" }, equipo));
            Assert.Equal(new[] { 0, 1 }, logica.LeerRecetaBD(4).Where(r => r.Codigo == "002").Select(r => r.Copia).OrderBy(c => c));
            Assert.False(logica.GuardarRecetaBD(new Receta { Codigo = "002", Nombre = "Torta", SP1 = "9" }, equipo));
            Assert.Equal("9", AccesoReceta.LeerRecetaXNroSerieXClaveXCopy(4, "002", 0).SP1);
            Assert.Equal("5", AccesoReceta.LeerRecetaXNroSerieXClaveXCopy(4, "002", 1).SP1);
        }

        [Fact]
        public void LasAuditoriasSeGuardanYFiltranComoEnLaDescargaYLaPantalla()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(5, "Balanza");
            var dia = new System.DateTime(2026, 2, 1);
            var auditorias = new LogicaAuditorias();
            auditorias.GuardarAuditoria(new List<Auditoria>
            {
                new Auditoria { Ticket = 1, Nro_Serie = 5, Fecha = dia, Hora = "10:00", Funcion = 1 },
                new Auditoria { Ticket = 2, Nro_Serie = 5, Fecha = dia.AddDays(3), Hora = "11:00", Funcion = 1 }
            });
            new LogicaAuditoriasCampos().GuardarAuditoriaCampos(new List<AuditoriaCampos> { new AuditoriaCampos { Ticket = 2, Nro_Serie = 5, Nro_Campo = 1, Codigo = "A" } });
            new LogicaAuditoriasEjes().GuardaAuditEjes(new List<AuditoriaEjes> { new AuditoriaEjes { Ticket = 2, Nro_Serie = 5, NumeroCampo = 1, Valor = 7 } });

            Assert.Equal(2, auditorias.LeeUltima(5).Ticket);
            Assert.Equal(2, auditorias.LeeCantAuditorias(5));
            Assert.Equal(new[] { 1, 2 }, auditorias.FiltrarAuditoria(5, -1, -1).Select(a => a.Ticket).OrderBy(t => t));
            Assert.Equal(new[] { 2 }, auditorias.FiltrarAuditoria(5, 2, -1).Select(a => a.Ticket));
            Assert.Equal(new[] { 1 }, auditorias.FiltrarAuditoriaFecha(5, dia, dia.AddDays(1)).Select(a => a.Ticket));
            Assert.Equal("A", new DatosAuditoriasCampos().LeerAuditoriaCampos(5, 2).Single().Codigo);
            Assert.Equal(7, new DatosAuditoriasEjes().LeeAuditEjes(5, 2).Single().Valor);
        }

        [Fact]
        public void LosLadosSeControlanPorLargoDeCodigoDeBarrasYDeANP()
        {
            Equipo equipo = new Equipo
            {
                Caracteristicas = new Caracteristicas { TieneTrazabilidad = true, CodigoBarraMinDigitos = 2, CodigoBarraMaxDigitos = 4, CodANPLongFija = true, CodigoANPMaxDigitos = 6 }
            };
            LogicaReceta logica = new LogicaReceta();
            var validos = new List<Lado>
            {
                new Lado { Cod_Etiq = "1234", Nro_Cod = "1", Valor_Trazab = "AB" },
                new Lado { Cod_Etiq = "123", Nro_Cod = "2", Valor_Trazab = "ABC" }
            };
            Assert.Equal(validos, logica.ControlLados(validos, equipo));
            Assert.Empty(logica.ControlLados(new List<Lado>(), equipo));

            List<Lado> resultado = new List<Lado>();
            List<string> mensajes = BaseDeDatos.CerrandoMensajes(() => resultado = logica.ControlLados(new List<Lado> { new Lado { Cod_Etiq = "12345", Nro_Cod = "1", Valor_Trazab = "A" } }, equipo));
            Assert.Null(resultado);
            Assert.Contains("P -> 12345", mensajes.Single());
            mensajes = BaseDeDatos.CerrandoMensajes(() => resultado = logica.ControlLados(new List<Lado> { new Lado { Cod_Etiq = "12", Nro_Cod = "1", Valor_Trazab = "A" } }, equipo));
            Assert.Null(resultado);
            Assert.Contains("DPP -> 12", mensajes.Single());
        }
    }
}
