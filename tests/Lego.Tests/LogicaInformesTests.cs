/*
 * Builds one equipo with serial 12 and gives it a code, a recipe and an audit ticket. It then asks
 * LogicaInformes for four reports and renders each one to a PDF in the test database folder. Each
 * file must start with a PDF header, and each document's text must contain its own row. The
 * documentos array must stay in the same order as esperados, because both are indexed by the same
 * i.
 */
using System;
using System.IO;
using System.Linq;
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaLogica;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.Rendering;
using Xunit;

namespace Lego.Tests
{
    public class LogicaInformesTests
    {
        /// <summary>
        /// Document has to be set before RenderDocument, and PdfDocument is saved only after
        /// rendering has filled it.
        /// </summary>
        private static void GuardarPdf(Document documento, string archivo)
        {
            var renderizador = new PdfDocumentRenderer(true) { Document = documento };
            renderizador.RenderDocument();
            renderizador.PdfDocument.Save(archivo);
        }

        [Fact]
        public void LosInformesDeCodigosRecetasEquiposYAuditoriasSeGuardanComoPdf()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(12, "Balanza informe");
            Equipo equipo = new LogicaEquipos().ConsultarEquipos().Single();
            new LogicaPLU().GuardarCodigo(new PLU { Nro_Serie = 12, Nro_Campo = 1, Codigo = "5", Descripcion1 = "Arroz", Descripcion2 = "" });
            new LogicaReceta().CrearReceta(new Receta { Codigo = "001", Nro_Serie = 12, Nombre = "Mezcla", SP1 = "3" });
            // Ticket 1, dated today, with function 1, net 100, no axles and one field "5", is
            // stored against serial 12 so that the audit report has a row.
            HelperAuditoria.IngresarAuditoriaEnBytes(Ticket.Registro(1, DateTime.Today, 1, 100, new int[0], "5"), 12);
            // The code report is built from the first field name read for serial 12.
            NombreCampos campo = new LogicaNombreCampos().LeerCamposBD(12).First();
            LogicaInformes informes = new LogicaInformes();
            string carpeta = BaseDeDatos.Carpeta();

            var documentos = new[]
            {
                informes.ObtenerDocumentoDesdeCampo(campo, equipo),
                informes.ObtenerDocumentoDesdeReceta(equipo),
                informes.getDocumentoFromEquipos(),
                informes.getDocumentoFromAuditorias(equipo)
            };
            for (int i = 0; i < documentos.Length; i++)
            {
                string archivo = Path.Combine(carpeta, i + ".pdf");
                GuardarPdf(documentos[i], archivo);
                byte[] pdf = File.ReadAllBytes(archivo);
                // Every PDF file starts with the ASCII header "%PDF" in its first four bytes.
                Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
            }
            // Each report holds the rows it was given.
            string[] esperados = { "Arroz", "Mezcla", "Balanza informe", DateTime.Today.ToShortDateString() };
            for (int i = 0; i < documentos.Length; i++)
            {
                // DdlWriter.WriteToString turns the document object model into text, so the rows
                // are found without parsing the PDF.
                Assert.Contains(esperados[i], MigraDocCore.DocumentObjectModel.IO.DdlWriter.WriteToString(documentos[i]));
            }
        }
    }
}
