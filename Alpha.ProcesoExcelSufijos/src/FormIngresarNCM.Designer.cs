namespace Alpha.ProcesoExcelSufijos
{
    partial class FormIngresarNCM
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lvNcms = new System.Windows.Forms.ListView();
            this.label2 = new System.Windows.Forms.Label();
            this.lstInvalidos = new System.Windows.Forms.ListBox();
            this.dgvSufijos = new System.Windows.Forms.DataGridView();
            this.colSufijo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescripcion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colColumna = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colPorDefecto = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colMatcheo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colValores = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblIncompletos = new System.Windows.Forms.Label();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.btnCancelar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSufijos)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Text = "Posiciones (en rojo, sin asignaciones)";
            // 
            // lvNcms
            // 
            this.lvNcms.HideSelection = false;
            this.lvNcms.Location = new System.Drawing.Point(12, 25);
            this.lvNcms.MultiSelect = false;
            this.lvNcms.Name = "lvNcms";
            this.lvNcms.Size = new System.Drawing.Size(200, 230);
            this.lvNcms.TabIndex = 0;
            this.lvNcms.View = System.Windows.Forms.View.List;
            this.lvNcms.SelectedIndexChanged += new System.EventHandler(this.lvNcms_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 265);
            this.label2.Name = "label2";
            this.label2.Text = "NCM no encontrados";
            // 
            // lstInvalidos
            // 
            this.lstInvalidos.Location = new System.Drawing.Point(12, 281);
            this.lstInvalidos.Name = "lstInvalidos";
            this.lstInvalidos.Size = new System.Drawing.Size(200, 95);
            this.lstInvalidos.TabIndex = 1;
            // 
            // dgvSufijos
            // 
            this.dgvSufijos.AllowUserToAddRows = false;
            this.dgvSufijos.AllowUserToDeleteRows = false;
            this.dgvSufijos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSufijo,
            this.colDescripcion,
            this.colColumna,
            this.colPorDefecto,
            this.colMatcheo,
            this.colValores});
            this.dgvSufijos.Location = new System.Drawing.Point(224, 25);
            this.dgvSufijos.Name = "dgvSufijos";
            this.dgvSufijos.RowHeadersVisible = false;
            this.dgvSufijos.Size = new System.Drawing.Size(744, 351);
            this.dgvSufijos.TabIndex = 2;
            this.dgvSufijos.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSufijos_CellValueChanged);
            this.dgvSufijos.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvSufijos_CurrentCellDirtyStateChanged);
            // 
            // colSufijo
            // 
            this.colSufijo.HeaderText = "Sufijo";
            this.colSufijo.Name = "colSufijo";
            this.colSufijo.ReadOnly = true;
            this.colSufijo.Width = 60;
            // 
            // colDescripcion
            // 
            this.colDescripcion.HeaderText = "Descripción";
            this.colDescripcion.Name = "colDescripcion";
            this.colDescripcion.ReadOnly = true;
            this.colDescripcion.Width = 180;
            // 
            // colColumna
            // 
            this.colColumna.HeaderText = "Columna";
            this.colColumna.Name = "colColumna";
            this.colColumna.Width = 140;
            // 
            // colPorDefecto
            // 
            this.colPorDefecto.HeaderText = "Por defecto";
            this.colPorDefecto.Name = "colPorDefecto";
            this.colPorDefecto.Width = 70;
            // 
            // colMatcheo
            // 
            this.colMatcheo.HeaderText = "Matcheo";
            this.colMatcheo.Name = "colMatcheo";
            this.colMatcheo.Width = 90;
            // 
            // colValores
            // 
            this.colValores.HeaderText = "Valores verdaderos (separados por coma)";
            this.colValores.Name = "colValores";
            this.colValores.Width = 200;
            // 
            // lblIncompletos
            // 
            this.lblIncompletos.ForeColor = System.Drawing.Color.Red;
            this.lblIncompletos.Location = new System.Drawing.Point(224, 390);
            this.lblIncompletos.Name = "lblIncompletos";
            this.lblIncompletos.Size = new System.Drawing.Size(582, 23);
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new System.Drawing.Point(812, 385);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(75, 23);
            this.btnAceptar.TabIndex = 3;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancelar.Location = new System.Drawing.Point(893, 385);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(75, 23);
            this.btnCancelar.TabIndex = 4;
            this.btnCancelar.Text = "Cancelar";
            // 
            // FormIngresarNCM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new System.Drawing.Size(980, 420);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.lblIncompletos);
            this.Controls.Add(this.dgvSufijos);
            this.Controls.Add(this.lstInvalidos);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lvNcms);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormIngresarNCM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Asignar columnas a los sufijos";
            ((System.ComponentModel.ISupportInitialize)(this.dgvSufijos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lvNcms;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox lstInvalidos;
        private System.Windows.Forms.DataGridView dgvSufijos;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSufijo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescripcion;
        private System.Windows.Forms.DataGridViewComboBoxColumn colColumna;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPorDefecto;
        private System.Windows.Forms.DataGridViewComboBoxColumn colMatcheo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValores;
        private System.Windows.Forms.Label lblIncompletos;
        private System.Windows.Forms.Button btnAceptar;
        private System.Windows.Forms.Button btnCancelar;
    }
}
