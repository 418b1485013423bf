#!/usr/bin/env python3
# Stand-in for the app-config web server, which can't be had: serves the .txt files of a folder
# (this one by default) for ".../appconfig/<file>" requests, asked of it as of an HTTP proxy.
# Usage: python3 serve.py [PORT] [FOLDER]; then start the player with http_proxy=http://127.0.0.1:PORT
import http.server
import os
import sys
import urllib.parse

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
FOLDER = sys.argv[2] if len(sys.argv) > 2 else os.path.dirname(os.path.abspath(__file__))


class AppConfigHandler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        path = urllib.parse.urlsplit(self.path).path
        name = os.path.basename(path) if "/appconfig/" in path else ""
        file_path = os.path.join(FOLDER, name)
        if not name.endswith(".txt") or not os.path.isfile(file_path):
            self.send_error(404)
            return
        with open(file_path, "rb") as f:
            data = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


http.server.ThreadingHTTPServer(("127.0.0.1", PORT), AppConfigHandler).serve_forever()
