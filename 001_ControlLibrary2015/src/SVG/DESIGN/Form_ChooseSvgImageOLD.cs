/*
 * A dialog that lists the SVG entries of a project's Properties\SVGResources.resx, previews the
 * selected one and can import new .svg files. The .resx path comes from the assembly's name and
 * the built assembly's path, so the constructor must set _assembly and _asmPath before anything
 * reads the file. Rows live in a DataTable of name and raw bytes behind the grid's BS. The preview
 * redraws on row or position changes. An import writes a file reference into the .resx, copies the
 * .svg into the project's Resources folder and registers both files in the open Visual Studio
 * project through DTE.
 */
using ControlLibrary2015;
using ControlLibrary2015.DTEEX;
using ControlLibrary2015.Forms;
using Microsoft.Build.Evaluation;
using Svg;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace ControlLibrary2015.SVG.DESIGN
{
    public partial class Form_ChooseSvgImageOld : Form
    {
        private ResourceManager _rm;
        /// <summary>
        /// Its simple name is searched for in _asmPath to find the project folder, and it is also
        /// the prefix of the compiled resource base name "&lt;name&gt;.Properties.SVGResources".
        /// </summary>
        private Assembly _assembly;
        /// <summary>
        /// Path of the built assembly file: its directory is trimmed to the project folder, and its
        /// file name plus ".csproj" picks the project in DTE.
        /// </summary>
        private string _asmPath;
        /// <summary>
        /// The fields are assigned before the label and the grid are filled, because
        /// GetSVGResourceFilePath and LoadSvgImages both read them. The PositionChanged handler is
        /// attached only after the rows are loaded.
        /// </summary>
        public Form_ChooseSvgImageOld(SvgImageOld svgImage, Assembly assembly, string asmPath)
        {
            InitializeComponent();
            this._assembly = assembly;
            _asmPath = asmPath;
            this.lbl_AssemblyInfo.Text = GetSVGResourceFilePath();
            LoadSvgImages();
            dataGridViewEx_SvgResources.BS.PositionChanged += BS_PositionChanged;
            // With no incoming image the grid position is left as loading set it.
            if (Functions.IsNullOrDBNull(svgImage))
                return;
            int idx = -1;
            // Linear scan by byte content, not by name; the first equal row wins, so of two
            // resources with identical bytes the earlier one is selected. The "(none)" row holds
            // no bytes and never matches.
            for (int i = 0; i < dataGridViewEx_SvgResources.BS.Count; i++)
            {
                var rowBytes = (dataGridViewEx_SvgResources.BS[i] as DataRowView)?["value"] as byte[];
                if (rowBytes != null && svgImage.XmlByte != null && rowBytes.SequenceEqual(svgImage.XmlByte))
                {
                    idx = i;
                    break;
                }
            }
            if (idx >= 0)
            {
                dataGridViewEx_SvgResources.BS.Position = idx;
            }
        }

        private void BS_PositionChanged(object sender, EventArgs e)
        {
            ShowCurrentSvgImage();
        }

        /// <summary>
        /// Looks up the current row's name in the compiled resources of _assembly, not in the
        /// .resx. An SvgImageOld comes back as is, a byte array is wrapped in a new SvgImageOld,
        /// and any other type or a name with no object gives null.
        /// </summary>
        public object StrongTypeName
        {
            get
            {
                if (dataGridViewEx_SvgResources.BS?.Count > 0)
                {
                    DataRowView DRV = dataGridViewEx_SvgResources.BS.Current as DataRowView;
                    object res = new ResourceManager(_assembly.GetName().Name + ".Properties.SVGResources", _assembly).GetObject(DRV["name"].ToString());
                    return res as SvgImageOld ?? (res is byte[] bytes ? new SvgImageOld(bytes) : null);
                }
                return null;
            }
        }
        /// <summary>
        /// Raw bytes of the current row; the "(none)" row stores DBNull, which the cast turns into
        /// null.
        /// </summary>
        public byte[] SvgImage
        {
            get
            {
                if (dataGridViewEx_SvgResources.BS?.Count > 0)
                {
                    DataRowView DRV = dataGridViewEx_SvgResources.BS.Current as DataRowView;
                    return (DRV["value"] as byte[]);
                }
                return null;
            }
        }
        /// <summary>
        /// Rebuilds the grid source from the .resx on disk and returns false if anything throws.
        /// Because the DataSource is set before reading, rows added before a failure stay visible.
        /// </summary>
        private bool LoadSvgImages()
        {
            try
            {

                DataTable dt = new DataTable();
                dt.Columns.Add("name");
                dt.Columns.Add("value", typeof(byte[]));
                // A first row with no bytes lets the user choose no image.
                dt.Rows.Add("(none)", null);
                dataGridViewEx_SvgResources.DataSource = new BindingSource(dt, "");
                var asmProjName = _assembly.GetName().Name + ".Properties.SVGResources";

                using (ResXResourceReader reader = new ResXResourceReader(GetSVGResourceFilePath()))
                {
                    // Relative file references in the .resx, such as ..\Resources\x.svg written by
                    // UpdateResourceFileV2, are resolved against the Properties folder.
                    reader.BasePath = System.IO.Path.GetDirectoryName(GetSVGResourceFilePath());
                    foreach (System.Collections.DictionaryEntry d in reader)
                    {
                        if (d.Value == null)
                            continue;
                        if (d.Value.GetType() == typeof(byte[]))
                        {
                            dt.Rows.Add(d.Key, (d.Value as byte[]));
                        }
                        else if (d.Value.GetType().FullName == typeof(SvgImageOld).FullName)
                        {
                            dt.Rows.Add(d.Key, (d.Value as SvgImageOld).XmlByte);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private void dataGridViewEx_SvgResources_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            ShowCurrentSvgImage();
        }
        /// <summary>
        /// Runs from RowEnter, from PositionChanged and after an import, so one move can render
        /// twice. The picture is cleared first, so a row without bytes or a failed render leaves
        /// the box empty. The drawing keeps the SVG document's own size and the box centers it
        /// without scaling.
        /// </summary>
        private void ShowCurrentSvgImage()
        {
            try
            {
                pictureBox_SvgImage.Image = null;
                var dr = dataGridViewEx_SvgResources.BS.Current as DataRowView;
                if (dr == null)
                    return;
                var resourceName = dr["name"].ToString();
                // The "as byte[]" cast turns DBNull into null, which this check catches.
                if (Functions.IsNullOrDBNull(dr["value"] as byte[]))
                    return;
                var svgImg = SvgDocument.Open<SvgDocument>(new MemoryStream(dr["value"] as byte[]));
                var bitmapImg = new Bitmap(svgImg.Draw());
                pictureBox_SvgImage.Image = bitmapImg;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Functions.GetFullErrorMessage(ex), "ShowCurrentSvgImage", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only Cancel stops the import; the resx update and the grid row change happen in
        /// UpdateResourceFileV2, and the preview is refreshed after.
        /// </summary>
        private void btn_Import_Click(object sender, EventArgs e)
        {
            var diag = new OpenFileDialog();
            diag.Filter = "SVG files (*.svg)|*.svg";
            DialogResult result = diag.ShowDialog();
            string filePath = diag.FileName;
            diag.Dispose();
            if (result == DialogResult.Cancel)
                return;
            UpdateResourceFileV2(filePath, GetSVGResourceFilePath());
            ShowCurrentSvgImage();
        }
        /// <summary>
        /// Keeps the assembly directory up to and including the last occurrence of the assembly
        /// name. Example: name "MyLib" and path C:\src\MyLib\bin\Debug\MyLib.dll give directory
        /// C:\src\MyLib\bin\Debug, cut to C:\src\MyLib. The name must occur in that directory for
        /// the cut to land on the project folder.
        /// </summary>
        private string GetMainProjectPath()
        {
            var controlLib2015ProjName = _assembly.GetName().Name;
            string dir = System.IO.Path.GetDirectoryName(_asmPath);
            var solRoot = new System.Collections.Generic.List<string>();
            dir = dir.Substring(0, dir.LastIndexOf(controlLib2015ProjName) + controlLib2015ProjName.Length);
            return dir;
        }
        private string GetResourcesFolderPath()
        {
            return System.IO.Path.Combine(GetMainProjectPath(), "Resources");
        }
        private string GetSVGResourceFilePath()
        {
            return System.IO.Path.Combine(GetMainProjectPath(), @"Properties\SVGResources.resx");
        }
        /// <summary>
        /// Merges new keys into a .resx: existing entries are read back as strings (null becomes
        /// ""), keys already present are never overwritten, and the whole file is rewritten with
        /// every value as its ToString text.
        /// </summary>
        public void UpdateResourceFile_V0(System.Collections.Hashtable data, string path)
        {           
            System.Collections.Hashtable currRes = new System.Collections.Hashtable();
            //Read Existing Data 
            ResXResourceReader reader = new ResXResourceReader(path);
            if (reader != null)
            {
                var enumerator = reader.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (enumerator.Value == null)
                    {
                        currRes.Add(enumerator.Key.ToString(), "");
                        continue;
                    }
                    currRes.Add(enumerator.Key.ToString(), enumerator.Value.ToString());
                }
                reader.Close();
            }
            foreach (string key in data.Keys)
            {
                if (currRes.ContainsKey(key) == false)
                {
                    string val = data[key].ToString();
                    if (val == null)
                        val = "";
                    currRes.Add(key, val);
                }
            }
            ResXResourceWriter writer = new ResXResourceWriter(path);
            foreach (string key in currRes.Keys)
            {
                writer.AddResource(key, currRes[key]);
            }
            writer.Generate();
            writer.Close();
        }

        /// <summary>
        /// Reads entries as ResXDataNode so each existing node is copied to the writer unchanged;
        /// currRes only records which names exist. A new name gets a file reference whose file name
        /// is the resource name, typed by the short SvgImageOld name.
        /// </summary>
        public void UpdateResourceFile1(string svgImagePath, string resourceFilePath)
        {
            System.Collections.Hashtable currRes = new System.Collections.Hashtable();
            //Read Existing Data 
            ResXResourceReader reader = new ResXResourceReader(resourceFilePath);
            reader.UseResXDataNodes = true;
            ResXResourceWriter writer = new ResXResourceWriter(resourceFilePath);
            System.ComponentModel.Design.ITypeResolutionService tr = null;
            if (reader != null)
            {
                var enumerator = reader.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var val = "";
                    if (enumerator.Value == null)
                    {
                        currRes.Add(enumerator.Key.ToString(), "");
                    }
                    else
                    {
                        val = ((ResXDataNode)enumerator.Value).GetValue(tr).ToString();
                        currRes.Add(enumerator.Key.ToString(), val);
                    }
                    ResXDataNode node = (System.Resources.ResXDataNode)enumerator.Value;
                    writer.AddResource(node);
                }
                reader.Close();
            }
            var resourceName = FormatResourceName(Path.GetFileNameWithoutExtension(svgImagePath));
            if (currRes.ContainsKey(resourceName) == false)
            {
                var rfRef = new ResXFileRef(resourceName, typeof(SvgImageOld).Name);
                var rdn = new ResXDataNode(resourceName, rfRef);
                writer.AddResource(rdn);
            }
            writer.Generate();
            writer.Close();
        }
        /// <summary>
        /// Builds a file-reference node for the .svg, adds it to or replaces it in the .resx
        /// entries and mirrors the change in a grid row. It writes every entry back, copies the
        /// .svg into the Resources folder after a prompt if the file is there, and registers the
        /// files in the project. Errors are shown in a message box and not rethrown.
        /// </summary>
        public void UpdateResourceFileV2(string svgImagePath, string resourceFilePath)
        {
            try
            {
                var svgFileName = Path.GetFileName(svgImagePath);
                List<System.Collections.DictionaryEntry> allAlready = new List<System.Collections.DictionaryEntry>();
                var resourceName = FormatResourceName(Path.GetFileNameWithoutExtension(svgImagePath));
                // The reference is relative to the Properties folder and carries the
                // assembly-qualified SvgImageOld type, so the resource reads back as that type.
                var fileRef = new ResXFileRef(@"..\Resources\" + svgFileName, typeof(SvgImageOld).AssemblyQualifiedName);
                var fileRefNode = new ResXDataNode(resourceName, fileRef);

                if (File.Exists(resourceFilePath))
                {
                    using (var reader = new ResXResourceReader(resourceFilePath))
                    {
                        reader.BasePath = Path.GetDirectoryName(GetSVGResourceFilePath());
                        reader.UseResXDataNodes = true;
                        allAlready = reader.Cast<System.Collections.DictionaryEntry>().ToList();
                        // DictionaryEntry is a struct, so a missing name yields an entry whose Key
                        // and Value are both null, which is what the next check tests.
                        System.Collections.DictionaryEntry entry = allAlready.Where(r => r.Key.ToString() == resourceName).FirstOrDefault();
                        if (entry.Key == null && entry.Value == null)
                        {
                            allAlready.Add(new System.Collections.DictionaryEntry() { Key = resourceName, Value = fileRefNode });
                            DataRowView drv = dataGridViewEx_SvgResources.BS.AddNew() as DataRowView;
                            // FormatResourceName has already replaced every dot, so stripping an
                            // extension leaves the name unchanged.
                            drv["name"] = Path.GetFileNameWithoutExtension(resourceName);
                            drv["value"] = (File.ReadAllBytes(svgImagePath));
                            drv.EndEdit();
                        }
                        else
                        {
                            // The old key is kept with the new node; removing and re-adding moves
                            // the entry to the end of the written list.
                            var formattedEntry = new System.Collections.DictionaryEntry() { Key = entry.Key, Value = fileRefNode };
                            allAlready.Remove(entry);
                            allAlready.Add(formattedEntry);
                            DataRowView drv = dataGridViewEx_SvgResources.BS[dataGridViewEx_SvgResources.BS.Find("name", entry.Key)] as DataRowView;
                            drv["value"] = (File.ReadAllBytes(svgImagePath));
                            drv.EndEdit();
                        }
                    }
                }
                else
                {
                    allAlready.Add(new System.Collections.DictionaryEntry() { Key = resourceName, Value = fileRefNode });
                    DataRowView drv = dataGridViewEx_SvgResources.BS.AddNew() as DataRowView;
                    drv["name"] = resourceName;
                    drv["value"] = (File.ReadAllBytes(svgImagePath));
                    drv.EndEdit();
                }
                // Commits the pending row before the file is written.
                dataGridViewEx_SvgResources.BS.EndEdit();
                using (var writer = new ResXResourceWriter(resourceFilePath))
                {
                    writer.BasePath = Path.GetDirectoryName(GetSVGResourceFilePath());

                    try
                    {
                        foreach (System.Collections.DictionaryEntry item in allAlready)
                        {
                            writer.AddResource((ResXDataNode)item.Value);
                        }
                        writer.Generate();
                        var file = Path.Combine(GetResourcesFolderPath(), svgFileName);
                        if (File.Exists(file))
                        {
                            if (MessageBoxEx.Show("Fisierul " + svgFileName + " deja exista? Doriti sa-l suprascriem?",
                                "Suprascriere!", MessageBoxButtonsEx.DaNu, System.Drawing.SystemIcons.Question) == DialogResult.No)
                            {
                                return;
                            }                            
                        }
                        File.Copy(svgImagePath, file,true);
                        AddSVGImageFileToProject(file);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(Functions.GetFullErrorMessage(ex), "UpdateResourceFileV2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // Runs on the early return after No and on errors too: the writer is
                        // closed, then the .resx is added to the project with
                        // ResXFileCodeGenerator.
                        writer.Close();
                        AddSVGResourceFileToProjectV2(GetSVGResourceFilePath(), "ResXFileCodeGenerator");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Functions.GetFullErrorMessage(ex), "UpdateResourceFileV2", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// MSBuild route: finds a loaded project whose path ends with the .csproj name,
        /// re-evaluates it and adds the .resx as an EmbeddedResource only if no item already has
        /// that full path as its evaluated include.
        /// </summary>
        private void AddSVGResourceFileToProject()
        {
            var projName = System.IO.Path.GetFileNameWithoutExtension(_asmPath) + ".csproj";
            GetSVGResourceFilePath();
            var proj = ProjectCollection.GlobalProjectCollection.LoadedProjects.FirstOrDefault(pr => pr.FullPath.EndsWith(projName));
            proj.ReevaluateIfNecessary();
            ProjectItem item = proj.Items.FirstOrDefault(i => i.EvaluatedInclude == GetSVGResourceFilePath());
            if (item == null)
            {
                proj.AddItem("EmbeddedResource", GetSVGResourceFilePath());
                proj.Save();
            }
        }
        /// <summary>
        /// DTE route: adds the file to the project named after the assembly file, sets its
        /// CustomTool when one is given and saves. Any error only shows its message.
        /// </summary>
        private void AddSVGResourceFileToProjectV2(string resourcePath, string customTool = null)
        {
            try
            {
                var projName = Path.GetFileNameWithoutExtension(_asmPath) + ".csproj";
                var dte = EnvDteExtensions.GetCurrentDTE();
                var proj = dte.GetProject(projName);
                var projItem = proj.ProjectItems.AddFromFile(resourcePath);
                if (!customTool.IsNullOrEmpty())
                {
                    projItem.Properties.Item("CustomTool").Value = customTool;
                }
                proj.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Besides adding the copied .svg, this reruns the custom tool of SVGResources.resx so its
        /// generated code picks up the new entry.
        /// </summary>
        private void AddSVGImageFileToProject(string resourcePath)
        {
            try
            {
                var projName = Path.GetFileNameWithoutExtension(_asmPath) + ".csproj";
                var dte = EnvDteExtensions.GetCurrentDTE();
                var proj = dte.GetProject(projName);
                var projItem = proj.ProjectItems.AddFromFile(resourcePath);
                proj.Save();
                var prjItem = dte.Solution.FindProjectItem(GetSVGResourceFilePath());
                VSLangProj.VSProjectItem vsprojItem = prjItem.Object as VSLangProj.VSProjectItem;
                vsprojItem.RunCustomTool();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Turns a file name into a resource name: diacritics are replaced, '-', '.' and ' ' become
        /// '_', and a leading digit gets a '_' prefix. Example: "3d.arrow" gives "3d_arrow", then
        /// "_3d_arrow". Empty input returns at once, which also keeps str[0] from running on an
        /// empty string.
        /// </summary>
        private string FormatResourceName(string resourceName)
        {
            if (resourceName.IsNullOrEmpty())
                return resourceName;
            char[] anyOf = new char[] { '-', '.', ' ' };
            string str = string.Join("_", Functions.ReplaceDiacritics(resourceName).Split(anyOf, StringSplitOptions.None));
            if (char.IsDigit(str[0]))
                str = "_" + str;
            return str;
        }

        private void dataGridViewEx_SvgResources_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header rows have index -1, so only a double-click on a data row sets OK and closes
            // the modal dialog.
            if (e.RowIndex >= 0)
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// The OK button already carries DialogResult.OK; this click also registers the .resx with
        /// ResXFileCodeGenerator before the dialog closes.
        /// </summary>
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            AddSVGResourceFileToProjectV2(GetSVGResourceFilePath(), "ResXFileCodeGenerator");
        }
    }
}
