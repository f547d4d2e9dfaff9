#!/usr/bin/env python3
"""Stand-in for the HTTP SMS gateway that DALDARA_SendSMSMessage.SendSMSMessage calls.

Usage: gateway.py PORT DATA_FOLDER
Each send request (GET with the gateway's query string) is appended as one line, its query
string, to DATA_FOLDER/received.txt and answered as a gateway does: "Accepted: ID <n>".
GET /received answers with every line kept so far.
"""
import http.server
import os
import sys
import threading
import urllib.parse

port, folder = int(sys.argv[1]), sys.argv[2]
received = os.path.join(folder, "received.txt")
lock = threading.Lock()


class Gateway(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        # A request sent through a proxy names the whole URL; urlsplit reads both forms.
        url = urllib.parse.urlsplit(self.path)
        params = urllib.parse.parse_qsl(url.query, keep_blank_values=True)
        if url.path == "/received":
            with lock:
                body = open(received).read() if os.path.exists(received) else ""
        else:
            with lock:
                with open(received, "a") as kept:
                    kept.write(url.query + "\n")
                with open(received) as kept:
                    body = "Accepted: ID %d" % sum(1 for _ in kept)
        data = body.encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


http.server.ThreadingHTTPServer(("127.0.0.1", port), Gateway).serve_forever()
