/*
 * Exercises frmBelleVio through xUnit facts: an XML export holding one slip of each kind is
 * written to a temporary file and fed to readFile, and the resulting grid rows and their JSON
 * cells are checked. ShowWith puts a Credentials.txt in a fresh working folder before showing the
 * form, so its Load handler reads the token, branch code and special code from there. The posting
 * fact runs a local HttpListener that stands in for the API and drives the send menu item against
 * it. Parallel runs are disabled for the whole assembly because ShowWith changes the process-wide
 * current directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelleVio.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Covers empty and absent Debit/Credit elements, and lines with and without TrCurr. In the
        /// CariDekont, only the first detail carries VCode, so the facts can check defaults and
        /// added balancing lines.
        /// </summary>
        internal const string Export = @"<Transactions>
  <TransferDate><Date>01.12.2026</Date></TransferDate>
  <Mahsup><Date>02.12.2026</Date><FicheNo>M1</FicheNo><Description>Mahsup fişi</Description>
    <MahsupDetail><Code>100.01</Code><Debit>50.00</Debit><Credit></Credit><TrCurr>20</TrCurr><TrRate>35.00</TrRate></MahsupDetail>
    <MahsupDetail><Code>120.01</Code><Debit></Debit><Credit>50.00</Credit></MahsupDetail>
  </Mahsup>
  <SafeFiche><Date>03.12.2026</Date><FicheNo>K1</FicheNo><SafeCode>100.01</SafeCode><Code>120.02</Code><Amount>150.00</Amount></SafeFiche>
  <BankFiche><Date>04.12.2026</Date><FicheNo>B1</FicheNo>
    <BankFicheDetail><Code>120.03</Code><BankCode>102.01</BankCode><Debit></Debit><Credit>100.50</Credit><TrCurr>20</TrCurr></BankFicheDetail>
    <BankFicheDetail><Code>120.04</Code><Credit>20.25</Credit></BankFicheDetail>
  </BankFiche>
  <CariDekont><Date>05.12.2026</Date><FicheNo>C1</FicheNo>
    <CariDekontDetail><Code>120.05</Code><VCode>646</VCode><Debit>30.00</Debit><Credit>0.00</Credit><Sign>0</Sign></CariDekontDetail>
    <CariDekontDetail><Code>120.06</Code><Debit>12.00</Debit></CariDekontDetail>
  </CariDekont>
  <Invoice><Date>06.12.2026</Date><FicheNo>F1</FicheNo><CLCode>120.07</CLCode>
    <InvoiceDetail><Stock>600.01</Stock><Price>12.50</Price><Quantity>3</Quantity><TrCurr>20</TrCurr><TrRate>35.00</TrRate><Tax>10</Tax></InvoiceDetail>
  </Invoice>
</Transactions>";

        // Loads an export into the form's grid the way Menü → Dosya Seç does after its dialog.
        internal static DataGridView Load(frmBelleVio form, string xml)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(path, xml);
            // The path field is private, so it is set by reflection in place of the open-file
            // dialog; readFile needs it set before it runs.
            typeof(frmBelleVio).GetField("xmlFilePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, path);
            form.readFile();
            // Searches child controls recursively; indexing [0] throws if no control named
            // dataGridView1 exists.
            return (DataGridView)form.Controls.Find("dataGridView1", true)[0];
        }

        /// <summary>
        /// Each JSON cell wraps the slip payload under Parameters.JSONDATA; a null cell or a
        /// missing key makes this throw rather than return null.
        /// </summary>
        static JToken Json(DataGridViewRow row) => JObject.Parse((string)row.Cells["JSON"].Value)["Parameters"]["JSONDATA"];

        [Fact]
        public void ReadFileMakesOneRowPerSlipWithEachKindsLines()
        {
            using (var form = new frmBelleVio())
            {
                var rows = Load(form, Export).Rows;
                // Rows follow the export's slip order, and the TransferDate element takes no row
                // ahead of them.
                Assert.Equal(new[] { "Mahsup", "Kasa", "Banka", "Kur Farkı", "Invoice" }, new[] { 0, 1, 2, 3, 4 }.Select(i => rows[i].Cells["TIP"].Value));
                Assert.Equal(new[] { "M1", "K1", "B1", "C1", "F1" }, new[] { 0, 1, 2, 3, 4 }.Select(i => rows[i].Cells["FISNO"].Value));

                var mahsup = Json(rows[0])["Receipts"]["ReceiptLines"];
                // Empty Debit and Credit elements come out as 0.00 rather than empty strings.
                Assert.Equal("0.00", (string)mahsup[0]["Credit"]);
                Assert.Equal("0.00", (string)mahsup[1]["Debit"]);
                Assert.Equal("44", (string)mahsup[0]["CurrencyCode"]);

                var safe = Json(rows[1])["Receipts"]["ReceiptLines"];
                // A SafeFiche has no detail lines, so the form builds two: SafeCode debited and
                // Code credited with the same Amount, 150.00 each.
                Assert.Equal(2, safe.Count());
                Assert.Equal(new[] { "100.01", "150.00", "0.00" }, new[] { (string)safe[0]["AccountCode"], (string)safe[0]["Debit"], (string)safe[0]["Credit"] });
                Assert.Equal(new[] { "120.02", "0.00", "150.00" }, new[] { (string)safe[1]["AccountCode"], (string)safe[1]["Debit"], (string)safe[1]["Credit"] });

                var bank = Json(rows[2])["Receipts"]["ReceiptLines"];
                Assert.Equal(3, bank.Count());
                Assert.Equal("102.01", (string)bank[2]["AccountCode"]);
                // The added third line balances the bank slip on BankCode: credits 100.50 + 20.25
                // give a debit of 120.75, even though the second detail has no Debit element.
                Assert.Equal("120.75", (string)bank[2]["Debit"]);
                Assert.Equal("44", (string)bank[0]["CurrencyCode"]);

                var dekont = Json(rows[3])["Receipts"];
                Assert.Equal(9, (int)dekont["TypeId"]);
                // The added third line uses the first detail's VCode, 646, and credits the sum of
                // the debits, 30.00 + 12.00 = 42.00.
                Assert.Equal("646", (string)dekont["ReceiptLines"][2]["AccountCode"]);
                Assert.Equal(new[] { "0.00", "42.00" }, new[] { (string)dekont["ReceiptLines"][2]["Debit"], (string)dekont["ReceiptLines"][2]["Credit"] });

                // Invoices are sent to a different stored-procedure object than the receipt slips.
                Assert.Equal("SP_ACCOUNTING_API_INVOICE_INSERT", (string)JObject.Parse((string)rows[4].Cells["JSON"].Value)["Object"]);
                // TotalPrice is Price times Quantity: 12.50 × 3 = 37.50.
                Assert.Equal("37.50", (string)Json(rows[4])["Invoices"]["InvoiceLines"][0]["TotalPrice"]);
            }
        }

        // Starts the form in a folder whose Credentials.txt holds the given text, and shows it to raise Load.
        static frmBelleVio ShowWith(string credentials)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Credentials.txt"), credentials);
            string old = Environment.CurrentDirectory;
            // Changed only around construction and Show, where Load reads Credentials.txt by
            // relative name, and restored in finally so later tests see the old folder.
            Environment.CurrentDirectory = dir;
            try
            {
                var form = new frmBelleVio();
                form.Show();
                return form;
            }
            finally { Environment.CurrentDirectory = old; }
        }

        [Fact]
        public void LoadReadsCredentialsFromTheWorkingFolderWithoutSpaces()
        {
            using (var form = ShowWith("tok en\r\nBR 01\r\nSP 1\r\n"))
            {
                // Spaces inside each line are dropped, so "tok en" becomes "token"; the lines are
                // read in order as token, branch code and special code.
                Assert.Equal(new[] { "token", "BR01", "SP1" }, new[] { form.bearerToken, form.BranchCode, form.SPECIALCODE });
                var receipt = Json(Load(form, Export).Rows[0])["Receipts"];
                // The branch and special codes read at Load are carried into each receipt payload.
                Assert.Equal(new[] { "BR01", "SP1" }, new[] { (string)receipt["BranchCode"], (string)receipt["SpecialCode"] });
            }
        }

        [Fact]
        public void PostSendsSelectedRowsAndWritesTheAnswerIntoSonuc()
        {
            // Binding to port 0 lets the system pick a free port, which is released straight away
            // so HttpListener can claim it.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // Answers a request with the right token in the API's nested shape, any other with 401.
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    var context = listener.GetContext();
                    var body = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                    // Echoes the slip number from whichever payload shape arrived, so each row's
                    // answer can be told apart.
                    string no = (string)(body.SelectToken("Parameters.JSONDATA.Receipts.FicheNo") ?? body.SelectToken("Parameters.JSONDATA.Invoices.InvoiceNo"));
                    // The status sits in a JSON string inside an array of arrays, which the form
                    // has to unwrap to show just STATUSMESSAGE.
                    string answer = JsonConvert.SerializeObject(new[] { new[] { new { BODY = JsonConvert.SerializeObject(new[] { new { STATUSMESSAGE = "kaydedildi " + no } }) } } });
                    // Both the bearer header and the Execute action must match before a 200 is
                    // returned.
                    bool authorized = context.Request.Headers["Authorization"] == "Bearer token" && (string)body["Action"] == "Execute";
                    byte[] bytes = Encoding.UTF8.GetBytes(authorized ? answer : "Unauthorized");
                    context.Response.StatusCode = authorized ? 200 : 401;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
            try
            {
                using (var form = ShowWith("token"))
                {
                    form.ENDPOINTURL = url;
                    var grid = Load(form, Export);
                    var send = form.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Seçilen Kayıtları Gönder");
                    grid.ClearSelection();
                    // Only rows 1 and 4 are selected, so row 0 keeps a null SONUC, showing that
                    // unselected rows are not posted.
                    grid.Rows[1].Selected = grid.Rows[4].Selected = true;
                    send.PerformClick();
                    Assert.Equal(new object[] { null, "kaydedildi K1", "kaydedildi F1" }, new[] { 0, 1, 4 }.Select(i => grid.Rows[i].Cells["SONUC"].Value));

                    // An answer of another shape, here the body of a 401, is shown as it came.
                    form.bearerToken = "wrong";
                    send.PerformClick();
                    Assert.Equal("Unauthorized", grid.Rows[1].Cells["SONUC"].Value);

                    // With no server listening, the failure's message is shown and the program goes on.
                    listener.Stop();
                    send.PerformClick();
                    // Checks that a new failure message replaced the earlier 401 text instead of
                    // leaving it in place.
                    Assert.NotEqual("Unauthorized", grid.Rows[1].Cells["SONUC"].Value);
                    Assert.NotEmpty((string)grid.Rows[1].Cells["SONUC"].Value);
                }
            }
            finally { listener.Stop(); }
        }
    }
}
