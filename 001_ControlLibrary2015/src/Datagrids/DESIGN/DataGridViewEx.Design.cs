/*
 * Provides design-time editors for DataGridViewEx and its footer rows. The column editor opens the
 * WinForms internal column dialog by reflection and watches its property grid for column renames.
 * When the dialog closes with OK, it commits a designer transaction and rewrites the column names
 * stored in footer-row ComputedColumns. The footer-row collection editor hooks the buttons of the
 * standard collection form so new items get default names and links, and re-attaches the rows
 * afterwards. The drop-down editors build a list from the designer container, the grid's parent or
 * the grid's columns, show it through IWindowsFormsEditorService, and turn the final selection
 * into the returned value.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Reflection;
using ControlLibrary2015.Datagrids.Classes;
using ControlLibrary2015.Datagrids.DESIGN;
using ControlLibrary2015.Datasets_INTERNAL;
using System.Data;
using System.Linq;
using System.Drawing.Design;

namespace ControlLibrary2015.Datagrids.DESIGN
{
	/// <summary>
	/// Am facut clasa asta ca sa nu mai apara problema de editare a coloanelor unui combobox in timp ce editez coloanele din grid!
	/// </summary>
	[Description("Am facut clasa asta ca sa nu mai apara problema de editare a coloanelor unui combobox in timp ce editez coloanele din grid!")]
	internal class DataGridViewColumnCollectionEditorEx : UITypeEditor
    {
        /// <summary>
        /// EditValue sets this back to null after the dialog closes, so a normal call does not
        /// start from a cached dialog.
        /// </summary>
        private System.Windows.Forms.Form dataGridViewColumnCollectionDialog = null;

        private DataGridViewColumnCollectionEditorEx() { }

        private static Form CreateColumnCollectionDialog(IServiceProvider provider)
        {
            // Loads the assembly that holds ControlDesigner and builds its internal
            // DataGridViewColumnCollectionDialog by calling the first non-public instance
            // constructor with the provider; this throws if that type or constructor is absent.
            return (Form)Assembly.Load(typeof(System.Windows.Forms.Design.ControlDesigner).Assembly.ToString()).GetType("System.Windows.Forms.Design.DataGridViewColumnCollectionDialog").GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic)[0].Invoke(new object[] { provider });
        }

		/// <summary>
		/// Static and shared by all instances; maps each renamed column object (the property grid's
		/// selected object) to {original name, latest name}, and EditValue clears it at the end.
		/// </summary>
		private static Dictionary<object,string[]> newColumnNames = null;
        private void PropertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
			// Only renames are tracked; changes to any other property are ignored.
			if (e.ChangedItem.PropertyDescriptor.Name != "Name") return;

            if (newColumnNames == null) newColumnNames = new Dictionary<object, string[]>();

			var propertyGrid = sender as PropertyGrid;
			// The first rename stores the old value, and later renames only replace the second
			// slot, so A→B→C is kept as {A, C}.
			if (newColumnNames.ContainsKey(propertyGrid.SelectedObject) == false)
				newColumnNames.Add(propertyGrid.SelectedObject, new string[] { e.OldValue.ToString(), e.ChangedItem.Value.ToString() });
			else newColumnNames[propertyGrid.SelectedObject][1] = e.ChangedItem.Value.ToString();
		}

		/// <summary>
		/// Invokes the dialog's non-public SetLiveDataGridView so the dialog edits this grid's
		/// columns directly.
		/// </summary>
		public static void SetLiveDataGridView(Form form, System.Windows.Forms.DataGridView grid)
		{
			form.GetType().GetMethod("SetLiveDataGridView", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { grid });
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
			// Without a context, an editor service, an instance or a designer host the value is
			// returned untouched and no dialog opens.
			if (provider == null || context == null) return value;
			var service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (service == null) { return value; }
			if (context.Instance == null) return value;
			
			var host = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
			if (host == null) return value;

			var grid = (DataGridViewEx)context.Instance;

            if (dataGridViewColumnCollectionDialog == null || grid.Parent == null)
            {
                dataGridViewColumnCollectionDialog = CreateColumnCollectionDialog(provider);
            }
            // Reaches the property grid by position: the seventh child of the dialog's first
            // control, which is a TableLayoutPanel; a different dialog layout breaks this cast.
            var propertyGrid = (dataGridViewColumnCollectionDialog.Controls[0] as TableLayoutPanel).Controls[6] as PropertyGrid;
            // Removing the handler before adding it keeps a reused dialog from firing the handler
            // twice.
            propertyGrid.PropertyValueChanged -= PropertyGrid_PropertyValueChanged;
            propertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
            SetLiveDataGridView(dataGridViewColumnCollectionDialog, grid);
            // Column changes made in the dialog are grouped in one transaction, which is committed
            // on OK and cancelled otherwise.
            using (DesignerTransaction transaction = host.CreateTransaction("DataGridViewColumnCollectionTransaction"))
            {
                if (service.ShowDialog(dataGridViewColumnCollectionDialog) == DialogResult.OK)
                {
                    transaction.Commit();
					try
					{
						// Each entry is checked against the DataGridColumn and DataGridSpanColumn
						// of every ComputedColumn; for example {colA, colTotal} turns a reference
						// to "colA" into "colTotal".
						if (newColumnNames != null)
						{
							foreach (FooterRow footerrow in grid.FooterRows)
								foreach (ComputedColumn computedCol in footerrow.Columns)
									foreach (var vals in newColumnNames)
                                    {
										if (computedCol.DataGridColumn == vals.Value[0])
											computedCol.DataGridColumn = vals.Value[1];
										if (computedCol.DataGridSpanColumn == vals.Value[0])
											computedCol.DataGridSpanColumn = vals.Value[1];
                                    }
						}
					} catch (Exception ex) { MessageBox.Show("A aparut o eroare la actualizarea ComputedColumns din FooterRows dupa actualizarea coloanelor din DataGridViewEx!" + Environment.NewLine + ex.Message); }
                }
                else transaction.Cancel();
            }
			dataGridViewColumnCollectionDialog = null;
			newColumnNames = null;

			// Returns the incoming value, because the dialog has already changed the grid's
			// columns in place.
			return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }

	public class CollectionEditor_FooterRows : CollectionEditor
	{
		public CollectionEditor_FooterRows(Type type) : base(type)
		{
		}

		/// <summary>
		/// Static map from each open collection form to its OK button; an entry is removed when its
		/// form closes.
		/// </summary>
		private static Dictionary<CollectionForm, Button> okayButtons = new Dictionary<CollectionForm, Button>();

		protected override CollectionForm CreateCollectionForm()
		{
			CollectionForm collectionForm = base.CreateCollectionForm();
			collectionForm.FormClosed += collectionForm_FormClosed;
			collectionForm.Load += collectionForm_Load;

			// Hooks are attached only when the form has the expected layout: property grid at
			// index 5, a panel with Add/Remove at index 1, and a panel with OK at index 6.
			if (collectionForm.Controls.Count > 0)
			{
				if (collectionForm.Controls[0] is TableLayoutPanel tableLayout && tableLayout.Controls.Count > 7)
				{
					if (tableLayout.Controls[5] is PropertyGrid propsGrid)
						propsGrid.PropertyValueChanged += propertyGrid_PropertyValueChanged;
					if (tableLayout.Controls[1] is TableLayoutPanel tableLayout2 && tableLayout2.Controls.Count > 1)
					{
						if (tableLayout2.Controls[0] is Button addNewButton)
							addNewButton.Click += addButton_Click;
						if (tableLayout2.Controls[1] is Button removeButton)
							removeButton.Click += removeButton_Click;
					}
					if (tableLayout.Controls[6] is TableLayoutPanel tableLayout3 && tableLayout3.Controls.Count > 1)
					{
						if (tableLayout3.Controls[0] is Button okayButton)
							okayButtons[collectionForm] = okayButton;
					}
				}
			}
			return collectionForm;
		}

		private static void collectionForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			var cf = (CollectionForm)sender;
			if (okayButtons.ContainsKey(cf))
				okayButtons.Remove(cf);
		}

		private static void collectionForm_Load(object sender, EventArgs e)
		{

		}

		private static void propertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
		}

		/// <summary>
		/// The button's third ancestor is the CollectionForm. The handler treats the last item of
		/// the edited collection as the item just added and fills in its defaults.
		/// </summary>
		private void addButton_Click(object sender, EventArgs e)
		{
			var parent = ((Button)sender).Parent.Parent.Parent;
			var cf = (CollectionForm)parent;
			if (cf.EditValue is CustomRowCollection)
			{
				var dgvRows = (CustomRowCollection)cf.EditValue;
				dgvRows[dgvRows.Count - 1].RowType = dgvRows._collectionType;
				// Example: the second item in a collection whose _collectionType prints as "X" is
				// named "XRow2".
				dgvRows[dgvRows.Count - 1].Name = dgvRows._collectionType.ToString() + "Row" + dgvRows.Count;
				dgvRows[dgvRows.Count - 1].DataGridView = dgvRows.DataGridView;
			}
			else if (cf.EditValue is ComputedColumnCollection)
			{
				var dgvColumns = (ComputedColumnCollection)cf.EditValue;
				// Named after the runtime type plus the item count, e.g. "<TypeName>3" for the
				// third column, and linked to the collection's FooterRow.
				dgvColumns[dgvColumns.Count - 1].Name = dgvColumns[dgvColumns.Count - 1].GetType().Name + dgvColumns.Count;
				dgvColumns[dgvColumns.Count - 1].FooterRow = dgvColumns.FooterRow;
			}
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			var removeBtn = (Button)sender;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Before the editor opens, each computed column's TextBox is removed from the grid's
			// parent controls; the walk goes over a clone of the rows rather than over value
			// itself.
			object objClone = null;
			if (value is CustomRowCollection)
				objClone = ((CustomRowCollection)value).Clone();
			if (objClone is CustomRowCollection)
			{
				foreach (FooterRow footerRow in (objClone as CustomRowCollection))
					foreach (ComputedColumn col in footerRow.Columns)
						footerRow.DataGridView.Parent.Controls.Remove(col.TextBox);
			}
			// After editing, AttachRows and RepositionControls put the rows back on the grid. When
			// at least one row exists, the grid's bottom margin is set to 21 and the other sides
			// are kept.
			var ret = base.EditValue(context, provider, value);
			if (ret is CustomRowCollection)
			{
				var obj = ret as CustomRowCollection;
				obj.AttachRows();
				obj.RepositionControls();
				if (obj.Count > 0)
					obj.DataGridView.Margin = new Padding(obj.DataGridView.Margin.Left, obj.DataGridView.Margin.Top, obj.DataGridView.Margin.Right, 21);
			}
			return ret;
		}
	}

    [ToolboxItem(false)]
    public partial class UserControl_ColumnsUIEditor : UserControl
    {
        /// <summary>
        /// Editor service, used to close the drop-down in single-pick mode.
        /// </summary>
        IWindowsFormsEditorService _iwfes;

        /// <summary>
        /// showUseColumn selects the mode: true shows the "use" checkbox column for multiple
        /// choice, and false turns a row click into a pick that closes the drop-down.
        /// </summary>
        public UserControl_ColumnsUIEditor(IWindowsFormsEditorService iwfes, bool showUseColumn = false)
        {
            InitializeComponent();
            _iwfes = iwfes;
			ShowUseColumn = showUseColumn;
			extendedDataGridView_DataGridColumns.ColumnHeadersDefaultCellStyleEx.Font = new Font("Arial", 7, FontStyle.Regular, GraphicsUnit.Point);
			extendedDataGridView_DataGridColumns.ColumnHeadersDefaultCellStyle.Font = new Font("Arial", 7, FontStyle.Regular, GraphicsUnit.Point);
		}

        public string Title
        {
            get { return lbl_Title.Text; }
            set { lbl_Title.Text = value; }
        }

		/// <summary>
		/// Backed by Column_Use visibility. In check mode the current row is not highlighted and
		/// hover marks the selected row; otherwise the current row is light blue and focus is
		/// drawn.
		/// </summary>
		public bool ShowUseColumn
        {
			get
            {
				return Column_Use.Visible;
            }
			set
            {
				Column_Use.Visible = value;
				if (value)
				{
					extendedDataGridView_DataGridColumns.LookAndFeel.DrawFocus = false;
					extendedDataGridView_DataGridColumns.LookAndFeel.CurrentRowColor = Color.White;
					extendedDataGridView_DataGridColumns.LookAndFeel.CurrentCellColor = extendedDataGridView_DataGridColumns.LookAndFeel.CurrentRowColor;
					extendedDataGridView_DataGridColumns.LookAndFeel.HoverEffect.HoverSelectedRow = true;
				} else
				{					
					extendedDataGridView_DataGridColumns.LookAndFeel.DrawFocus = true;
					extendedDataGridView_DataGridColumns.LookAndFeel.CurrentRowColor = Color.LightSkyBlue;
					extendedDataGridView_DataGridColumns.LookAndFeel.CurrentCellColor = extendedDataGridView_DataGridColumns.LookAndFeel.CurrentRowColor;
					extendedDataGridView_DataGridColumns.LookAndFeel.HoverEffect.HoverSelectedRow = false;
				}
			}
        }

        /// <summary>
        /// The designer wires this to CellClick, so any cell click reaches it; header clicks
        /// (RowIndex -1) are ignored.
        /// </summary>
        private void extendedDataGridView_DataGridColumns_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
			if (e.RowIndex < 0) return;
			if (ShowUseColumn == false)
			{
				_iwfes.CloseDropDown();
				return;
			}
			// The grid is EditProgrammatically, so the "use" flag of the current row is flipped
			// here, committed to the row and to the grid, and the row is repainted.
			var row1 = extendedDataGridView_DataGridColumns.BS.Current as DataRowView;
			row1["use"] = !Functions.ParseBoolObject(row1["use"]);
			row1.EndEdit();
            extendedDataGridView_DataGridColumns.EndEdit();
            extendedDataGridView_DataGridColumns.InvalidateRow(e.RowIndex);
        }        
    }

	/// <summary>
	/// For multiple controls selection?
	/// </summary>
	public class UITypeEditor_ValidationControls : UITypeEditor
	{
		/// <summary>
		/// Offers every non-Form control in the designer container, sorted by name. Controls
		/// already in the incoming List&lt;Control&gt; start checked, and a new list of the checked
		/// controls is returned (empty if none).
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			var service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

			var list = new UserControl_CheckedListBoxUIEditor();
			// The list shows each control by its Name property.
			list.checkedListBox1.DisplayMember = "Name";

			var selectedValue = value as List<Control>;
			foreach (var ctrl in context.Container.Components.OfType<Control>().Where(ctrl => !(ctrl is Form)).OrderBy(ctrl => ctrl.Name))
			{
				list.checkedListBox1.Items.Add(ctrl);
				if (selectedValue != null && selectedValue.Contains(ctrl))
					list.checkedListBox1.SetItemChecked(list.checkedListBox1.Items.Count - 1, true);
			}
			service.DropDownControl(list);

			List<Control> retList = new List<Control>();
			foreach (var ctrl in list.checkedListBox1.CheckedItems.OfType<Control>())
				retList.Add(ctrl);

			return retList;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override bool IsDropDownResizable => true;
	}

	/// <summary>
	/// For selection of a single control
	/// </summary>
	public class UITypeEditor_ControlList : UITypeEditor
	{
		/// <summary>
		/// Offers the controls under the grid's parent, except Forms and the grid itself. An empty
		/// first row stands for "no control", and choosing it makes the editor return null.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{

			var service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			var list = new UserControl_ControlList(service);
			// The instance must be a ComputedColumn whose FooterRow already points to a grid; the
			// drop-down lists that grid's sibling controls.
			var dgvEx = (context.Instance as ControlLibrary2015.Datagrids.Classes.ComputedColumn).FooterRow.DataGridView; 

			var computedColumns = dgvEx.Parent.Controls.OfType<Control>().Where(ctrl => !(ctrl is Form) && (ctrl != dgvEx)).OrderBy(ctrl => ctrl.Name);

			var dt = new DataTable();
			dt.Columns.Add("name");
			dt.Rows.Add("");
			foreach (var ctrl in computedColumns)
				dt.Rows.Add(ctrl.Name);
			list.dataGridViewEx_ControlList.DataSource = new BindingSource(dt, "");
			Control row = value as Control;
			if (row != null)
			{
				// Find returns -1 when no row has the current control's name, and the position
				// then stays on the empty first row.
				var foundRow = list.dataGridViewEx_ControlList.BS.Find("name", row.Name);
				if (foundRow >=0 )
					list.dataGridViewEx_ControlList.BS.Position = foundRow;
			}


			service.DropDownControl(list);

			var selectedRow = list.dataGridViewEx_ControlList.BS.Current as DataRowView;
			if (selectedRow["name"].ToString() == string.Empty) return null;
			// The chosen name is resolved back to a control by a recursive search starting at the
			// grid's parent.
			return (object)Functions.FindControlRecursive(dgvEx.Parent, selectedRow["Name"].ToString());

		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override bool IsDropDownResizable => true;
	}

	/// <summary>
	/// For multiple columns selection
	/// </summary>
	public class UITypeEditor_LockedColumns : UITypeEditor
	{
		/// <summary>
		/// Lists the grid's columns, leaving out the scroll-bar helper column. Names found in the
		/// incoming list start checked, and the names whose "use" flag is set are returned.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			var service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			var list = new UserControl_ColumnsUIEditor(service, true);
			list.Title = "Coloane care nu se pot ascunde de catre user";

			var vals = value as List<string>;
			if (vals == null) vals = new List<string>();
			DataGridViewEx dgv;
			// The grid comes from the action list's component when the editor runs from a smart
			// tag; otherwise the instance is a GridSettings and its DataGridView is used.
			if (context.Instance is System.ComponentModel.Design.DesignerActionList)
				dgv = (context.Instance as System.ComponentModel.Design.DesignerActionList).Component as DataGridViewEx;
			else
				dgv = (context.Instance as GridSettings).DataGridView;
			bool isUsed = false;
			foreach (DataGridViewColumn col in dgv.Columns)
			{
				if (col is DataGridViewScrollBarHelperColumn) continue;
				isUsed = vals.Contains(col.Name);
				list.ds_Tables.Columns.AddColumnsRow(isUsed, col.Index, col.Name, col.HeaderText, col.DataPropertyName, col.DefaultCellStyle.Format, dgv.Name);
			}
			service.DropDownControl(list);

			var retList = new List<string>();
			// Reads the rows in the binding source's current order, so the returned names follow
			// the order shown in the drop-down.
			foreach (DataRowView col in list.extendedDataGridView_DataGridColumns.BS)
				if (Functions.ParseBoolObject(col["use"]))
					retList.Add(col["Name"].ToString());
			return retList;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override bool IsDropDownResizable => true;
	}
}
