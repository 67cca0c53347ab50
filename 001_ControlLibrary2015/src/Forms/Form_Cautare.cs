/*
 * Searches the rows of a DataGridViewEx for a text and lists the matching rows, in a small dialog.
 * Setting DataGrid fills the column picker: row 0 means every column, and each later row maps a
 * column's header to its Name. The button switches between starting a BackgroundWorker search and
 * cancelling it. The worker reads each cell's formatted text on the grid's thread, tests it with
 * IsEqual and reports every cell through ReportProgress. ProgressChanged groups matches by row in
 * the list view, and RunWorkerCompleted moves the grid's BindingSource to the first hit. The
 * chosen column text is kept in user settings between openings, under a key built from the host
 * form and grid names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.Datagrids;

namespace ControlLibrary2015.Forms
{
    public class Form_Cautare : Form_Base
    {
        #region Enum
        /// <summary>
        /// Decides what the button does. StartSearching sets it to Search. StopSearching and
        /// RunWorkerCompleted set it back to Wait.
        /// </summary>
        SearchClass.SearchStatus _searchStatus = SearchClass.SearchStatus.Wait;
        #endregion

        //fields
        private BindingSource _bs;
        /// <summary>
        /// Load and FormClosing call FindForm() on this grid and read its Name. The dialog
        /// therefore expects DataGrid to be set to a grid hosted on a form before it is shown.
        /// </summary>
        private DataGridViewEx _dataGridView;
		private System.ComponentModel.IContainer components;
        private Button btn_Cauta;
        private ComboBox comboBox_TextToSearch;
        private ListView listView_Rezultate;
        private ColumnHeader columnElement;
        private ColumnHeader columnRand;
        private ControlLibrary2015.GroupBoxes.GroupBoxEx collapsibleGroupBox1;
        private SplitContainer splitContainer1;
        private CheckBox checkBox_DistinctieIntreCaractereMariSiMici;
        private CheckBox checkBox_CautareExacta;
        private Label label_Timp;
        private Label label_Info;
        private ColumnHeader columnColoana;
        private Label label2;
        private ComboBox comboBox_Coloane;
        private BackgroundWorker backgroundWorker_Find;
        private ProgressBar progressBar_Find;
        private CheckBox checkBox_IncrementalSearh;


        public Form_Cautare()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs InitializeComponent first through this(), so comboBox_Coloane exists when the
        /// DataGrid setter binds it.
        /// </summary>
        public Form_Cautare(DataGridViewEx dataGridView)
            : this()
        {
            DataGrid = dataGridView;
        }


        /// <summary>
        /// Builds the key "&lt;host form name&gt;_&lt;grid name&gt;"; a grid "grid1" on form "Main"
        /// gives "Main_grid1". It scans Settings.Default.Properties for that key, and if the key is
        /// found, writes the stored text into comboBox_Coloane. If the key is absent, the selection
        /// made by data binding stays.
        /// </summary>
        private void Form_Cautare_Load(object sender, EventArgs e)
        {
            string settingName = _dataGridView.FindForm().Name + "_" + _dataGridView.Name;
            SettingsProperty sp = null;

            foreach (SettingsProperty item in Properties.Settings.Default.Properties)
            {
                if (item.Name == settingName)
                {
                    sp = Properties.Settings.Default.Properties[item.Name];
                    break;
                }
            }
            if (sp != null)
                {
                SettingsPropertyValue spv = new SettingsPropertyValue(sp);
                comboBox_Coloane.SelectedText = Properties.Settings.Default[sp.Name].ToString();

            
                }
                   
        }

        /// <summary>
        /// Uses the same key as Load. If no setting of that name exists yet, one is created at run
        /// time as a user-scoped string setting with a LocalFileSettingsProvider, so it is only
        /// created on the first close for a form/grid pair. The current column text is then stored.
        /// </summary>
        private void Form_Cautare_FormClosing(object sender, FormClosingEventArgs e)
        {
            string settingName = _dataGridView.FindForm().Name + "_" + _dataGridView.Name;
            SettingsProperty sp = null;
            foreach (SettingsProperty item in Properties.Settings.Default.Properties)
            {
                if (item.Name == settingName)
                {
                    sp = Properties.Settings.Default.Properties[item.Name];
                    break;
                }
            }
            if (sp == null)
            {
                sp = new System.Configuration.SettingsProperty(settingName);
                sp.PropertyType = typeof(String);
                sp.Provider = new System.Configuration.LocalFileSettingsProvider();
                sp.IsReadOnly = false;
                sp.DefaultValue = "";
                sp.SerializeAs = System.Configuration.SettingsSerializeAs.String;
                sp.Attributes.Add(typeof(System.Configuration.UserScopedSettingAttribute), new System.Configuration.UserScopedSettingAttribute()); Properties.Settings.Default.Properties.Add(sp);
              
            }

            SettingsPropertyValue spv = new SettingsPropertyValue(sp);
            spv.PropertyValue = comboBox_Coloane.Text;

            SettingsPropertyValueCollection c = new SettingsPropertyValueCollection();
            c.Add(spv);
            // The value is written through the property's own provider using the settings context,
            // not through the Settings indexer. Save and Reload follow, so Settings.Default reads
            // the stored value back the next time Load runs.
            sp.Provider.SetPropertyValues(Properties.Settings.Default.Context, c);
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }



        #region Public properties
        /// <summary>
        /// A null grid is stored and the setter returns, leaving the column picker untouched.
        /// Otherwise the picker's table gets "Toate coloanele"/"toate" as row 0, then one row per
        /// grid column with HeaderText shown and Name as value. A column named "colNume" with
        /// header "Nume" gives ("Nume", "colNume"). StartSearching relies on index 0 meaning all
        /// columns.
        /// </summary>
        public DataGridViewEx DataGrid
        {
            get { return _dataGridView; }
            set
            {
                _dataGridView = value;

                if (_dataGridView == null)
                    return;

                _bs = _dataGridView.BS;

                DataTable myDataTable = new DataTable();
                myDataTable.Columns.Add("Display");
                myDataTable.Columns.Add("Value");
                DataRowCollection rows = myDataTable.Rows;
                rows.Add("Toate coloanele", "toate");
                foreach (DataGridViewColumn c in _dataGridView.Columns)
                {
                    DataRowCollection r = myDataTable.Rows;
                    r.Add(c.HeaderText, c.Name);

                }
                comboBox_Coloane.DataSource = myDataTable;
                comboBox_Coloane.DisplayMember = "Display";
                comboBox_Coloane.ValueMember = "Value";
            }
        }
        #endregion

     

        /// <summary>
        /// While a search runs, the button cancels it. In Wait state a new search starts only if
        /// the worker is not still busy, since a cancelled worker may still be finishing its loops.
        /// </summary>
        private void btn_Cauta_Click(object sender, EventArgs e)
        {
            switch (_searchStatus)
            {
                case SearchClass.SearchStatus.Search:
                    StopSearching();
                    break;
                case SearchClass.SearchStatus.Wait:
                    if (!backgroundWorker_Find.IsBusy)
                        StartSearching();
                    break;
            }
        }

        /// <summary>
        /// Clears earlier results and labels first. An empty trimmed text or a missing grid returns
        /// without changing the status. A term is added to the history drop-down only once.
        /// </summary>
        private void StartSearching()
        {
            listView_Rezultate.Items.Clear();
            string txtToSearch = comboBox_TextToSearch.Text.Trim();
            label_Info.Text = "";
            label_Timp.Text = "";
            if (txtToSearch == string.Empty)
                return;

            if (_dataGridView == null)
                return;

            //adaug ce am cautat in lista de cuvinte cautate
            if (comboBox_TextToSearch.Items.IndexOf(txtToSearch) == -1)
                comboBox_TextToSearch.Items.Add(txtToSearch);

            SearchClass searchClass;

            //setari pentru cautare in toate coloanele
            if (comboBox_Coloane.SelectedIndex == 0)
            {
                // Passes the literal "All", not the picker's value "toate"; DoWork tests for
                // "All".
                searchClass = new SearchClass(txtToSearch, "All", checkBox_DistinctieIntreCaractereMariSiMici.Checked, checkBox_CautareExacta.Checked);
                // One ReportProgress call is made per cell, and ProgressChanged assigns Value
                // straight from the counter, so Maximum must equal the report count. For example,
                // 10 rows by 4 columns gives 40.
                progressBar_Find.Maximum = _dataGridView.RowCount * _dataGridView.ColumnCount;
            }
            else//setari pentru cautare in coloana selectata
            {
                // SelectedValue is the column Name from the picker's table. DoWork looks up the
                // column by that Name.
                searchClass = new SearchClass(txtToSearch, comboBox_Coloane.SelectedValue.ToString(), checkBox_DistinctieIntreCaractereMariSiMici.Checked, checkBox_CautareExacta.Checked);
                progressBar_Find.Maximum = _dataGridView.RowCount;
            }
            //actualizez interfata grafica
            comboBox_TextToSearch.Enabled = false;
            comboBox_Coloane.Enabled = false;
            // Inputs stay disabled and the button reads "Stop" until RunWorkerCompleted restores
            // them.
            btn_Cauta.Text = "Stop";
            _searchStatus = SearchClass.SearchStatus.Search;
            
            //pornesc cautarea
            backgroundWorker_Find.RunWorkerAsync(searchClass);
        }

        /// <summary>
        /// Only flags the worker through CancelAsync. The UI is restored later in
        /// RunWorkerCompleted, once DoWork returns.
        /// </summary>
        private void StopSearching()
        {
            _searchStatus = SearchClass.SearchStatus.Wait;
            //opresc cautarea
            backgroundWorker_Find.CancelAsync();
        }

        #region Background worker

        /// <summary>
        /// Runs on the BackgroundWorker thread; each cell is read on the grid's thread through
        /// Invoke, and results reach the UI only through ReportProgress, which raises
        /// ProgressChanged on the thread that called RunWorkerAsync.
        /// </summary>
        private void backgroundWorker_Find_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The SearchClass handed to RunWorkerAsync, holding the search text, column and
                // options.
                SearchClass searchClass = e.Argument as SearchClass;
                string txtToSearch = searchClass.TxtToSearch;
                string searchColumn = searchClass.SearchColumn;
                BackgroundWorker worker = sender as BackgroundWorker;
                string strCurrentHighlight; //textul in care se cauta
                int progress = 0; //progresul cautarii

                //cazul in care cautam in tot grid-ul
                if (searchColumn == "All")
                {
                    //parcurg toate celulele pentru a cauta textul dat
                    for (int i = 0; i < _dataGridView.RowCount; i++)
                    {
                        for (int j = 0; j < _dataGridView.ColumnCount; j++)
                        {
                            // After a cancel, the remaining cells are skipped, but the loops still
                            // run to their end, setting e.Cancel on each pass.
                            if (worker.CancellationPending)
                                e.Cancel = true;
                            else
                            {
                                DataGridViewCell dgvCurrent = null;
                                //copiez textul
                                strCurrentHighlight = (string)_dataGridView.Invoke(new Func<string>(() => (dgvCurrent = _dataGridView.Rows[i].Cells[j]).FormattedValue.ToString().Trim().Clone().ToString()));

                                //verific conditile cautarii
                                //in cazul in care semnaleaza o potrivire in string
                                if (IsEqual(strCurrentHighlight, txtToSearch, searchClass.MatchCase, searchClass.MatchWholeWord))
                                {
                                    // Sleep(0) gives up the rest of the worker's time slice before
                                    // reporting.
                                    System.Threading.Thread.Sleep(0);

                                    //se actualizeaza starea si are loc o cautare
                                    worker.ReportProgress(progress += 1, new ProgressState(strCurrentHighlight, dgvCurrent, true));
                                }
                                else
                                {
                                    System.Threading.Thread.Sleep(0);
                                    //se actualizeaza starea
                                    worker.ReportProgress(progress += 1, new ProgressState(strCurrentHighlight, dgvCurrent, false));
                                }
                            }
                        }
                    }
                }
                else
                //caut doar pe coloana selectata
                {
                    // The single-column branch reports once per row, matching the RowCount maximum
                    // set in StartSearching.
                    foreach (DataGridViewRow row in _dataGridView.Rows)
                    {
                        if (worker.CancellationPending)
                            e.Cancel = true;
                        else
                        {
                            // The column is found by Name on every row, and the cell is read on
                            // the grid's thread.
                            object val = _dataGridView.Invoke(new Func<object>(() => row.Cells[_dataGridView.Columns[searchColumn].Index].FormattedValue));
                            // A null formatted value is searched as an empty string. That can
                            // never match, because StartSearching rejects empty search text.
                            if (val == null)
                            {
                                strCurrentHighlight = "";
                            }
                            else
                            {
                                strCurrentHighlight = val.ToString().Clone().ToString();
                            }

                            //in cazul in care semnaleaza o potrivire in string
                            if (IsEqual(strCurrentHighlight, txtToSearch, searchClass.MatchCase, searchClass.MatchWholeWord))
                            {
                                System.Threading.Thread.Sleep(0);
                                worker.ReportProgress(progress += 1, new ProgressState(strCurrentHighlight, row.Cells[_dataGridView.Columns[searchColumn].Index], true));
                                               }
                            else
                            {
                                System.Threading.Thread.Sleep(0);
                                // A non-match carries no text and no cell. ProgressChanged reads
                                // them only when Gasit is true.
                                worker.ReportProgress(progress += 1, new ProgressState(null, null, false));
                            }
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception ends the search after a message box. Because the exception is
                // caught here, RunWorkerCompleted still runs and restores the UI.
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Runs on the thread that called RunWorkerAsync. Results are keyed by row index: a second
        /// match in the same row is appended to the existing item instead of adding one. Matches
        /// "ab" and "abc" in row 3 give a single item "{ab} {abc} ", with the column header of the
        /// first match only.
        /// </summary>
        private void backgroundWorker_Find_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressState progressState = e.UserState as ProgressState;
            progressBar_Find.Value = e.ProgressPercentage;
            //in cazul in care gasim textul cautat il inseram in lista de gasiri
            if (progressState.Gasit)
            {
                ListViewItem li = null;

                // Find compares against item Name, which is set to the row index below.
                ListViewItem[] temp = listView_Rezultate.Items.Find(progressState.DgvCell.RowIndex.ToString(), false);

                if (temp.Length > 0)
                {
                    listView_Rezultate.Items[temp[0].Index].SubItems[0].Text = listView_Rezultate.Items[temp[0].Index].SubItems[0].Text + "{" + progressState.StrCurrent + "} ";
                }
                else
                {

                    // The subitems are the matched text, the row index (read back as a
                    // BindingSource position) and the column header.
                    li = new ListViewItem(new string[] { "{" + progressState.StrCurrent + "} ", progressState.DgvCell.RowIndex.ToString(), _dataGridView.Columns[progressState.DgvCell.ColumnIndex].HeaderText });
                    li.Name = progressState.DgvCell.RowIndex.ToString();
                    listView_Rezultate.Items.Add(li);
                }
            }

        }

        /// <summary>
        /// Runs after both a normal finish and a cancel. The count shown is the number of result
        /// rows, not matching cells. If the results panel is collapsed, the form is enlarged and
        /// the panel shown, so the first hit is visible.
        /// </summary>
        private void backgroundWorker_Find_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //selectez prima pozitite
            if (listView_Rezultate.Items.Count > 0)
            {
                label_Info.Text = listView_Rezultate.Items.Count.ToString() + " elemente";
                if (splitContainer1.Panel2Collapsed == true)
                {
                    //chiar daca ascund detaliile le afisez pentru a il duce pe utilitor la primul rand gasit
                    this.Height = 300;
                    // Puts the splitter two pixels below the options group, so panel 1 holds
                    // exactly the search controls.
                    splitContainer1.SplitterDistance = collapsibleGroupBox1.Bottom + 2;
                    splitContainer1.Panel2Collapsed = false;
                }

                listView_Rezultate.Items[0].Selected = true;
                // Reads the row index back from the "Pozitie" subitem; "7" moves the BindingSource
                // to position 7. The grid row index is used directly as the BindingSource
                // position.
                int x = int.Parse(listView_Rezultate.SelectedItems[0].SubItems[1].Text.Trim());

                _bs.Position = x;
            }
            else
            {
                label_Info.Text = "Nici un rezultat";
                label_Timp.Text = "";
            }
            comboBox_TextToSearch.Enabled = true;
            comboBox_Coloane.Enabled = true;
            btn_Cauta.Text = "Cauta";
            _searchStatus = SearchClass.SearchStatus.Wait;
        }

        #endregion

        /// <summary>
        /// The list uses OneClick activation, so a single click on a result moves the BindingSource
        /// to that row.
        /// </summary>
        private void listView_Rezultate_ItemActivate(object sender, EventArgs e)
        {
            int x = int.Parse(listView_Rezultate.SelectedItems[0].SubItems[1].Text.Trim());

            //poz in binding source
            _bs.Position = x;
        }

        /// <summary>
        /// Both strings are trimmed, and are lowercased when matchCase is false. The result is then
        /// exact equality or a substring test. A cell " Ion Popescu " searched for "popescu" with
        /// no options gives IndexOf = 4, which is a match. With exact matching on, "ion popescu" !=
        /// "popescu", so there is no match.
        /// </summary>
        private bool IsEqual(string str1, string str2, bool matchCase, bool matchWholeWord)
        {
            str1 = str1.Trim();
            str2 = str2.Trim();

            if (!matchCase)
            {
                str1 = str1.ToLower();
                str2 = str2.ToLower();
            }

            if (matchWholeWord)
                return (str1 == str2);
            else
                return (str1.IndexOf(str2, 0) >= 0);
        }

        /// <summary>
        /// Resizes the form by the group box's height change. With a FullHeight of 68 and a
        /// collapsed height of 20, the form shrinks or grows by 48. The splitter is then re-placed
        /// under the group box.
        /// </summary>
        private void collapsibleGroupBox1_CollapseChanged(object sender, EventArgs e)
        {
              Rectangle gp1 = this.RectangleToScreen(collapsibleGroupBox1.ClientRectangle);
           Rectangle window = this.RectangleToScreen(this.ClientRectangle);
            if (collapsibleGroupBox1.Collapsed)
            {
                this.Height = this.Height - collapsibleGroupBox1.FullHeight + collapsibleGroupBox1.Height;
            }
            else
            {
                this.Height = this.Height + (collapsibleGroupBox1.FullHeight - collapsibleGroupBox1.CollapsedHeight);
            }
            splitContainer1.SplitterDistance = collapsibleGroupBox1.Bottom + 2;
        }

        /// <summary>
        /// Incremental mode binds the search drop-down to the grid's BindingSource. It uses the
        /// picker's header text as both the value and display member, and turns off the button and
        /// the match options while it is on.
        /// </summary>
        private void checkBox_IncrementalSearh_CheckedChanged(object sender, EventArgs e)
        {
            //cazul in care actioneaza starea cautarii incrementale
            if (checkBox_IncrementalSearh.Checked == true)
            {
                //nu putem efectua o cautare in toate coloanele
                if (comboBox_Coloane.Text == "Toate coloanele")
                {
                    // Unchecking raises CheckedChanged again. That pass runs the else branch, so
                    // the options are restored.
                    checkBox_IncrementalSearh.Checked = false;
                    return;
                }

                //blocare optiuni la cautare
                comboBox_TextToSearch.DataSource = _bs;
                comboBox_TextToSearch.ValueMember = comboBox_Coloane.Text;
                comboBox_TextToSearch.DisplayMember = comboBox_Coloane.Text;
                btn_Cauta.Enabled = false;
                checkBox_CautareExacta.Enabled = false;
                checkBox_DistinctieIntreCaractereMariSiMici.Enabled = false;
            }
            else//cazul in care deactivam starea cautarii incrementale
            {
                //deblocare optiuni la cautare
                comboBox_TextToSearch.ValueMember = null;
                comboBox_TextToSearch.DisplayMember = null;
                comboBox_TextToSearch.DataSource = null;
                btn_Cauta.Enabled = true;
                checkBox_CautareExacta.Enabled = true;
                checkBox_DistinctieIntreCaractereMariSiMici.Enabled = true;
            }
        }

        /// <summary>
        /// Choosing all columns turns incremental mode off through its handler. Choosing another
        /// column while incremental mode is on re-points the drop-down's members to that column's
        /// header text.
        /// </summary>
        private void comboBox_Coloane_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox_Coloane.Text == "Toate coloanele")
                checkBox_IncrementalSearh.Checked = false;
            else
                if (checkBox_IncrementalSearh.Checked == true)
                {
                    comboBox_TextToSearch.ValueMember = comboBox_Coloane.Text;
                    comboBox_TextToSearch.DisplayMember = comboBox_Coloane.Text;
                }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Creates the controls and hooks every handler above. The results panel starts collapsed,
		/// and btn_Cauta is the AcceptButton, so Enter starts or stops a search.
		/// </summary>
		private void InitializeComponent()
		{
            this.btn_Cauta = new System.Windows.Forms.Button();
            this.comboBox_TextToSearch = new System.Windows.Forms.ComboBox();
            this.listView_Rezultate = new System.Windows.Forms.ListView();
            this.columnElement = new System.Windows.Forms.ColumnHeader();
            this.columnRand = new System.Windows.Forms.ColumnHeader();
            this.columnColoana = new System.Windows.Forms.ColumnHeader();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.comboBox_Coloane = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label_Timp = new System.Windows.Forms.Label();
            this.label_Info = new System.Windows.Forms.Label();
            this.collapsibleGroupBox1 = new ControlLibrary2015.GroupBoxes.GroupBoxEx();
            this.checkBox_IncrementalSearh = new System.Windows.Forms.CheckBox();
            this.checkBox_DistinctieIntreCaractereMariSiMici = new System.Windows.Forms.CheckBox();
            this.checkBox_CautareExacta = new System.Windows.Forms.CheckBox();
            this.backgroundWorker_Find = new System.ComponentModel.BackgroundWorker();
            this.progressBar_Find = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.collapsibleGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Cauta
            // 
            this.btn_Cauta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cauta.Location = new System.Drawing.Point(260, 4);
            this.btn_Cauta.Name = "btn_Cauta";
            this.btn_Cauta.Size = new System.Drawing.Size(75, 25);
            this.btn_Cauta.TabIndex = 1;
            this.btn_Cauta.Text = "&Cauta";
            this.btn_Cauta.UseVisualStyleBackColor = true;
            this.btn_Cauta.Click += new System.EventHandler(this.btn_Cauta_Click);
            // 
            // comboBox_TextToSearch
            // 
            this.comboBox_TextToSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_TextToSearch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBox_TextToSearch.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBox_TextToSearch.FormattingEnabled = true;
            this.comboBox_TextToSearch.Location = new System.Drawing.Point(0, 7);
            this.comboBox_TextToSearch.Name = "comboBox_TextToSearch";
            this.comboBox_TextToSearch.Size = new System.Drawing.Size(249, 21);
            this.comboBox_TextToSearch.TabIndex = 0;
            // 
            // listView_Rezultate
            // 
            this.listView_Rezultate.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listView_Rezultate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnElement,
            this.columnRand,
            this.columnColoana});
            this.listView_Rezultate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_Rezultate.FullRowSelect = true;
            this.listView_Rezultate.GridLines = true;
            this.listView_Rezultate.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_Rezultate.HideSelection = false;
            this.listView_Rezultate.Location = new System.Drawing.Point(0, 0);
            this.listView_Rezultate.MultiSelect = false;
            this.listView_Rezultate.Name = "listView_Rezultate";
            this.listView_Rezultate.Size = new System.Drawing.Size(150, 46);
            this.listView_Rezultate.TabIndex = 5;
            this.listView_Rezultate.UseCompatibleStateImageBehavior = false;
            this.listView_Rezultate.View = System.Windows.Forms.View.Details;
            this.listView_Rezultate.ItemActivate += new System.EventHandler(this.listView_Rezultate_ItemActivate);
            // 
            // columnElement
            // 
            this.columnElement.Text = "Element";
            this.columnElement.Width = 176;
            // 
            // columnRand
            // 
            this.columnRand.Text = "Pozitie";
            this.columnRand.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnRand.Width = 54;
            // 
            // columnColoana
            // 
            this.columnColoana.Text = "Coloana";
            this.columnColoana.Width = 84;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(10, 10);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.comboBox_Coloane);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.label_Timp);
            this.splitContainer1.Panel1.Controls.Add(this.label_Info);
            this.splitContainer1.Panel1.Controls.Add(this.comboBox_TextToSearch);
            this.splitContainer1.Panel1.Controls.Add(this.collapsibleGroupBox1);
            this.splitContainer1.Panel1.Controls.Add(this.btn_Cauta);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listView_Rezultate);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(335, 141);
            this.splitContainer1.SplitterDistance = 112;
            this.splitContainer1.TabIndex = 8;
            // 
            // comboBox_Coloane
            // 
            this.comboBox_Coloane.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_Coloane.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBox_Coloane.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBox_Coloane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Coloane.FormattingEnabled = true;
            this.comboBox_Coloane.Location = new System.Drawing.Point(0, 47);
            this.comboBox_Coloane.Name = "comboBox_Coloane";
            this.comboBox_Coloane.Size = new System.Drawing.Size(249, 21);
            this.comboBox_Coloane.TabIndex = 13;
            this.comboBox_Coloane.SelectedIndexChanged += new System.EventHandler(this.comboBox_Coloane_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(-3, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Cauta in:";
            // 
            // label_Timp
            // 
            this.label_Timp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Timp.AutoSize = true;
            this.label_Timp.Location = new System.Drawing.Point(257, 52);
            this.label_Timp.Name = "label_Timp";
            this.label_Timp.Size = new System.Drawing.Size(0, 13);
            this.label_Timp.TabIndex = 9;
            // 
            // label_Info
            // 
            this.label_Info.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Info.AutoSize = true;
            this.label_Info.Location = new System.Drawing.Point(257, 35);
            this.label_Info.Name = "label_Info";
            this.label_Info.Size = new System.Drawing.Size(0, 13);
            this.label_Info.TabIndex = 8;
            // 
            // collapsibleGroupBox1
            // 
            this.collapsibleGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.collapsibleGroupBox1.DrawStyle = ControlLibrary2015.GroupBoxes.DrawStyle.Collapsible;
            this.collapsibleGroupBox1.Controls.Add(this.checkBox_IncrementalSearh);
            this.collapsibleGroupBox1.Controls.Add(this.checkBox_DistinctieIntreCaractereMariSiMici);
            this.collapsibleGroupBox1.Controls.Add(this.checkBox_CautareExacta);
            this.collapsibleGroupBox1.Location = new System.Drawing.Point(0, 69);
            this.collapsibleGroupBox1.Name = "collapsibleGroupBox1";
            this.collapsibleGroupBox1.Size = new System.Drawing.Size(335, 68);
            this.collapsibleGroupBox1.TabIndex = 7;
            this.collapsibleGroupBox1.TabStop = false;
            this.collapsibleGroupBox1.Text = "Optiuni";
            this.collapsibleGroupBox1.CollapseChanged += new System.EventHandler(this.collapsibleGroupBox1_CollapseChanged);
            // 
            // checkBox_IncrementalSearh
            // 
            this.checkBox_IncrementalSearh.AutoSize = true;
            this.checkBox_IncrementalSearh.Location = new System.Drawing.Point(128, 23);
            this.checkBox_IncrementalSearh.Name = "checkBox_IncrementalSearh";
            this.checkBox_IncrementalSearh.Size = new System.Drawing.Size(126, 17);
            this.checkBox_IncrementalSearh.TabIndex = 2;
            this.checkBox_IncrementalSearh.Text = "Cautare incrementala";
            this.checkBox_IncrementalSearh.UseVisualStyleBackColor = true;
            this.checkBox_IncrementalSearh.CheckedChanged += new System.EventHandler(this.checkBox_IncrementalSearh_CheckedChanged);
            // 
            // checkBox_DistinctieIntreCaractereMariSiMici
            // 
            this.checkBox_DistinctieIntreCaractereMariSiMici.AutoSize = true;
            this.checkBox_DistinctieIntreCaractereMariSiMici.Location = new System.Drawing.Point(9, 43);
            this.checkBox_DistinctieIntreCaractereMariSiMici.Name = "checkBox_DistinctieIntreCaractereMariSiMici";
            this.checkBox_DistinctieIntreCaractereMariSiMici.Size = new System.Drawing.Size(193, 17);
            this.checkBox_DistinctieIntreCaractereMariSiMici.TabIndex = 1;
            this.checkBox_DistinctieIntreCaractereMariSiMici.Text = "Distinctie intre caractere mari si mici";
            this.checkBox_DistinctieIntreCaractereMariSiMici.UseVisualStyleBackColor = true;
            // 
            // checkBox_CautareExacta
            // 
            this.checkBox_CautareExacta.AutoSize = true;
            this.checkBox_CautareExacta.Location = new System.Drawing.Point(9, 23);
            this.checkBox_CautareExacta.Name = "checkBox_CautareExacta";
            this.checkBox_CautareExacta.Size = new System.Drawing.Size(98, 17);
            this.checkBox_CautareExacta.TabIndex = 0;
            this.checkBox_CautareExacta.Text = "Cautare exacta";
            this.checkBox_CautareExacta.UseVisualStyleBackColor = true;
            // 
            // backgroundWorker_Find
            // 
            this.backgroundWorker_Find.WorkerReportsProgress = true;
            this.backgroundWorker_Find.WorkerSupportsCancellation = true;
            this.backgroundWorker_Find.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Find_DoWork);
            this.backgroundWorker_Find.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_Find_ProgressChanged);
            this.backgroundWorker_Find.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Find_RunWorkerCompleted);
            // 
            // progressBar_Find
            // 
            this.progressBar_Find.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar_Find.Location = new System.Drawing.Point(10, 151);
            this.progressBar_Find.Name = "progressBar_Find";
            this.progressBar_Find.Size = new System.Drawing.Size(335, 17);
            this.progressBar_Find.Step = 1;
            this.progressBar_Find.TabIndex = 14;
            // 
            // Form_Cautare
            // 
            this.AcceptButton = this.btn_Cauta;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 178);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.progressBar_Find);
            this.MaximizeBox = false;
            this.Name = "Form_Cautare";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cautare";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Cautare_FormClosing);
            this.Load += new System.EventHandler(this.Form_Cautare_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.collapsibleGroupBox1.ResumeLayout(false);
            this.collapsibleGroupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
	}

    #region Inner class

    /// <summary>
    /// Immutable search parameters passed to the worker. SearchColumn is "All" for every column;
    /// otherwise it is a grid column Name.
    /// </summary>
    class SearchClass
    {
        private string _txtToSearch;
        private string _searchColumn;
        private bool _matchCase;
        private bool _matchWholeWord;

        #region Public properties
        public string TxtToSearch
        {
            get { return _txtToSearch; }
        }
        public string SearchColumn
        {
            get { return _searchColumn; }
        }
        public bool MatchCase
        {
            get { return _matchCase; }
        }
        public bool MatchWholeWord
        {
            get { return _matchWholeWord; }
        }
        #endregion

        #region Constructors
        public SearchClass(string txtToSearch, string searchColumn, bool matchCase, bool matchWholeWord)
        {
            _txtToSearch = txtToSearch;
            _searchColumn = searchColumn;
            _matchCase = matchCase;
            _matchWholeWord = matchWholeWord;
        }
        #endregion

        #region Enum
        /// <summary>
        /// Search while a search is running as far as the button is concerned; Wait otherwise.
        /// </summary>
        internal enum SearchStatus
        {
            Search = 0,
            Wait = 1
        }
        #endregion

    }

    /// <summary>
    /// One progress report per visited cell or row. Gasit decides whether ProgressChanged reads the
    /// text and cell. A match always carries both, while a non-match in the single-column branch
    /// carries neither.
    /// </summary>
    class ProgressState
    {
        private string _strCurrent; //text in care se cauta
        private DataGridViewCell _dgvCell; //celula curenta cu textul cautat
        private bool _gasit; //variabila conditie pentru actualizarea listei de gasiri


        #region Constructors
        public ProgressState(string strCurrent, DataGridViewCell dgvCell, bool gasit)
        {
            this._strCurrent = strCurrent;
            this._dgvCell = dgvCell;
            this._gasit = gasit;
        }
        #endregion

        public string StrCurrent
        {
            get { return _strCurrent; }
        }
        public DataGridViewCell DgvCell
        {
            get { return _dgvCell; }
        }
        public bool Gasit
        {
            get { return _gasit; }
        }
    }

    #endregion
}
