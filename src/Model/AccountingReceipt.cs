/*
 * Plain data holders for an accounting receipt: AccountingReceipt wraps one Receipts object, whose
 * ReceiptLines list carries the individual entries. None of the classes has methods or validation,
 * so every property stays null or zero until something sets it.
 */
using System.Collections.Generic;

namespace BelleVio.Model
{
    public class AccountingReceipt
    {
        public Receipts Receipts { get; set; }
    }

    public class Receipts
    {
        public string FicheNo { get; set; }
        public string BranchCode { get; set; }
        public int TypeId { get; set; }
        public int Status { get; set; }
        public string ReceiptDate { get; set; }
        public string Notes { get; set; }
        public int EdefterDocType { get; set; }
        public string EDefterDocNo { get; set; }
        public string EDefterDocDate { get; set; }
        public int EDefterPaymentMethod { get; set; }
        public string SpecialCode { get; set; }
        public int SourceId { get; set; }
        /// <summary>
        /// The list has no initializer, so it is null until assigned, and code that adds lines must
        /// create it first.
        /// </summary>
        public List<ReceiptLines> ReceiptLines { get; set; }
    }
    public class ReceiptLines
    {
        public string AccountCode { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Debit, Credit and the currency amounts are strings, not numbers, so their format is
        /// whatever the caller writes in.
        /// </summary>
        public string Debit { get; set; }
        public string Credit { get; set; }
        public string CurrencyDebit { get; set; }
        public string CurrencyCredit { get; set; }
        public string CurrencyCode { get; set; }
        public string CurrencyRate { get; set; }
        public string SpecialCode { get; set; }
        public string CrossAccountCode { get; set; }
    }
}
