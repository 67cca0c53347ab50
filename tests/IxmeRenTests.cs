using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.Forms;
using IxmeRen.Cloud;
using Xunit;

namespace ControlLibrary2015.Tests
{
    /// <summary>
    /// The IxmeRen cloud stand-in on 127.0.0.1; App.config points IxmeRenCloud's upload host at it.
    /// </summary>
    public class IxmeRenStandIn : IDisposable
    {
        public readonly Stubs.IxmeRenCloud Cloud = new Stubs.IxmeRenCloud(18449);

        public IxmeRenStandIn()
        {
            TestSettings.Load(typeof(API).Assembly, "IxmeRen.Properties.Settings");
        }

        public void Dispose()
        {
            Cloud.Dispose();
        }
    }

    [Collection("UI")]
    public class IxmeRenTests : IClassFixture<IxmeRenStandIn>
    {
        private readonly Stubs.IxmeRenCloud _cloud;

        public IxmeRenTests(IxmeRenStandIn standIn)
        {
            _cloud = standIn.Cloud;
        }

        private static string DatabaseFile()
        {
            // Bytes a text reading would spoil: CR LF, a boundary-like "--", 0 and 255.
            string file = Path.Combine(Path.GetTempPath(), "IXMEREN_FIRMA.FDB");
            File.WriteAllBytes(file, new byte[] { 0, 13, 10, 45, 45, 45, 45, 77, 121, 255, 1, 2 });
            return file;
        }

        [Fact]
        public void UploadFirma_sends_the_file_and_the_five_fields_and_returns_the_servers_message()
        {
            string file = DatabaseFile();
            TaskResult result = null;

            Ui.Run(() => result = API.UploadFirma("firma1", file, "Firma Test SRL", "RO123", "J40/1/2020", "ion", "par\"ola"));

            Stubs.IxmeRenCloud.Upload upload = _cloud.Uploads.Last();
            Assert.True(result.Success, result.Message);
            Assert.Equal("Baza de date IXMEREN_FIRMA.FDB a firmei Firma Test SRL a fost primita (12 octeti)", result.Message);
            Assert.Equal("firma1", upload.Instanta);
            Assert.Equal("IXMEREN_FIRMA.FDB", upload.FileName);
            Assert.Equal(File.ReadAllBytes(file), upload.File);
            Assert.Equal(new[] { "Firma Test SRL", "RO123", "J40/1/2020", "ion", "par\"ola" },
                new[] { "nume", "cod_fiscal", "reg_com", "utilizator", "parola" }.Select(f => upload.Fields[f]).ToArray());
        }

        [Fact]
        public void UploadFirma_with_a_missing_file_fails_without_sending()
        {
            int before = _cloud.Uploads.Count;

            TaskResult result = API.UploadFirma("firma1", Path.Combine(Path.GetTempPath(), "nu_exista.fdb"), "a", "b", "c", "d", "e");

            Assert.False(result.Success);
            Assert.Equal("Fisierul nu exista!", result.Message);
            Assert.Equal(before, _cloud.Uploads.Count);
        }

        [Fact]
        public void UploadFirma_Cancel_during_the_upload_ends_it()
        {
            string file = DatabaseFile();
            int before = _cloud.Uploads.Count;
            TaskResult result = null;
            Stopwatch watch = Stopwatch.StartNew();
            _cloud.DelayMs = 5000;
            try
            {
                Ui.Run(() =>
                {
                    // The server holds its answer; once it has the upload, Cancel is clicked in the dialog.
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        Form_Progress dialog = Application.OpenForms.OfType<Form_Progress>().FirstOrDefault();
                        if (dialog == null || _cloud.Uploads.Count == before)
                            return;
                        timer.Stop();
                        ((VistaButton)dialog.Controls.Find("vistaButton_Cancel", true).Single()).PerformClick();
                    };
                    timer.Start();
                    result = API.UploadFirma("firma1", file, "Firma Test SRL", "RO123", "J40/1/2020", "ion", "parola");
                    timer.Dispose();
                    Assert.True(watch.ElapsedMilliseconds < 4000, watch.ElapsedMilliseconds + " ms");
                    Assert.False(result.Success);
                    Assert.Empty(Application.OpenForms.OfType<Form_Progress>());
                });
            }
            finally
            {
                _cloud.DelayMs = 0;
            }

            Assert.Equal("Operatia a fost anulata!", result.Message);
        }

        [Theory]
        [InlineData("-----BEGIN RSA PRIVATE KEY-----\r\nMIIBOg\r\n-----END RSA PRIVATE KEY-----\r\nfirma1\r\n\r\nx\r\n TEST \r\n", true, "firma1", true)]
        [InlineData("-----BEGIN RSA PRIVATE KEY-----\nMIIBOg\n-----END RSA PRIVATE KEY-----\nfirma2\nx\n", true, "firma2", false)]
        [InlineData("-----BEGIN RSA PRIVATE KEY-----\nMIIBOg\n-----END RSA PRIVATE KEY-----\nfirma3\n", true, "", false)]
        [InlineData("", false, "", false)]
        public void ParseRSAFile_reads_the_instance_and_the_test_flag_and_fails_on_an_empty_file(string content, bool succes, string instance, bool isTest)
        {
            string file = Path.Combine(Path.GetTempPath(), "ixmeren_" + Guid.NewGuid().ToString("N") + ".key");
            File.WriteAllText(file, content);

            API.RSAKeyInfo info = API.ParseRSAFile(file);
            File.Delete(file);

            Assert.Equal(succes, info.Succes);
            Assert.Equal(succes ? "" : "Fisierul este gol", info.Message);
            Assert.Equal(instance, info.Instance);
            Assert.Equal(isTest, info.IsTest);
            Assert.Equal(succes ? content.Substring(0, content.IndexOf("-----END RSA PRIVATE KEY-----") + 29) : "", info.RSAKey);
        }
    }
}
