/*
 * Asks for the starting ticket number and leaves it in the public ticketALeer for the caller. The
 * form closes only when the text parses as an int. Cancel disposes it and leaves ticketALeer as it
 * was. The captions are localized on Load from the resource manager passed in.
 */
using Lego.CapaDatos;
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Lego.CapaInterfaz
{
    public partial class FrmNuevoTicketInicio : FrmHeredableSoloFuncion
    {
        public int ticketALeer;
        private System.Resources.ResourceManager res_man;

        public FrmNuevoTicketInicio(Size tamanio, FormStartPosition pos, System.Resources.ResourceManager _res_man)
        {
            InitializeComponent();
            this.Size = tamanio;
            this.StartPosition = pos;
            this.res_man = _res_man;
        }

        public void IngresaTicketInicial()
        {
            // On failure TryParse sets ticketALeer to 0, shows an error and keeps the form open
            // for a retry.
            if (!Int32.TryParse(txtTicketInicial.Text, out ticketALeer))
            {
                ValvatroMessageBox.Show(this, this.res_man.GetString("error_formato_ticket"), this.res_man.GetString("error"));
                return;
            }
            this.Close();
            this.Dispose();
        }

        private void BtnGuardarCambiosEquipo_Click_1(object sender, EventArgs e)
        {
            this.IngresaTicketInicial();
        }

        private void BtnCancelarTreeView_Click(object sender, EventArgs e)
        {
            // Sets no value, so the caller must tell cancel apart on its own.
            this.Dispose();
        }

        private void txtTicketInicial_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.IngresaTicketInicial();
            }
        }

        private void FrmNuevoTicketInicio_Load(object sender, EventArgs e)
        {
            lblTicketInicial.Text = this.res_man.GetString("ticket_inicial");
            BtnGuardarCambiosEquipo.Text = this.res_man.GetString("aceptar");
            BtnCancelarTreeView.Text = this.res_man.GetString("cancelar");
        }
    }
}
