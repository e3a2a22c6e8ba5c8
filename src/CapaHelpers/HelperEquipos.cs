/*
 * Two WinForms helpers: one fills a TreeView with the removable drives that are ready, and the
 * other writes the first four columns of a DataGridView to a new Excel file through EPPlus
 * (OfficeOpenXml). The export replaces any existing file and reports failure as a false return,
 * not an exception.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace Lego.CapaHelpers
{
    class HelperEquipos
    {
        /// <summary>
        /// Clears the tree, then adds one node per ready removable drive, labelled like E:\(LABEL),
        /// with image index 1 and the DriveInfo in Tag. The "..." child lets each node be expanded.
        /// The same TreeView instance is returned.
        /// </summary>
        public static TreeView LlenarLista(TreeView tv)
        {
            tv.Nodes.Clear();
            foreach (DriveInfo drive in DriveInfo.GetDrives().Where(drive => drive.DriveType == DriveType.Removable && drive .IsReady).ToArray())
            {
                TreeNode node = new TreeNode(drive.Name + "(" + drive.VolumeLabel + ")", 1, 1);
                node.Tag = drive;
                tv.Nodes.Add(node);
                node.Nodes.Add("...");
            }
            return tv;
        
        }


        /// <summary>
        /// Row 1 gets bold white-on-dark-blue headers for every grid column, and each grid row
        /// becomes one sheet row from row 2 on. Only cells 0 to 3 are copied, so a grid with fewer
        /// than four columns or a null value in cell 1 throws, and the catch turns that into false.
        /// </summary>
        public static bool Excel(DataGridView DataGrid,string NombreArchivo)
        {//ok
            bool success = true;
            try
            {


                
                // Deleting first makes ExcelPackage start an empty workbook instead of opening the
                // old file.
                if (File.Exists(NombreArchivo))
                        File.Delete(NombreArchivo);

                FileInfo file = new FileInfo(NombreArchivo);
                
                using (ExcelPackage excelPackage = new ExcelPackage(file))
                {

                    // add a new worksheet to the empty workbook
                    ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets.Add("Equipos");

                    // change the first row's background color
                    using (ExcelRange r = worksheet.Cells[1, 1, 1, DataGrid.Columns.Count])
                    {
                        r.Style.Font.Bold = true;
                        r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        r.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.DarkBlue);
                        r.Style.Font.Color.SetColor(System.Drawing.Color.White);
                    }

                  

                    worksheet.Calculate();
                    worksheet.DefaultColWidth = 30;
                    // recorre Headers
                    for (int j = 1; j < DataGrid.Columns.Count + 1; j++)
                    {
                        worksheet.Cells[1, j].Value = DataGrid.Columns[j - 1].HeaderText;
                    }

                    int row_excel = 2;
                    int num = 0;
                    for (int i = 0; i < DataGrid.Rows.Count; i++)
                    {
                        worksheet.Cells[row_excel, 1].Value = DataGrid.Rows[i].Cells[0].Value;

                        // Column 2 is stored as a number when its text parses as an int, so "0042"
                        // becomes 42; otherwise the text is kept.
                        if (int.TryParse(DataGrid.Rows[i].Cells[1].Value.ToString(), out num))
                        {
                            worksheet.Cells[row_excel, 2].Value = num;
                        }
                        else
                        {
                            worksheet.Cells[row_excel, 2].Value = DataGrid.Rows[i].Cells[1].Value.ToString();
                        }
                        worksheet.Cells[row_excel, 3].Value = DataGrid.Rows[i].Cells[2].Value;
                        worksheet.Cells[row_excel, 4].Value = DataGrid.Rows[i].Cells[3].Value;
                        
                        row_excel++;
                    }

                    excelPackage.SaveAs(file);

                    return success;
                }
                
            }
            catch (Exception ex)
            {
                success = false;

            }

            return success;

        
        }
    }
}
