/*
 * Tests the Excel reader and then the whole Form1 workflow: reading articulos.xlsx, choosing the
 * catalog and columns, assigning suffixes to each NCM in FormIngresarNCM and saving into a fresh
 * database. Form1's private steps are called by reflection, and ConFormulario lets a second thread
 * fill in and confirm each modal dialog while the test thread waits inside it.
 */
using Alpha.ControlesPersonalisados;
using Alpha.ProcesoExcelSufijos.DA;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Alpha.ProcesoExcelSufijos.Tests
{
    public class ProgramaTests
    {
        private static readonly string excel = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "articulos.xlsx");

        [Fact]
        public void ImportadorExcelLeeLaPrimeraHojaComoTexto()
        {
            var tabla = new ImportadorExcel(excel).GetDataTable();
            Assert.Equal("NroArticulo,Descripcion,NCM,Marca,Modelo,Cantidad,Tela,Material,Memoria", string.Join(",", tabla.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            Assert.All(tabla.Columns.Cast<DataColumn>(), c => Assert.Equal(typeof(string), c.DataType));
            // Every column is read as text, so NCMs keep their written form; the list holds
            // duplicates, an empty cell ("") and an entry that ProcesarNcms is later expected to
            // reject.
            Assert.Equal(new[] { "61091000100K", "6203.42.00.110", "6403.99.90.900R", "84713012000", "61091000100K", "", "9999.99.99.999X", "61091000100K", "6403.99.90.900R" }, tabla.Rows.Cast<DataRow>().Select(r => (string)r["NCM"]));
        }

        [Fact]
        public void ImportadorExcelFallaConUnArchivoQueNoEsExcel()
        {
            var archivo = Path.GetTempFileName();
            File.WriteAllText(archivo, "esto no es un excel");
            Assert.ThrowsAny<Exception>(() => new ImportadorExcel(archivo).GetDataTable());
        }

        /// <summary>
        /// Runs mostrar, which shows a TForm modally on this thread, while another thread drives the
        /// form through its controls. A form still open after that is closed, so nothing blocks.
        /// </summary>
        private static T ConFormulario<TForm, T>(Func<T> mostrar, Action<TForm> usar) where TForm : Form
        {
            var hilo = new Thread(() =>
            {
                TForm form = null;
                // Polls every 50 ms, up to 200 times (about 10 seconds), for a visible TForm; if
                // none appears, usar is skipped.
                for ( int i = 0; i < 200 && ( form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible) ) == null; i++ )
                {
                    Thread.Sleep(50);
                }
                // Invoke runs usar on the thread that owns the form, as WinForms controls require,
                // and waits for it to finish.
                form?.Invoke(usar, form);
                // Gives the dialog two seconds to close by itself after usar before it is closed
                // here.
                Thread.Sleep(2000);
                if ( form != null && !form.IsDisposed && form.Visible )
                {
                    form.Invoke((Action)form.Close);
                }
            });
            hilo.Start();
            // mostrar blocks this thread until the dialog closes, which is why the helper thread
            // must already be running.
            var resultado = mostrar();
            hilo.Join();
            return resultado;
        }

        private static TControl Control<TControl>(Form form, string nombre) where TControl : System.Windows.Forms.Control
        {
            // Searches nested containers too; Single throws if the name is missing or used twice.
            return (TControl)form.Controls.Find(nombre, true).Single();
        }

        [Fact]
        public void Form1ValidaAsignaYGuardaLosSufijosDelExcel()
        {
            using ( var db = new BaseDeDatos() )
            {
                // Points Program.ConnectionString, otherwise read from App.config, at this test's
                // own database.
                Program.ConnectionString = db.ConnectionString;
                var dataTable = new ImportadorExcel(excel).GetDataTable();
                // A blank row and an empty cell as a DataTable holds them (DBNull).
                dataTable.Rows.Add(dataTable.NewRow());
                // Row 8 is the last of the nine Excel rows, the one with NCM 6403.99.90.900R; the
                // blank row just added is row 9.
                dataTable.Rows[8]["Material"] = DBNull.Value;
                var form1 = new Form1();
                var progreso = new ProgressDialog("", FormStartPosition.CenterScreen);
                // Calls Form1's private instance methods by name; an exception inside them arrives
                // wrapped in a TargetInvocationException.
                Func<string, object[], object> llamar = (metodo, args) => typeof(Form1).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form1, args);

                // The helper picks catalog B2 and the NroArticulo and NCM columns, then accepts.
                var (ok, ncms, invalidos) = ConFormulario<FormSeleccionarColumnaNcm, (bool, List<NcmModel>, IEnumerable<string>)>(
                    () => ((bool, List<NcmModel>, IEnumerable<string>))llamar("ProcesarNcms", new object[] { dataTable, progreso }), f =>
                    {
                        var catalogos = Control<ComboBox>(f, "cmbCatalogo");
                        catalogos.SelectedItem = catalogos.Items.Cast<CatalogoSintia>().Single(c => c.idcatalogo == "B2");
                        Control<ComboBox>(f, "cmbNroArticulo").SelectedItem = "NroArticulo";
                        Control<ComboBox>(f, "cmbNcm").SelectedItem = "NCM";
                        Control<Button>(f, "btnAceptar").PerformClick();
                    });
                Assert.True(ok);
                Assert.Equal(new[] { "", "9999.99.99.999X" }, invalidos.OrderBy(n => n));
                // Valid NCMs are expected once each, in dotted form with a final letter:
                // "61091000100K" becomes "6109.10.00.100K" and "84713012000" becomes
                // "8471.30.12.000A". The empty and the 9999 entries come back as invalid.
                Assert.Equal(new[] { "6109.10.00.100K", "6203.42.00.110W", "6403.99.90.900R", "8471.30.12.000A" }, ncms.Select(n => n.Ncm).OrderBy(n => n));
                Assert.All(ncms, n => Assert.True(n.PonerEnRojo));

                // Columna, PorDefecto, MatcheoValoresVerdaderos and the true values of each suffix.
                var asignaciones = new Dictionary<string, object[]>
                {
                    ["AA"] = new object[] { "Marca" }, ["AB"] = new object[] { "Modelo" }, ["ZA"] = new object[] { "Cantidad" }, ["ZB"] = new object[] { "Memoria" },
                    ["TA01"] = new object[] { "Tela", true, "Exacto", "algodon" }, ["TA02"] = new object[] { "Tela", false, "Contiene", "POLI" }, ["TA00"] = new object[] { "", true },
                    ["CU01"] = new object[] { "Material", false, "Contiene", "cuero" }, ["CU02"] = new object[] { "Material", false, "Exacto", "PU, PVC" }, ["CU00"] = new object[] { "" },
                };
                string incompletos = null;
                var (res, asignados) = ConFormulario<FormIngresarNCM, (DialogResult, List<NcmModel>)>(() => FormIngresarNCM.Mostrar(dataTable, ncms, invalidos), f =>
                {
                    // This first Aceptar comes before any suffix is assigned, and lblIncompletos
                    // is then expected to name 6203.42.00.110W.
                    Control<Button>(f, "btnAceptar").PerformClick();
                    incompletos = Control<Label>(f, "lblIncompletos").Text;
                    var grilla = Control<DataGridView>(f, "dgvSufijos");
                    foreach ( ListViewItem item in Control<ListView>(f, "lvNcms").Items )
                    {
                        // The grid is filled once per selected NCM. Each row's code in cell 0
                        // picks its values, which are written from cell 2 on, and a code missing
                        // from asignaciones throws KeyNotFoundException.
                        item.Selected = true;
                        foreach ( DataGridViewRow fila in grilla.Rows )
                        {
                            var valores = asignaciones[(string)fila.Cells[0].Value];
                            for ( int i = 0; i < valores.Length; i++ )
                            {
                                fila.Cells[2 + i].Value = valores[i];
                            }
                        }
                    }
                    Control<Button>(f, "btnAceptar").PerformClick();
                });
                Assert.Contains("6203.42.00.110W", incompletos);
                Assert.Equal(DialogResult.OK, res);
                // TA01 was entered with PorDefecto true, yet it is expected back as false, and its
                // values are compared without regard to case.
                var algodon = asignados.Single(n => n.Ncm == "6109.10.00.100K").CamposSufijos.Single(c => c.Sufijo == "TA01");
                Assert.False(algodon.PorDefecto);
                Assert.Equal("ALGODON", algodon.ValoresVerdaderosString.ToUpper());

                llamar("GuardarTodo", new object[] { dataTable, asignados, progreso });
                using ( var ctx = db.Contexto() )
                {
                    // Suffixes that hold a value carry the cell text in parentheses, with the
                    // quantity padded to six digits (3 gives 000003); the others show only their
                    // code, and each ends in "-". ART-006 and ART-007 get no row. The ||
                    // concatenation works because ServidorTds runs the query on SQLite.
                    Assert.Equal(new[] { "ART-001 AA(Acme)-ZA(000003)-TA01-", "ART-002 AA(Acme)-AB(Cargo)-", "ART-003 AA(Pampa)-CU01-", "ART-004 AA(Tecno)-ZB(000016)-", "ART-005 AA(Acme)-ZA(000002)-TA02-",
                        "ART-008 AA(Acme)-ZA(000002)-TA00-", "ART-009 AA(Pampa)-" },
                        ctx.Query<string>("SELECT IDARTICULO || ' ' || Sufijos FROM catarticulos WHERE IdCatalogo = 'B2' ORDER BY IDARTICULO"));
                    // CU02 was typed as "PU, PVC" and is expected to be saved as two separate true
                    // values.
                    Assert.Equal(2, new ProcesoExcelSufijosDA(ctx).SelectCampos("6403.99.90.900R").Single(c => c.Sufijo == "CU02").ValoresVerdaderos.Count);
                }
            }
        }
    }
}
