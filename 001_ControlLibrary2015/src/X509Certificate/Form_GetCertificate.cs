/*
 * Lets the user pick a signing certificate from the current user's personal certificate store.
 * GetCertificateList scans the store and wraps each accepted certificate in an X509Certificate2Ex
 * flagged as hardware-backed or not. GetCertificate either returns the only hardware certificate
 * directly or opens this form as a modal dialog. Inside the form, RefreshCertificateList copies
 * the list into a DataTable bound to the grid, the search box filters that table's default view,
 * and cell formatting colours rows by validity and origin. After the dialog closes with OK,
 * SelectedCertificate maps the chosen row back to its certificate by serial number.
 */
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.TextBoxes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ControlLibrary2015;

namespace ControlLibrary2015.X509Certificate
{
    public partial class Form_GetCertificate : Form
    {
        /// <summary>
        /// The list currently shown in the grid; SelectedCertificate searches it, so it must stay
        /// in step with the rows of dtCertificate.
        /// </summary>
        private List<X509Certificate2Ex> _certificates;
        /// <summary>
        /// Backing table for the grid; its DefaultView carries the search filter, so rows hidden by
        /// a filter still exist here and still count in Rows.Count.
        /// </summary>
        private System.Data.DataTable dtCertificate;
        private bool _includeCodeSigningCertificates;

        /// <summary>
        /// The table schema must be built before RefreshCertificateList fills it, and the
        /// "certificat" column must keep that name because the grid's text column binds to it by
        /// DataPropertyName. The checkbox starts from the saved setting, which is the same setting
        /// GetCertificateList reads.
        /// </summary>
        public Form_GetCertificate(List<X509Certificate2Ex> certificates, bool includeCodeSigningCertificates = false)
        {
            this.InitializeComponent();

            this.dtCertificate = new System.Data.DataTable();
            this.dtCertificate.Columns.Add("serial_number", typeof(string));
            this.dtCertificate.Columns.Add("certificat", typeof(string));
            this.dtCertificate.Columns.Add("valid", typeof(bool));
            this.dtCertificate.Columns.Add("isHardware", typeof(bool));
            this.dtCertificate.Columns.Add("isUnidentified", typeof(bool));

            this.chk_ShowSoftwareCertificates.Checked = CertificateSettings.ShowSoftwareCertificates;
            this.helpProvider.HelpNamespace = Functions.GetHelpNamespace();

            this._includeCodeSigningCertificates = includeCodeSigningCertificates;
            this.RefreshCertificateList(certificates, null);
        }

        /// <summary>
        /// Rebuilds every row from the given list and preselects the row whose serial number equals
        /// the last used certificate; if several match, the last one wins, and with no match the
        /// first row is selected. An exception while building rows is shown to the user, and
        /// binding continues with whatever rows were added so far.
        /// </summary>
        private void RefreshCertificateList(List<X509Certificate2Ex> certificates, X509Certificate2Ex initialCertificate = null)
        {
            this._certificates = certificates;
            this.dtCertificate.Rows.Clear();
            int pos = 0;
            int selectedIndex = 0;
            try
            {
                string certificateInfo;
                foreach (X509Certificate2Ex c in this._certificates)
                {
                    // For example, a certificate valid from 1 March 2023 at 09:30 gives a third
                    // line beginning "Valid between: 01.03.2023 09:30 - ".
                    certificateInfo = "Name: " + Functions.CertificateFriendlyName(c.SelectedCertificate).Trim() + Environment.NewLine
                        + "Issuer: " + Functions.CertificateIssuerFriendlyName(c.SelectedCertificate).Trim() + Environment.NewLine
                        + "Valid between: " + c.SelectedCertificate.NotBefore.ToString("dd.MM.yyyy HH:mm") + " - " + c.SelectedCertificate.NotAfter.ToString("dd.MM.yyyy HH:mm");
                    // Certificates not flagged as hardware devices get an extra fourth line in
                    // their description.
                    if (!c.IsHardwareDevice)
                    {
                        certificateInfo += Environment.NewLine + "certificat fara token fizic";
                    }
                      
                    // Values must follow the column order set in the constructor: serial number,
                    // description, validity, hardware flag, unidentified flag.
                    this.dtCertificate.Rows.Add(new object[] {
                            c.SelectedCertificate?.SerialNumber.ToString(),
                            certificateInfo,
                            Functions.IsValid(c.SelectedCertificate),
                            c.IsHardwareDevice,
                            c.IsUnidentified
                    });
                    // This compares the serial-number string with the stored setting, so the
                    // selection works only if the setting holds the same serial-number text.
                    if (CertificateSettings.LastUsedCertificate == (c.SelectedCertificate?.SerialNumber))
                    {
                        selectedIndex = pos;
                    }
                    pos++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "RefreshCertificateList");
            }

            this.extendedDataGridView_Certificate.AutoGenerateColumns = false;
            // A new BindingSource is created on each refresh, so the position is set after
            // binding; otherwise it would reset to the first row.
            this.extendedDataGridView_Certificate.DataSource = new System.Windows.Forms.BindingSource(dtCertificate, "");
            this.extendedDataGridView_Certificate.BS.Position = selectedIndex;
            // With no rows, the info label takes the place of both the grid and the search box,
            // and the select button is disabled below.
            this.lbl_Info.Visible = this.extendedDataGridView_Certificate.BS.Count == 0;
            this.extendedDataGridView_Certificate.Visible = this.extendedDataGridView_Certificate.BS.Count != 0;
            this.txt_CautaCertificat.Visible = this.extendedDataGridView_Certificate.BS.Count != 0;
            this.extendedDataGridView_Certificate.ShowHideScrollBarHelperColumn();
            this.btn_SelectCertificate.Enabled = this.dtCertificate.Rows.Count > 0;
        }
        
