using System;
using System.Windows.Forms;

namespace Alpha.ControlesPersonalisados
{
    /// <summary>
    /// A dialog with a text and a progress bar. Every method may be called from any thread: the call
    /// runs on the thread that created the dialog.
    /// </summary>
    public partial class ProgressDialog : Form
    {
        public ProgressDialog(string texto, FormStartPosition startPosition)
        {
            InitializeComponent();
            lblTexto.Text = texto;
            StartPosition = startPosition;
            // The handle exists from the start, so calls from other threads always wait for this one.
            CreateHandle();
        }

        private void EnHiloDelDialogo(Action accion)
        {
            if ( InvokeRequired )
            {
                Invoke(accion);
            }
            else
            {
                accion();
            }
        }

        public void SetIndeterminado(bool indeterminado)
        {
            EnHiloDelDialogo(() => progressBar1.Style = indeterminado ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks);
        }

        public void SetTexto(string texto)
        {
            EnHiloDelDialogo(() => lblTexto.Text = texto);
        }

        public void SetMaximo(int maximo)
        {
            EnHiloDelDialogo(() => progressBar1.Maximum = maximo);
        }

        public void ActualizarProgressBar(int valor)
        {
            EnHiloDelDialogo(() => progressBar1.Value = valor);
        }

        public void Cerrar()
        {
            EnHiloDelDialogo(Close);
        }
    }
}
