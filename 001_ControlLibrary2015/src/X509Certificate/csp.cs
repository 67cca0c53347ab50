/*
 * Supplies a PIN to a certificate's private key, reporting the outcome in a TaskResult instead of
 * throwing. SetPinForPrivateKey checks the PIN, the certificate and the private key, then takes
 * one of two paths. A CNG key receives the PIN as a key property. Any other key has its CryptoAPI
 * provider opened silently, given the PIN, and attached to the certificate context. The three
 * enums carry the native constants that these calls pass to advapi32 and crypt32.
 */
using ControlLibrary2015;
using Microsoft.VisualBasic;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace ControlLibrary2015.X509Certificate
{
	internal sealed class csp
	{
		[System.Runtime.InteropServices.DllImport("advapi32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]
		private static extern bool CryptAcquireContext(ref IntPtr hProv, string containerName, string providerName, int providerType, CryptContextFlags flags);

		[System.Runtime.InteropServices.DllImport("advapi32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]
		private static extern bool CryptSetProvParam(IntPtr hProv, CryptParameter dwParam, [System.Runtime.InteropServices.In()] byte[] pbData, uint dwFlags);

		[System.Runtime.InteropServices.DllImport("CRYPT32.DLL", EntryPoint="CertSetCertificateContextProperty", SetLastError=true)]
		internal static extern bool CertSetCertificateContextProperty(IntPtr pCertContext, CertificateProperty propertyId, uint dwFlags, IntPtr pvData);

		public static TaskResult SetPinForPrivateKey(X509Certificate2 certificate, string pin)
		{
			TaskResult functionReturnValue = new TaskResult();
			// The PIN is checked first, so a missing PIN is reported even when the certificate is
			// also null.
			if (Functions.IsNullOrEmpty(pin))
			{
				functionReturnValue.Success = false;
				functionReturnValue.Message = "Nu ati transmis PIN-ul certificatului.";
				return functionReturnValue;
			}

			try
			{

				if (certificate == null)
				{
					functionReturnValue.Success = false;
					functionReturnValue.Message = "Certificate is null. Cannot set pin.";
					return functionReturnValue;
				}

				bool pinSet = false;
				if (!certificate.HasPrivateKey)
				{
					functionReturnValue.Success = false;
					functionReturnValue.Message = "No private key.";
					return functionReturnValue;
				}

				IntPtr hProvider = IntPtr.Zero;
				// Holds the ASCII bytes plus one zero byte. For example, PIN "1234" gives a 5-byte
				// array ending in 0. Only the CryptoAPI path uses these bytes.
				byte[] pinBytes = new byte[System.Text.Encoding.ASCII.GetByteCount(pin) + 1]; // +1 for null terminator
				System.Text.Encoding.ASCII.GetBytes(pin, 0, pin.Length, pinBytes, 0);

				using (RSA privateKey = certificate.GetRSAPrivateKey())
				{
					if (privateKey is RSACng cngKey)
					{
						byte[] pinBytesNg;
						// If the PIN already ends in '\0', its UTF-16 bytes are used as they are.
						// Otherwise two zero bytes are appended, so "12" becomes 4 bytes plus 2
						// zeros, 6 in all.
						if (pin[pin.Length - 1] == '\0')
						{
							pinBytesNg = System.Text.Encoding.Unicode.GetBytes(pin);
						}
						else
						{
							pinBytesNg = new byte[System.Text.Encoding.Unicode.GetByteCount(pin) + 2]; // +2 for (unicode) null terminator
							System.Text.Encoding.Unicode.GetBytes(pin, 0, pin.Length, pinBytesNg, 0);
						}
						CngProperty pinProp = new CngProperty("SmartCardPin", pinBytesNg, CngPropertyOptions.None);
						cngKey.Key.SetProperty(pinProp);
						pinSet = true;
					}
					else
					{
						RSACryptoServiceProvider rsaProvider = (RSACryptoServiceProvider)certificate.PrivateKey;
						// Opens a handle on the same key container and provider that back the
						// certificate's key. The Silent flag asks the provider not to show any UI.
						CryptAcquireContext(ref hProvider, rsaProvider.CspKeyContainerInfo.KeyContainerName, rsaProvider.CspKeyContainerInfo.ProviderName, rsaProvider.CspKeyContainerInfo.ProviderType, CryptContextFlags.Silent);
						pinSet = CryptSetProvParam(hProvider, CryptParameter.PP_KEYEXCHANGE_PIN, pinBytes, 0);
						// Attaches the provider handle that now holds the PIN to the certificate
						// context, so later uses of this certificate go through that provider.
						CertSetCertificateContextProperty(certificate.Handle, CertificateProperty.CryptoProviderHandle, 0, hProvider);
						if (!pinSet)
						{
							Functions.AddToLogAsync($"Eroare setare PIN pentru certificatul {Functions.CertificateFriendlyName(certificate)}");
						}
					}
				} 
				// Success only reflects whether the PIN was set. On the CNG path that means
				// SetProperty did not throw.
				functionReturnValue.Success = pinSet;
			}
			catch (Exception ex)
			{
				Functions.AddToLogAsync($"Eroare setare PIN {Functions.GetFullErrorMessage(ex, true)}");
				// The returned message carries the stack trace as well, while the log gets only
				// the error text.
				functionReturnValue.Message = Functions.GetFullErrorMessage(ex, true) + Environment.NewLine + ex.StackTrace;
				functionReturnValue.Success = false;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// The values match the Win32 CryptoAPI constants and go straight to the native calls.
		/// </summary>
		internal enum CryptContextFlags : int
		{
			None = 0,
			Silent = 0x40
		}

		internal enum CryptParameter : int
		{
			None = 0,
			PP_KEYEXCHANGE_PIN = 0x20,
			PP_SIGNATURE_PIN = 0x21
		}

		internal enum CertificateProperty : int
		{
			None = 0,
			CryptoProviderHandle = 0x1
		}
	}
}
