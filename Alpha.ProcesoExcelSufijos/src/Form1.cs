/*
 * Lets the user pick an Excel file, loads it into a DataTable on a background task, checks the
 * chosen NCM column against the database and, after the user confirms, writes suffix fields and
 * per-article suffixes. The click handler chains three tasks: ImportarExcel, then ProcesarNcms,
 * then the confirmation dialog with GuardarTodo, each later step starting only if the earlier one
 * ran to completion. One ProgressDialog is shared by all steps, and each step's error path closes
 * it. ProcesarNcms must run before GuardarTodo because it saves the catalog and column names to
 * Settings, which GuardarTodo reads back.
 */
using Alpha.ControlesPersonalisados;
using Alpha.ProcesoExcelSufijos.DA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static Alpha.ProcesoExcelSufijos.Properties.Settings ;

namespace Alpha.ProcesoExcelSufijos
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
            Disposed += Form1_Disposed;
        }

        private void Form1_Disposed(object sender, EventArgs e)
        {
            
        }

        private void btnCargarExcel_Click(object sender, EventArgs e)
        {            
            if ( openFileDialog1.ShowDialog() == DialogResult.OK )
            {
                var progressDialog = new ProgressDialog("Cargando excel...", FormStartPosition.CenterScreen);
                progressDialog.SetIndeterminado(true);
                try
                {
                    DataTable dataTable = null;

                    // The imported table passes between steps through the captured dataTable
                    // variable. Continuations start only after the import task finishes, so it is
                    // set before ProcesarNcms reads it. Both continuations use
                    // TaskScheduler.Default, so they run on the thread pool rather than the UI
                    // thread.
                    TaskEx.Run(() =>
                    {
                        try
                        {
                            dataTable = ImportarExcel(openFileDialog1.FileName);
                        }
                        catch ( Exception ex )
                        {
                            Program.log.Error("Error al procesar excel", ex);
                            MessageBoxConTextbox.Mostrar("Hubo un error al procesar el excel", ex.Message, "Error", MessageBoxIcon.Error);
                            progressDialog.Cerrar();
                            // Rethrowing faults the task, so both OnlyOnRanToCompletion
                            // continuations are canceled and the progress dialog is not closed a
                            // second time.
                            throw;
                        }
                    }, null).ContinueWith(t => TryCatch(() => ProcesarNcms(dataTable, progressDialog) , (Exception ex) =>
                    {
                        Program.log.Error("Error al procesar excel", ex);
                        MessageBoxConTextbox.Mostrar("Hubo un error al procesar el excel",ex.Message, "Error", MessageBoxIcon.Error);
                        // Returning false instead of throwing leaves this continuation completed,
                        // so the final continuation still runs and closes the progress dialog.
                        return (false, null as List<NcmModel>, null as IEnumerable<string>);
                    } ), CancellationToken.None , TaskContinuationOptions.OnlyOnRanToCompletion , TaskScheduler.Default).ContinueWith(t =>
                    {
                        try
                        {
                            // Item1 is false when ProcesarNcms failed or the user canceled the
                            // column selection; in both cases only the progress dialog is closed.
                            if ( t.Result.Item1 )
                            {
                                // The user reviews the models and the invalid texts here. Only the
                                // NcmModel list this dialog returns is saved.
                                var ( res , ncms ) = FormIngresarNCM.Mostrar(dataTable , t.Result.Item2, t.Result.Item3);
                                if ( res == DialogResult.OK )
                                {
                                    GuardarTodo(dataTable, ncms , progressDialog);
                                    MessageBox.Show("Se han cargado los sufijos exitosamente", "Todo OK", MessageBoxButtons.OK, MessageBoxIcon.Information);

                                }
                            }
                            progressDialog.Cerrar();
                        }
                        catch ( Exception ex )
                        {
                            Program.log.Error("Error al procesar excel", ex);
                            MessageBoxConTextbox.Mostrar("Hubo un error al procesar el excel", ex.Message, "Error", MessageBoxIcon.Error);
                            progressDialog.Cerrar();
                            throw;
                        }                       

                    }, CancellationToken.None , TaskContinuationOptions.OnlyOnRanToCompletion , TaskScheduler.Default);

                    // Show is non-modal, so the handler returns while the tasks run. It is called
                    // after the chain is scheduled, so the import may already be underway.
                    progressDialog.Show(this);                    
                }
                catch ( Exception ex )
                {
                    // This catch covers only errors raised while scheduling the tasks or showing
                    // the dialog; failures inside the tasks are handled by their own catches.
                    Program.log.Error("Error al procesar excel", ex);
                    MessageBoxConTextbox.Mostrar("Hubo un error al procesar el excel", ex.Message, "Error", MessageBoxIcon.Error);
                    progressDialog.Cerrar();
                }
            }
        }

        /// <summary>
        /// Returns func's result, or what onError returns for the exception func threw.
        /// </summary>
        private static T TryCatch<T>(Func<T> func, Func<Exception, T> onError)
        {
            try
            {
                return func();
            }
            catch ( Exception ex )
            {
                return onError(ex);
            }
        }

        private DataTable ImportarExcel(string pathExcel)
        {
            var importadorExcel = new ImportadorExcel(pathExcel);
            return importadorExcel.GetDataTable();
        }

        /// <summary>
        /// Returns ok=false with null collections when the user cancels the column dialog.
        /// Otherwise it returns ok=true, one NcmModel per distinct value output by ValidarNcm, and
        /// the set of cell texts that failed validation.
        /// </summary>
        private (bool ok, List<NcmModel> ncms, IEnumerable<string> invalidos) ProcesarNcms(DataTable dataTable, ProgressDialog progressDialog)
        {
            string descripcionNcm = null;
            var (res, catalogo, nroArticulo, ncm) = FormSeleccionarColumnaNcm.Mostrar(dataTable);
            if ( res == DialogResult.OK )
            {
                // The chosen catalog and column names are persisted because GuardarTodo reads them
                // from Default rather than receiving them as arguments.
                Default.Catalogo = catalogo;
                Default.ColumnaNroArticulo = nroArticulo;
                Default.ColumnaNCM = ncm;
                Default.Save();
            }
            else
            {
                return (false, null, null);
            }
            progressDialog.SetTexto("Validando NCMs");
            progressDialog.SetIndeterminado(false);
            // Progress counts every row, repeats included, so the bar reaches the row count when
            // the loop ends.
            progressDialog.SetMaximo(dataTable.Rows.Count);
            var i = 0;

            using ( var ctx = new ContextoDb(Program.ConnectionString) )
            {
                var daSintia = new SintiaDA(ctx);
                var ncmsValidos = new Dictionary<string, string>();
                var ncmsInvalidos = new HashSet<string>();
                foreach ( DataRow item in dataTable.Rows )
                {
                    // An empty cell (DBNull) gives an empty string, which ValidarNcm rejects.
                    var valorNcm = item[ncm].ToString();
                    // Each distinct cell text is validated only once; later rows with the same
                    // text just advance the progress bar. For example, 1,000 rows holding 3
                    // different texts cause 3 ValidarNcm calls.
                    if ( !ncmsValidos.ContainsKey(valorNcm) && !ncmsInvalidos.Contains(valorNcm) )
                    {
                        if ( daSintia.ValidarNcm(valorNcm , out descripcionNcm ) )
                        {
                            ncmsValidos.Add(valorNcm, descripcionNcm);
                        }
                        else
                        {
                            ncmsInvalidos.Add(valorNcm);
                        }
                    }
                    progressDialog.ActualizarProgressBar(++i);
                }
                progressDialog.SetTexto("Buscando sufijos...");
                progressDialog.ActualizarProgressBar(0);
                progressDialog.SetMaximo(ncmsValidos.Count);
                var daSufijos = new ProcesoExcelSufijosDA(ctx);
                var ncms = new List<NcmModel>(); 
                // Models are built per distinct validated output, not per cell text. Two texts
                // that ValidarNcm maps to the same output produce a single model with one
                // SelectSufijos and one SelectCampos lookup.
                foreach ( var value in ncmsValidos.Select(n=>n.Value).Distinct() )
                {
                    var ncmModel = new NcmModel
                    {
                        Ncm = value,
                        Sufijos = daSintia.SelectSufijos(value),
                        CamposSufijos = daSufijos.SelectCampos(value),
                    };
                    // A model is flagged red when no suffix fields were found for it, whether
                    // SelectCampos returned null or an empty set.
                    ncmModel.PonerEnRojo = ncmModel.CamposSufijos == null || !ncmModel.CamposSufijos.Any();

                    ncms.Add(ncmModel);
                    progressDialog.ActualizarProgressBar(ncms.Count);
                }
                return (true, ncms, ncmsInvalidos);
            }
        }

        /// <summary>
        /// Saves in two phases on one context. First the suffix fields of all models are inserted
        /// and committed. Then every row is validated again, and rows whose validated value has a
        /// model get generated suffixes inserted for their article in the saved catalog, committed
        /// once after the loop.
        /// </summary>
        private void GuardarTodo(DataTable dataTable , IEnumerable<NcmModel> ncms, ProgressDialog progressDialog)
        {
            progressDialog.SetIndeterminado(true);
            progressDialog.SetTexto("Guardando asignaciones...");
            using ( var ctx = new ContextoDb(Program.ConnectionString) )
            {
                var daSufijos = new ProcesoExcelSufijosDA(ctx);
                daSufijos.InsertCamposSufijos(ncms.SelectMany(n => n.CamposSufijos));
                ctx.GuardarCambios();

                progressDialog.SetTexto("Procesando articulos...");
                progressDialog.SetIndeterminado(false);
                progressDialog.SetMaximo(dataTable.Rows.Count);
                var daSintia = new SintiaDA(ctx);
                var i = 0;
                var generador = new GeneradorSufijos(ncms);
                var ncmsValidos = new Dictionary<string, string>();
                var ncmsInvalidos = new HashSet<string>();
                foreach ( DataRow item in dataTable.Rows )
                {
                    // Column names come from the settings ProcesarNcms saved, so this method
                    // relies on that call having completed first.
                    var ncm = item[Default.ColumnaNCM].ToString();
                    var nroArt = item[Default.ColumnaNroArticulo].ToString();
                    // Validation is cached again per cell text. Invalid texts are skipped with
                    // only a progress update, and valid ones yield the key used to find the model
                    // in the generator.
                    if ( !ncmsValidos.TryGetValue(ncm , out var key ))
                    {
                        if ( ncmsInvalidos.Contains(ncm) )
                        {
                            progressDialog.ActualizarProgressBar(++i);
                            continue;
                        }
                        if ( daSintia.ValidarNcm(ncm , out key))
                        {
                            ncmsValidos.Add(ncm, key);
                        }
                        else
                        {
                            ncmsInvalidos.Add(ncm);
                            progressDialog.ActualizarProgressBar(++i);
                            continue;
                        }
                    }
                    // Rows whose validated value has no model in the generator get no insert, only
                    // a progress update.
                    if ( generador.TieneNcmModel(key) )
                    {
                        daSintia.InsertSufijoEnArticuloCatalogo(Default.Catalogo, nroArt, key, generador.GenerarSufijos(key, item));
                    }
                    progressDialog.ActualizarProgressBar(++i);
                }
                ctx.GuardarCambios();
            }
        }
    }
}
