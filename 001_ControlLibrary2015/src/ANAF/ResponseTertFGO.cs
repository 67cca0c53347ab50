/*
 * Turns a JSON reply into a Tert record. Json.NET fills the flat properties, then Parse copies
 * them into the Tert's nested sections and calls AdjustValues. Any exception during
 * deserialization or copying yields a fresh instance whose Tert is null and whose ErrorMessage
 * holds the exception text, so a null Tert marks failure.
 */
using ControlLibrary2015;
using ControlLibrary2015.ANAF;
using ControlLibrary2015.Forms;
using DataEntiy2015.DataEntiy;
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Windows.Forms;

namespace ControlLibrary2015.ANAF
{
    public class ResponseTertFGO
    {
        public Int32 CUI { get; set; }
        public string Denumire { get; set; }
        public string NrRegCom { get; set; }
        public string Stare { get; set; }
        public string AreTVA { get; set; }
        public string DataRadiere { get; set; }
        public string AbreviereTara { get; set; }
        public string Judet { get; set; }
        public string Localitate { get; set; }
        public string Adresa { get; set; }
        public string DataTVAIncasare { get; set; }
        public string DataTVAIncasareSfarsit { get; set; }
        public string ErrorMessage { get; set; }

        public static ResponseTertFGO Parse(string jsonData)
        {
            ResponseTertFGO r = null;
            try
            {
                r = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseTertFGO>(jsonData);
                // If jsonData is the JSON literal null, DeserializeObject returns null and this
                // line throws, so the catch below handles it.
                r.Tert = new Tert();
                r.Tert.DateGenerale.CUI = r.CUI;
                r.Tert.DateGenerale.Denumire = r.Denumire;
                r.Tert.DateGenerale.NrRegCom = r.NrRegCom;
                r.Tert.DateGenerale.Stare_Inregistrare = r.Stare;

                r.Tert.DateGenerale.Adresa = r.Adresa;

                // The reply carries a single address, so the same county, locality and address
                // text go to both the registered-office and fiscal-domicile blocks.
                r.Tert.AdresaSediuSocial.sdenumire_Judet = r.Judet;
                r.Tert.AdresaSediuSocial.sdenumire_Localitate = r.Localitate;
                r.Tert.AdresaSediuSocial.sdetalii_Adresa = r.Adresa;

                r.Tert.AdresaDomiciliuFiscal.ddenumire_Judet = r.Judet;
                r.Tert.AdresaDomiciliuFiscal.ddenumire_Localitate = r.Localitate;
                r.Tert.AdresaDomiciliuFiscal.ddetalii_Adresa = r.Adresa;

                r.Tert.StareInactivitate.DataRadiere = r.DataRadiere;
                r.Tert.InregistrareScopuriTva.ScpTva = Functions.ParseBoolObject(r.AreTVA);
                r.Tert.InregistrareRTVAI.DataInceputTvaInc = r.DataTVAIncasare;
                r.Tert.InregistrareRTVAI.DataSfarsitTvaInc = r.DataTVAIncasareSfarsit;
                // Runs only after every field is copied, so it sees the complete record.
                r.Tert.AdjustValues();
                return r;
            }
            catch (Exception e)
            {
                r = new ResponseTertFGO();
                r.Tert = null;
                r.ErrorMessage = e.Message;
            }
            return r;
        }

        /// <summary>
        /// Set only from this assembly; it stays null on the failure path.
        /// </summary>
        public Tert Tert { get; internal set; }
    }
}
