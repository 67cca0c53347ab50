using ControlLibrary2015.Buttons;
using ControlLibrary2015.TabControls;
using ControlLibrary2015.Datagrids.Classes;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.Forms
{
	public class Form_Exception : Form_Base
	{
       private System.ComponentModel.IContainer components;
        private TabControlEx tabControlEroare;
		private TabPageEx tabPageEroare;
		private VistaButton btn_Accept;
		private TabPageEx tabPage_DetaliiEroare;
		private Label label_Icon;
		private Label label_Message;

		public Form_Exception()
		{
			InitializeComponent();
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
			this.tabControlEroare = new TabControlEx();
			this.tabPageEroare = new TabPageEx();
			this.label_Message = new Label();
			this.label_Icon = new Label();
			this.tabPage_DetaliiEroare = new TabPageEx();
			this.btn_Accept = new VistaButton();
			this.tabControlEroare.SuspendLayout();
			this.tabPageEroare.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlEroare
			// 
			this.tabControlEroare.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControlEroare.Controls.Add(this.tabPageEroare);
			this.tabControlEroare.Controls.Add(this.tabPage_DetaliiEroare);
			this.tabControlEroare.Cursor = Cursors.Hand;
			this.tabControlEroare.ItemSize = new Size(0, 25);
			this.tabControlEroare.Location = new Point(0, 5);
			Datagrids.Classes.SelectionColor selectionColor1 = new SelectionColor();
			selectionColor1.Color2 = Color.Gainsboro;
            this.tabControlEroare.LookAndFeel.TabColor = selectionColor1;
			Datagrids.Classes.SelectionColor selectionColor2 = new SelectionColor();
			selectionColor2.Color1 = SystemColors.GradientInactiveCaption;
			selectionColor2.Color2 = SystemColors.GradientInactiveCaption;
            this.tabControlEroare.LookAndFeel.TabHoverColor = selectionColor2;
			Datagrids.Classes.SelectionColor selectionColor3 = new SelectionColor();
            this.tabControlEroare.LookAndFeel.TabSelectedColor = selectionColor3;
			this.tabControlEroare.Name = "tabControlEroare";
			this.tabControlEroare.Padding = new Point(0, 0);
			this.tabControlEroare.SelectedIndex = 0;
			this.tabControlEroare.Size = new Size(375, 195);
			this.tabControlEroare.TabIndex = 0;
			// 
			// tabPageEroare
			// 
			this.tabPageEroare.Controls.Add(this.label_Message);
			this.tabPageEroare.Controls.Add(this.label_Icon);
			this.tabPageEroare.Cursor = Cursors.Arrow;
			this.tabPageEroare.Location = new Point(4, 29);
			this.tabPageEroare.Name = "tabPageEroare";
			this.tabPageEroare.Size = new Size(367, 162);
			this.tabPageEroare.TabForm = null;
			this.tabPageEroare.TabIndex = 0;
			this.tabPageEroare.Text = "Eroare  ";
			// 
			// label_Message
			// 
			this.label_Message.BackColor = Color.White;
			this.label_Message.Dock = DockStyle.Fill;
			this.label_Message.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.label_Message.ImageAlign = ContentAlignment.TopLeft;
			this.label_Message.Location = new Point(40, 0);
			this.label_Message.Margin = new Padding(0);
			this.label_Message.Name = "label_Message";
			this.label_Message.Padding = new Padding(15, 11, 10, 11);
			this.label_Message.Size = new Size(327, 162);
			this.label_Message.TabIndex = 5;
			this.label_Message.Text = "A aparut o eroare!\r\nPentru detalii suplimentare accesati pagina Detalii.";
			this.label_Message.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label_Icon
			// 
			this.label_Icon.BackColor = Color.White;
			this.label_Icon.Dock = DockStyle.Left;
			this.label_Icon.Location = new Point(0, 0);
			this.label_Icon.Margin = new Padding(0);
			this.label_Icon.Name = "label_Icon";
			this.label_Icon.Padding = new Padding(8, 11, 0, 0);
			this.label_Icon.Size = new Size(40, 162);
			this.label_Icon.TabIndex = 4;
			// 
			// tabPage_DetaliiEroare
			// 
			this.tabPage_DetaliiEroare.BackColor = Color.White;
			this.tabPage_DetaliiEroare.Cursor = Cursors.Arrow;
			this.tabPage_DetaliiEroare.Location = new Point(4, 29);
			this.tabPage_DetaliiEroare.Name = "tabPage_DetaliiEroare";
			this.tabPage_DetaliiEroare.Size = new Size(367, 162);
			this.tabPage_DetaliiEroare.TabForm = null;
			this.tabPage_DetaliiEroare.TabIndex = 1;
			this.tabPage_DetaliiEroare.Text = "Detalii  ";
			// 
			// btn_Accept
			// 
			this.btn_Accept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Accept.Cursor = Cursors.Hand;
			this.btn_Accept.DialogResult = DialogResult.Cancel;
			this.btn_Accept.Font = new Font("Arial", 8F, FontStyle.Bold);
			this.btn_Accept.Location = new Point(296, 202);
			this.btn_Accept.Name = "btn_Accept";
			this.btn_Accept.Padding = new Padding(0);
			this.btn_Accept.TextCustom.Font = new Font("Arial", 8.25F);
			this.btn_Accept.TextCustom.Text = null;
            this.btn_Accept.Size = new Size(75, 26);
			this.btn_Accept.TabIndex = 1;
			this.btn_Accept.Text = "&Accept";
			this.AcceptButton = this.btn_Accept;
			this.AutoScaleDimensions = new SizeF(6F, 14F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			this.CancelButton = this.btn_Accept;
			this.ClientSize = new Size(377, 236);
            this.ControlBox = false;
			this.Controls.Add(this.btn_Accept);
			this.Controls.Add(this.tabControlEroare);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
			this.Name = "Form_Exception";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
			this.Text = "A aparut o eroare!";
			this.tabControlEroare.ResumeLayout(false);
			this.tabPageEroare.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
