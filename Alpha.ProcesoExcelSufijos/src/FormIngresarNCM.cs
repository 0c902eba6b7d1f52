using Alpha.ProcesoExcelSufijos.DA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Alpha.ProcesoExcelSufijos
{
    /// <summary>
    /// Maps the spreadsheet's columns to the suffixes of each valid position and lists the codes that
    /// were not found.
    /// </summary>
    public partial class FormIngresarNCM : Form
    {
        private readonly List<NcmModel> ncms;
        private bool cargando;

        public FormIngresarNCM(DataTable dataTable, List<NcmModel> ncms, IEnumerable<string> invalidos)
        {
            InitializeComponent();
            this.ncms = ncms;
            colColumna.Items.Add("");
            colColumna.Items.AddRange(dataTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            colMatcheo.Items.AddRange(Enum.GetNames(typeof(MatcheoValoresVerdaderos)));
            foreach ( var ncm in ncms )
            {
                // Each suffix gets its stored mapping, or a new one for the user to fill in. A stored
                // column that this sheet lacks has to be chosen again.
                foreach ( var sufijo in ncm.Sufijos )
                {
                    var campo = ncm.CamposSufijos.FirstOrDefault(c => c.Sufijo == sufijo.SUFIJO);
                    if ( campo is null )
                    {
                        campo = new CampoSufijo { NCM = ncm.Ncm, Sufijo = sufijo.SUFIJO, Descripcion = sufijo.DETALLE };
                        ncm.CamposSufijos.Add(campo);
                    }
                    if ( campo.Columna != null && !dataTable.Columns.Contains(campo.Columna) )
                    {
                        campo.Columna = null;
                    }
                    campo.PropertyChanged += (s, e) => PorDefectoCambiado(ncm, (CampoSufijo)s);
                }
                lvNcms.Items.Add(new ListViewItem(ncm.Ncm) { Tag = ncm, ForeColor = ncm.PonerEnRojo ? Color.Red : lvNcms.ForeColor });
            }
            lstInvalidos.Items.AddRange(invalidos.ToArray<object>());
            if ( lvNcms.Items.Count > 0 )
            {
                lvNcms.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Shows the form modally on the calling thread. On OK every position is Valido().
        /// </summary>
        public static (DialogResult res, List<NcmModel> ncms) Mostrar(DataTable dataTable, List<NcmModel> ncms, IEnumerable<string> invalidos)
        {
            using ( var form = new FormIngresarNCM(dataTable, ncms, invalidos) )
            {
                return (form.ShowDialog(), ncms);
            }
        }

        private void lvNcms_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ( lvNcms.SelectedItems.Count == 0 )
            {
                return;
            }
            var ncm = (NcmModel)lvNcms.SelectedItems[0].Tag;
            cargando = true;
            dgvSufijos.Rows.Clear();
            foreach ( var sufijo in ncm.Sufijos )
            {
                var campo = ncm.CamposSufijos.First(c => c.Sufijo == sufijo.SUFIJO);
                var fila = dgvSufijos.Rows[dgvSufijos.Rows.Add(sufijo.SUFIJO, sufijo.DETALLE, campo.Columna ?? "", campo.PorDefecto, campo.MatcheoValoresVerdaderos?.ToString(), campo.ValoresVerdaderosString)];
                fila.Tag = campo;
            }
            cargando = false;
        }

        private void dgvSufijos_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if ( dgvSufijos.IsCurrentCellDirty && !( dgvSufijos.CurrentCell is DataGridViewTextBoxCell ) )
            {
                dgvSufijos.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dgvSufijos_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if ( cargando || e.RowIndex < 0 )
            {
                return;
            }
            var campo = (CampoSufijo)dgvSufijos.Rows[e.RowIndex].Tag;
            var valor = dgvSufijos.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if ( e.ColumnIndex == colColumna.Index )
            {
                campo.Columna = string.IsNullOrEmpty(valor as string) ? null : (string)valor;
            }
            else if ( e.ColumnIndex == colPorDefecto.Index )
            {
                campo.PorDefecto = valor is true;
            }
            else if ( e.ColumnIndex == colMatcheo.Index )
            {
                campo.MatcheoValoresVerdaderos = valor is string matcheo ? (MatcheoValoresVerdaderos?)Enum.Parse(typeof(MatcheoValoresVerdaderos), matcheo) : null;
            }
            else if ( e.ColumnIndex == colValores.Index )
            {
                campo.ValoresVerdaderos = Convert.ToString(valor).Split(',').Select(v => v.Trim()).Where(v => v != "").ToList();
            }
        }

        /// <summary>
        /// In a four-letter group only one mapping is the default: ticking one clears the others.
        /// </summary>
        private void PorDefectoCambiado(NcmModel ncm, CampoSufijo campo)
        {
            if ( !campo.PorDefecto || campo.Sufijo.Length != 4 )
            {
                return;
            }
            foreach ( var otro in ncm.CamposSufijos.Where(c => c != campo && c.PorDefecto && c.Sufijo.Length == 4 && c.Sufijo.StartsWith(campo.Sufijo.Substring(0, 2))) )
            {
                otro.PorDefecto = false;
            }
            cargando = true;
            foreach ( DataGridViewRow fila in dgvSufijos.Rows )
            {
                fila.Cells[colPorDefecto.Index].Value = ( (CampoSufijo)fila.Tag ).PorDefecto;
            }
            cargando = false;
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            dgvSufijos.EndEdit();
            var incompletos = ncms.Where(n => !n.Valido()).Select(n => n.Ncm).ToList();
            if ( incompletos.Any() )
            {
                lblIncompletos.Text = "Faltan completar: " + string.Join(", ", incompletos);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
