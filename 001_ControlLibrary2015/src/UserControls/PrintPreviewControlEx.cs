/*
 * User control that shows a report's print document in a print preview beneath a top panel holding
 * a print button. Assigning Raport hooks the document's EndPrint, so each finished rendering pass
 * lays the preview out as one column with a row per report page. Print lets the user choose a
 * printer, then raises PrintButtonClicked, whose handlers may cancel, before printing.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using ControlLibrary2015.CrystalReports;

namespace ControlLibrary2015.UserControls {
  public class PrintPreviewControlEx : System.Windows.Forms.UserControl {
    private CustomReport _raport = null;

    #region Events
    /// <summary>
    /// Occurs when the Print button on the ToolStrip is clicked.
    /// </summary>
    public event CancelEventHandler PrintButtonClicked;
    #endregion
    #region Constructors
    public PrintPreviewControlEx() {
      // This call is required by the Windows Form Designer.
      InitializeComponent();
    }
    #endregion
    #region Properties
    [DefaultValue(null)]
    public CustomReport Raport {
      get {
        return _raport;
      }
      set {
        // Unhooks the previous report so its document no longer re-lays out this preview.
        if (_raport != null) {
          _raport.PrintDocument.EndPrint -= new PrintEventHandler(PrintDocument_EndPrint);
        }
        _raport = value;
        if (_raport != null) {
          // Removing before adding keeps a single subscription when the same report is assigned
          // again.
          _raport.PrintDocument.EndPrint -= new PrintEventHandler(PrintDocument_EndPrint);
          _raport.PrintDocument.EndPrint += new PrintEventHandler(PrintDocument_EndPrint);
          this.printPreviewControl.Document = _raport.PrintDocument;
        }
      }
    }

    private bool _headerVisible = true;
    [DefaultValue(true)]
    public bool HeaderVisible {
      get {
        return _headerVisible;
      }
      set {
        _headerVisible = value;
        panel_ToolStrip.Visible = _headerVisible;
      }
    }
    #endregion
    #region Methods
    private void PrintDocument_EndPrint(object sender, PrintEventArgs e) {
      // Stacks every page vertically, one row per page.
      printPreviewControl.Columns = 1;
      printPreviewControl.Rows = _raport.PageCount;
    }

    private void toolStripButton_Print_Click(System.Object sender, System.EventArgs e) {
      this.Print();
    }

    public void Print() {
      if(this.printPreviewControl.Document == null) {
        return;
      }
      PrintDialog dlg = new PrintDialog();
      dlg.Document = this.printPreviewControl.Document;
      // Cancel ends here before the event is raised; otherwise the dialog has written the chosen
      // printer into the document's settings.
      if(dlg.ShowDialog(FindForm()) == DialogResult.Cancel) {
        dlg.Dispose();
        return;
      }
      dlg.Dispose();

      // Handlers run only after a printer is chosen and can still stop printing by setting Cancel.
      if(this.PrintButtonClicked != null) {
        CancelEventArgs e = new CancelEventArgs();
        this.PrintButtonClicked(this, e);
        if(e.Cancel) {
          return;
        }
      }
      // Mono's preview leaves its own controller on the document, which would redraw the preview's
      // pages instead of printing them; the printer gets them through a standard one.
      this.printPreviewControl.Document.PrintController = new StandardPrintController();
      this.printPreviewControl.Document.Print();
    }

    /// <summary>
    /// Writes the same panel as HeaderVisible; this getter reads the panel itself, while
    /// HeaderVisible returns its own stored field.
    /// </summary>
    [DefaultValue(true)]
    public bool ToolStripVisible {
      get { return this.panel_ToolStrip.Visible; }
      set { this.panel_ToolStrip.Visible = value; }
    }

    #endregion



    #region Windows Form Designer generated code
    protected override void Dispose(bool disposing) {
      if(disposing) {
        if(components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    // Required by the Windows Form Designer
    private System.ComponentModel.IContainer components;

    public System.Windows.Forms.PrintPreviewControl printPreviewControl;
    private System.Windows.Forms.Panel panel_ToolStrip;
    private Buttons.VistaButton vistaButton_Tipareste;

    /// <summary>
    /// The Fill-docked preview is added before the Top-docked panel, so the panel takes the top
    /// strip and the preview fills the rest.
    /// </summary>
    private void InitializeComponent() {
      this.printPreviewControl = new System.Windows.Forms.PrintPreviewControl();
      this.panel_ToolStrip = new System.Windows.Forms.Panel();
      this.vistaButton_Tipareste = new ControlLibrary2015.Buttons.VistaButton();
      this.panel_ToolStrip.SuspendLayout();
      this.SuspendLayout();
      //
      //printPreviewControl
      //
      this.printPreviewControl.AutoZoom = false;
      this.printPreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.printPreviewControl.Location = new System.Drawing.Point(2, 44);
      this.printPreviewControl.Name = "printPreviewControl";
      this.printPreviewControl.Size = new System.Drawing.Size(418, 336);
      this.printPreviewControl.TabIndex = 0;
      this.printPreviewControl.Zoom = 1;
      //
      //panel_ToolStrip
      //
      this.panel_ToolStrip.Controls.Add(this.vistaButton_Tipareste);
      this.panel_ToolStrip.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel_ToolStrip.Location = new System.Drawing.Point(2, 2);
      this.panel_ToolStrip.Name = "panel_ToolStrip";
      this.panel_ToolStrip.Size = new System.Drawing.Size(418, 42);
      this.panel_ToolStrip.TabIndex = 2;

      // vistaButton_Tipareste
      //
      this.vistaButton_Tipareste.Location = new System.Drawing.Point(0, 0);
      this.vistaButton_Tipareste.LookAndFeel.PreventFocus = true;
      this.vistaButton_Tipareste.Name = "vistaButton_Tipareste";
      this.vistaButton_Tipareste.Padding = new System.Windows.Forms.Padding(4);
      this.vistaButton_Tipareste.Size = new System.Drawing.Size(212, 40);
      this.vistaButton_Tipareste.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
      this.vistaButton_Tipareste.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.print.svg";
      this.vistaButton_Tipareste.TabIndex = 0;
      this.vistaButton_Tipareste.TabStop = false;
      this.vistaButton_Tipareste.Text = "Alege imprimanta si tipareste";
      this.vistaButton_Tipareste.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.vistaButton_Tipareste.Click += new System.EventHandler(this.toolStripButton_Print_Click);
      //
      //PrintPreviewControlEx
      //
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Controls.Add(this.printPreviewControl);
      this.Controls.Add(this.panel_ToolStrip);
      this.Name = "PrintPreviewControlEx";
      this.Padding = new System.Windows.Forms.Padding(2);
      this.Size = new System.Drawing.Size(422, 382);
      this.panel_ToolStrip.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

  }

}
