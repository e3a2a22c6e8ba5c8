/*
 * Shows a dialog for a pending license. The constructor reads the remaining trial days and the
 * license validity days from LlaveSoft and picks the warning text. The checkbox shows the stored
 * notification setting, inverted. The Generar and Activar buttons hide this form, run another form
 * modally and then close this one. OK writes the inverted checkbox state back to that same
 * setting. The link opens a payment URL taken from the app settings.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace Lego.CapaInterfaz.Licencia
{
	public class FrmPendiente : Form
	{
		private System.ComponentModel.IContainer components;

		private Label lblLegoProInfo;
    private Button btnGenerar;
    private Button btnActivar;
    private Button btnOK;
    private CheckBox chkNotificacion;
    private Label lblExpiracion;
    private LinkLabel linkLabel1;

    public FrmPendiente()
    {
      InitializeComponent();

      // If the lookup throws, validity falls back to 0. When trial days remain, that 0 triggers
      // the expiry warning below.
      long diasValidez;
      try
      {
        diasValidez = Lego.CapaLogica.LlaveSoft.getDiasValidez();
      }
      catch
      {
        diasValidez = 0L;
      }

      // If the lookup throws, trial days fall back to 20, so the "no trial days left" text is not
      // shown.
      long diasPrueba;
      try
      {
        diasPrueba = Lego.CapaLogica.LlaveSoft.getDiasDePrueba();
      }
      catch
      {
        diasPrueba = 20L;
      }

      if (diasPrueba == 0L)
      {
        lblExpiracion.Text = "Ya no quedan días de prueba, para utilizar todas sus funciones deberá activarlo.";
      }
      else
      {
        lblExpiracion.Text = "Cantidad de días restantes: " + diasPrueba.ToString();
      }

      // This replaces the text set above. For example, 30 validity days and 5 trial days show the
      // 30-day warning. It is skipped when the trial days are 0.
      if (diasValidez <= 90L && diasPrueba != 0L)
      {
        lblExpiracion.Text = "Atención, en " + diasValidez.ToString() + " días vencerá la licencia.";
      }

      // Checked means "don't notify again", so a stored true shows as unchecked.
      chkNotificacion.Checked = !Lego.CapaLogica.LlaveSoft.getNotificacionValue();
    }

    private void btnGenerar_Click(object sender, EventArgs e)
    {
      Hide();
      frmGenCodInstal frmGenerar = new frmGenCodInstal();
      frmGenerar.ShowDialog();
      Close();
    }

    private void btnActivar_Click(object sender, EventArgs e)
    {
      Hide();
      frmActivacion frmActivar = new frmActivacion();
      frmActivar.ShowDialog();
      Close();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      int idConfiguracion = Lego.CapaLogica.LlaveSoft.getConfiguracionIdByCampo("Notificacion");
      // Checked stores "False", which turns notifications off. Unchecked stores "True".
      if (chkNotificacion.Checked)
      {
        Lego.CapaLogica.LlaveSoft.setValor(idConfiguracion, "False");
      }
      else
      {
        Lego.CapaLogica.LlaveSoft.setValor(idConfiguracion, "True");
      }

      Close();
    }

    private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      var hostPagoOnline = ConfigurationManager.AppSettings["HostPagoOnline"];

      // When the key is missing, a default is saved into the exe config. The section is then
      // refreshed so later reads in this process see it.
      if (string.IsNullOrEmpty(hostPagoOnline))
      {
        var urlDefault = "https://api.selnobex.example/Pay/Pay/";
        var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        configuration.AppSettings.Settings.Add("HostPagoOnline", urlDefault);
        configuration.Save(ConfigurationSaveMode.Modified);
        ConfigurationManager.RefreshSection("appSettings");
        hostPagoOnline = urlDefault;
      }

      System.Diagnostics.Process.Start(hostPagoOnline);
    }


    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.lblLegoProInfo = new System.Windows.Forms.Label();
      this.btnGenerar = new System.Windows.Forms.Button();
      this.btnActivar = new System.Windows.Forms.Button();
      this.btnOK = new System.Windows.Forms.Button();
      this.chkNotificacion = new System.Windows.Forms.CheckBox();
      this.lblExpiracion = new System.Windows.Forms.Label();
      this.linkLabel1 = new System.Windows.Forms.LinkLabel();
      this.SuspendLayout();
      // 
      // lblLegoProInfo
      // 
      this.lblLegoProInfo.AutoSize = true;
      this.lblLegoProInfo.Location = new System.Drawing.Point(16, 26);
      this.lblLegoProInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblLegoProInfo.MaximumSize = new System.Drawing.Size(533, 0);
      this.lblLegoProInfo.Name = "lblLegoProInfo";
      this.lblLegoProInfo.Size = new System.Drawing.Size(513, 34);
      this.lblLegoProInfo.TabIndex = 0;
      this.lblLegoProInfo.Text = "Para activar Lego PRO primero deberá \"Generar código instalación\", enviarlo a Sip" +
    "el y luego ir a \"Activar licencia\" con el código recibido.";
      // 
      // btnGenerar
      // 
      this.btnGenerar.Location = new System.Drawing.Point(20, 143);
      this.btnGenerar.Margin = new System.Windows.Forms.Padding(4);
      this.btnGenerar.Name = "btnGenerar";
      this.btnGenerar.Size = new System.Drawing.Size(197, 36);
      this.btnGenerar.TabIndex = 1;
      this.btnGenerar.Text = "Generar código instalación";
      this.btnGenerar.UseVisualStyleBackColor = true;
      this.btnGenerar.Click += new System.EventHandler(this.btnGenerar_Click);
      // 
      // btnActivar
      // 
      this.btnActivar.Location = new System.Drawing.Point(244, 143);
      this.btnActivar.Margin = new System.Windows.Forms.Padding(4);
      this.btnActivar.Name = "btnActivar";
      this.btnActivar.Size = new System.Drawing.Size(151, 36);
      this.btnActivar.TabIndex = 2;
      this.btnActivar.Text = "Activar licencia";
      this.btnActivar.UseVisualStyleBackColor = true;
      this.btnActivar.Click += new System.EventHandler(this.btnActivar_Click);
      // 
      // btnOK
      // 
      this.btnOK.BackColor = System.Drawing.SystemColors.Highlight;
      this.btnOK.ForeColor = System.Drawing.SystemColors.Window;
      this.btnOK.Location = new System.Drawing.Point(421, 143);
      this.btnOK.Margin = new System.Windows.Forms.Padding(0);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(143, 36);
      this.btnOK.TabIndex = 3;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = false;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // chkNotificacion
      // 
      this.chkNotificacion.AutoSize = true;
      this.chkNotificacion.Location = new System.Drawing.Point(20, 114);
      this.chkNotificacion.Margin = new System.Windows.Forms.Padding(4);
      this.chkNotificacion.Name = "chkNotificacion";
      this.chkNotificacion.Size = new System.Drawing.Size(497, 21);
      this.chkNotificacion.TabIndex = 4;
      this.chkNotificacion.Text = "No volver a notificarme. (Puede volver a abrir este cuadro desde el menú)";
      this.chkNotificacion.UseVisualStyleBackColor = true;
      // 
      // lblExpiracion
      // 
      this.lblExpiracion.AutoSize = true;
      this.lblExpiracion.Location = new System.Drawing.Point(16, 78);
      this.lblExpiracion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblExpiracion.Name = "lblExpiracion";
      this.lblExpiracion.Size = new System.Drawing.Size(0, 17);
      this.lblExpiracion.TabIndex = 5;
      // 
      // linkLabel1
      // 
      this.linkLabel1.AutoSize = true;
      this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.linkLabel1.Location = new System.Drawing.Point(227, 187);
      this.linkLabel1.Name = "linkLabel1";
      this.linkLabel1.Size = new System.Drawing.Size(168, 18);
      this.linkLabel1.TabIndex = 6;
      this.linkLabel1.TabStop = true;
      this.linkLabel1.Text = "Comprar Licencia Ahora";
      this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
      // 
      // FrmPendiente
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(580, 220);
      this.Controls.Add(this.linkLabel1);
      this.Controls.Add(this.lblExpiracion);
      this.Controls.Add(this.chkNotificacion);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnActivar);
      this.Controls.Add(this.btnGenerar);
      this.Controls.Add(this.lblLegoProInfo);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Margin = new System.Windows.Forms.Padding(4);
      this.MaximizeBox = false;
      this.Name = "FrmPendiente";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Activación pendiente";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
