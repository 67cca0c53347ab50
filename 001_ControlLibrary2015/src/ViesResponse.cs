/*
 * Data holder for one VAT-number check: the country code and number asked about, the request date
 * and validity, the trader's details with their match values, and any error messages returned.
 */
using System;
using System.Collections.Generic;

namespace ControlLibrary2015 {

  internal class ViesResponseV2 {
    /// <summary>
    /// Starts true, so a new instance reads as successful until code sets it false.
    /// </summary>
    public bool ActionSucceed { get; set; } = true;

    public string CountryCode { get; set; }
    public string VatNumber { get; set; }

    public DateTime RequestDate { get; set; }
    public bool Valid { get; set; }

    public string RequestIdentifier { get; set; }
    public string Name { get; set; }
    public string Address { get; set; }
    public string TraderName { get; set; }
    public string TraderStreet { get; set; }
    public string TraderPostalCode { get; set; }
    public string TraderCity { get; set; }
    public string TraderCompanyType { get; set; }
    public string TraderNameMatch { get; set; }
    public string TraderStreetMatch { get; set; }
    public string TraderPostalCodeMatch { get; set; }
    public string TraderCityMatch { get; set; }
    public string TraderCompanyTypeMatch { get; set; }

    /// <summary>
    /// Starts as an empty list, so errors can be added without a null check.
    /// </summary>
    public List<ErrorWrapper> ErrorWrappers { get; set; } = new List<ErrorWrapper>();
  }

  public class ErrorWrapper {
    public string Error { get; set; }
  }
}
