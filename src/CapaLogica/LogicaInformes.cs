/*
 * Builds MigraDoc documents for four printed reports: a device's codes for one field, the list of
 * all devices, a device's audit tickets and a device's recipes. Each public builder follows the
 * same sequence: create a document with one section, attach the shared footer from getFooter, add
 * a centred title, add a two-column header table with today's date right-aligned, then add a data
 * table with a bordered header row and one row per record read from the matching logic class.
 * Column widths are fractions of the usable width, which is the page width minus the left and
 * right margins. The documents are returned without being rendered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lego.CapaEntidades;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;

namespace Lego.CapaLogica
{
    /// <summary>
    /// Has no fields, so every call builds its document from scratch and calls do not affect one
    /// another.
    /// </summary>
    public class LogicaInformes
    {
        /// <summary>
        /// Builds the codes report for one field on one device. The header names the device and the
        /// field. The table lists code, two descriptions, count of weighings and accumulated weight
        /// for each record that LogicaPLU reads using the field number and the device serial
        /// number.
        /// </summary>
        public Document ObtenerDocumentoDesdeCampo(NombreCampos _campo, Equipo _equipo)
        {
            LogicaNombreCampos logicaNombreCampos = new LogicaNombreCampos();
            Document documento = new Document();

            Section seccion = documento.AddSection();


            // The footer table starts empty here; getFooter adds its columns and its row, and each
            // document gets its own new table.
            Table tablaPie = new Table();

            // Usable width between the margins. For example, a page width of 600 with margins of
            // 50 each leaves 500, giving header columns of 250 and five data columns of 100.
            float width = (float)documento.DefaultPageSetup.PageWidth - (float)documento.DefaultPageSetup.LeftMargin - (float)documento.DefaultPageSetup.RightMargin;
           

            // The primary footer is the footer used for the section's pages, so the website text,
            // page numbering and logo appear there.
            seccion.Footers.Primary = getFooter(documento, tablaPie, width);


            seccion.AddTable();
            Paragraph paragraph = new Paragraph();
            paragraph.AddText("PLU");
            paragraph.Format.Alignment = ParagraphAlignment.Center;

            seccion.Add(paragraph);
            // Two line breaks in an otherwise empty paragraph put vertical space between the title
            // and the header table.
            seccion.AddParagraph("\n\n");

            Table tablaCabecera = new Table();

            tablaCabecera.AddColumn(width/2);
            tablaCabecera.AddColumn(width/ 2);

            // Row 0 holds the device name on the left and the date on the right; row 1 holds the
            // field name.
            tablaCabecera.AddRow();
            tablaCabecera.AddRow();

            tablaCabecera.Rows[0].Cells[0].AddParagraph($"Equipo: {_equipo.Nombre}");
            tablaCabecera.Rows[1].Cells[0].AddParagraph($"Campo: {_campo.Nombre}");

          
            Paragraph paragraphFecha= new Paragraph();
            // Today's date in the current culture's short date format, so the printed order of day
            // and month follows the machine's settings.
            paragraphFecha.AddText($"Fecha: {DateTime.Today.ToShortDateString()}");
            paragraphFecha.Format.Alignment = ParagraphAlignment.Right;
            tablaCabecera.Rows[0].Cells[1].Add(paragraphFecha);


            seccion.Add(tablaCabecera);
            seccion.AddParagraph("\n\n");


            Table tablaInformacion = new Table();

            // Five equal columns, one for each value shown per record.
            float widthInterno = ((float)documento.DefaultPageSetup.PageWidth - (float)documento.DefaultPageSetup.LeftMargin - (float)documento.DefaultPageSetup.RightMargin)/5;

            for (int i = 0; i < 5; i++)
            {
                tablaInformacion.AddColumn(widthInterno);
            }

            tablaInformacion.AddRow();
            tablaInformacion.Rows[0].Cells[0].AddParagraph("Código");
            tablaInformacion.Rows[0].Cells[1].AddParagraph("Descripción 1");
            tablaInformacion.Rows[0].Cells[2].AddParagraph("Descripción 2");
            tablaInformacion.Rows[0].Cells[3].AddParagraph("Cantidad");
            tablaInformacion.Rows[0].Cells[4].AddParagraph("Peso acumulado");

            // Only the header row is bordered; the data rows added later get no borders set here.
            tablaInformacion.Rows[0].Borders.Style = BorderStyle.Single;
            tablaInformacion.Rows[0].Borders.Width = 2;
            // A thin black border (CMYK 0,0,0,100) is cloned once per side, so each of the four
            // sides holds its own Border object rather than all sharing one instance.
            MigraDocCore.DocumentObjectModel.Border borde = new MigraDocCore.DocumentObjectModel.Border();
            borde.Width = 0.5;
            borde.Color = Color.FromCmyk(0, 0, 0, 100);
            tablaInformacion.Rows[0].Borders.Bottom = borde.Clone();
            tablaInformacion.Rows[0].Borders.Top = borde.Clone();
            tablaInformacion.Rows[0].Borders.Right = borde.Clone();
            tablaInformacion.Rows[0].Borders.Left = borde.Clone();

            LogicaPLU logica = new LogicaPLU();
            // The list comes back in the order the query returns it, and an empty list leaves only
            // the header row.
            List<PLU> plus = logica.LeerCodigosDB(_campo.Nro_Campo, _equipo.Nro_Serie);

            // Rows are appended after the header, so record i lands in row i+1; for example, the
            // third record (i = 2) fills row 3. Quantity and weight are printed with their default
            // ToString() text.
            for (int i = 0; i < plus.Count; i++)
            {
                tablaInformacion.AddRow();
                PLU temp = plus.ElementAt(i);
                tablaInformacion.Rows[i+1].Cells[0].AddParagraph(temp.Codigo);
                tablaInformacion.Rows[i+1].Cells[1].AddParagraph(temp.Descripcion1);
                tablaInformacion.Rows[i+1].Cells[2].AddParagraph(temp.Descripcion2);
                tablaInformacion.Rows[i+1].Cells[3].AddParagraph(temp.CantidadPesadas.ToString());
                tablaInformacion.Rows[i+1].Cells[4].AddParagraph(temp.PesoTotal.ToString());
            }

            seccion.Add(tablaInformacion);




            return documento;
        }

        /// <summary>
        /// Fills the given table with three equal columns in one row: website text on the left,
        /// "page/total pages" in the centre and a logo on the right. It then wraps the table in a
        /// new HeaderFooter. Column widths are a third of anchoTotal each, so the three together
        /// span the usable width the caller computed.
        /// </summary>
        private HeaderFooter getFooter(Document documento, Table pie, float anchoTotal)
        {
            HeaderFooter primary = new HeaderFooter();

            
            pie.AddColumn(anchoTotal / 3);
            pie.AddColumn(anchoTotal / 3);
            pie.AddColumn(anchoTotal / 3);
            pie.AddRow();


            // The leading line break matches the one before the page number, so both texts start
            // on the same line within the footer.
            pie.Rows[0].Cells[0].AddParagraph("\nwww.balanzas.example");
            

            // The page and page-count fields are filled in when the document is rendered, giving
            // text such as "2/5" on the second of five pages.
            Paragraph number = new Paragraph();
            number.AddText("\n");
            number.AddPageField();
            number.AddText("/");
            number.AddNumPagesField();

            number.Format.Alignment = ParagraphAlignment.Center;

            pie.Rows[0].Cells[1].Add(number);

            // This right-aligned paragraph is placed in the last cell before the logo is added to
            // it below.
            Paragraph paragraph = new Paragraph();

            paragraph.Format.Alignment = ParagraphAlignment.Right;

            pie.Rows[0].Cells[2].Add(paragraph);

            // The logo path is built from the process's current working directory, not the
            // executable's folder, and is joined with a Windows-style separator before being
            // handed to ImagenInforme as the image source.
            string imagical = Directory.GetCurrentDirectory() + @"\Logo Solo.png";



            var image = new MigraDocCore.DocumentObjectModel.Shapes.Image { Source = new CapaHelpers.ImagenInforme(imagical) };
            // Width and height are both fixed, so the logo is drawn at 50 by 38 whatever the
            // proportions of the file.
            image.Width = 50;
            image.Height = 38;
            paragraph.Add(image);

            primary.Add(pie);
            return primary;
        }

        /// <summary>
        /// Lists every device returned by LogicaEquipos.ConsultarEquipos with its serial number and
        /// name, followed by a right-aligned total. Unlike the other reports, the header table here
        /// carries only the date.
        /// </summary>
        public Document getDocumentoFromEquipos() {
            LogicaNombreCampos logicaNombreCampos = new LogicaNombreCampos();
            Document documento = new Document();

            Section seccion = documento.AddSection();


            Table tablaPie = new Table();

            float width = (float)documento.DefaultPageSetup.PageWidth - (float)documento.DefaultPageSetup.LeftMargin - (float)documento.DefaultPageSetup.RightMargin;
           

            seccion.Footers.Primary = getFooter(documento, tablaPie, width);


            seccion.AddTable();
            Paragraph paragraph = new Paragraph();
            paragraph.AddText("Equipos");
            paragraph.Format.Alignment = ParagraphAlignment.Center;

            seccion.Add(paragraph);
            seccion.AddParagraph("\n\n");

            Table tablaCabecera = new Table();

            tablaCabecera.AddColumn(width / 2);
            tablaCabecera.AddColumn(width / 2);

            // Two rows are added, but only the date cell in row 0 is filled; the remaining header
            // cells stay empty.
            tablaCabecera.AddRow();
            tablaCabecera.AddRow();

          
            Paragraph paragraphFecha= new Paragraph();
            paragraphFecha.AddText($"Fecha: {DateTime.Today.ToShortDateString()}");
            paragraphFecha.Format.Alignment = ParagraphAlignment.Right;
            tablaCabecera.Rows[0].Cells[1].Add(paragraphFecha);


            seccion.Add(tablaCabecera);
            seccion.AddParagraph("\n\n");


            Table tablaInformacion = new Table();

            // Two equal columns, each half of the usable width.
            float widthInterno = ((float)documento.DefaultPageSetup.PageWidth - (float)documento.DefaultPageSetup.LeftMargin - (float)documento.DefaultPageSetup.RightMargin) / 2;

            for (int i = 0; i < 2; i++)
            {
                tablaInformacion.AddColumn(widthInterno);
            }

            tablaInformacion.AddRow();
            tablaInformacion.Rows[0].Cells[0].AddParagraph("N° Serie");
            tablaInformacion.Rows[0].Cells[1].AddParagraph("Nombre");
            tablaInformacion.Rows[0].Borders.Style = BorderStyle.Single;
            tablaInformacion.Rows[0].Borders.Width = 2;

            MigraDocCore.DocumentObjectModel.Border borde = new MigraDocCore.DocumentObjectModel.Border();
            borde.Width = 0.5;
            borde.Color = Color.FromCmyk(0, 0, 0, 100);
            tablaInformacion.Rows[0].Borders.Bottom = borde.Clone();
            tablaInformacion.Rows[0].Borders.Top = borde.Clone();
            tablaInformacion.Rows[0].Borders.Right = borde.Clone();
            tablaInformacion.Rows[0].Borders.Left = borde.Clone();

            LogicaEquipos logica = new LogicaEquipos();
            // An empty list leaves only the header row, and the total below then reads zero.
            List<Equipo> equipos = logica.ConsultarEquipos();

            for (int i = 0; i < equipos.Count; i++)
            {
                tablaInformacion.AddRow();
                Equipo temp = equipos.ElementAt(i);
                // Record i again lands in row i+1 below the header; the serial number is converted
                // to text with its default ToString().
                tablaInformacion.Rows[i+1].Cells[0].AddParagraph(temp.Nro_Serie.ToString());
                tablaInformacion.Rows[i+1].Cells[1].AddParagraph(temp.Nombre);

            }

          
            seccion.Add(tablaInformacion);
            seccion.AddParagraph("\n\n");

            Paragraph paragraph2 = new Paragraph();
            // The total is the number of devices listed. For example, three devices print "Total
            // :3", and an empty list prints "Total :0" under a header-only table.
            paragraph2.AddText($"Total :{equipos.Count.ToString()}");
            paragraph2.Format.Alignment = ParagraphAlignment.Right;

            seccion.Add(paragraph2);


            return documento;
        }


        /// <summary>
        /// Audits are read before the document is built, so a failing lookup throws before any page
        /// content exists. auditorias are the tickets to print; by default every ticket of the
        /// device.
        /// </summary>
        public Document getDocumentoFromAuditorias(Equipo _equipo, List<Auditoria> auditorias = null)
        {
            LogicaAuditorias logicaAuditoria = new LogicaAuditorias();
           
            // The ?? keeps any list the caller passes, even an empty one, which then prints only
            // the header row; the ticket lookup by serial number runs only when the argument is
            // null.
            auditorias = auditorias ?? logicaAuditoria.LeerAuditoriasEquipo(_equipo.Nro_Serie);
            Document documento = new Document();

            Section seccion = documento.AddSection();


            Table tablaPie = new Table();

            float width = (float)documento.DefaultPageSetup.PageWidth - (float)documento.DefaultPageSetup.LeftMargin - (float)documento.DefaultPageSetup.RightMargin;
           

            seccion.Footers.Primary = getFooter(documento, tablaPie, width);


            seccion.AddTable();
            Paragraph paragraph = new Paragraph();
            paragraph.AddText("Auditorías");
            paragraph.Format.Alignment = ParagraphAlignment.Center;

            seccion.Add(paragraph);
            seccion.AddParagraph("\n\n");

            Table tablaCabecera = new Table();

            tablaCabecera.AddColumn(width/2);
            tablaCabecera.AddColumn(width/ 2);

            // A single header row holds the device name on the left and the date on the right.
            tablaCabecera.AddRow();

            tablaCabecera.Rows[0].Cells[0].AddParagraph($"Equipo: {_equipo.Nombre}");

          
            Paragraph paragraphFecha= new Paragraph();
            paragraphFecha.AddText($"Fecha: {DateTime.Today.ToShortDateString()}");
            paragraphFecha.Format.Alignment = ParagraphAlignment.Right;
            tablaCabecera.Rows[0].Cells[1].Add(paragraphFecha);


            seccion.Add(tablaCabecera);
            seccion.AddParagraph("\n\n");


            Table tablaInformacion = new Table();

            // Five equal columns for date, time and the three weights.
            float widthInterno = ((float)documento.DefaultPageSetup.PageWidth - (float)documento.DefaultPageSetup.LeftMargin - (float)documento.DefaultPageSetup.RightMargin) / 5 ;

            for (int i = 0; i < 5; i++)
            {
                tablaInformacion.AddColumn(widthInterno);
            }

            tablaInformacion.AddRow();
            tablaInformacion.Rows[0].Cells[0].AddParagraph("Fecha");
            tablaInformacion.Rows[0].Cells[1].AddParagraph("Hora");
            tablaInformacion.Rows[0].Cells[2].AddParagraph("Bruto");
            tablaInformacion.Rows[0].Cells[3].AddParagraph("Tara");
            tablaInformacion.Rows[0].Cells[4].AddParagraph("Neto");

            tablaInformacion.Rows[0].Borders.Style = BorderStyle.Single;
            tablaInformacion.Rows[0].Borders.Width = 2;

            MigraDocCore.DocumentObjectModel.Border borde = new MigraDocCore.DocumentObjectModel.Border();
            borde.Width = 0.5;
            borde.Color = Color.FromCmyk(0, 0, 0, 100);
            tablaInformacion.Rows[0].Borders.Bottom = borde.Clone();
            tablaInformacion.Rows[0].Borders.Top = borde.Clone();
            tablaInformacion.Rows[0].Borders.Right = borde.Clone();
            tablaInformacion.Rows[0].Borders.Left = borde.Clone();
           
            string formatoDecimal;
            for (int i = 0; i < auditorias.Count; i++)
            {
                tablaInformacion.AddRow();
                Auditoria temp = auditorias.ElementAt(i);
                // Each ticket carries its own number of decimals. PuntoDecimal 2 gives the format
                // "n2", so a gross weight of 1234.5 prints as 1,234.50 under an English culture.
                // All three weights of a row share that count, but different rows may show
                // different decimals.
                formatoDecimal = "n" + temp.PuntoDecimal.ToString();
                // The date uses the current culture's short format, and the time is printed as the
                // text stored in Hora.
                tablaInformacion.Rows[i+1].Cells[0].AddParagraph(temp.Fecha.ToShortDateString());
                tablaInformacion.Rows[i+1].Cells[1].AddParagraph(temp.Hora);
                tablaInformacion.Rows[i+1].Cells[2].AddParagraph(temp.BrutoPeso.ToString(formatoDecimal));
                tablaInformacion.Rows[i+1].Cells[3].AddParagraph(temp.TaraPeso.ToString(formatoDecimal));
                tablaInformacion.Rows[i+1].Cells[4].AddParagraph(temp.NetoPeso.ToString(formatoDecimal));

            }
                      
            
            seccion.Add(tablaInformacion);
          
            






            return documento;
        }
        /// <summary>
        /// Builds the recipes report for one device: code, name and the three values SP1 to SP3 for
        /// each recipe that LogicaReceta.LeerRecetaBD reads using the device serial number.
        /// </summary>
        public Document ObtenerDocumentoDesdeReceta(Equipo _equipo)
        {
            LogicaReceta logicaReceta = new LogicaReceta();
            Document documento = new Document();

            Section seccion = documento.AddSection();


            Table tablaPie = new Table();

            float width = (float)documento.DefaultPageSetup.PageWidth - (float)documento.DefaultPageSetup.LeftMargin - (float)documento.DefaultPageSetup.RightMargin;
           

            seccion.Footers.Primary = getFooter(documento, tablaPie, width);


            seccion.AddTable();
            Paragraph paragraph = new Paragraph();
            paragraph.AddText("Receta");
            paragraph.Format.Alignment = ParagraphAlignment.Center;

            seccion.Add(paragraph);
            seccion.AddParagraph("\n\n");

            Table tablaCabecera = new Table();

            tablaCabecera.AddColumn(width/2);
            tablaCabecera.AddColumn(width/ 2);

            tablaCabecera.AddRow();
            // Only row 0 is filled, with the device name and the date; the second row stays empty.
            tablaCabecera.AddRow();
           
            tablaCabecera.Rows[0].Cells[0].AddParagraph($"Equipo: {_equipo.Nombre}");

          
            Paragraph paragraphFecha= new Paragraph();
            paragraphFecha.AddText($"Fecha: {DateTime.Today.ToShortDateString()}");
            paragraphFecha.Format.Alignment = ParagraphAlignment.Right;
            tablaCabecera.Rows[0].Cells[1].Add(paragraphFecha);


            seccion.Add(tablaCabecera);
            seccion.AddParagraph("\n\n");

            Table tablaInformacion = new Table();

            // Five equal columns, one for each value shown per recipe.
            float widthInterno = ((float)documento.DefaultPageSetup.PageWidth - (float)documento.DefaultPageSetup.LeftMargin - (float)documento.DefaultPageSetup.RightMargin)/5;

            for (int i = 0; i < 5; i++)
            {
                tablaInformacion.AddColumn(widthInterno);
            }

            tablaInformacion.AddRow();
            tablaInformacion.Rows[0].Cells[0].AddParagraph("Código");
            tablaInformacion.Rows[0].Cells[1].AddParagraph("Nombre");
            tablaInformacion.Rows[0].Cells[2].AddParagraph("PS 1");
            tablaInformacion.Rows[0].Cells[3].AddParagraph("SP 2");
            tablaInformacion.Rows[0].Cells[4].AddParagraph("SP 3");


            tablaInformacion.Rows[0].Borders.Style = BorderStyle.Single;
            tablaInformacion.Rows[0].Borders.Width = 2;

            MigraDocCore.DocumentObjectModel.Border borde = new MigraDocCore.DocumentObjectModel.Border();
            borde.Width = 0.5;
            borde.Color = Color.FromCmyk(0, 0, 0, 100);
            tablaInformacion.Rows[0].Borders.Bottom = borde.Clone();
            tablaInformacion.Rows[0].Borders.Top = borde.Clone();
            tablaInformacion.Rows[0].Borders.Right = borde.Clone();
            tablaInformacion.Rows[0].Borders.Left = borde.Clone();

          
            // The recipes are read after the header row is styled; an empty list leaves only that
            // header row.
            List<Receta> recetas = logicaReceta.LeerRecetaBD(_equipo.Nro_Serie);

            for (int i = 0; i < recetas.Count; i++)
            {
                tablaInformacion.AddRow();
                Receta temp = recetas.ElementAt(i);
                tablaInformacion.Rows[i + 1].Cells[0].AddParagraph(temp.Codigo);
                tablaInformacion.Rows[i + 1].Cells[1].AddParagraph(temp.Nombre);
                tablaInformacion.Rows[i + 1].Cells[2].AddParagraph(temp.SP1);
                // A null SP2 or SP3 becomes empty cell text, while SP1 is passed without that
                // substitution.
                tablaInformacion.Rows[i + 1].Cells[3].AddParagraph(temp.SP2 ?? "");
                tablaInformacion.Rows[i + 1].Cells[4].AddParagraph(temp.SP3 ?? "");
            }
            
            seccion.Add(tablaInformacion);           

            return documento;
        }


    }
}
