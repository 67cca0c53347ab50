/*
 * Calls the VIES checkVat SOAP operation through a generated client proxy. The constructor reads
 * the endpoint URL from application settings. checkVat sends a country code and VAT number, then
 * unpacks the response into its ref and out parameters.
 */
namespace ControlLibrary2015.eu.europa.ec {
    
    
    /// <summary>
    /// Client of the VIES SOAP service (checkVatService), at the URL of the setting
    /// ControlLibrary2015_eu_europa_ec_checkVatService.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="checkVatBinding", Namespace="urn:ec.europa.eu:taxud:vies:services:checkVat")]
    public partial class checkVatService : global::System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public checkVatService() {
            // Each new instance takes its endpoint from the settings value when it is constructed;
            // setting Url afterwards changes only that instance.
            this.Url = global::ControlLibrary2015.Properties.Settings.Default.ControlLibrary2015_eu_europa_ec_checkVatService;
        }
        
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ec.europa.eu:taxud:vies:services:checkVat:types", ResponseNamespace="urn:ec.europa.eu:taxud:vies:services:checkVat:types", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("requestDate", DataType="date")]
        public global::System.DateTime checkVat(ref string countryCode, ref string vatNumber, out bool valid, [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string name, [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string address) {
            // Invoke returns the response parts as an object array. Index 0 is the requestDate
            // return value; the later indexes follow the ref and out parameters in declaration
            // order.
            object[] results = this.Invoke("checkVat", new object[] {
                        countryCode,
                        vatNumber});
            // The response echoes the country code and VAT number, so the caller's variables are
            // overwritten with the returned values.
            countryCode = ((string)(results[1]));
            vatNumber = ((string)(results[2]));
            valid = ((bool)(results[3]));
            // name and address are marked nillable, so these casts can yield null.
            name = ((string)(results[4]));
            address = ((string)(results[5]));
            return ((global::System.DateTime)(results[0]));
        }
    }
}
