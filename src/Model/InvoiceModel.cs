/*
 * Plain data holders for an invoice: Efatura_Invoice_Model wraps one Efatura_Invoice, whose
 * InvoiceLines list holds the line items. Every property, including dates, quantities, prices,
 * rates and percentages, is a string, so no type checking or number formatting happens here.
 */
using System.Collections.Generic;

namespace BelleVio.Model
{
    public class Efatura_Invoice_Model
    {
        public Efatura_Invoice Invoices { get; set; }
    }
    public class Efatura_Invoice
    {

        public string InvoiceType { get; set; }
        public string InvoiceNo { get; set; }
        public string InvoiceDate { get; set; }
        public string PaymentDueDate { get; set; }
        public string BranchCode { get; set; }
        public string AccountCode { get; set; }
        public string EInvoiceTypeCode { get; set; }
        public string EInvoiceProfileId { get; set; }
        public string ESendingType { get; set; }
        public string CurrencyCode { get; set; }
        public string CurrencyRate { get; set; }
        public string IsRetail { get; set; }
        public string SendingStatus { get; set; }
        public string SourceId { get; set; }
        public string Note { get; set; }
        public string UnpaidAmount { get; set; }
        public string SpecialCode { get; set; }
        /// <summary>
        /// Starts null with no initializer, so it must be assigned before any lines are added.
        /// </summary>
        public List<Efatura_Invoiceline> InvoiceLines { get; set; }

    }
    public class Efatura_Invoiceline
    {

        public string AccountCode { get; set; }
        public string Description { get; set; }
        public string ItemName { get; set; }
        public string UnitCode { get; set; }
        public string Quantity { get; set; }
        public string UnitPrice { get; set; }
        public string TotalPrice { get; set; }
        public string TaxPercent { get; set; }
        public string TaxTypeCode { get; set; }
        public string LineDiscountPercent { get; set; }
        /// <summary>
        /// The two discount percentages and the discount amount are separate fields, and nothing
        /// here relates or combines them.
        /// </summary>
        public string LineDiscountPercent2 { get; set; }

        public string LineDiscountAmount { get; set; }

    }
}
