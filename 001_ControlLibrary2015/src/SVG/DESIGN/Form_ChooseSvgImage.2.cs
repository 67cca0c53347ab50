/*
 * A design-time dialog that lists the byte-array entries of the project's
 * Properties\SVGResources.resx, previews the selected entry as a bitmap, and imports new .svg
 * files into that resx. The constructor works out the project folder from the assembly path and
 * name, loads the entries into a DataTable bound to the grid, hooks PositionChanged on the grid's
 * BS, and then moves to the row matching the incoming image. Both row entry and position changes
 * call ShowCurrentSvgImage, which renders the current row's bytes with SvgDocument; after the
 * dialog closes, the SvgImage property hands back those bytes. Import rewrites the resx through
 * UpdateResourceFileV2, adds or updates the grid row, and copies the file into the Resources
 * folder. Every file path comes from GetMainProjectPath.
 */
using Svg;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace ControlLibrary2015.SVG.DESIGN
{
    public partial class Form_ChooseSvgImage : Form
    {
        private ResourceManager _rm;
        /// <summary>
        /// Set by the constructor and read by GetMainProjectPath: the assembly supplies the project
        /// name, and _asmPath supplies the folder to cut it from.
        /// </summary>
        private Assembly _assembly;
        private string _asmPath;

        public Form_ChooseSvgImage(SvgImage svgImage, Assembly assembly, string asmPath)
        {
            // Runs first so the label and grid exist before they are used below.
            this.InitializeComponent();

            _assembly = assembly;
            _asmPath = asmPath;

            // Shows which resx file the list is read from.
            lbl_AssemblyInfo.Text = GetSVGResourceFilePath();

            // If loading fails, the dialog is marked cancelled, but the constructor goes on.
            if (!LoadSvgImages())
            {
                DialogResult = DialogResult.Cancel;
            }

            // Hooked after LoadSvgImages has set the grid's DataSource.
            dataGridViewEx_SvgResources.BS.PositionChanged += new EventHandler(BS_PositionChanged);

            if (!svgImage.IsNullOrDBNull())
            {
                // Looks for a row whose "value" matches svgImage. When none matches, pos is
                // negative and the current row stays as it is.
                int pos = dataGridViewEx_SvgResources.BS.Find("value", svgImage);
                if (pos >= 0)
                {
                    dataGridViewEx_SvgResources.BS.Position = pos;
                }
            }
        }

        private void BS_PositionChanged(object sender, EventArgs e)
        {
            ShowCurrentSvgImage();
        }

        /// <summary>
        /// Bytes of the current row. The "(none)" row holds DBNull, and DBNull as byte[] gives
        /// null; the property also returns null when BS is null or empty, because a null count
        /// compared with 0 is false.
        /// </summary>
        public byte[] SvgImage
        {
            get
            {
                if (dataGridViewEx_SvgResources.BS?.Count > 0)
                {
                    DataRowView currentRow = dataGridViewEx_SvgResources.BS.Current as DataRowView;

                    return currentRow["value"] as byte[];
                }
                else
                {
                    return null;
                }
            }
        }

        private bool LoadSvgImages()
        {
            try
            {
                // The table has a text column "name" and a byte[] column "value". The first row,
                // "(none)", lets the user pick no image.
                DataTable dt_Images = new DataTable();
                dt_Images.Columns.Add("name");
                dt_Images.Columns.Add("value", typeof(byte[]));

                dt_Images.Rows.Add(new object[] { "(none)", null });

                using (ResXResourceReader sameProjectReader = new ResXResourceReader(GetSVGResourceFilePath()))
                {
                    // change base path in order to obtain correct path for embedded images
                    sameProjectReader.BasePath = Path.GetDirectoryName(GetSVGResourceFilePath());

                    // Only entries whose value is a byte[] become rows, so strings and other
                    // resource types in the resx are skipped.
                    foreach (DictionaryEntry item in sameProjectReader)
                    {
                        if (item.Value.GetType() == typeof(byte[]))
                        {
                            dt_Images.Rows.Add(new object[] { item.Key, item.Value as byte[] });
                        }
                    }
                }

                // The empty DataMember binds to the table itself.
                BindingSource bsImages = new BindingSource(dt_Images, "");

                dataGridViewEx_SvgResources.DataSource = bsImages;

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing resx, shows the expected path and the exception
                // text, then returns false.
                MessageBox.Show("Trebuie sa creezi un fisier de resurse numit SVGResources.resx in " + GetSVGResourceFilePath() + "!" + Environment.NewLine +
                    "Sau poate ai alta problema explicata mai jos!" + Environment.NewLine + ex.Message);
                return false;
            }
        }

        private void dataGridViewEx_SvgResources_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            ShowCurrentSvgImage();
        }

        /// <summary>
        /// The picture is cleared first, so a row without bytes or a failed render leaves it empty.
        /// </summary>
        private void ShowCurrentSvgImage()
        {
            try
            {
                pictureBox_SvgImage.Image = null;

                DataRowView currentRow = dataGridViewEx_SvgResources.BS.Current as DataRowView;

                if (currentRow == null)
                {
                    return;
                }

                // Rows without image bytes, such as "(none)", stop here.
                if ((currentRow["value"] as byte[]).IsNullOrDBNull())
                {
                    return;
                }

                // SvgDocument.Draw renders at the document's own size, and the result is copied
                // into a new Bitmap for the picture box.
                SvgDocument hiRes = SvgDocument.Open<SvgDocument>(new MemoryStream((currentRow["value"] as byte[])));
                Bitmap render = new Bitmap(hiRes.Draw());
                pictureBox_SvgImage.Image = render;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetFullErrorMessage(), "ShowCurrentSvgImage",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Import_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "SVG files (*.svg)|*.svg";

            DialogResult dr = ofd.ShowDialog();

            // FileName is read before the dialog is disposed. Only Cancel is treated as an abort.
            string resourceImportFile = ofd.FileName;

            ofd.Dispose();

            if (dr == DialogResult.Cancel)
            {
                return;
            }

            UpdateResourceFileV2(resourceImportFile, GetSVGResourceFilePath());

            // Redraws, since the import may have added or changed grid rows.
            ShowCurrentSvgImage();
        }

        /// <summary>
        /// Cuts the assembly's directory just after the last occurrence of the assembly name. For
        /// example, C:\src\MyLib\bin\Debug\MyLib.dll with name MyLib has directory
        /// C:\src\MyLib\bin\Debug and yields C:\src\MyLib.
        /// </summary>
        private string GetMainProjectPath()
        {
            string asmFullPath = Path.GetDirectoryName(_asmPath);

            string projectName = _assembly.GetName().Name;

            asmFullPath = asmFullPath.Substring(0, asmFullPath.LastIndexOf(projectName) + projectName.Length);

            return asmFullPath;
        }

        /// <summary>
        /// Imported .svg files are copied here, and the ..\Resources\ file references written by
        /// UpdateResourceFileV2 point here.
        /// </summary>
        private string GetResourcesFolderPath()
        {
            string asmFullPath = GetMainProjectPath();

            return Path.Combine(asmFullPath, "Resources");
        }

        /// <summary>
        /// The directory of this path is also used as BasePath, so relative file references in the
        /// resx resolve from the Properties folder.
        /// </summary>
        private string GetSVGResourceFilePath()
        {
            string asmFullPath = GetMainProjectPath();

            string resourcesFullPath = Path.Combine(asmFullPath, "Properties\\SVGResources.resx");

            return resourcesFullPath;
        }

        /// <summary>
        /// Merges data into the resx at path: existing keys keep their values, only new keys are
        /// added, and every value is written back as its ToString text (null becomes "").
        /// </summary>
        public void UpdateResourceFile_V0(Hashtable data, string path)
        {
            Hashtable resourceEntries = new Hashtable();

            ResXResourceReader reader = new ResXResourceReader(path);

            if (reader != null)
            {
                foreach (DictionaryEntry d in reader)
                {
                    if (d.Value == null)
                        resourceEntries.Add(d.Key.ToString(), "");
                    else
                        resourceEntries.Add(d.Key.ToString(), d.Value.ToString());
                }
                // The reader is closed before a writer opens the same file.
                reader.Close();
            }

            foreach (string key in data.Keys)
            {
                if (!resourceEntries.ContainsKey(key))
                {
                    string value = data[key].ToString();
                    if (value == null)
                        value = "";
                    resourceEntries.Add(key, value);
                }
            }


            ResXResourceWriter resourceWriter = new ResXResourceWriter(path);

            foreach (string key in resourceEntries.Keys)
                resourceWriter.AddResource(key, resourceEntries[key]);

            resourceWriter.Generate();

            resourceWriter.Close();
        }

        /// <summary>
        /// Copies every existing node into a writer on the same file. It then adds a file-reference
        /// node named by FormatResourceName when that key is missing; the reference's file name is
        /// the resource name itself, and its type is "Byte[]".
        /// </summary>
        public void UpdateResourceFile1(string svgImagePath, string resourceFilePath)
        {
            Hashtable resourceEntries = new Hashtable();

            ResXResourceReader reader = new ResXResourceReader(resourceFilePath);

            // The reader yields ResXDataNode values, which can be passed straight to the writer;
            // GetValue below resolves each one only to record its text.
            reader.UseResXDataNodes = true;

            ResXResourceWriter resourceWriter = new ResXResourceWriter(resourceFilePath);

            ITypeResolutionService typeres = null;

            if (reader != null)
            {
                foreach (DictionaryEntry d in reader)
                {
                    string value = "";

                    if (d.Value == null)
                        resourceEntries.Add(d.Key.ToString(), "");
                    else
                    {
                        value = (((ResXDataNode)d.Value).GetValue(typeres).ToString());
                        resourceEntries.Add(d.Key.ToString(), value);
                    }

                    ResXDataNode newValue = (ResXDataNode)d.Value;

                    resourceWriter.AddResource(newValue);

                }

                reader.Close();
            }

            string newResourceName = FormatResourceName(Path.GetFileNameWithoutExtension(svgImagePath));

            if (!resourceEntries.ContainsKey(newResourceName))
            {
                ResXFileRef fileRef = new ResXFileRef(newResourceName, typeof(byte[]).Name);
                ResXDataNode newNode = new ResXDataNode(newResourceName, fileRef);

                resourceWriter.AddResource(newNode);
            }

            resourceWriter.Generate();

            resourceWriter.Close();
        }

        /// <summary>
        /// Adds or replaces the resx entry for svgImagePath as a file reference, mirrors the change
        /// in the grid, rewrites the resx and copies the file into Resources.
        /// </summary>
        public void UpdateResourceFileV2(string svgImagePath, string resourceFilePath)
        {
            try
            {
                string fileName = Path.GetFileName(svgImagePath);

                string resourceName = FormatResourceName(Path.GetFileNameWithoutExtension(svgImagePath));

                // For example, C:\img\my-icon 2.svg gives resourceName "my_icon_2" and the
                // reference ..\Resources\my-icon 2.svg, relative to Properties. The reference is
                // typed with byte[]'s assembly-qualified name, so it loads as bytes.
                ResXFileRef fileRef = new ResXFileRef(@"..\Resources\" + fileName, typeof(byte[]).AssemblyQualifiedName);
                ResXDataNode newNode = new ResXDataNode(resourceName, fileRef);

                List<DictionaryEntry> resourceEntries = new List<DictionaryEntry>();

                using (ResXResourceReader sameProjectReader = new ResXResourceReader(resourceFilePath))
                {
                    // change base path in order to obtain correct path for embedded images
                    sameProjectReader.BasePath = Path.GetDirectoryName(GetSVGResourceFilePath());
                    // Existing entries, including file references, stay as data nodes and are
                    // written back unchanged instead of being loaded.
                    sameProjectReader.UseResXDataNodes = true;

                    resourceEntries = sameProjectReader.Cast<DictionaryEntry>().ToList();

                    // DictionaryEntry is a struct, so when nothing matches, FirstOrDefault returns
                    // an entry whose Key and Value are both null; that is the "not found" test.
                    var q = resourceEntries.Where(r => r.Key.ToString() == resourceName).FirstOrDefault();
                    if (q.Key == null && q.Value == null)
                    {
                        resourceEntries.Add(new DictionaryEntry() { Key = resourceName, Value = newNode });

                        DataRowView drV = dataGridViewEx_SvgResources.BS.AddNew() as DataRowView;
                        // resourceName has no dots left after FormatResourceName, so this returns
                        // it unchanged.
                        drV["name"] = Path.GetFileNameWithoutExtension(resourceName);
                        drV["value"] = File.ReadAllBytes(svgImagePath);
                        drV.EndEdit();
                    }
                    else
                    {
                        DictionaryEntry deNew = new DictionaryEntry
                        {
                            Key = q.Key,
                            Value = newNode
                        };

                        resourceEntries.Remove(q);
                        resourceEntries.Add(deNew);

                        // The row is found by the resx key. If no row has that name, Find gives
                        // -1, the indexer throws, and the outer catch reports it.
                        DataRowView drV = dataGridViewEx_SvgResources.BS[dataGridViewEx_SvgResources.BS.Find("name", q.Key)] as DataRowView;
                        drV["value"] = File.ReadAllBytes(svgImagePath);
                        drV.EndEdit();
                    }
                }

                dataGridViewEx_SvgResources.BS.EndEdit();

                ResXResourceWriter sameProjecWriter = new ResXResourceWriter(resourceFilePath);

                // change base path in order to obtain correct path for embedded images
                sameProjecWriter.BasePath = Path.GetDirectoryName(GetSVGResourceFilePath());

                try
                {
                    foreach (DictionaryEntry item in resourceEntries)
                    {
                        // Every value here is a ResXDataNode: read ones because of
                        // UseResXDataNodes, and the new one from newNode.
                        sameProjecWriter.AddResource((ResXDataNode)item.Value);
                    }

                    sameProjecWriter.Generate();
                    // Runs only after Generate succeeds, and overwrites any file of the same name
                    // in Resources.
                    File.Copy(svgImagePath, Path.Combine(GetResourcesFolderPath(), fileName), true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.GetFullErrorMessage(), "UpdateResourceFileV2",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    sameProjecWriter.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetFullErrorMessage(), "UpdateResourceFileV2",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Splits on '-', '.' and ' ', joins the parts with '_', and prefixes '_' when the result
        /// starts with a digit. For example, "2 big-icon" becomes "2_big_icon" and then
        /// "_2_big_icon". The name is returned as is when IsNullOrEmpty holds.
        /// </summary>
        private string FormatResourceName(string resourceName)
        {
            if (resourceName.IsNullOrEmpty())
                return resourceName;

            char[] resourceNameChars = new char[] { '-', '.', ' ' };

            string formattedResourceName = string.Join("_", resourceName.ReplaceDiacritics().Split(resourceNameChars));

            if (Char.IsDigit(formattedResourceName[0]))
            {
                formattedResourceName = "_" + formattedResourceName;
            }

            return formattedResourceName;
        }

        private void dataGridViewEx_SvgResources_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex is -1 for the header row, so double-clicking the header does not close the
            // dialog. Setting OK closes the modal dialog with the current row chosen.
            if (e.RowIndex >= 0)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
