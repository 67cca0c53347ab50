/*
 * Lets the user pick an SVG image from the project's Resources\SVG folder, preview it, import new
 * files into that folder and remove existing ones. The project folder is found from the assembly
 * path, and each of those paths is rebuilt on every call rather than stored. The grid shows one
 * row per .svg file plus a leading "(none)" row, bound through its BS binding source. Moving the
 * grid's position or entering a row renders the chosen file with the Svg library into the picture
 * box. Imports and deletions change the folder, the grid rows and the Visual Studio project
 * through EnvDTE, and then save the project.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using EnvDTE;
using Svg;
using VSLangProj;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.DTEEX;
using ControlLibrary2015.Forms;
using prjBuildAction = VSLangProj.prjBuildAction;

namespace ControlLibrary2015.SVG.DESIGN
{
    public partial class Form_ChooseSVGImage : Form
    {
        ResourceManager _rm;
        /// <summary>
        /// Its name is used by GetMainProjectPath to cut the project folder out of _asmPath.
        /// </summary>
        System.Reflection.Assembly _assembly;
        /// <summary>
        /// Full path of the assembly file. Its directory gives the project root, and its file name
        /// gives the .csproj name.
        /// </summary>
        string _asmPath;
        SVGImage _initialSVGImage;

        // ----------------------------------------------------------------
        // CONSTRUCTOR
        // ----------------------------------------------------------------
        public Form_ChooseSVGImage(SVGImage intialSVGImage, System.Reflection.Assembly assembly, string asmPath)
        {
            InitializeComponent();

            // The fields must be set before anything below, since GetSVGResourceFilePath and
            // LoadSvgImages_V2 both build paths from them.
            this._assembly = assembly;
            this._asmPath = asmPath;
            this._initialSVGImage = intialSVGImage;
            lbl_AssemblyInfo.Text = GetSVGResourceFilePath();

            LoadSvgImages_V2();
            // Subscribed only after loading, so the rebinding inside LoadSvgImages_V2 does not
            // reach this handler, but setting Position below does.
            dataGridViewEx_SvgResources.BS.PositionChanged += BS_PositionChanged;

            if (!intialSVGImage.IsNullOrDBNull() && !intialSVGImage.SVGPath.IsNullOrEmpty())
            {
                // Takes the part before the last dot as the file name. For example,
                // "App.Resources.SVG.icon.svg" splits into [..., "icon", "svg"], and "icon" is
                // looked up in the name column.
                String[] parts = intialSVGImage.SVGPath.Split('.');
                int pos = dataGridViewEx_SvgResources.BS.Find("name", parts[parts.Count() - 2]);
                if (pos >= 0)
                {
                    // Setting the position raises PositionChanged, which draws the preview of the
                    // initially chosen image.
                    dataGridViewEx_SvgResources.BS.Position = pos;
                }
            }
        }

        /// <summary>
        /// Fires on every change of the binding source's current item, including changes made in
        /// code, and redraws the preview.
        /// </summary>
        private void BS_PositionChanged(object sender, EventArgs e)
        {
            ShowCurrentSvgImage_V2();
        }

        /// <summary>
        /// Gives the file name of the current row with ".svg" added back, so "icon" becomes
        /// "icon.svg". It returns null when the grid is empty or the "(none)" row or an empty name
        /// is selected.
        /// </summary>
        public string SelectedResourceName
        {
            get
            {
                if (dataGridViewEx_SvgResources.BS?.Count > 0)
                {
                    System.Data.DataRowView selectedRowView = dataGridViewEx_SvgResources.BS.Current as DataRowView;
                    if (selectedRowView["name"].IsNullOrEmpty() || selectedRowView["name"].ToString() == "(none)")
                    {
                        return null;
                    }
                    else
                    {
                        return selectedRowView["name"].ToString() + ".svg";
                    }
                }
                else { return null; }
            }
        }

        // ----------------------------------------------------------------
        // LOAD SVG IMAGES - binding source
        // ----------------------------------------------------------------
        private bool LoadSvgImages_V0()
        {
            // Fills the grid from the entries of SVGResources.resx, after the "(none)" row. A
            // byte-array value is stored as it is, an SVGImage value gives its XmlByte, and a
            // string value is read as a file path. Entries of any other type are skipped.
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("name");
                dt.Columns.Add("value", typeof(byte[]));
                dt.Rows.Add("(none)", null);
                dataGridViewEx_SvgResources.DataSource = new BindingSource(dt, "");

                string asmName = _assembly.GetName().Name;

                using (ResXResourceReader reader = new ResXResourceReader(GetSVGResourceFilePath()))
                {
                    // Lets file references inside the .resx be resolved relative to the Properties
                    // folder.
                    reader.BasePath = Path.GetDirectoryName(GetSVGResourceFilePath());

                    foreach (DictionaryEntry entry in reader)
                    {
                        if (entry.Value.GetType() == typeof(Byte[]))
                        {
                            dt.Rows.Add(entry.Key, entry.Value as Byte[]);
                        }
                        else if (entry.Value.GetType() == typeof(SVGImage))
                        {
                            dt.Rows.Add(entry.Key, (entry.Value as SVGImage).XmlByte);
                        }
                        else if (entry.Value.GetType() == typeof(String))
                        {
                            dt.Rows.Add(entry.Key, File.ReadAllBytes(entry.Value.ToString()));
                        }
                    }
                }
                return true;
            }
            catch (System.IO.FileNotFoundException)
            {
                // A missing .resx returns false with no message, leaving the grid with just the
                // "(none)" row.
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetFullErrorMessage(true), "LoadSVGImages");
                return false;
            }
        }

        // ----------------------------------------------------------------
        // LOAD SVG IMAGES - resource file scheme
        // ----------------------------------------------------------------
        private bool LoadSvgImages_V2()
        {
            // Builds the grid from file names only. The value column stays null, and
            // ShowCurrentSvgImage_V2 reads each file from disk when its row is shown.
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("name");
                dt.Columns.Add("value", typeof(byte[]));
                dt.Rows.Add("(none)", null);
                dataGridViewEx_SvgResources.DataSource = new BindingSource(dt, "");
                // Suspends list-change notifications while rows are added; the finally block turns
                // them back on for every path, including errors, and tells the grid of the rows.
                dataGridViewEx_SvgResources.BS.RaiseListChangedEvents = false;

                string asmName = _assembly.GetName().Name;

                // GetResourcesFolderPath creates the folder if it is missing, so an empty project
                // yields only the "(none)" row.
                foreach (string file in Directory.GetFiles(GetResourcesFolderPath(), "*.svg"))
                {
                    dt.Rows.Add(Path.GetFileNameWithoutExtension(file), null);
                }

                // The finally block still runs after this return, so bindings are reset on success
                // too.
                return true;
            }
            catch (System.IO.FileNotFoundException)
            {
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetFullErrorMessage(true), "LoadSVGImages");
                return false;
            }
            finally
            {
                dataGridViewEx_SvgResources.BS.RaiseListChangedEvents = true;
                dataGridViewEx_SvgResources.BS.ResetBindings(false);
            }
        }

        /// <summary>
        /// Enters here as well as through PositionChanged, so one selection can render the preview
        /// twice.
        /// </summary>
        private void dataGridViewEx_SvgResources_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            ShowCurrentSvgImage_V2();
        }

        
        /// <summary>
        /// Renders from the bytes held in the row's value column. It is called after an import,
        /// because UpdateResourceFile_V3 fills those bytes. A row whose value is null leaves the
        /// previous image in place.
        /// </summary>
        private void ShowCurrentSvgImage_V0()
        {
            try
            {
                DataRowView selectedRowView = dataGridViewEx_SvgResources.BS.Current as DataRowView;
                if (selectedRowView == null) return;

                string imageName = selectedRowView["name"].ToString();

                if (selectedRowView["value"] as Byte[] != null)
                {
                    // SvgDocument.Draw renders the parsed document to a bitmap at its own size.
                    // The picture box centers that bitmap without scaling it.
                    SvgDocument svgDocument = SvgDocument.Open<SvgDocument>(new MemoryStream(selectedRowView["value"] as Byte[]));
                    Bitmap bitmap = new Bitmap(svgDocument.Draw());
                    pictureBox_SvgImage.Image = bitmap;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetFullErrorMessage(true), "ShowCurrentSvgImage", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Draws the current row by reading Resources\SVG\&lt;name&gt;.svg from disk. A missing or
        /// unreadable file shows an error box instead of throwing.
        /// </summary>
        private void ShowCurrentSvgImage_V2()
        {
            try
            {
                // Cleared first, so the "(none)" row and any failed render leave the box empty
                // rather than showing the previous image.
                pictureBox_SvgImage.Image = null;

                DataRowView selectedRowView = dataGridViewEx_SvgResources.BS.Current as DataRowView;
                if (selectedRowView == null) return;

                string imageName = selectedRowView["name"].ToString();
                if (imageName.IsNullOrEmpty() || imageName == "(none)") return;

                string imagePath = Path.Combine(GetResourcesFolderPath(), imageName + ".svg");
                SvgDocument svgDocument = SvgDocument.Open<SvgDocument>(new MemoryStream(File.ReadAllBytes(imagePath)));
                Bitmap bitmap = new Bitmap(svgDocument.Draw());
                pictureBox_SvgImage.Image = bitmap;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetFullErrorMessage(true), "ShowCurrentSvgImage", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        // ----------------------------------------------------------------
        // IMPORT FILE(s)
        // ----------------------------------------------------------------
        private void btn_Import_Click(object sender, EventArgs e)
        {
            // Several files may be chosen. Their names are read before Dispose, so they survive
            // the dialog's disposal.
            OpenFileDialog op = new OpenFileDialog();
            op.Filter = "SVG files (*.svg)|*.svg";
            op.Multiselect = true;
            DialogResult res = op.ShowDialog();
            String[] files = op.FileNames;
            op.Dispose();
            // Only Cancel aborts. Any other result goes on with whatever files were selected.
            if (res == DialogResult.Cancel) return;

            UpdateResourceFile_V3(files);
            // Uses the byte-based renderer because the import has just stored the file bytes in
            // the current row.
            ShowCurrentSvgImage_V0();
        }


        // /////////////////////////////////////////////////////////////////
        // RESOURCE MANAGEMENT FUNCTIONS
        // /////////////////////////////////////////////////////////////////

        string GetMainProjectPath()
        {
            // Cuts the assembly's directory just after the last place the assembly name appears.
            // For example, "C:\src\MyApp\bin\Debug\MyApp.exe" with name "MyApp" has directory
            // "C:\src\MyApp\bin\Debug". The last "MyApp" starts at index 7, and Substring(0, 12)
            // gives "C:\src\MyApp". The directory path must contain the assembly name.
            string asmName = _assembly.GetName().Name;
            string asmPath = Path.GetDirectoryName(_asmPath);

            asmPath = asmPath.Substring(0, asmPath.LastIndexOf(asmName) + asmName.Length);
            return asmPath;
        }

        string GetResourcesFolderPath()
        {
            // The folder is created on first use, so callers can list or copy into it without
            // checking.
            string resourcesFolderPath = Path.Combine(GetMainProjectPath(), @"Resources\SVG");
            if (!Directory.Exists(resourcesFolderPath))
            {
                Directory.CreateDirectory(resourcesFolderPath);
            }
            return resourcesFolderPath;
        }

        string GetSVGResourceFilePath()
        {
            // Only builds the path, and the file may not exist. It is shown in the header label
            // and used by the .resx-based loader and updater.
            string path = Path.Combine(GetMainProjectPath(), @"Properties\SVGResources.resx");
            return path;
        }

        // ----------------------------------------------------------------
        // UPDATE RESOURCES
        // ----------------------------------------------------------------
        public void UpdateResourceFile_V0(Hashtable data, string path)
        {
            // Merges the entries of data into the .resx at path. Keys already in the file keep
            // their old value. Every value, old or new, is written back as its string form.
            Hashtable current = new Hashtable();
            ResXResourceReader reader = new ResXResourceReader(path);

            // Load existing resources
            if (reader != null)
            {
                IDictionaryEnumerator id = reader.GetEnumerator();
                foreach (DictionaryEntry d in reader)
                {
                    if (d.Value == null)
                        current.Add(d.Key.ToString(), "");
                    else
                        current.Add(d.Key.ToString(), d.Value.ToString());
                }
                reader.Close();
            }

            // Add new resources
            foreach (string key in data.Keys)
            {
                if (!current.ContainsKey(key))
                {
                    string val = data[key].ToString();
                    if (val == null)
                        val = "";
                    current.Add(key, val);
                }
            }

            // Write resources
            ResXResourceWriter resourceWriter = new ResXResourceWriter(path);
            foreach (string key in current.Keys)
            {
                resourceWriter.AddResource(key, current[key]);
            }
            resourceWriter.Generate();
            resourceWriter.Close();
        }

        public void UpdateResourceFile_V1(string svgImagePath, string resourceFilePath)
        {
            // Reads the existing entries as ResXDataNode objects and copies each to a writer on
            // the same path. ResXResourceWriter writes the file only on Generate or Close, so
            // reading finishes before the file is replaced.
            Hashtable current = new Hashtable();
            ResXResourceReader reader = new ResXResourceReader(resourceFilePath);
            reader.UseResXDataNodes = true;
            ResXResourceWriter resourceWriter = new ResXResourceWriter(resourceFilePath);

            System.ComponentModel.Design.ITypeResolutionService typeres = null;

            // Load existing resources
            if (reader != null)
            {
                IDictionaryEnumerator id = reader.GetEnumerator();
                foreach (DictionaryEntry d in reader)
                {
                    object value = "";

                    if (d.Value == null)
                        current.Add(d.Key.ToString(), "");
                    else
                    {
                        value = ((ResXDataNode)d.Value).GetValue(typeres).ToString();
                        current.Add(d.Key.ToString(), value);
                    }

                    ResXDataNode node = (ResXDataNode)d.Value;
                    resourceWriter.AddResource(node);
                }
                reader.Close();
            }

            // Add new resources
            string resourceName = FormatResourceName(Path.GetFileNameWithoutExtension(svgImagePath));
            if (!current.ContainsKey(resourceName))
            {
                // Adds a file reference for a name not already present; a name that is already
                // there is left unchanged.
                ResXFileRef resourceRef = new ResXFileRef(resourceName, "SvgImageOld");
                ResXDataNode node = new ResXDataNode(resourceName, resourceRef);
                resourceWriter.AddResource(node);
            }

            // Write resources
            resourceWriter.Generate();
            resourceWriter.Close();
        }

        public void UpdateResourceFile_V2(string svgImagePath, string resourceFilePath)
        {
            try
            {
                string fileName = Path.GetFileName(svgImagePath);
                string resourceName = FormatResourceName(Path.GetFileNameWithoutExtension(svgImagePath));

                ResXFileRef resourceRef = new ResXFileRef(@"..\Resources\" + fileName, typeof(string).AssemblyQualifiedName);
                ResXDataNode node = new ResXDataNode(resourceName, resourceRef);

                List<DictionaryEntry> current = new List<DictionaryEntry>();
                bool addNewNode = true;
                // Load existing resources
                if (File.Exists(resourceFilePath))
                {
                    using (ResXResourceReader reader = new ResXResourceReader(resourceFilePath))
                    {
                        reader.BasePath = Path.GetDirectoryName(GetSVGResourceFilePath());
                        reader.UseResXDataNodes = true;

                        // Entries are read as data nodes, so each one can be written back
                        // unchanged by the loop below.
                        current = reader.Cast<DictionaryEntry>().ToList();
                        DictionaryEntry existentEntry = current.Where(r=>r.Key.ToString() == resourceName).FirstOrDefault();
                        // A default DictionaryEntry has a null Key, which is how "no existing
                        // entry" is detected here.
                        if(existentEntry.Key != null)
                        {
                            addNewNode = false;
                            current.Remove(existentEntry);
                            current.Add(new DictionaryEntry() { Key = existentEntry.Key, Value = node });
                            // Assumes the grid has a row of the same name; its bytes are refreshed
                            // so the byte-based preview shows the new file.
                            DataRowView row = dataGridViewEx_SvgResources.BS[dataGridViewEx_SvgResources.BS.Find("name", existentEntry.Key)] as DataRowView;
                            row["value"] = File.ReadAllBytes(svgImagePath);
                            row.EndEdit();
                        }
                    }
                }
                if(addNewNode)
                {
                    current.Add(new DictionaryEntry() { Key = resourceName, Value = node });
                    DataRowView row = dataGridViewEx_SvgResources.BS.AddNew() as DataRowView;
                    // The name has no extension left after FormatResourceName, so this stores it
                    // unchanged.
                    row["name"] = Path.GetFileNameWithoutExtension(resourceName);
                    row["value"] = File.ReadAllBytes(svgImagePath);
                    row.EndEdit();
                }
                dataGridViewEx_SvgResources.BS.EndEdit();

                // Write resources
                ResXResourceWriter resourceWriter = new ResXResourceWriter(resourceFilePath);
                resourceWriter.BasePath = Path.GetDirectoryName(GetSVGResourceFilePath());
                try
                {
                    foreach (var key in current)
                    {
                        resourceWriter.AddResource((ResXDataNode)key.Value);
                    }
                    // The .resx is written before the overwrite prompt, so answering No still
                    // leaves the updated entry in the file. The finally block still closes the
                    // writer and registers the .resx.
                    resourceWriter.Generate();

                    // copy to Resources/SVG folder
                    string resourcePath = Path.Combine(GetResourcesFolderPath(), fileName);
                    if (File.Exists(resourcePath))
                    {
                        if (MessageBoxEx.Show("Fisierul " + fileName + " exista deja! Doriti sa-l suprascriem?", "Suprascriere!", MessageBoxButtonsEx.DaNu, SystemIcons.Question) == DialogResult.No) return;
                    }
                    File.Copy(svgImagePath, resourcePath, true);
                    AddSVGImageFileToProject(resourcePath);

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.GetFullErrorMessage(true), "UpdateResourceFileV2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    resourceWriter.Close();
                    // Runs on every path, including the early return, so the .resx stays in the
                    // project with its code generator set.
                    AddSVGResourceFileToProject_V2(GetSVGResourceFilePath(), "ResXFileCodeGenerator");
                }
            } 
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetFullErrorMessage(true), "UpdateResourceFileV2", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Imports each selected file into Resources\SVG under a normalized name, updates or adds
        /// its grid row with the file bytes, and adds it to the project as an embedded resource.
        /// For example, "My icon-1.svg" is stored as "My_icon_1.svg".
        /// </summary>
        public void UpdateResourceFile_V3(string[] files)
        {
            try
            {
                foreach(var svgImagePath in files)
                {
                    string resourceName = FormatResourceName(Path.GetFileNameWithoutExtension(svgImagePath)) + ".svg";

                    string resourcePath = Path.Combine(GetResourcesFolderPath(), resourceName);
                    if (File.Exists(resourcePath))
                    {
                        // Answering No returns from the whole method. Later files in the list are
                        // not imported, and BS.EndEdit below is skipped.
                        if (MessageBoxEx.Show("Fisierul " + resourceName + " exista deja! Doriti sa-l suprascriem?", "Suprascriere!", MessageBoxButtonsEx.DaNu, SystemIcons.Question) == DialogResult.No) return;
                    }
                    File.Copy(svgImagePath, resourcePath, true);

                    // Find compares against the name column, which holds names without ".svg", so
                    // the extension is stripped before the lookup.
                    int rowIndex = dataGridViewEx_SvgResources.BS.Find("name", Path.GetFileNameWithoutExtension(resourceName));
                    if(rowIndex > -1)
                    {
                        DataRowView row = dataGridViewEx_SvgResources.BS[rowIndex] as DataRowView;
                        row["value"] = File.ReadAllBytes(resourcePath);
                        row.EndEdit();
                    }
                    else
                    {
                        DataRowView row = dataGridViewEx_SvgResources.BS.AddNew() as DataRowView;
                        row["name"] = Path.GetFileNameWithoutExtension(resourceName);
                        row["value"] = File.ReadAllBytes(resourcePath);
                        row.EndEdit();
                    }
                    AddSVGImageFileToProject(resourcePath); // resource path

                }
                dataGridViewEx_SvgResources.BS.EndEdit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetFullErrorMessage(true), "UpdateResourceFileV2", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Add csproj resource file to project
        void AddSVGResourceFileToProject_V2(string resourcePath, string customTool = null)
        {
            try
            {
                // The project is found by the assembly file name; "MyApp.exe" becomes
                // "MyApp.csproj". EnvDteExtensions resolves it in the running Visual Studio
                // instance.
                string csprojFile = Path.GetFileNameWithoutExtension(_asmPath) + ".csproj";
                Project project = EnvDteExtensions.GetProject(EnvDteExtensions.GetCurrentDTE(), csprojFile);
                ProjectItem item = project.ProjectItems.AddFromFile(resourcePath);
                if (!customTool.IsNullOrEmpty())
                {
                    // Sets the item's custom tool, "ResXFileCodeGenerator" for the .resx, when one
                    // is given.
                    item.Properties.Item("CustomTool").Value = customTool;
                }
                project.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        // Add svg image file to project
        void AddSVGImageFileToProject(string resourcePath)
        {
            try
            {
                string csprojFile = Path.GetFileNameWithoutExtension(_asmPath) + ".csproj";
                Project project = EnvDteExtensions.GetProject(EnvDteExtensions.GetCurrentDTE(), csprojFile);
                ProjectItem item = project.ProjectItems.AddFromFile(resourcePath);
                // Marking the file as an embedded resource puts it inside the built assembly.
                item.Properties.Item("BuildAction").Value = prjBuildAction.prjBuildActionEmbeddedResource;
                project.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Looks only in the project's Resources\SVG folder and compares item names without
        /// extension. It returns true only when a match was found, deleted and the project saved. A
        /// missing folder throws, shows the message and returns false.
        /// </summary>
        bool RemoveSVGImageFileFromProject(string resourceName)
        {
            try
            {
                string csprojFile = Path.GetFileNameWithoutExtension(_asmPath) + ".csproj";
                Project project = EnvDteExtensions.GetProject(EnvDteExtensions.GetCurrentDTE(), csprojFile);
                ProjectItem itemToDelete = null;
                foreach (ProjectItem item in project.ProjectItems.Item("Resources").ProjectItems.Item("SVG").ProjectItems)
                {
                    if (Path.GetFileNameWithoutExtension(item.Name) == resourceName)
                    {
                        itemToDelete = item;
                        break;
                    }
                }
                if (itemToDelete != null)
                {
                    itemToDelete.Delete();
                    project.Save();
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            return false;
        }


        /// <summary>
        /// Makes a file name usable as a resource name. Null or empty is returned unchanged.
        /// Otherwise the name passes through ReplaceDiacritics, then every '-', '.' and space
        /// becomes '_', and a leading digit gets a '_' prefix. For example, "2x.arrow" becomes
        /// "2x_arrow" and then "_2x_arrow".
        /// </summary>
        string FormatResourceName(string resourceName)
        {
            if (resourceName.IsNullOrEmpty()) return resourceName;

            char[] chSeparators = new char[] { '-', '.', ' ' };
            resourceName = resourceName.ReplaceDiacritics();
            String[] parts = resourceName.Split(chSeparators);
            resourceName = String.Join("_", parts);
            if (Char.IsDigit(resourceName[0]))
            {
                resourceName = "_" + resourceName;
            }
            return resourceName;
        }


        // /////////////////////////////////////////////////////////////////
        // CRUD OPERATIONS
        // /////////////////////////////////////////////////////////////////
        private void dataGridViewEx_SvgResources_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header clicks have RowIndex -1 and are ignored. Setting DialogResult closes the
            // modal form without running the OK button's Click handler.
            if (e.RowIndex >= 0)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// The OK button already carries DialogResult.OK, so the form closes after this handler.
        /// The handler first makes sure the selected file is in the project as an embedded
        /// resource. Nothing is done for "(none)".
        /// </summary>
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            if (this.SelectedResourceName != null)
            {
                AddSVGImageFileToProject(Path.Combine(GetResourcesFolderPath(), this.SelectedResourceName));
            }
        }

        // ----------------------------------------------------------------
        // REMOVE FROM RESOURCE
        // ----------------------------------------------------------------
        private void vistaButton_DeleteSVGResource_Click(object sender, EventArgs e)
        {
            try
            {
                // The project item is removed first. If that fails or finds no match, the file and
                // the grid row are kept.
                DataRowView selectedRowView = dataGridViewEx_SvgResources.BS.Current as DataRowView;
                if (selectedRowView == null) return;

                if (!RemoveSVGImageFileFromProject(selectedRowView["name"].ToString())) return;
                string imageName = selectedRowView["name"].ToString();

                // The stored name is normalized again, so a row whose name was already normalized
                // maps back to the same file.
                string resourceName = FormatResourceName(Path.GetFileNameWithoutExtension(imageName)) + ".svg";

                string resourcePath = Path.Combine(GetResourcesFolderPath(), resourceName);
                if (File.Exists(resourcePath))
                {
                    File.Delete(resourcePath);
                }

                // Removing the row moves the current position, which redraws the preview for the
                // next row.
                selectedRowView.Delete();
                dataGridViewEx_SvgResources.BS.EndEdit();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetFullErrorMessage(true), "DeleteSVGResource", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dataGridViewEx_SvgResources_KeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys keep moving through the grid. Any other key moves focus to the search box
            // and is sent again there, so typing in the grid searches.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Up || e.KeyCode == Keys.Right || e.KeyCode == Keys.Down) return;
            txt_DataGridViewSearch.Focus();
            SendKeys.Send(KeyToSendKeysText(e.KeyCode));
        }

        private static string KeyToSendKeysText(Keys key)
        {
            // Digit keys map by their offset from Keys.D0 or Keys.NumPad0. For example, Keys.D7
            // minus Keys.D0 is 7, which gives "7".
            if (key >= Keys.D0 && key <= Keys.D9) return ((char)('0' + (key - Keys.D0))).ToString();
            if (key >= Keys.NumPad0 && key <= Keys.NumPad9) return ((char)('0' + (key - Keys.NumPad0))).ToString();
            switch (key)
            {
                case Keys.Space: return " ";
                case Keys.Return: return "{ENTER}";
                case Keys.Back: return "{BACKSPACE}";
                // Other keys are sent by their enum name, so Keys.A sends "A".
                default: return key.ToString();
            }
        }
    }
}
