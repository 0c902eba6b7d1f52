using Alpha.ProcesoExcelSufijos.DA;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using static Alpha.ProcesoExcelSufijos.Properties.Settings;

namespace Alpha.ProcesoExcelSufijos
{
    /// <summary>
    /// Asks for the catalog and for the columns that hold the article number and the NCM, each
    /// preselected from the user settings.
    /// </summary>
    public partial class FormSeleccionarColumnaNcm : Form
    {
        public FormSeleccionarColumnaNcm(DataTable dataTable)
        {
            InitializeComponent();
            using ( var ctx = new ContextoDb(Program.ConnectionString) )
            {
                var catalogos = new SintiaDA(ctx).SelectCatalogos();
                cmbCatalogo.Items.AddRange(catalogos.ToArray());
                cmbCatalogo.SelectedItem = catalogos.FirstOrDefault(c => c.idcatalogo == Default.Catalogo);
            }
            var columnas = dataTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
            cmbNroArticulo.Items.AddRange(columnas);
            cmbNcm.Items.AddRange(columnas);
            cmbNroArticulo.SelectedItem = columnas.FirstOrDefault(c => c == Default.ColumnaNroArticulo);
            cmbNcm.SelectedItem = columnas.FirstOrDefault(c => c == Default.ColumnaNCM);
        }

        /// <summary>
        /// Shows the form modally on the calling thread.
        /// </summary>
        public static (DialogResult res, string catalogo, string nroArticulo, string ncm) Mostrar(DataTable dataTable)
        {
            using ( var form = new FormSeleccionarColumnaNcm(dataTable) )
            {
                var res = form.ShowDialog();
                return (res, ( form.cmbCatalogo.SelectedItem as CatalogoSintia )?.idcatalogo, form.cmbNroArticulo.SelectedItem as string, form.cmbNcm.SelectedItem as string);
            }
        }
    }
}
