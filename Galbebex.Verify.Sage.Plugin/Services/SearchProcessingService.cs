/*
 * Turns a search request from a Sage 200 screen into a SearchCriteriaModel and passes the URL that
 * IUrlProcessingService builds from it to Process.Start. One Search overload takes a single value
 * tagged with its ESearchType, and the other takes supplier, reference and transaction type
 * together. Both resolve a supplier code from a short name through ISage200Service when no code is
 * given and require a non-zero active company id. They then call GenerateModel, which uses
 * GetValue to put each value in its supplier, reference or transaction type slot or leave that
 * slot null.
 */
using Galbebex.Verify.Sage.Contracts.Enum;
using Galbebex.Verify.Sage.Contracts.Interfaces;
using Galbebex.Verify.Sage.Contracts.Models;
using Galbebex.Verify.Sage.Plugin.Extensions;
using Galbebex.Verify.Sage.Resources;
using System;
using System.Diagnostics;

namespace Galbebex.Verify.Sage.Plugin.Services
{
    public class SearchProcessingService : ISearchProcessingService
    {
        private readonly IUrlProcessingService _urlProcessingService;
        private readonly ISage200Service _sage200Service;

        public SearchProcessingService(ISage200Service sage200Service, IUrlProcessingService urlProcessingService)
        {
            _sage200Service = sage200Service;
            _urlProcessingService = urlProcessingService;
        }
        public void Search(ESearchType inputType, String textValue, String supplierCode = null, String supplierShortName = null)
        {
            // Supplier details are demanded here only when the value is not itself a supplier; for
            // a supplier input, GenerateModel takes the supplier from textValue. A supplier code
            // that is given is used as is, and the short name is then ignored.
            if (inputType != ESearchType.SupplierShortName && inputType != ESearchType.SupplierCode)
            {
                if (String.IsNullOrEmpty(supplierCode) && String.IsNullOrEmpty(supplierShortName))
                {
                    throw new Exception(Errors.SupplierDetails);
                }
                else if (String.IsNullOrEmpty(supplierCode) && String.IsNullOrEmpty(supplierShortName) == false)
                {
                    supplierCode = _sage200Service.GetSupplierCodeFromShortName(supplierShortName);

                    if (String.IsNullOrEmpty(supplierCode))
                    {
                        throw new Exception(Errors.SupplierDetails);
                    }
                }
            }

            var companyRef = _sage200Service.GetActiveCompanyId();

            if (companyRef == 0)
            {
                throw new Exception(Errors.SearchCriteria_CompanyId_Null);
            }

            var searchCriteria = GenerateModel(companyRef, inputType, textValue);
            // Fills the supplier slot, which GetValue leaves null for a non-supplier input; when
            // set, it replaces whatever the model already holds there.
            if (String.IsNullOrEmpty(supplierCode) == false)
            {
                searchCriteria.SupplierExternalRef = supplierCode;
            }

            HandleSearch(searchCriteria);
        }
        /// <summary>
        /// Runs the same company check as the other overload, but supplier details are always
        /// required here because every field is passed at once.
        /// </summary>
        public void Search(string supplierCode, string supplierShortName, string reference, string transactionType)
        {
            if (String.IsNullOrEmpty(supplierCode) && String.IsNullOrEmpty(supplierShortName))
            {
                throw new Exception(Errors.SupplierDetails);
            }
            else if (String.IsNullOrEmpty(supplierCode) && String.IsNullOrEmpty(supplierShortName) == false)
            {
                supplierCode = _sage200Service.GetSupplierCodeFromShortName(supplierShortName);

                if (String.IsNullOrEmpty(supplierCode))
                {
                    throw new Exception(Errors.SupplierDetails);
                }
            }

            var companyRef = _sage200Service.GetActiveCompanyId();

            if (companyRef == 0)
            {
                throw new Exception(Errors.SearchCriteria_CompanyId_Null);
            }

            var searchCriteria = GenerateModel(companyRef, supplierCode, reference, transactionType);

            HandleSearch(searchCriteria);
        }
        /// <summary>
        /// Example: Reference with "INV001" gives supplier null, reference "INV001" and transaction
        /// type null, because GetValue rejects "INV001" in the transaction type slot as neither
        /// CreditNote nor Invoice.
        /// </summary>
        public SearchCriteriaModel GenerateModel(long companyId, ESearchType inputType, string textValue)
        {
            if (inputType == ESearchType.SupplierShortName)
            {
                textValue = _sage200Service.GetSupplierCodeFromShortName(textValue);
                inputType = ESearchType.SupplierCode;
            }

            if (inputType == ESearchType.TransactionType)
            {
                // The screen's text is turned into an ETransactionType name so GetValue can match
                // it against CreditNote and Invoice.
                textValue = textValue.MapTransactionType().ToString();
            }

            // The check comes after the short name lookup, so a short name that resolves to an
            // empty code also fails here.
            if (String.IsNullOrEmpty(textValue))
            {
                throw new Exception(Errors.Text_Value);
            }

            return new SearchCriteriaModel(
                companyId,
                GetValue(ESearchType.SupplierCode, inputType, textValue),
                GetValue(ESearchType.Reference, inputType, textValue),
                GetValue(ESearchType.TransactionType, inputType, textValue));
        }
        /// <summary>
        /// Every value is tagged All, so each lands in its own slot unchanged, except the
        /// transaction type, which becomes its resource string or null.
        /// </summary>
        public SearchCriteriaModel GenerateModel(long companyId, string supplierCode, string reference, string transactionType)
        {
            return new SearchCriteriaModel(
                companyId,
                GetValue(ESearchType.SupplierCode, ESearchType.All, supplierCode),
                GetValue(ESearchType.Reference, ESearchType.All, reference),
                GetValue(ESearchType.TransactionType, ESearchType.All, transactionType.MapTransactionType().ToString()));
        }
        /// <summary>
        /// Returns textValue only if it belongs in expectedValue's slot, otherwise null.
        /// All means the caller already chose the slot. A transaction type is swapped for
        /// the resource string "TransactionType_" plus its name, and any type other than CreditNote
        /// or Invoice gives null.
        /// </summary>
        public string GetValue(ESearchType expectedValue, ESearchType inputType, string textValue)
        {
            if (String.IsNullOrEmpty(textValue))
            {
                return null;
            }

            // A short name is treated as a supplier code so that it matches the SupplierCode slot.
            if (inputType == ESearchType.SupplierShortName)
            {
                inputType = ESearchType.SupplierCode;
            }

            // This branch runs for the transaction type slot whatever the input type, so any value
            // placed there must name CreditNote or Invoice.
            if (inputType == ESearchType.TransactionType || expectedValue == ESearchType.TransactionType)
            {
                if (textValue == ETransactionType.CreditNote.ToString() || textValue == ETransactionType.Invoice.ToString())
                {
                    textValue = Invoice.ResourceManager.GetString("TransactionType_" + textValue);
                }
                else
                {
                    return null;
                }
            }

            if (inputType == ESearchType.All)
            {
                return textValue;
            }
            else if (expectedValue != inputType)
            {
                return null;
            }

            return textValue;
        }
        private void HandleSearch(SearchCriteriaModel searchCriteria)
        {
            // Errors from building the URL, such as a missing endpoint or supplier, reach the
            // caller before Process.Start runs.
            Process.Start(_urlProcessingService.BuildUrl(searchCriteria));
        }
    }
}
