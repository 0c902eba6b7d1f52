using System.Drawing;
using System.Windows.Forms;

namespace Alpha.ControlesPersonalisados
{
    /// <summary>
    /// A message box that also shows a detail, such as an error's text, in a read-only text box.
    /// </summary>
    public partial class MessageBoxConTextbox : Form
    {
        public MessageBoxConTextbox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the box modally on the calling thread.
        /// </summary>
        public static DialogResult Mostrar(string mensaje, string detalle, string titulo, MessageBoxIcon icono)
        {
            using ( var form = new MessageBoxConTextbox() )
            {
                form.Text = titulo;
                form.lblMensaje.Text = mensaje;
                form.txtDetalle.Text = detalle;
                switch ( icono )
                {
                    case MessageBoxIcon.Error: form.pictureBox1.Image = SystemIcons.Error.ToBitmap(); break;
                    case MessageBoxIcon.Warning: form.pictureBox1.Image = SystemIcons.Warning.ToBitmap(); break;
                    case MessageBoxIcon.Question: form.pictureBox1.Image = SystemIcons.Question.ToBitmap(); break;
                    case MessageBoxIcon.Information: form.pictureBox1.Image = SystemIcons.Information.ToBitmap(); break;
                }
                return form.ShowDialog();
            }
        }
    }
}
