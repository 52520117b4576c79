/*
 * Reads one chosen XML transfer file and turns each journal, safe, bank, current-account and
 * invoice slip in it into a grid row holding a ready request body; selected rows can then be
 * posted one by one. On form load, Credentials.txt supplies the bearer token, branch code and
 * special code, which readFile stamps into every model and post sends as a header. The select
 * handler sets xmlFilePath and then calls readFile, which fills the hidden JSON column. The post
 * handler sends each selected row's JSON through post and writes the parsed answer into the SONUC
 * column. The view handler shows the stored JSON of one selected row.
 */
using BelleVio.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace BelleVio
{
    public partial class frmBelleVio : Form
    {
        /// <summary>
        /// Environment.CurrentDirectory is the process working directory, which need not be the
        /// executable's folder, so the file is looked up wherever the program was started from.
        /// </summary>
        string CREDENTIALSPATH = Environment.CurrentDirectory + "\\Credentials.txt";
        /// <summary>
        /// Every request goes to this single URL. post only switches on the TLS settings when it
        /// begins with "https".
        /// </summary>
        public string ENDPOINTURL { get; set; } = "https://4001.accounting-api.example";
        /// <summary>
        /// Empty until a file is picked. readFile must run only after the select handler has stored
        /// a path here, because XmlDocument.Load fails on an empty path.
        /// </summary>
        string xmlFilePath = "";
        public frmBelleVio()
        {
            InitializeComponent();
        }
        /// <summary>
        /// SPECIALCODE, bearerToken and BranchCode stay null unless frmBelleVio_Load finds
        /// Credentials.txt. Null values are then serialized as JSON nulls, and no Authorization
        /// header is sent.
        /// </summary>
        public string SPECIALCODE { get; set; }
        public string bearerToken { get; set; }
        public string BranchCode { get; set; }
        /// <summary>
        /// Builds one model per slip element. Sections run in a fixed order: Mahsup, SafeFiche,
        /// BankFiche, CariDekont, Invoice. Grid rows therefore follow that order, not the order of
        /// elements in the file. Nothing here catches exceptions, so a bad number or a missing node
        /// stops the load, and the rows added before it stay in the grid.
        /// </summary>
        public void readFile()
        {

            //reading xml document
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            doc.XmlResolver = null;

            doc.Load(xmlFilePath); //assigning path of the xml file to Xmldocument object
            // These working values are declared once for the whole file and are never reset
            // between slips or between sections. Any tag a slip lacks keeps whatever an earlier
            // slip of any section left. For example, a SafeFiche without TrCurr reuses the
            // currency of the last journal or bank detail read before it.
            string ebookDocDate = "";
            string ebookDocNo = "";
            string description = "";
            string ficheNo = "";
            string date = "";
            int ebookDocType = 0;
            // Starts at 0, so a CariDekont file in which no Sign is ever read closes every slip on
            // the credit side.
            int sign = 0;
            string code = "";
            string counterCode = "";
            string currency = "";
            string lineDescription = "";
            string debit = "0";
            string credit = "0";
            string rate = "0";
            // Stays null until an invoice detail has a Tax child, so earlier invoice lines get a
            // null TaxPercent.
            string tax = null;
            string quantity = "";
            string totalPrice = "";



            // SelectSingleNode returns null when this path is absent, so reading InnerText makes a
            // file without a TransferDate/Date element fail here before any slip is read.
            XmlNode tranDate = doc.DocumentElement.SelectSingleNode("/Transactions/TransferDate/Date");
            date = tranDate.InnerText;

            //FIŞLER
            //=================================================================================
            foreach (XmlNode item in doc.DocumentElement.SelectNodes("/Transactions/Mahsup"))
            {
                // A new model per Mahsup element, so header fields never leak between slips
                // through the model itself; only the locals do.
                AccountingReceipt ReceiptModel = new AccountingReceipt();

                ReceiptModel.Receipts = new Receipts();
                ReceiptModel.Receipts.ReceiptLines = new List<ReceiptLines>();
                foreach (XmlNode line in item.ChildNodes)
                {


                    #region Mahsup
                    // Every child of the slip runs all six header lines. A field takes the child's
                    // text only when the child's name matches; otherwise it keeps what the model
                    // already holds. With children Date then FicheNo, the first pass sets
                    // ReceiptDate, and the second sets FicheNo while ReceiptDate is re-copied
                    // unchanged. Header values can therefore appear in any order.
                    date = line.Name == "Date" ? line.InnerText : ReceiptModel.Receipts.ReceiptDate;
                    ficheNo = line.Name == "FicheNo" ? line.InnerText : ReceiptModel.Receipts.FicheNo;
                    ebookDocDate = line.Name == "EbookDocDate" ? line.InnerText : ReceiptModel.Receipts.EDefterDocDate;
                    ebookDocNo = line.Name == "EbookDocNR" ? line.InnerText : ReceiptModel.Receipts.EDefterDocNo;
                    // An empty EbookDocType counts as 0, while non-numeric text makes
                    // Convert.ToInt32 throw a FormatException that aborts the whole load.
                    ebookDocType = line.Name == "EbookDocType" ? Convert.ToInt32(!string.IsNullOrEmpty(line.InnerText) ? line.InnerText : "0") : ReceiptModel.Receipts.EdefterDocType;
                    description = line.Name == "Description" ? line.InnerText : ReceiptModel.Receipts.Notes;

                    ReceiptModel.Receipts.BranchCode = BranchCode;
                    ReceiptModel.Receipts.ReceiptDate = date;
                    ReceiptModel.Receipts.FicheNo = ficheNo;
                    ReceiptModel.Receipts.EDefterDocDate = ebookDocDate;
                    ReceiptModel.Receipts.EDefterDocNo = ebookDocNo;
                    ReceiptModel.Receipts.EdefterDocType = ebookDocType;
                    ReceiptModel.Receipts.Notes = description;
                    // Mahsup, SafeFiche and BankFiche slips all use TypeId 2, and CariDekont uses
                    // 9; Status is 2 for all four.
                    ReceiptModel.Receipts.TypeId = 2;
                    ReceiptModel.Receipts.Status = 2;
                    ReceiptModel.Receipts.SpecialCode = SPECIALCODE;

                    // Each MahsupDetail child yields exactly one receipt line with its own debit
                    // and credit. The journal slip gets no balancing line here, unlike the bank
                    // and current-account slips.
                    if (line.Name== "MahsupDetail")
                    {
                        foreach (XmlNode itLine in line.ChildNodes)
                        {
                            // code, debit, credit, currency, rate and lineDescription are declared
                            // outside every slip loop. A detail that lacks a tag therefore inherits
                            // the value from the previous detail, or from an earlier slip.
                            code = itLine.Name == "Code" ? itLine.InnerText : code;
                            debit = itLine.Name == "Debit" ? (!string.IsNullOrEmpty(itLine.InnerText) ? itLine.InnerText : "0.00") : debit;
                            credit = itLine.Name == "Credit" ? (!string.IsNullOrEmpty(itLine.InnerText) ? itLine.InnerText : "0.00") : credit;
                            currency = itLine.Name == "TrCurr" ? itLine.InnerText : currency;
                            rate = itLine.Name == "TrRate" ? (!string.IsNullOrEmpty(itLine.InnerText) ? itLine.InnerText : "0.00") : rate;
                            lineDescription = itLine.Name == "Description" ? itLine.InnerText : lineDescription;
                        }
                        // getCurrencyCode maps the TrCurr text, and empty or unlisted values fall
                        // to its default code.
                        ReceiptModel.Receipts.ReceiptLines.Add(new ReceiptLines()
                        {
                            AccountCode = code,
                            Debit = debit,
                            Credit = credit,
                            CurrencyCode = getCurrencyCode(currency),
                            CurrencyRate = rate,
                            Notes = lineDescription
                        });
                    }
                    #endregion
                }
                // Serialized after all children are read, so the header holds the last value seen
                // for each tag.
                string jSon = JsonConvert.SerializeObject(ReceiptModel);
                // Rows.Add() with no arguments appends an empty row and returns its index. The
                // cells are then filled by column name, so the names must match the designer's
                // column Name values.
                int rowIndex = dataGridView1.Rows.Add();
                DataGridViewRow row = dataGridView1.Rows[rowIndex];
                row.Cells["TARIH"].Value = ReceiptModel.Receipts.ReceiptDate;
                row.Cells["FISNO"].Value = ReceiptModel.Receipts.FicheNo;
                row.Cells["ACIKLAMA"].Value = ReceiptModel.Receipts.Notes;
                row.Cells["TIP"].Value = "Mahsup";
                // The serialized model is spliced in raw as the JSONDATA object, not as a quoted
                // string. It goes into a wrapper that names the stored procedure to execute. This
                // text is what post later sends unchanged.
                row.Cells["JSON"].Value = @"{
                         ""Action"":""Execute"",
                         ""Object"":""SP_ACCOUNTING_API_RECEIPT_INSERT"",
                         ""Parameters"":{""JSONDATA"":" + jSon + @"}}";
            }
            //=================================================================================

            //KASA FİŞLERİ
            //=================================================================================
            foreach (XmlNode item in doc.DocumentElement.SelectNodes("/Transactions/SafeFiche"))
            {
                AccountingReceipt ReceiptModel = new AccountingReceipt();

                ReceiptModel.Receipts = new Receipts();
                ReceiptModel.Receipts.ReceiptLines = new List<ReceiptLines>();
                // Set once before the child loop here, where the journal section sets it on every
                // child; the result is the same.
                ReceiptModel.Receipts.SpecialCode = SPECIALCODE;
                // A safe slip has no detail elements: amount, accounts and currency are direct
                // children of the slip, so exactly two lines are built after the loop.
                foreach (XmlNode line in item.ChildNodes)
                {


                    #region SafeFiche
                    date = line.Name == "Date" ? line.InnerText : ReceiptModel.Receipts.ReceiptDate;
                    ficheNo = line.Name == "FicheNo" ? line.InnerText : ReceiptModel.Receipts.FicheNo;
                    ebookDocDate = line.Name == "EbookDocDate" ? line.InnerText : ReceiptModel.Receipts.EDefterDocDate;
                    ebookDocNo = line.Name == "EbookDocNR" ? line.InnerText : ReceiptModel.Receipts.EDefterDocNo;
                    ebookDocType = line.Name == "EbookDocType" ? Convert.ToInt32(!string.IsNullOrEmpty(line.InnerText) ? line.InnerText : "0") : ReceiptModel.Receipts.EdefterDocType;
                    description = line.Name == "Description" ? line.InnerText : ReceiptModel.Receipts.Notes;
                    ReceiptModel.Receipts.BranchCode = BranchCode;
                    ReceiptModel.Receipts.ReceiptDate = date;
                    ReceiptModel.Receipts.FicheNo = ficheNo;
                    ReceiptModel.Receipts.EDefterDocDate = ebookDocDate;
                    ReceiptModel.Receipts.EDefterDocNo = ebookDocNo;
                    ReceiptModel.Receipts.EdefterDocType = ebookDocType;
                    ReceiptModel.Receipts.Notes = description;
                    ReceiptModel.Receipts.TypeId = 2;
                    ReceiptModel.Receipts.Status = 2;

                    // SafeCode gives the account that receives the debit line.
                    counterCode = line.Name == "SafeCode" ? line.InnerText : counterCode;
                    // Code and VSafeCode both feed the credit-side account, and whichever
                    // non-empty one comes later wins. If both are empty or missing, the code from
                    // an earlier slip or section is kept.
                    code = ((line.Name == "Code" || line.Name == "VSafeCode")&& !string.IsNullOrEmpty(line.InnerText)) ? line.InnerText : code;
                    // The single Amount value is copied into both debit and credit. This keeps the
                    // two lines below equal, so the slip balances. For example, Amount 150.00 gives
                    // a debit of 150.00 on SafeCode and a credit of 150.00 on the other account.
                    debit = line.Name == "Amount" ? (!string.IsNullOrEmpty(line.InnerText) ? line.InnerText : "0.00") : debit;
                    credit = line.Name == "Amount" ? (!string.IsNullOrEmpty(line.InnerText) ? line.InnerText : "0.00") : credit;
                    currency = line.Name == "TrCurr" ? line.InnerText : currency;
                    rate = line.Name == "TrRate" ? (!string.IsNullOrEmpty(line.InnerText) ? line.InnerText : "0.00") : rate;
                    lineDescription = line.Name == "Description" ? line.InnerText : lineDescription;
                    #endregion
                }
                // Debit line on the SafeCode account. Its credit is fixed at zero.
                ReceiptModel.Receipts.ReceiptLines.Add(new ReceiptLines()
                {
                    AccountCode = counterCode,
                    Debit = debit,
                    Credit = "0.00",
                    CurrencyCode = getCurrencyCode(currency),
                    CurrencyRate = rate,
                    Notes = lineDescription
                });

                // Credit line on the other account, with its debit fixed at zero. Both lines share
                // the slip's last currency, rate and description.
                ReceiptModel.Receipts.ReceiptLines.Add(new ReceiptLines()
                {
                    AccountCode = code,
                    Debit = "0.00",
                    Credit = credit,
                    CurrencyCode = getCurrencyCode(currency),
                    CurrencyRate = rate,
                    Notes = lineDescription
                });
           
                // Same envelope and stored procedure as journal slips; only the TIP label shown in
                // the grid differs.
                string jSon = JsonConvert.SerializeObject(ReceiptModel);
                int rowIndex = dataGridView1.Rows.Add();
                DataGridViewRow row = dataGridView1.Rows[rowIndex];
                row.Cells["TARIH"].Value = ReceiptModel.Receipts.ReceiptDate;
                row.Cells["FISNO"].Value = ReceiptModel.Receipts.FicheNo;
                row.Cells["ACIKLAMA"].Value = ReceiptModel.Receipts.Notes;
                row.Cells["TIP"].Value = "Kasa";
                row.Cells["JSON"].Value = @"{
                         ""Action"":""Execute"",
                         ""Object"":""SP_ACCOUNTING_API_RECEIPT_INSERT"",
                         ""Parameters"":{""JSONDATA"":" + jSon + @"}}";
            }
            //=================================================================================

            //BANKA FİŞLERİ
            //=================================================================================
            foreach (XmlNode item in doc.DocumentElement.SelectNodes("/Transactions/BankFiche"))
            {
                // Bank slips mix per-detail lines with one closing line, whose account comes from
                // the detail BankCode values.
                AccountingReceipt ReceiptModel = new AccountingReceipt();

                ReceiptModel.Receipts = new Receipts();
                ReceiptModel.Receipts.ReceiptLines = new List<ReceiptLines>();
                ReceiptModel.Receipts.SpecialCode = SPECIALCODE;
                foreach (XmlNode line in item.ChildNodes)
                {


                    #region BankFiche
                    date = line.Name == "Date" ? line.InnerText : ReceiptModel.Receipts.ReceiptDate;
                    ficheNo = line.Name == "FicheNo" ? line.InnerText : ReceiptModel.Receipts.FicheNo;
                    ebookDocDate = line.Name == "EbookDocDate" ? line.InnerText : ReceiptModel.Receipts.EDefterDocDate;
                    ebookDocNo = line.Name == "EbookDocNR" ? line.InnerText : ReceiptModel.Receipts.EDefterDocNo;
                    ebookDocType = line.Name == "EbookDocType" ? Convert.ToInt32(!string.IsNullOrEmpty(line.InnerText) ? line.InnerText : "0") : ReceiptModel.Receipts.EdefterDocType;
                    description = line.Name == "Description" ? line.InnerText : ReceiptModel.Receipts.Notes;
                    ReceiptModel.Receipts.BranchCode = BranchCode;
                    ReceiptModel.Receipts.ReceiptDate = date;
                    ReceiptModel.Receipts.FicheNo = ficheNo;
                    ReceiptModel.Receipts.EDefterDocDate = ebookDocDate;
                    ReceiptModel.Receipts.EDefterDocNo = ebookDocNo;
                    ReceiptModel.Receipts.EdefterDocType = ebookDocType;
                    ReceiptModel.Receipts.Notes = description;
                    ReceiptModel.Receipts.TypeId = 2;
                    ReceiptModel.Receipts.Status = 2;

                    // Each BankFicheDetail adds one line using its own Code. The BankCode seen
                    // last is kept in counterCode for the closing line.
                    if (line.Name == "BankFicheDetail")
                    {
                        foreach (XmlNode itLine in line.ChildNodes)
                        {
                            code = itLine.Name == "Code" ? itLine.InnerText : code;
                            counterCode = itLine.Name == "BankCode" ? itLine.InnerText : counterCode;
                            debit = itLine.Name == "Debit" ? (!string.IsNullOrEmpty(itLine.InnerText) ? itLine.InnerText : "0.00") : debit;
                            credit = itLine.Name == "Credit" ? (!string.IsNullOrEmpty(itLine.InnerText) ? itLine.InnerText : "0.00") : credit;
                            currency = itLine.Name == "TrCurr" ? itLine.InnerText : currency;
                            rate = itLine.Name == "TrRate" ? (!string.IsNullOrEmpty(itLine.InnerText) ? itLine.InnerText : "0.00") : rate;
                            lineDescription = itLine.Name == "Description" ? itLine.InnerText : lineDescription;
                        }
                        ReceiptModel.Receipts.ReceiptLines.Add(new ReceiptLines()
                        {
                            AccountCode = code,
                            Debit = debit,
                            Credit = credit,
                            CurrencyCode = getCurrencyCode(currency),
                            CurrencyRate = rate,
                            Notes = lineDescription
                        });
                    }

                    #endregion
                }
                // The closing line's debit is the sum of the Credit of every line added so far,
                // which here are all detail lines. Each value is parsed after '.' becomes ',', so
                // it depends on a culture that uses ',' as the decimal separator. For Credit
                // values "100.50" and "49.50", the sum is 150.00, printed "150,00" and returned as
                // "150.00". Detail debits are not offset by this line, and a slip with no details
                // still gets a closing line of "0".
                ReceiptModel.Receipts.ReceiptLines.Add(new ReceiptLines()
                {
                    AccountCode = counterCode,
                    Debit = ReceiptModel.Receipts.ReceiptLines.Sum(x => Convert.ToDecimal(x.Credit.Replace(".", ","))).ToString().Replace(",","."),
                    Credit = "0.00",
                    CurrencyCode = getCurrencyCode(currency),
                    CurrencyRate = rate,
                    Notes = ReceiptModel.Receipts.Notes
                });

                // Serialization comes after the closing line is added, so the request carries it.
                string jSon = JsonConvert.SerializeObject(ReceiptModel);
                    int rowIndex = dataGridView1.Rows.Add();
                DataGridViewRow row = dataGridView1.Rows[rowIndex];
                row.Cells["TARIH"].Value = ReceiptModel.Receipts.ReceiptDate;
                row.Cells["FISNO"].Value = ReceiptModel.Receipts.FicheNo;
                row.Cells["ACIKLAMA"].Value = ReceiptModel.Receipts.Notes;
                row.Cells["TIP"].Value = "Banka";
                row.Cells["JSON"].Value = @"{
                         ""Action"":""Execute"",
                         ""Object"":""SP_ACCOUNTING_API_RECEIPT_INSERT"",
                         ""Parameters"":{""JSONDATA"":" + jSon + @"}}";
            }
            //=================================================================================


            //CARİ DEKONT FİŞLERİ
            //=================================================================================
            foreach (XmlNode item in doc.DocumentElement.SelectNodes("/Transactions/CariDekont"))
            {
                // Current-account slips are built like bank slips, except that the closing line's
                // side depends on Sign.
                AccountingReceipt ReceiptModel = new AccountingReceipt();

                ReceiptModel.Receipts = new Receipts();
                ReceiptModel.Receipts.ReceiptLines = new List<ReceiptLines>();
                ReceiptModel.Receipts.SpecialCode = SPECIALCODE;
                foreach (XmlNode line in item.ChildNodes)
                {


                    #region CariDekont
                    date = line.Name == "Date" ? line.InnerText : ReceiptModel.Receipts.ReceiptDate;
                    ficheNo = line.Name == "FicheNo" ? line.InnerText : ReceiptModel.Receipts.FicheNo;
                    ebookDocDate = line.Name == "EbookDocDate" ? line.InnerText : ReceiptModel.Receipts.EDefterDocDate;
                    ebookDocNo = line.Name == "EbookDocNR" ? line.InnerText : ReceiptModel.Receipts.EDefterDocNo;
                    ebookDocType = line.Name == "EbookDocType" ? Convert.ToInt32(!string.IsNullOrEmpty(line.InnerText) ? line.InnerText : "0") : ReceiptModel.Receipts.EdefterDocType;
                    description = line.Name == "Description" ? line.InnerText : ReceiptModel.Receipts.Notes;
                    ReceiptModel.Receipts.BranchCode = BranchCode;
                    ReceiptModel.Receipts.ReceiptDate = date;
                    ReceiptModel.Receipts.FicheNo = ficheNo;
                    ReceiptModel.Receipts.EDefterDocDate = ebookDocDate;
                    ReceiptModel.Receipts.EDefterDocNo = ebookDocNo;
                    ReceiptModel.Receipts.EdefterDocType = ebookDocType;
                    ReceiptModel.Receipts.Notes = description;
                    ReceiptModel.Receipts.TypeId = 9;
                    ReceiptModel.Receipts.Status = 2;

                    if (line.Name == "CariDekontDetail")
                    {
                        foreach (XmlNode itLine in line.ChildNodes)
                        {
                            code = itLine.Name == "Code" ? itLine.InnerText : code;
                            // VCode gives the closing line's account. As with BankCode, the value
                            // from the last detail wins.
                            counterCode = itLine.Name == "VCode" ? itLine.InnerText : counterCode;
                            debit = itLine.Name == "Debit" ? (!string.IsNullOrEmpty(itLine.InnerText) ? itLine.InnerText : "0.00") : debit;
                            credit = itLine.Name == "Credit" ? (!string.IsNullOrEmpty(itLine.InnerText) ? itLine.InnerText : "0.00") : credit;
                            currency = itLine.Name == "TrCurr" ? itLine.InnerText : currency;
                            rate = itLine.Name == "TrRate" ? (!string.IsNullOrEmpty(itLine.InnerText) ? itLine.InnerText : "0.00") : rate;
                            lineDescription = itLine.Name == "Description" ? itLine.InnerText : lineDescription;
                            // An empty or non-numeric Sign makes Convert.ToInt32 throw. If a
                            // detail has no Sign, the value from an earlier detail or slip is
                            // used.
                            sign = itLine.Name == "Sign" ? Convert.ToInt32(itLine.InnerText) : sign;
                        }
                        ReceiptModel.Receipts.ReceiptLines.Add(new ReceiptLines()
                        {
                            AccountCode = code,
                            Debit = debit,
                            Credit = credit,
                            CurrencyCode = getCurrencyCode(currency),
                            CurrencyRate = rate,
                            Notes = lineDescription
                        });
                    }

                    #endregion
                }
                // The last Sign read picks the closing side. Sign 1 puts the sum of all detail
                // credits on the debit side. Sign 0 puts the sum of all detail debits on the
                // credit side. For details with Debit "200.00" and "50.00" and Sign 0, the closing
                // credit is "250.00". Any other Sign leaves both sides at "0.00". Parsing uses the
                // same '.'-to-',' culture reliance as the bank slips.
                ReceiptModel.Receipts.ReceiptLines.Add(new ReceiptLines()
                {
                    AccountCode = counterCode,
                    Debit = sign==1? ReceiptModel.Receipts.ReceiptLines.Sum(x => Convert.ToDecimal(x.Credit.Replace(".", ","))).ToString().Replace(",", ".") : "0.00",
                    Credit = sign == 0 ? ReceiptModel.Receipts.ReceiptLines.Sum(x => Convert.ToDecimal(x.Debit.Replace(".", ","))).ToString().Replace(",", ".") : "0.00",
                    CurrencyCode = getCurrencyCode(currency),
                    CurrencyRate = rate,
                    Notes = ReceiptModel.Receipts.Notes
                });
                string jSon = JsonConvert.SerializeObject(ReceiptModel);
                int rowIndex = dataGridView1.Rows.Add();
                DataGridViewRow row = dataGridView1.Rows[rowIndex];
                row.Cells["TARIH"].Value = ReceiptModel.Receipts.ReceiptDate;
                row.Cells["FISNO"].Value = ReceiptModel.Receipts.FicheNo;
                row.Cells["ACIKLAMA"].Value = ReceiptModel.Receipts.Notes;
                // The label differs from the section name, but the grid shows exactly this text
                // for these slips.
                row.Cells["TIP"].Value = "Kur Farkı";
                row.Cells["JSON"].Value = @"{
                         ""Action"":""Execute"",
                         ""Object"":""SP_ACCOUNTING_API_RECEIPT_INSERT"",
                         ""Parameters"":{""JSONDATA"":" + jSon + @"}}";
            }
            //=================================================================================


            //FATURALAR
            //=================================================================================
            foreach (XmlNode item in doc.DocumentElement.SelectNodes("/Transactions/Invoice"))
            {
                // Invoices use their own model and stored procedure, and line amounts are computed
                // here instead of being copied.
                Efatura_Invoice_Model model = new Efatura_Invoice_Model();

                model.Invoices = new Efatura_Invoice();
                model.Invoices.InvoiceLines = new List<Efatura_Invoiceline>();
                foreach (XmlNode line in item.ChildNodes)
                {


                    #region Invoice
                    date = line.Name == "Date" ? line.InnerText : model.Invoices.InvoiceDate;
                    // FicheNo becomes the invoice number. InvoiceType and SourceId are fixed at
                    // "1" for every invoice.
                    ficheNo = line.Name == "FicheNo" ? line.InnerText : model.Invoices.InvoiceNo;
                    model.Invoices.BranchCode = BranchCode;
                    model.Invoices.InvoiceDate = date;
                    model.Invoices.InvoiceNo = ficheNo;
                    model.Invoices.InvoiceType = "1";
                    // CLCode always sets the account, while AccountCode replaces it only when
                    // non-empty. Of the two, the later element wins: CLCode "120.01" followed by
                    // an empty AccountCode keeps "120.01".
                    model.Invoices.AccountCode = line.Name == "CLCode" ? line.InnerText : model.Invoices.AccountCode;
                    model.Invoices.AccountCode = !string.IsNullOrEmpty(line.InnerText) && (line.Name == "AccountCode") ? line.InnerText : model.Invoices.AccountCode;
                    model.Invoices.Note = line.Name == "ExtendedInfo" ? line.InnerText : model.Invoices.Note;
                    model.Invoices.SourceId = "1";
                    model.Invoices.SpecialCode = SPECIALCODE;
                    if (line.Name == "InvoiceDetail")
                    {
                        foreach (XmlNode itLine in line.ChildNodes)
                        {

                            // Stock supplies each invoice line's account code. Price and Quantity
                            // reuse the debit and quantity locals, so they also carry over from
                            // earlier slips when missing.
                            counterCode = itLine.Name == "Stock" ? itLine.InnerText : counterCode;
                            debit = itLine.Name == "Price" ? (!string.IsNullOrEmpty(itLine.InnerText) ? itLine.InnerText : "0.00") : debit;
                            quantity = itLine.Name == "Quantity" ? (!string.IsNullOrEmpty(itLine.InnerText) ? itLine.InnerText : "0.00") : quantity;
                            // The TrCurr text is converted to ISO on every detail child. Because
                            // getIsoCurrencyCode returns non-numeric input unchanged, an already
                            // converted code stays stable.
                            model.Invoices.CurrencyCode = itLine.Name == "TrCurr" ? itLine.InnerText : model.Invoices.CurrencyCode;
                            // Converts the numeric TrCurr to ISO: "20" becomes EUR, "1" USD and
                            // "3" GBP, and empty or other numbers become TRY. The invoice header
                            // ends up with the currency of the last detail, and stays null when
                            // the invoice has no detail.
                            model.Invoices.CurrencyCode = getIsoCurrencyCode(model.Invoices.CurrencyCode);
                            model.Invoices.CurrencyRate = itLine.Name == "TrRate" ? (!string.IsNullOrEmpty(itLine.InnerText) ? itLine.InnerText : "0.00") : model.Invoices.CurrencyRate;
                            // TRY always forces the rate to "1.00", overriding any TrRate, and
                            // this is checked again after every detail child.
                            model.Invoices.CurrencyRate = (model.Invoices.CurrencyCode == "TRY") ? "1.00" : model.Invoices.CurrencyRate;
                            lineDescription = itLine.Name == "Description" ? itLine.InnerText : lineDescription;
                            tax = itLine.Name == "Tax" ? itLine.InnerText : tax;
                        }
                        
                        // Price and Quantity are parsed with the current culture after '.' becomes
                        // ',', as the bank sums do. An empty Quantity element becomes "0.00", but if
                        // the element is missing, quantity keeps its earlier value, which starts as ""
                        // and makes this throw. TotalPrice is the computed line amount.
                        decimal invoiceLine_amount = Convert.ToDecimal(debit.Replace(".", ",")) * Convert.ToDecimal(quantity.Replace(".", ","));
                        // For example, Price "12.50" and Quantity "4" give 50.00, printed with the
                        // culture's separator and turned back into "50.00".
                        totalPrice = invoiceLine_amount.ToString().Replace(",", ".");
                        model.Invoices.InvoiceLines.Add(new Efatura_Invoiceline()
                        {
                            AccountCode = counterCode,
                            UnitPrice = debit,
                            Quantity = quantity,
                            TaxPercent = tax,
                            Description = lineDescription,
                            ItemName = lineDescription,
                            LineDiscountAmount = "0.00",
                            LineDiscountPercent = "0.00",
                            LineDiscountPercent2 = "0.00",
                            UnitCode = "C62",
                            TaxTypeCode = "",
                            TotalPrice = totalPrice

                        });
                    }
                    // Set on every child to the fixed value "1", whatever the invoice contains.
                    model.Invoices.UnpaidAmount = "1";

                    #endregion
                }
                // Invoice rows use the invoice stored procedure and show ExtendedInfo as their
                // description.
                string jSon = JsonConvert.SerializeObject(model);
                int rowIndex = dataGridView1.Rows.Add();
                DataGridViewRow row = dataGridView1.Rows[rowIndex];
                row.Cells["TARIH"].Value = model.Invoices.InvoiceDate;
                row.Cells["FISNO"].Value = model.Invoices.InvoiceNo;
                row.Cells["ACIKLAMA"].Value = model.Invoices.Note;
                row.Cells["TIP"].Value = "Invoice";
                row.Cells["JSON"].Value = @"{
                         ""Action"":""Execute"",
                         ""Object"":""SP_ACCOUNTING_API_INVOICE_INSERT"",
                         ""Parameters"":{""JSONDATA"":" + jSon + @"}}";
            }
            //=================================================================================
        }


        /// <summary>
        /// Turns the XML currency number into the code stored on receipt lines. It uses the same
        /// three input keys as getIsoCurrencyCode. Null, empty and any unlisted value all return
        /// "142".
        /// </summary>
        public string getCurrencyCode(string c)
        {
            switch (c)
            {
                case "20":
                    return "44";
                case "1":
                    return "149";
                case "3":
                    return "47";
                default:
                    return "142";
            }
        }

        /// <summary>
        /// Non-numeric text is returned unchanged, so "USD" stays "USD". That makes repeated calls
        /// on an already converted value harmless. A numeric code outside the three listed, such as
        /// "7", becomes TRY.
        /// </summary>
        public string getIsoCurrencyCode(string c)
        {
            if (string.IsNullOrEmpty(c)) return "TRY";
           
            if (!int.TryParse(c, out _)) return c;
            switch (c)
            {
                case "20":
                    return "EUR";
                case "1":
                    return "USD";
                case "3":
                    return "GBP";
                default:
                    return "TRY";
            }
        }

        #region | SERVICE POST |
        /// <summary>
        /// servise post eden metod
        /// </summary>
        /// <param name="requestBody">ENDPOINT A GİDECEK DATA</param>
        /// <returns>dönen data</returns>
        public string post(string requestBody)
        {
            // Returned as null only when the request succeeds and the body cannot be read. In
            // other cases the body, the error body or the exception message is returned.
            string responseBody = null;
            if (ENDPOINTURL.StartsWith("https"))
            {
                // ServicePointManager settings are process-wide, so they also affect any later
                // request made by this process.
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                ServicePointManager.DefaultConnectionLimit = 9999;
            }

            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(ENDPOINTURL);
            httpRequest.Host = (ENDPOINTURL.Replace("https://", "").Replace("http://", "")).Split('/')[0];
            httpRequest.AutomaticDecompression = DecompressionMethods.GZip;
            httpRequest.AllowAutoRedirect = true;
            httpRequest.MaximumAutomaticRedirections = int.MaxValue;
            httpRequest.Method = "POST";
            httpRequest.ContentType = "application/json";
            httpRequest.Accept = "application/json";
            // This runs from a click handler, so a stalled server blocks the UI thread until these
            // timeouts (100 and 300 seconds) end.
            httpRequest.Timeout = 100000;
            httpRequest.ReadWriteTimeout = 300000;
            httpRequest.UserAgent = "ZentatorWebapi/Kbs/1.0";
            // No Authorization header is added when the token is missing, so the server receives
            // an anonymous request.
            if (!string.IsNullOrEmpty(bearerToken)) httpRequest.Headers.Add("Authorization", "Bearer " + bearerToken);

            Encoding encode = Encoding.GetEncoding("utf-8");
            try
            {
                // The body is sent as UTF-8 bytes. A null requestBody would throw
                // ArgumentNullException here, which the WebException catch does not handle.
                byte[] bytes = Encoding.UTF8.GetBytes(requestBody);
                Stream outputStream = httpRequest.GetRequestStream();
                outputStream.Write(bytes, 0, bytes.Length);
                outputStream.Close();

                // HttpWebRequest throws a WebException for 4xx and 5xx status codes, so error
                // responses reach the catch below.
                HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse();
                responseBody = new StreamReader(response.GetResponseStream(), encode).ReadToEnd();
                if (response.StatusCode == HttpStatusCode.Unauthorized) return "401";
                response.Close();
            }
            catch (WebException ex)
            {
                // On a WebException, the server's error body is returned as the result. When no
                // response was received, for example on a DNS or connect failure, the message is.
                if (ex.Response == null) return ex.Message;
                using (WebResponse response = ex.Response)
                {
                    using (Stream data = response.GetResponseStream())
                    using (var reader = new StreamReader(data))
                    {
                        responseBody = reader.ReadToEnd();
                    }
                }
            }
            return responseBody;
        }
        #endregion

        /// <summary>
        /// The grid is cleared before the dialog opens, so cancelling leaves it empty. Exceptions
        /// from readFile are not caught here.
        /// </summary>
        private void selectFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView1.Rows.Clear();
            OpenFileDialog file = new OpenFileDialog();
            file.Filter = "XML Files|*.xml";
            file.RestoreDirectory = true;

            if (file.ShowDialog() == DialogResult.OK)
            {
                xmlFilePath = file.FileName;
                readFile();
            }
        }

        /// <summary>
        /// Posts run one after another on the UI thread, in SelectedRows order, which follows
        /// selection order and not row order. Each result goes into the same row's SONUC cell.
        /// </summary>
        private void postSelectedRowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1?.SelectedRows?.Count > 0)
            {
                for (int i = 0; i < dataGridView1?.SelectedRows?.Count; i++)
                {
                    // Rows whose JSON cell is empty or null are skipped and keep their previous
                    // SONUC value.
                    if (!string.IsNullOrEmpty(dataGridView1?.SelectedRows[i]?.Cells["JSON"]?.Value?.ToString()))
                    {
                        string result = post(dataGridView1?.SelectedRows[i]?.Cells["JSON"]?.Value?.ToString());
                        dataGridView1.SelectedRows[i].Cells["SONUC"].Value = parseResponseMessage(result);
                    }
                }
            }
        }
        /// <summary>
        /// Expects an array whose first element is an array whose first object has a BODY string,
        /// which itself holds a JSON array. For the input
        /// [[{"BODY":"[{\"STATUSMESSAGE\":\"OK\"}]"}]], the result is "OK". Plain text, "401", a
        /// missing key or any other shape falls back to returning the input unchanged.
        /// </summary>
        public string parseResponseMessage(string s)
        {
            try
            {
                JArray x = JArray.Parse(s);
                if (x != null && x.Count() > 0 && x[0].Count() > 0)
                {
                    // A missing BODY key makes ToString throw a NullReferenceException, which the
                    // catch turns into the raw input.
                    if (x[0][0]["BODY"].ToString() != "")
                    {
                        JArray body = JArray.Parse(x[0][0]["BODY"].ToString());
                        if (body != null && body.Count() > 0 && body[0].Count() > 0) return body[0]["STATUSMESSAGE"].ToString();
                    }
                    return s;
                }
                else return s;
            }
            catch (Exception)
            {
                return s;
            }
        }

        /// <summary>
        /// Line one of Credentials.txt is the token, line two the branch code and line three the
        /// special code. Every space, CR and LF is removed, so values cannot contain spaces.
        /// Missing lines become empty strings, and a missing file leaves all three null.
        /// </summary>
        private void frmBelleVio_Load(object sender, EventArgs e)
        {
            if (File.Exists(CREDENTIALSPATH))
            {
                string[] strArr = File.ReadAllText(CREDENTIALSPATH).Split('\n');
                bearerToken = (strArr.FirstOrDefault() ?? "").Replace("\n", "").Replace("\r", "").Replace(" ", "");
                BranchCode = (strArr.Skip(1).FirstOrDefault() ?? "").Replace("\n", "").Replace("\r", "").Replace(" ", "");
                SPECIALCODE = (strArr.Skip(2).FirstOrDefault() ?? "").Replace("\n", "").Replace("\r", "").Replace(" ", "");
            }
        }

        /// <summary>
        /// Shows only the JSON of the first entry in SelectedRows, even when several rows are
        /// selected.
        /// </summary>
        private void showJsonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1?.SelectedRows?.Count > 0)
                MessageBox.Show(dataGridView1?.SelectedRows[0]?.Cells["JSON"]?.Value?.ToString());
        }
    }
}