        /// <summary>
        /// Returns null when no row is current. Otherwise it finds the list entry whose
        /// serial-number string equals the row's; SingleOrDefault throws if two entries share that
        /// serial number.
        /// </summary>
        public X509Certificate2Ex SelectedCertificate
        {
            get
            {
                DataRowView drvCertificat = this.extendedDataGridView_Certificate.BS.Current as DataRowView;
                if (drvCertificat == null) { return null; }

                return this._certificates.Where(c => c.SelectedCertificate?.SerialNumber.ToString() == drvCertificat["serial_number"].ToString()).SingleOrDefault();
            }
        }
                       
        /// <summary>
        /// showPasswordDialog is set to true first and is cleared only when the user cancels, so
        /// callers can tell a cancel apart from a failure. Any exception is shown in a message box
        /// and null is returned.
        /// </summary>
        public static X509Certificate2Ex GetCertificate(bool forceShowWindow, ref bool showPasswordDialog, bool includeCodeSigningCertificates = false)
        {
            showPasswordDialog = true;
            List<X509Certificate2Ex> certificates = GetCertificateList(includeCodeSigningCertificates);
            X509Certificate2Ex ret = null;
            try
            {
                // Example: one hardware certificate plus three software ones returns the hardware
                // one with no window; two hardware certificates, or forceShowWindow set to true,
                // always opens the dialog.
                if (certificates.Where(c => c.IsHardwareDevice).Count() == 1 && !forceShowWindow)
                {
                    ret = certificates.Where(c => c.IsHardwareDevice).SingleOrDefault();
                }
                else
                {
                    DialogResult dlgResult = System.Windows.Forms.DialogResult.None;
                    Form_GetCertificate frmGetCertificate = null;
                    Form openForm = null;
                    if (Application.OpenForms.Count > 0)
                    {
                        openForm = Application.OpenForms[0];
                    }
                    // Invoke runs the form's creation and ShowDialog on the first open form's
                    // thread and makes that form the owner, so the dialog is modal to the existing
                    // UI even when this method is called from another thread.
                    if (openForm != null)
                    {
                        openForm.Invoke(
                            (Action)(() =>
                            {
                                frmGetCertificate = new Form_GetCertificate(certificates, includeCodeSigningCertificates);
                                dlgResult = frmGetCertificate.ShowDialog(openForm);
                            }));
                    }
                    else
                    {
                        frmGetCertificate = new Form_GetCertificate(certificates, includeCodeSigningCertificates);
                        dlgResult = frmGetCertificate.ShowDialog();
                    }
                    // Any result other than Cancel, including closing through OK, reads the grid
                    // selection before the form is disposed.
                    if (dlgResult == DialogResult.Cancel)
                    {
                        ret = null;
                        showPasswordDialog = false;
                    }
                    else
                    {
                        ret = frmGetCertificate.SelectedCertificate;
                    }
                    frmGetCertificate.Dispose();
                }
            } 
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GetCertificate");
            }
            return ret;
        }

