#!/usr/bin/env python3
"""Stand-in for the purchase verification server (a billing service) that Server.SendPurchase posts
receipts to: it answers every receipt unpaid. Usage: purchase_server.py [port], on 127.0.0.1;
point the game's request at it with http_proxy=http://127.0.0.1:PORT."""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Unpaid(BaseHTTPRequestHandler):
    def do_POST(self):
        self.rfile.read(int(self.headers.get('Content-Length', 0)))
        body = b'unpaid'
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 8642), Unpaid).serve_forever()
