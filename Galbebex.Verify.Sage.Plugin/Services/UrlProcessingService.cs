/*
 * Builds the address opened for a search by using the configured VerifyEndPoint as a String.Format
 * template. {0} takes the company reference, {1} the encoded supplier reference, {2} the encoded
 * invoice number and {3} the invoice type. BuildUrl fetches the template and fills it, throwing
 * when the endpoint is missing, the company reference is zero or the supplier reference is empty.
 */
using Galbebex.Verify.Sage.Contracts.Interfaces;
using Galbebex.Verify.Sage.Contracts.Models;
using Galbebex.Verify.Sage.Resources;
using System;
using System.Net;

namespace Galbebex.Verify.Sage.Plugin.Services
{
    public class UrlProcessingService : IUrlProcessingService
    {
        private readonly VerifyConfigModel _verifyConfigModel;
        public UrlProcessingService(VerifyConfigModel verifyConfigModel)
        {
            _verifyConfigModel = verifyConfigModel;
        }
        public string BuildUrl(SearchCriteriaModel searchCriteria){
            var template = GetTemplateUri();
            return BuildParameterUrl(template, searchCriteria);
        }
        public Uri GetTemplateUri()
        {
            if (_verifyConfigModel.VerifyEndPoint == null)
            {
                throw new Exception(Errors.Url_Null);
            }

            return _verifyConfigModel.VerifyEndPoint;
        }
        public string BuildParameterUrl(Uri baseUri, SearchCriteriaModel searchCriteria)
        {
            if (baseUri == null)
            {
                throw new ArgumentException(Errors.Url_Null);
            }

            if (searchCriteria.CompanyExternalRef == 0)
            {
                throw new Exception(Errors.SearchCriteria_CompanyId_Null);
            }

            if (String.IsNullOrEmpty(searchCriteria.SupplierExternalRef))
            {
                throw new Exception(Errors.SupplierDetails);
            }

            return String.Format(baseUri.ToString(),
                searchCriteria.CompanyExternalRef,
                EncodeValue(searchCriteria.SupplierExternalRef),
                EncodeValue(searchCriteria.InvoiceNumber),
                searchCriteria.InvoiceType);
        }

        /// <summary>
        /// Values are escaped twice, first as URI data and then URL-encoded, so "A&amp;B" becomes
        /// "A%26B" and then "A%2526B"; null or empty gives an empty string and leaves its
        /// placeholder blank.
        /// </summary>
        private static string EncodeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return WebUtility.UrlEncode(Uri.EscapeDataString(value));
        }
    }
}
