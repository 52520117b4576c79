"""Stand-in for the accounting web API that the program posts to; it is not the real service.

Run it from the folder that holds Credentials.txt: it accepts only "Bearer <line 1 of that file>".
It listens on 127.0.0.1 at the port given as its argument (default 8089) and keeps the receipts and
invoices it accepts in memory, answering in the nested shape the program's parseResponseMessage reads.
"""
import json
import sys
from decimal import Decimal
from http.server import BaseHTTPRequestHandler, HTTPServer

with open("Credentials.txt", encoding="utf-8") as f:
    TOKEN = f.readline().strip()

receipts = {}
invoices = {}


def total(lines, key):
    return sum(Decimal(line.get(key) or "0") for line in lines)


def receipt_insert(data):
    receipt = data["Receipts"]
    no, lines = receipt.get("FicheNo"), receipt.get("ReceiptLines") or []
    debit, credit = total(lines, "Debit"), total(lines, "Credit")
    if not lines:
        verdict = "refused: no lines"
    elif debit != credit:
        verdict = "refused: debit and credit differ"
    elif no in receipts:
        verdict = "refused: FicheNo already held"
    else:
        receipts[no] = receipt
        verdict = "accepted"
    return f"Receipt {no} {verdict}; {len(lines)} lines, debit {debit}, credit {credit}"


def invoice_insert(data):
    invoice = data["Invoices"]
    no, lines = invoice.get("InvoiceNo"), invoice.get("InvoiceLines") or []
    if not lines:
        verdict = "refused: no lines"
    elif no in invoices:
        verdict = "refused: InvoiceNo already held"
    else:
        invoices[no] = invoice
        verdict = "accepted"
    return f"Invoice {no} {verdict}; {len(lines)} lines, total {total(lines, 'TotalPrice')}"


OBJECTS = {
    "SP_ACCOUNTING_API_RECEIPT_INSERT": receipt_insert,
    "SP_ACCOUNTING_API_INVOICE_INSERT": invoice_insert,
}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def answer(self, status, body):
        data = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        print(body, flush=True)
        if self.headers.get("Authorization") != "Bearer " + TOKEN:
            return self.answer(401, "Unauthorized")
        request = json.loads(body)
        handler = OBJECTS.get(request.get("Object")) if request.get("Action") == "Execute" else None
        if handler:
            message = handler(request["Parameters"]["JSONDATA"])
        else:
            message = f"Refused: unknown Action {request.get('Action')} or Object {request.get('Object')}"
        self.answer(200, json.dumps([[{"BODY": json.dumps([{"STATUSMESSAGE": message}])}]]))


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
    HTTPServer(("127.0.0.1", port), Handler).serve_forever()
