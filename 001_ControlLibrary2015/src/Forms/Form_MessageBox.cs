/*
 * Shows a modal message dialog with an SVG icon, a message label and up to three buttons. Every
 * Show overload forwards to the seven-argument Show. That method builds the form. Its constructor
 * picks the button strip height, the icon and the default button, then calls InitializeMessageBox,
 * which relabels the buttons, drops unused table columns, sets the Esc button and grows the window
 * to fit the text. Show then plays a system sound, picks an owner when none is given, runs
 * ShowDialog and disposes the form, while OnShown moves focus to the chosen default button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

using ControlLibrary2015.Buttons;
using ControlLibrary2015.PictureBoxes;

namespace ControlLibrary2015.Forms
{
	[DefaultProperty("Show")]
	public class Form_MessageBox : Form_BaseEx
	{
		/// <summary>
		/// Read by the constructor to size the button strip: Small gives 40 pixels, Big gives 60.
		/// </summary>
		public enum MessageBoxButtonSize
		{
			Small = 0,
			Big = 1
		}
		/// <summary>
		/// Accept shows only btn_Yes. AcceptRenunt and DaNu show btn_Yes and btn_No. DaNuRenunt
		/// keeps all three buttons with their designer labels.
		/// </summary>
		public enum MessageBoxButtons
		{
			Accept = 0,
			
			AcceptRenunt = 1,
			
			DaNu = 2,
			
			DaNuRenunt = 3
		}
		/// <summary>
		/// With NotSet, focus follows the tab order, except that the constructor turns NotSet into
		/// Nu whenever the Question icon is used.
		/// </summary>
		public enum MessageBoxDefaultButton
		{
			NotSet = 0,
			
			Accept = 1,
			
			Renunt = 2,

			Da = 3,
			
			Nu = 4
		}

		/// <summary>
		/// Kept for OnShown, which runs after construction and needs the button set to choose which
		/// button gets focus.
		/// </summary>
		private MessageBoxButtons _messageBoxButtons;
		/// <summary>
		/// May differ from the constructor argument, because NotSet becomes Nu for the Question
		/// icon.
		/// </summary>
		private MessageBoxDefaultButton _defaultButton;

		private System.ComponentModel.IContainer components = null;
		
		public TableLayoutPanel tableLayoutPanel_Butoane;
		/// <summary>
		/// Shared by every box created afterwards, and read once in each constructor.
		/// </summary>
		public static MessageBoxButtonSize DefaultMessageBoxButtonSize { get; set; } = MessageBoxButtonSize.Big;
		private Label label_Separator;
		private PictureBoxEx label_Icon;
		private Label lbl_Message;
		private Panel panel_Separator;
		private Label label1;
		private VistaButton btn_Yes;
		private VistaButton btn_No;
		private VistaButton btn_Cancel;
		
		/// <summary>
		/// Icon colour used when the caller passes no svgColor. Warning and Error replace it with
		/// Orange and Red.
		/// </summary>
		public static Color DefaultSvgFillColor { get; set; }
		/// <summary>
		/// Caption used by the Show overloads that take no caption.
		/// </summary>
		public static string DefaultMessageBoxTitle { get; set; }
		
		#region Constructor

		/// <summary>
		/// InitializeComponent must create the controls first. The strip height must be set before
		/// InitializeMessageBox, because that method adds tableLayoutPanel_Butoane.Height into the
		/// new window height.
		/// </summary>
		public Form_MessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.NotSet, ESVGImage svgImage = ESVGImage.None, Color? svgColor = null)
		{
			InitializeComponent();
			
			_messageBoxButtons = buttons;
			_defaultButton = defaultButton;

			// Any value other than Small or Big keeps the designer height of 60.
			switch (DefaultMessageBoxButtonSize)
			{
				case MessageBoxButtonSize.Small:
					tableLayoutPanel_Butoane.Height = 40;
					break;
				case MessageBoxButtonSize.Big:
					tableLayoutPanel_Butoane.Height = 60;
					break;
				default :
					break;
			}
			
			label_Icon.SVGImage.FillColor = svgColor == null ? DefaultSvgFillColor : svgColor.Value;
			// Example: Show(text, caption, MessageBoxButtons.DaNu) arrives with None and NotSet.
			// It gets the Question icon, the Question case makes Nu the default, and OnShown then
			// focuses btn_No.
			if (buttons != MessageBoxButtons.Accept && svgImage == ESVGImage.None)
			{
				svgImage = ESVGImage.Question;
			}
			
			switch (svgImage)
			{
				// None is rewritten to Information here, so a plain Accept box still shows the
				// info icon.
				case ESVGImage.None:
				case ESVGImage.Information:
				{
					svgImage = ESVGImage.Information;
					label_Icon.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.info_messagebox.svg";
				}
					break;
				case ESVGImage.Question:
				{
					label_Icon.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.question.svg";
					if (_defaultButton == MessageBoxDefaultButton.NotSet)
					{
						_defaultButton = MessageBoxDefaultButton.Nu;
					}
				}
					break;
				case ESVGImage.Warning:
				{
					label_Icon.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.warning.svg";
					// An explicit svgColor wins over the per-icon colours set here and for Error.
					label_Icon.SVGImage.FillColor = svgColor == null ? Color.Orange : svgColor.Value;
				}
					break;
				case ESVGImage.Exclamation:
				{
					label_Icon.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.warning.svg";
				}
					break;
				case ESVGImage.Error:
				{
					label_Icon.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.error.svg";
					label_Icon.SVGImage.FillColor = svgColor == null ? Color.Red : svgColor.Value;
				}
					break;
			}

			label_Icon.SizeMode = PictureBoxSizeMode.CenterImage;
			if (svgImage != ESVGImage.None)
			{
				// Rendered at 64x64 rather than the designer's 48x48 ImageSize, and centred in the
				// 80-pixel icon strip.
				label_Icon.Image = label_Icon.SVGImage.GetImage(64, 64);
			}
			else
			{
				label_Icon.Visible = false;
			}
			
			InitializeMessageBox(text, caption, buttons);
		}
		
		#endregion Constructor

		#region Overrides

		/// <summary>
		/// Relies on _defaultButton as adjusted by the constructor and on the CancelButton that
		/// InitializeMessageBox assigned.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// NotSet matches no case, so focus stays where the tab order puts it. ActiveControl,
			// not Focus, because Mono selects the first button after Shown otherwise.
			switch (_defaultButton)
			{
				case MessageBoxDefaultButton.Accept:
				case MessageBoxDefaultButton.Da:
				{
					if (_messageBoxButtons.HasFlag(MessageBoxButtons.Accept) ||
					    _messageBoxButtons.HasFlag(MessageBoxButtons.AcceptRenunt) ||
					    _messageBoxButtons.HasFlag(MessageBoxButtons.DaNu) ||
					    _messageBoxButtons.HasFlag(MessageBoxButtons.DaNuRenunt))
					{
						ActiveControl = btn_Yes;
					}
					else
					{
						tableLayoutPanel_Butoane.Controls[0].Focus();
					}
				}
					break;
				
				// With AcceptRenunt, btn_No carries the Renunt label, so it is the second visible
				// button in both two-button sets.
				case MessageBoxDefaultButton.Nu:
				{
					if (_messageBoxButtons.HasFlag(MessageBoxButtons.DaNu) ||
					    _messageBoxButtons.HasFlag(MessageBoxButtons.DaNuRenunt))
					{
						ActiveControl = btn_No;
					}
					else if (_messageBoxButtons.HasFlag(MessageBoxButtons.AcceptRenunt))
					{
						ActiveControl = btn_No;
					}
					else
					{
						tableLayoutPanel_Butoane.Controls[0].Focus();
					}
				}
					break;
				
				// CancelButton is btn_No for AcceptRenunt and btn_Cancel for DaNuRenunt, so in
				// both cases the cast yields the button labelled Renunt.
				case MessageBoxDefaultButton.Renunt:
				{
					if (_messageBoxButtons.HasFlag(MessageBoxButtons.AcceptRenunt) ||
					    _messageBoxButtons.HasFlag(MessageBoxButtons.DaNuRenunt))
					{
						ActiveControl = (Control)CancelButton;
					}
					else if (_messageBoxButtons.HasFlag(MessageBoxButtons.DaNu))
					{
						ActiveControl = btn_No;
					}
					else
					{
						tableLayoutPanel_Butoane.Controls[0].Focus();
					}
				}
					break;
			}
		}

		#endregion Overrides

		#region Methods

		/// <summary>
		/// Reshapes the designer layout for the chosen button set, fills in the caption and
		/// message, then enlarges the window when the measured text does not fit.
		/// </summary>
		private void InitializeMessageBox(string text, string caption, MessageBoxButtons buttons)
		{
			// DaNuRenunt keeps the designer layout: three columns labelled Da, Nu and Renunt.
			switch (buttons)
			{
				case MessageBoxButtons.DaNuRenunt:
					CancelButton = btn_Cancel;
					break;

				case MessageBoxButtons.Accept:
				{
					btn_Yes.Text = "&Accept";

					btn_No.Visible = false;
					btn_Cancel.Visible = false;
					
					// Removing index 4 twice drops the gap column and then the btn_Cancel column,
					// which has shifted into index 4. The higher pair goes first so that indices 2
					// and 3 still point at the separator and btn_No.
					tableLayoutPanel_Butoane.ColumnStyles.RemoveAt(4);
					tableLayoutPanel_Butoane.ColumnStyles.RemoveAt(4);
					
					tableLayoutPanel_Butoane.ColumnStyles.RemoveAt(2);
					tableLayoutPanel_Butoane.ColumnStyles.RemoveAt(2);

					// Esc clicks btn_Yes, whose DialogResult is Yes, so pressing Esc on a
					// single-button box also returns Yes.
					CancelButton = btn_Yes;
				}
					break;
				
				case MessageBoxButtons.AcceptRenunt:
				{
					btn_Yes.Text = "&Accept";
					btn_No.Text = "&Renunt";
					
					btn_Cancel.Visible = false;
					tableLayoutPanel_Butoane.ColumnStyles.RemoveAt(4);
					tableLayoutPanel_Butoane.ColumnStyles.RemoveAt(4);

					// Esc clicks btn_No, which returns No even though it is labelled Renunt here.
					CancelButton = btn_No;
				}
					break;
				
				case MessageBoxButtons.DaNu:
				{
					btn_Yes.Text = "&Da";
					btn_No.Text = "&Nu";
					
					btn_Cancel.Visible = false;
					tableLayoutPanel_Butoane.ColumnStyles.RemoveAt(4);
					tableLayoutPanel_Butoane.ColumnStyles.RemoveAt(4);

					CancelButton = btn_No;
				}
					break;
			}

			Text = caption;

			// Borrows the first open form's icon. With no open form, the designer's icon stays.
			if (Application.OpenForms.Count > 0)
			{
				Icon = Application.OpenForms[0].Icon;
			}

			lbl_Message.Text = text;
			// Half the difference between outer and client width, which is the frame thickness on
			// one side.
			int borderWidth = (this.Width - this.ClientSize.Width) / 2;
			int titleBarHeight = this.TitleBarHeight;
			
			lbl_Message.CreateGraphics();
			// Measured without a width limit, so only explicit line breaks add height, and long
			// lines widen the window instead of wrapping.
			SizeF textSize = TextRenderer.MeasureText(lbl_Message.Text, lbl_Message.Font);

			// With the designer sizes the threshold is 153 - 10 - 10 - 2 = 131 pixels of text
			// height. Shorter text leaves the height unchanged.
			if (textSize.Height > (float) (lbl_Message.DisplayRectangle.Height - lbl_Message.Padding.Top - lbl_Message.Padding.Bottom - 2))
			{
				// Example with the Big strip and text 200 pixels high: 201 + 60 + 6 + 20 +
				// titleBarHeight + 6 + 2 * borderWidth.
				this.ClientSize = new Size(this.ClientSize.Width, (int) ((double) textSize.Height + 1.0) + tableLayoutPanel_Butoane.Height + panel_Separator.Height + lbl_Message.Padding.Top + lbl_Message.Padding.Bottom + titleBarHeight + this.Padding.Top + this.Padding.Bottom + 2 * borderWidth);
			}
			
			if (textSize.Width > (float) (lbl_Message.DisplayRectangle.Width - lbl_Message.Padding.Left - lbl_Message.Padding.Right - 2))
			{
				// Example: text 500 pixels wide gives 80 + 501 + 8 + 15 = 604, and the height from
				// the previous step is kept. Neither step shrinks a window whose text already
				// fits.
				this.ClientSize = new Size(label_Icon.Width + (int) ((double) textSize.Width + 1.0) + lbl_Message.Padding.Left + lbl_Message.Padding.Right + 15, this.ClientSize.Height);
			}
		}

		/// <summary>
		/// Overloads without a caption use DefaultMessageBoxTitle, and those without an owner pass
		/// null, which the seven-argument Show resolves.
		/// </summary>
		public static DialogResult Show(string text)
		{
			return Show(null, text, DefaultMessageBoxTitle, MessageBoxButtons.Accept, MessageBoxDefaultButton.Accept, ESVGImage.None, null);
		}
		
		public static DialogResult Show(string text, string caption)
		{
			return Show(null, text, caption, MessageBoxButtons.Accept, MessageBoxDefaultButton.Accept, ESVGImage.None, null);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, ESVGImage svgImage = ESVGImage.None, Color? svgColor = null)
		{
			return Show(null, text, caption, buttons, MessageBoxDefaultButton.NotSet, svgImage, svgColor);
		}

		public static DialogResult Show(string text, string caption, ESVGImage svgImage, Color? svgColor = null)
		{
			return Show(null, text, caption, MessageBoxButtons.Accept, MessageBoxDefaultButton.NotSet, svgImage, svgColor);
		}

		public static DialogResult Show(string text, ESVGImage svgImage, Color? svgColor = null)
		{
			return Show(null, text, DefaultMessageBoxTitle, MessageBoxButtons.Accept, MessageBoxDefaultButton.NotSet, svgImage, svgColor);
		}
		
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Accept, ESVGImage svgImage = ESVGImage.None, Color? svgColor = null)
		{
			return Show(null, text, caption, buttons, defaultButton, svgImage, svgColor);
		}
		
		public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Accept, ESVGImage svgImage = ESVGImage.None, Color? svgColor = null)
		{
			return Show(null, text, DefaultMessageBoxTitle, buttons, defaultButton, svgImage, svgColor);
		}
		
		public static DialogResult Show(IWin32Window owner, string text)
		{
			return Show(owner, text, DefaultMessageBoxTitle, MessageBoxButtons.Accept, MessageBoxDefaultButton.Accept, ESVGImage.None, null);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption)
		{
			return Show(owner, text, caption, MessageBoxButtons.Accept, MessageBoxDefaultButton.Accept, ESVGImage.None, null);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, ESVGImage svgImage, Color? svgColor = null)
		{
			return Show(owner, text, caption, MessageBoxButtons.Accept, MessageBoxDefaultButton.NotSet, svgImage, svgColor);
		}
		
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
		{
			return Show(owner, text, caption, buttons, MessageBoxDefaultButton.NotSet, ESVGImage.None, null);
		}
		
		public static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton, ESVGImage svgImage, Color? svgColor = null)
		{
			return Show(owner, text, DefaultMessageBoxTitle, buttons, defaultButton, svgImage, svgColor);
		}
		
		public static DialogResult Show(IWin32Window owner, string text, ESVGImage svgImage, Color? svgColor = null)
		{
			return Show(owner, text, DefaultMessageBoxTitle, MessageBoxButtons.Accept, MessageBoxDefaultButton.NotSet, svgImage, svgColor);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton, ESVGImage svgImage, Color? svgColor = null)
		{
			Form_MessageBox form_MessageBox = new Form_MessageBox(text, caption, buttons, defaultButton, svgImage, svgColor);
			// Keeps the box above other windows even when no owner can be found.
			form_MessageBox.TopMost = true;

			DialogResult result = DialogResult.None;
			// A failure to play the sound is swallowed so the dialog still opens. The sound
			// follows the caller's svgImage, so None stays silent even when the constructor shows
			// the Question icon.
			try
			{
				switch (svgImage)
				{
					case ESVGImage.Question:
						SystemSounds.Question.Play();
						break;
					case ESVGImage.Warning:
					case ESVGImage.Exclamation:
					case ESVGImage.Information:
					case ESVGImage.Error:
						SystemSounds.Exclamation.Play();
						break;
					case ESVGImage.None:
						break;
				}
			}
			catch
			{}

			if (owner == null)
			{
				// With no visible first form, the box centres on the screen. Otherwise the
				// designer's CenterParent applies against the owner chosen below.
				if (Application.OpenForms.Count == 0 || !Application.OpenForms[0].Visible)
				{
					form_MessageBox.StartPosition = FormStartPosition.CenterScreen;
				}
				else
				{
					try
					{
						// Prefers the active form, then the most recently opened visible form by
						// scanning OpenForms backwards. If neither is found, owner stays null.
						owner = Form.ActiveForm;
						if (owner == null)
						{
							for (int index = Application.OpenForms.Count - 1; index >= 0; --index)
							{
								if (Application.OpenForms[index].Visible)
								{
									owner = Application.OpenForms[index];
									break;
								}
							}
						}
					}
					catch
					{
						// If reading the open forms throws, the first open form becomes the owner.
						owner = Application.OpenForms[0];
					}
				}
			}

			result = form_MessageBox.ShowDialog(owner);
			// A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
			// disposed here after its result is read.
			form_MessageBox.Dispose();

			return result;
		}
		
		#endregion Methods

		#region Events

		/// <summary>
		/// Setting DialogResult ends the modal loop. btn_Cancel has no handler and closes through
		/// its designer DialogResult of Cancel.
		/// </summary>
		private void vistaButton_Accept_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Yes;
		}

		/// <summary>
		/// In AcceptRenunt this button is labelled Renunt, so choosing Renunt there reports No, not
		/// Cancel.
		/// </summary>
		private void vistaButton_Renunt_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.No;
		}
		
		#endregion Events

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// The button table has seven columns: 0 a 100% filler, 1 btn_Yes, 2 a 4-pixel separator, 3
		/// btn_No, 4 a 4-pixel gap, 5 btn_Cancel, 6 a 5-pixel margin. The RemoveAt calls in
		/// InitializeMessageBox depend on this order.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_MessageBox));
			this.tableLayoutPanel_Butoane = new System.Windows.Forms.TableLayoutPanel();
			this.btn_Cancel = new ControlLibrary2015.Buttons.VistaButton();
			this.btn_Yes = new ControlLibrary2015.Buttons.VistaButton();
			this.btn_No = new ControlLibrary2015.Buttons.VistaButton();
			this.label_Separator = new System.Windows.Forms.Label();
			this.label_Icon = new ControlLibrary2015.PictureBoxes.PictureBoxEx();
			this.lbl_Message = new System.Windows.Forms.Label();
			this.panel_Separator = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.tableLayoutPanel_Butoane.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.label_Icon)).BeginInit();
			this.panel_Separator.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel_Butoane
			// 
			this.tableLayoutPanel_Butoane.ColumnCount = 7;
			this.tableLayoutPanel_Butoane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel_Butoane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.tableLayoutPanel_Butoane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.tableLayoutPanel_Butoane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.tableLayoutPanel_Butoane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.tableLayoutPanel_Butoane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.tableLayoutPanel_Butoane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanel_Butoane.Controls.Add(this.btn_Cancel, 5, 0);
			this.tableLayoutPanel_Butoane.Controls.Add(this.btn_Yes, 1, 0);
			this.tableLayoutPanel_Butoane.Controls.Add(this.btn_No, 3, 0);
			this.tableLayoutPanel_Butoane.Controls.Add(this.label_Separator, 2, 0);
			this.tableLayoutPanel_Butoane.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tableLayoutPanel_Butoane.Location = new System.Drawing.Point(1, 160);
			this.tableLayoutPanel_Butoane.Name = "tableLayoutPanel_Butoane";
			this.tableLayoutPanel_Butoane.RowCount = 1;
			this.tableLayoutPanel_Butoane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel_Butoane.Size = new System.Drawing.Size(376, 60);
			this.tableLayoutPanel_Butoane.TabIndex = 0;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btn_Cancel.Font = new System.Drawing.Font("Arial", 10F);
			this.btn_Cancel.Location = new System.Drawing.Point(251, 0);
			this.btn_Cancel.Margin = new System.Windows.Forms.Padding(0);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Padding = new System.Windows.Forms.Padding(6);
			this.btn_Cancel.Size = new System.Drawing.Size(120, 60);
			this.btn_Cancel.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
			this.btn_Cancel.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.fa_rotate_left.svg";
			this.btn_Cancel.TabIndex = 3;
			this.btn_Cancel.Text = "Renunt";
			this.btn_Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			// 
			// btn_Yes
			// 
			this.btn_Yes.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn_Yes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btn_Yes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btn_Yes.Font = new System.Drawing.Font("Arial", 10F);
			this.btn_Yes.Location = new System.Drawing.Point(3, 0);
			this.btn_Yes.Margin = new System.Windows.Forms.Padding(0);
			this.btn_Yes.Name = "btn_Yes";
			this.btn_Yes.Padding = new System.Windows.Forms.Padding(6);
			this.btn_Yes.Size = new System.Drawing.Size(120, 60);
			this.btn_Yes.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
			this.btn_Yes.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.fa_check.svg";
			this.btn_Yes.TabIndex = 0;
			this.btn_Yes.Text = "Da";
			this.btn_Yes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_Yes.Click += new System.EventHandler(this.vistaButton_Accept_Click);
			// 
			// btn_No
			// 
			this.btn_No.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn_No.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btn_No.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btn_No.Font = new System.Drawing.Font("Arial", 10F);
			this.btn_No.ImageSize = new System.Drawing.Size(18, 18);
			this.btn_No.Location = new System.Drawing.Point(127, 0);
			this.btn_No.Margin = new System.Windows.Forms.Padding(0);
			this.btn_No.Name = "btn_No";
			this.btn_No.Padding = new System.Windows.Forms.Padding(6);
			this.btn_No.Size = new System.Drawing.Size(120, 60);
			this.btn_No.SVGImage.ImageSize = new System.Drawing.Size(18, 18);
			this.btn_No.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.fa_xmark.svg";
			this.btn_No.TabIndex = 1;
			this.btn_No.Text = "Nu";
			this.btn_No.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_No.Click += new System.EventHandler(this.vistaButton_Renunt_Click);
			// 
			// label_Separator
			// 
			this.label_Separator.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_Separator.Location = new System.Drawing.Point(126, 0);
			this.label_Separator.Name = "label_Separator";
			this.label_Separator.Size = new System.Drawing.Size(1, 60);
			this.label_Separator.TabIndex = 2;
			// 
			// label_Icon
			// 
			this.label_Icon.Dock = System.Windows.Forms.DockStyle.Left;
			this.label_Icon.Image = ((System.Drawing.Image)(resources.GetObject("label_Icon.Image")));
			this.label_Icon.Location = new System.Drawing.Point(1, 1);
			this.label_Icon.Margin = new System.Windows.Forms.Padding(0);
			this.label_Icon.Name = "label_Icon";
			this.label_Icon.Padding = new System.Windows.Forms.Padding(5);
			this.label_Icon.Size = new System.Drawing.Size(80, 153);
			this.label_Icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.label_Icon.SVGImage.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(115)))), ((int)(((byte)(160)))));
			this.label_Icon.SVGImage.ImageSize = new System.Drawing.Size(48, 48);
			this.label_Icon.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.warning.svg";
			this.label_Icon.TabIndex = 2;
			this.label_Icon.TabStop = false;
			// 
			// lbl_Message
			// 
			this.lbl_Message.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_Message.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_Message.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lbl_Message.Location = new System.Drawing.Point(81, 1);
			this.lbl_Message.Margin = new System.Windows.Forms.Padding(0);
			this.lbl_Message.Name = "lbl_Message";
			this.lbl_Message.Padding = new System.Windows.Forms.Padding(4, 10, 4, 10);
			this.lbl_Message.Size = new System.Drawing.Size(296, 153);
			this.lbl_Message.TabIndex = 3;
			this.lbl_Message.Text = "Completati cantitatea vanduta.";
			this.lbl_Message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel_Separator
			// 
			this.panel_Separator.Controls.Add(this.label1);
			this.panel_Separator.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel_Separator.Location = new System.Drawing.Point(1, 154);
			this.panel_Separator.Name = "panel_Separator";
			this.panel_Separator.Size = new System.Drawing.Size(376, 6);
			this.panel_Separator.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.BackColor = System.Drawing.Color.Silver;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(376, 1);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
            // 
            // Form_MessageBox
            // 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btn_No;
			this.ClientSize = new System.Drawing.Size(378, 225);
			this.Controls.Add(this.lbl_Message);
			this.Controls.Add(this.label_Icon);
			this.Controls.Add(this.panel_Separator);
			this.Controls.Add(this.tableLayoutPanel_Butoane);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_MessageBox";
			this.Padding = new System.Windows.Forms.Padding(1, 1, 1, 5);
			this.ShowCloseButton = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.SVGIcon.FillColor = System.Drawing.Color.DimGray;
			this.SVGIcon.ImageSize = new System.Drawing.Size(24, 24);
			this.Text = " ";
			this.Controls.SetChildIndex(this.tableLayoutPanel_Butoane, 0);
			this.Controls.SetChildIndex(this.panel_Separator, 0);
			this.Controls.SetChildIndex(this.label_Icon, 0);
			this.Controls.SetChildIndex(this.lbl_Message, 0);
			this.tableLayoutPanel_Butoane.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.label_Icon)).EndInit();
			this.panel_Separator.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Dispose
	}
}
