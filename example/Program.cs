/*
 * Builds a small in-memory product table and shows it in the library's DRADEREXControlEx inside a
 * Form_BaseEx window. A bottom strip holds a note box, a price filter and an info button, and then
 * the message loop runs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.CheckBoxes;
using ControlLibrary2015.Forms;
using ControlLibrary2015.TextBoxes;
using ControlLibrary2015.UserControls;

namespace Example
{
    /// <summary>
    /// A program that uses ControlLibrary2015: a Form_BaseEx window with the DRADEREX toolbar over a
    /// grid of products, and a few of the library's controls below it.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            DataTable produse = new DataTable("Produse");
            produse.Columns.Add("Cod", typeof(int));
            produse.Columns.Add("Denumire", typeof(string));
            produse.Columns.Add("Pret", typeof(decimal));
            // With Cod as the primary key, adding a second row with an existing code throws
            // ConstraintException.
            produse.PrimaryKey = new[] { produse.Columns["Cod"] };
            produse.Rows.Add(1, "Mere", 3.5m);
            produse.Rows.Add(2, "Pere", 4.2m);
            produse.Rows.Add(3, "Prune", 6m);
            // Marks the three rows Unchanged, so they start without pending changes.
            produse.AcceptChanges();

            Form_BaseEx form = new Form_BaseEx { Text = "Exemplu ControlLibrary2015", ClientSize = new Size(640, 420) };

            DRADEREXControlEx draderex = new DRADEREXControlEx { Dock = DockStyle.Fill };
            draderex.DataGridView.DataSource = produse;
            // The program keeps the rows: here a save only accepts them into the table.
            draderex.DRADEREXControl.SaveData += e => produse.AcceptChanges();

            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            TextBoxEx nota = new TextBoxEx { Width = 200 };
            CheckBoxEx scumpe = new CheckBoxEx { Text = "Doar peste 4 lei", AutoSize = true };
            // The filter uses DataColumn expression syntax on Pret. "Pret > 4" keeps 4.2 and 6 and
            // hides 3.5, and an empty string removes the filter.
            scumpe.CheckedChanged += (s, e) => draderex.DataGridView.BS.Filter = scumpe.Checked ? "Pret > 4" : "";
            VistaButton info = new VistaButton { Text = "Despre", Size = new Size(80, 26) };
            // Rows.Count includes rows hidden by the price filter.
            info.Click += (s, e) => Form_MessageBox.Show(form, "Produse: " + produse.Rows.Count + "\n" + nota.Text, "Despre", ESVGImage.Information);
            bottom.Controls.AddRange(new Control[] { nota, scumpe, info });

            form.Controls.Add(bottom);
            form.Controls.Add(draderex);
            // WinForms docks controls from the back of the z-order to the front. Bringing the Fill
            // control to the front docks it last, so it takes the space left above the bottom
            // strip.
            draderex.BringToFront();

            Application.Run(form);
        }
    }
}
