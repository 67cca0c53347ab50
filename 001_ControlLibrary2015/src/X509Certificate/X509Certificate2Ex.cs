/*
 * Wraps a selected X509Certificate2 with smart-card settings (card type, index, PIN) that are
 * stored per certificate serial number in the certificate settings XML file. Assigning
 * SelectedCertificate resets these fields and reloads any saved entry. SetPIN passes the PIN to
 * csp.SetPinForPrivateKey and saves the outcome. ValidateCertificate asks for the PIN through
 * Form_GetPin when none is set, when showing is forced, or when applying it fails. GetCertificate
 * first lets the user pick a certificate through Form_GetCertificate. The pinIsSet flag makes
 * SetPIN return early after a successful call.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using ControlLibrary2015.X509Certificate;
using ControlLibrary2015;

namespace ControlLibrary2015.X509Certificate
{
	public class X509Certificate2Ex
	{
		public string CertificateType { get; set; } = "oberthur";
		public int CertificateIndex { get; set; }
		private X509Certificate2 _selectedCertificate;
		private bool pinIsSet;
		public bool IsHardwareDevice { get; set; } = false;
        public bool IsUnidentified { get; set; } = false;
		

		/// <summary>
		/// Resets type, index and PIN to their defaults, then overwrites them from a saved
		/// Certificate entry whose SerialNumber matches.
		/// </summary>
		private void LoadFromSettings()
		{
			CertificateType = "oberthur";
			CertificateIndex = 0;
			Pin = null;
			pinIsSet = false;
			ControlLibrary2015.Xml.XmlSettings xmlSettings = new ControlLibrary2015.Xml.XmlSettings(CertificateSettings.SettingsFileName, "settings");
			var nodeList = xmlSettings.GetNodes("Certificate");
			foreach (System.Xml.XmlNode node in nodeList)
			{
				// With a null SelectedCertificate, as after Reset, only an entry lacking a
				// SerialNumber child matches. When several entries match, the last one wins, and a
				// missing CertificateType child leaves the type null.
				if (node["SerialNumber"]?.InnerText == this.SelectedCertificate?.SerialNumber)
				{
					CertificateType = node["CertificateType"]?.InnerText;
					// A missing CertificateIndex child falls back to 0, while non-numeric text
					// makes int.Parse throw FormatException.
					CertificateIndex = int.Parse(node["CertificateIndex"]?.InnerText ?? "0");
					Pin = Functions.DecodeString(node["Pin"]?.InnerText, CertificateSettings.CertificateSecret);
				}
			}
		}

		private void SaveSettings()
		{
			ControlLibrary2015.Xml.XmlSettings xmlSettings = new ControlLibrary2015.Xml.XmlSettings(CertificateSettings.SettingsFileName, "settings");
			var nodeList = xmlSettings.GetNodes("Certificate");
			foreach (System.Xml.XmlNode node in nodeList)
			{
				if (node["SerialNumber"]?.InnerText == this.SelectedCertificate?.SerialNumber)
				{
					Functions.SetChildNodeValue(node, "CertificateType", CertificateType);
					Functions.SetChildNodeValue(node, "CertificateIndex", this.CertificateIndex.ToString());
					Functions.SetChildNodeValue(node, "Pin", Functions.EncodeString(Pin, CertificateSettings.CertificateSecret));
					xmlSettings.Save();

					// Stops at the first matching entry, so no new entry is appended for a serial
					// that already has one.
					return;
				}
			}

			// No entry exists for this serial yet, so a Certificate element is built from
			// concatenated markup and appended to the document root.
			System.Xml.XmlNode newNode = xmlSettings.XmlDocument.CreateNode(System.Xml.XmlNodeType.Element, "Certificate", "");

			newNode.InnerXml = "<SerialNumber>" + this.SelectedCertificate?.SerialNumber + "</SerialNumber>";
			newNode.InnerXml += Environment.NewLine + "<CertificateType>" + CertificateType + "</CertificateType>";
			newNode.InnerXml += Environment.NewLine + "<CertificateIndex>" + this.CertificateIndex + "</CertificateIndex>";
			newNode.InnerXml += Environment.NewLine + "<Pin>" + Functions.EncodeString(Pin, CertificateSettings.CertificateSecret) + "</Pin>";
						
			xmlSettings.XmlDocument.DocumentElement.AppendChild(newNode);
			xmlSettings.Save();
		}

		public X509Certificate2 SelectedCertificate
		{
			get
			{
				return _selectedCertificate;
			}
			set
			{
				_selectedCertificate = value;
				// Any PIN, type and index held in memory are discarded here and replaced by the
				// saved entry or the defaults.
				LoadFromSettings();
			}
		}

		public string Pin { get; set; }

		/// <summary>
		/// A null Pin is not string.Empty, so a hardware certificate with no loaded PIN still
		/// counts as valid.
		/// </summary>
		public bool IsValid
		{
			get
			{
				// daca selelct cert nu e null
				//daca is hardware nu e null
				//sau hardware pin != ""
				return SelectedCertificate != null && (IsHardwareDevice == false || Pin != string.Empty);
			}
		}

		internal void Reset()
		{
			SelectedCertificate = null;
		}

		public TaskResult SetPIN()
		{
			TaskResult task = new TaskResult();
			// After a successful apply, later calls skip csp.SetPinForPrivateKey. pinIsSet is
			// cleared only by a reload or after the dialog in ValidateCertificate.
			if (pinIsSet)
			{
				task.Success = true;
				task.Message = "PIN-ul este deja setat!";
				return task;
			}
			if (Pin != string.Empty)
			{
				task = csp.SetPinForPrivateKey(SelectedCertificate, Pin);
				if (!task.Success)
				{
					// A rejected PIN becomes the empty string before saving, so the next
					// ValidateCertificate sees string.Empty and opens the dialog.
					Pin = "";
					pinIsSet = false;
				}
				else
				{
					pinIsSet = true;
				}
				SaveSettings();
			}
			return task;
		}

		public bool ValidateCertificate(bool forceShowPin = false, bool showSmartCardTypeOptions = true)
		{
			if (SelectedCertificate == null)
			{
				return false;
			}

			// Certificates whose issuer text contains "Code Signing" are accepted without any PIN
			// handling.
			if (SelectedCertificate.Issuer.Contains("Code Signing"))
			{
				return true;
			}

			// Because of short-circuit order, SetPIN runs only when a PIN exists and showing is
			// not forced, and a failed attempt leads straight to the dialog.
			if (Pin == string.Empty || forceShowPin || !SetPIN().Success)
			{
				Form_GetPin frmGetPin = null;

				System.Windows.Forms.DialogResult dlgResult = System.Windows.Forms.DialogResult.None;
				System.Windows.Forms.Form openForm = null;
				if (System.Windows.Forms.Application.OpenForms.Count > 0)
				{
					openForm = System.Windows.Forms.Application.OpenForms[0];
				}

				if (openForm != null)
				{
					// The dialog is created and shown on the thread of the first open form, owned
					// by that form. With no open forms it is shown unowned on the calling thread.
					openForm.Invoke(new Action(() =>
					{
						frmGetPin = new Form_GetPin(this, showSmartCardTypeOptions);
						dlgResult = frmGetPin.ShowDialog(openForm);
					}));
				}
				else
				{
					frmGetPin = new Form_GetPin(this, showSmartCardTypeOptions);
					dlgResult = frmGetPin.ShowDialog();
				}

				if (dlgResult != System.Windows.Forms.DialogResult.Cancel)
				{
					Pin = frmGetPin.PIN;
					CertificateType = frmGetPin.SmartCardType;
					CertificateIndex = frmGetPin.CertificateIndex;
					// Cleared so the PIN from the dialog is actually applied instead of SetPIN
					// returning early.
					pinIsSet = false;
					if (Pin != string.Empty)
					{
						TaskResult task = SetPIN();
						if (!task.Success)
						{
							System.Windows.Forms.MessageBox.Show(task.Message);
						}
					}

					// Saved even when the PIN was empty or rejected, and this certificate then
					// becomes the last used one.
					SaveSettings();
					CertificateSettings.LastUsedCertificate = SelectedCertificate?.SerialNumber;
				}

				frmGetPin.Dispose();

				return IsValid;
			}

			return IsValid;
		}

		public void GetCertificate(bool forceShowWindow = false, bool showSmartCardTypeOptions = true, bool includeCodeSigningCertificates = false)
		{
			// Selection opens only when nothing is selected, the current choice is invalid, or the
			// window is forced.
			if (SelectedCertificate == null || !IsValid || forceShowWindow)
			{
				bool hardwareValidation = true;
				X509Certificate2Ex certificateEx = Form_GetCertificate.GetCertificate(forceShowWindow, ref hardwareValidation, includeCodeSigningCertificates);
				if (Functions.IsNullOrDBNull(certificateEx))
				{
					return;
				}

				this.SelectedCertificate = certificateEx.SelectedCertificate;

				// Software or unidentified certificates are saved at once and skip PIN handling.
				// Hardware ones go on to ValidateCertificate, which may ask for a PIN.
				if (!certificateEx.IsHardwareDevice || certificateEx.IsUnidentified)
				{
					SaveSettings();
					CertificateSettings.LastUsedCertificate = SelectedCertificate?.SerialNumber;
					hardwareValidation = false;
				}

				if (hardwareValidation)
				{
					ValidateCertificate(forceShowWindow, showSmartCardTypeOptions);
				}
			}
		}

		public void SelectLastCertificate(bool includeCodeSigningCertificates = false)
		{
			List<X509Certificate2Ex> certList = Form_GetCertificate.GetCertificateList(includeCodeSigningCertificates);
			foreach (var cert in certList)
			{
				// Compares the stored last-used serial with each listed certificate; if none
				// matches, the current selection stays as it was.
				if (CertificateSettings.LastUsedCertificate == cert.SelectedCertificate?.SerialNumber)
				{
					this.SelectedCertificate = cert.SelectedCertificate;
					return;
				}
			}
		}
	}
}
