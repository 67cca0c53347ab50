/*
 * Names a certificate settings XML file and a key string, and reads and writes two values in that
 * file: whether software certificates are shown, and the last used certificate.
 */
using System.Xml;

namespace ControlLibrary2015.X509Certificate
{
	static class CertificateSettings
	{
		static internal string CertificateSecret { get { return "certificatePIN"; } }
		static internal string SettingsFileName { get { return "certificate_settings.xml"; } }
		/// <summary>
		/// A new XmlSettings is built on every access, so nothing is cached between reads and
		/// writes.
		/// </summary>
		static internal ControlLibrary2015.Xml.XmlSettings Settings
		{
			get
			{
				return new ControlLibrary2015.Xml.XmlSettings(SettingsFileName, "settings");
			}
		}
		static internal bool ShowSoftwareCertificates
		{
			get
			{
				return Functions.ParseBoolObject(Settings.GetSetting("ShowSoftwareCertificates", false.ToString()));
			}
			set
			{
				Settings.PutSetting("ShowSoftwareCertificates", value.ToString());
			}
		}
		static internal string LastUsedCertificate
		{
			get
			{
				return Settings.GetSetting("LastUsedCertificate", "");
			}
			set
			{
				Settings.PutSetting("LastUsedCertificate", value.ToString());
			}
		}
	}
}
