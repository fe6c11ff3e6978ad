#!/usr/bin/env python3
"""Stand-in for the promotion server. It answers the two addresses that CrossPromotionController
asks for: the version, a number kept in the file `version`, and the bundle, a zip archive built
from the folder `bundle` (the `url` text with the store links, and blank placeholder icons).
Requests come in absolute form, as to a proxy (the game's http_proxy points at this server), and
are answered by their path. Usage: server.py [PORT], 8081 by default, 0 for a free one; it prints
the port it listens on."""
import io, os, sys, zipfile
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        path = urlsplit(self.path).path
        if path.endswith("/cpversion"):
            body = open(os.path.join(HERE, "version"), "rb").read()
        elif path.endswith(".unity3d"):
            buffer = io.BytesIO()
            with zipfile.ZipFile(buffer, "w") as bundle:
                for name in os.listdir(os.path.join(HERE, "bundle")):
                    bundle.write(os.path.join(HERE, "bundle", name), name)
            body = buffer.getvalue()
        else:
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


server = HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8081), Handler)
print(server.server_port, flush=True)
server.serve_forever()