        /// <summary>
        /// Maps lowercase fragments of an issuer name to an OID string searched for in a
        /// certificate extension. An empty value means every certificate from that issuer counts as
        /// hardware without checking its extensions.
        /// </summary>
        private static Dictionary<string, string> digitalCertficatesIssuers = new Dictionary<string, string>()
        {
                { "certsign", "1.3.6.1.4.1.25017.3.1.3.2.1" },
                { "digisign", "" },
                { "alfasign", "" },
                { "trans sped", "1.3.6.1.4.1.39965.4.1.1" }
        };

        /// <summary>
        /// Returns only certificates that have a private key and pass Functions.IsValid, after
        /// skipping the excluded issuers. Known issuers are always added; others are added as
        /// hardware when their RSA key sits in a hardware CSP, or as unidentified software
        /// certificates only while the ShowSoftwareCertificates setting is on.
        /// </summary>
        public static List<X509Certificate2Ex> GetCertificateList(bool includeCodeSigningCertificates = false)
        {
            List<X509Certificate2Ex> ret = new List<X509Certificate2Ex>();
            X509Store store = null;
            try
            {
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.OpenExistingOnly);
                int nAdded = 0;
                RSACryptoServiceProvider rsa = null;
                bool toBeAdded = false;
                bool isHardware = true;
                bool isUnidentified = false;
                foreach (X509Certificate2 c in store.Certificates)
                {
                    // isUnidentified is reset for each certificate; isHardware needs no reset
                    // because every branch that sets toBeAdded also sets it.
                    isUnidentified = false;
                    if (c.Issuer.ToLower() == "cn=localhost") { continue; }
                    if (c.Issuer.ToLower() == "cn=me") { continue; }
                    if (c.Issuer.Contains("DO_NOT_TRUST")) { continue; }
                    // Issuers containing "Code Signing" are skipped unless the caller asks for
                    // them; the test is case-sensitive.
                    if (!c.Issuer.Contains("Code Signing") || includeCodeSigningCertificates)
                    {
                        toBeAdded = false;
                        if (c.HasPrivateKey && Functions.IsValid(c))
                        {
                            try
                            {
                                // Matching is a substring test on the lowercased issuer name, and
                                // the first dictionary entry that matches wins. With no match,
                                // FirstOrDefault yields a default KeyValuePair whose Key is null,
                                // which sends the certificate to the CSP check.
                                string issuer = digitalCertficatesIssuers?
                                    .Where(a => c.IssuerName.Name.ToLower().Contains(a.Key))?
                                    .FirstOrDefault().Key;

                                if (!String.IsNullOrEmpty(issuer))
                                {
                                    toBeAdded = true;
                                    isHardware = true;
                                    if (!String.IsNullOrEmpty(digitalCertficatesIssuers[issuer]))
                                    {
                                        foreach (X509Extension ext in c.Extensions)
                                        {
                                            if (!Functions.IsNullOrEmpty(ext.Oid) && !String.IsNullOrEmpty(ext.Oid.Value) && ext.Oid.Value.Equals("2.5.29.32")
                                                && ext.Format(false).Contains(digitalCertficatesIssuers[issuer]))
                                            {
                                                isHardware = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    rsa = null;
                                    try
                                    {
                                        // The cast throws when the private key is not an
                                        // RSACryptoServiceProvider; the error is logged and rsa
                                        // stays null, so the certificate falls to the software
                                        // branch.
                                        rsa = (RSACryptoServiceProvider)c.PrivateKey;
                                    }
                                    catch (Exception ex)
                                    {
                                        Functions.AddToLogAsync("Eroare citire certificat " + Functions.CertificateFriendlyName(c) + Environment.NewLine + ex.Message);
                                    }
                                    if (rsa != null && rsa.CspKeyContainerInfo.HardwareDevice)
                                    {
                                        toBeAdded = true;
                                        isHardware = true;
                                    }
                                    else if (CertificateSettings.ShowSoftwareCertificates)
                                    {
                                        isUnidentified = true;
                                        toBeAdded = true;
                                        isHardware = false;
                                    }
                                }                                

                                if (toBeAdded)
                                {
                                    ret.Add(new X509Certificate2Ex()
                                    {
                                        SelectedCertificate = c,
                                        IsHardwareDevice = isHardware,
                                        IsUnidentified = isUnidentified
                                    });
                                }
                            } 
                            catch (Exception ex)
                            {
                                // A failure on one certificate is logged and skipped, and the scan
                                // goes on with the next one.
                                Functions.AddToLogAsync("Eroare citire certificat " + Functions.CertificateFriendlyName(c) + Environment.NewLine + Functions.GetFullErrorMessage(ex, true));
                            }
                            nAdded++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GetCertificateList");
            }
            finally
            {
                // The store is closed whether or not the scan failed. A failure to open it is
                // shown to the user and yields an empty list.
                if (store != null) { store.Close(); }
            }

            return ret;
        }

        
        /// <summary>
        /// Also wired to the checkbox's Click event. The setting must be saved before rescanning
        /// because GetCertificateList reads it rather than the checkbox.
        /// </summary>
        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            CertificateSettings.ShowSoftwareCertificates = this.chk_ShowSoftwareCertificates.Checked;
            this.RefreshCertificateList(GetCertificateList(this._includeCodeSigningCertificates));
        }
        /// <summary>
        /// Empty text clears the filter. Otherwise the trimmed text is wrapped in a LIKE pattern,
        /// and single quotes are doubled so the filter expression stays valid: typing O'Neil gives
        /// "certificat like '%O''Neil%'".
        /// </summary>
        private void txt_CautaCertificat_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.txt_CautaCertificat.Text == String.Empty)
            {
                this.dtCertificate.DefaultView.RowFilter = "";
                return;
            }

            this.dtCertificate.DefaultView.RowFilter = "certificat like '%" + this.txt_CautaCertificat.Text.Trim().Replace("'", "''") + "%'";
        }

        private void extendedDataGridView_Certificate_RequestCustomColor(CustomColorEventArgs e)
        {
        }

        /// <summary>
        /// Colours follow a fixed priority: invalid rows crimson, then unidentified rows chocolate,
        /// then software rows black, while valid hardware rows keep the default style. The
        /// selection colour is set to match so the colour stays visible when the row is selected.
        /// </summary>
        private void extendedDataGridView_Certificate_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataRowView drvCertificat = this.extendedDataGridView_Certificate.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if(!Functions.ParseBoolObject(drvCertificat["valid"]))
            { 
                e.CellStyle.ForeColor = Color.Crimson;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
                return;
            }
            if (Functions.ParseBoolObject(drvCertificat["isUnidentified"]))
            {
                e.CellStyle.ForeColor = Color.Chocolate;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
                return;
            }
            if (!Functions.ParseBoolObject(drvCertificat["isHardware"]))
            {
                e.CellStyle.ForeColor = Color.Black;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
                return;
            }
        }

        /// <summary>
        /// Setting DialogResult to OK closes the modal dialog, and that happens only when a current
        /// row exists and is still valid. With no current row, the message depends on whether the
        /// table holds any rows at all.
        /// </summary>
        private void btn_SelectCertificate_Click(object sender, EventArgs e)
        {
            DataRowView drvCertificat = this.extendedDataGridView_Certificate.BS.Current as DataRowView;
            if (drvCertificat == null)
            {
                if (this.dtCertificate.Rows.Count > 0)
                {
                    MessageBox.Show("Nu ati ales certificatul.", "Atentie", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Asigurati-va ca token-ul este conectat la calculator si apoi apasati pe butonul 'Actualizeaza'.", "Atentie", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }
            if (!Functions.ParseBoolObject(drvCertificat["valid"]))
            {
                MessageBox.Show("Nu puteti alege un certificat a carui perioada de valabilitate a expirat.", "Atentie", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.DialogResult = DialogResult.OK;
        }
    }
}
