#!/usr/bin/env python3
"""Stand-in for BelnoBex's outside web servers: the account service (file listings and files
behind HTTP Basic authentication), the deploy server (version folders) and the log collector
(PUT stores the body). Python 3 standard library only.

Usage: python3 stubs/server.py FOLDER [--port 8000] [--user LOGIN --password PASSWORD]
A GET of a folder answers a listing of links (<a href="name">name</a>, folders end in '/'),
a GET of a file its content; a PUT stores the body under FOLDER at the request's path.
"""
import argparse, base64, html, os, urllib.parse
from http.server import ThreadingHTTPServer, BaseHTTPRequestHandler


class Handler(BaseHTTPRequestHandler):
    def local_path(self):
        path = urllib.parse.unquote(urllib.parse.urlsplit(self.path).path)
        full = os.path.realpath(os.path.join(ROOT, path.lstrip("/")))
        return full if full == ROOT or full.startswith(ROOT + os.sep) else None

    def authorized(self):
        if ARGS.user is None:
            return True
        expected = "Basic " + base64.b64encode(("%s:%s" % (ARGS.user, ARGS.password)).encode()).decode()
        if self.headers.get("Authorization") == expected:
            return True
        self.send_response(401)
        self.send_header("WWW-Authenticate", 'Basic realm="account"')
        self.send_header("Content-Length", "0")
        self.end_headers()
        return False

    def answer(self, code, body, content_type="text/html; charset=utf-8"):
        self.send_response(code)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        if not self.authorized():
            return
        full = self.local_path()
        if full is None or not os.path.exists(full):
            self.answer(404, b"not found")
        elif os.path.isdir(full):
            links = []
            for name in sorted(os.listdir(full)):
                shown = name + "/" if os.path.isdir(os.path.join(full, name)) else name
                links.append('<a href="%s">%s</a>' % (urllib.parse.quote(shown), html.escape(shown)))
            self.answer(200, ("<html><body>\n%s\n</body></html>\n" % "<br>\n".join(links)).encode())
        else:
            with open(full, "rb") as f:
                self.answer(200, f.read(), "application/octet-stream")

    def do_PUT(self):
        if not self.authorized():
            return
        full = self.local_path()
        if full is None:
            self.answer(403, b"forbidden")
            return
        os.makedirs(os.path.dirname(full), exist_ok=True)
        with open(full, "wb") as f:
            f.write(self.rfile.read(int(self.headers.get("Content-Length", "0"))))
        self.answer(201, b"stored")


if __name__ == "__main__":
    parser = argparse.ArgumentParser()
    parser.add_argument("folder")
    parser.add_argument("--port", type=int, default=8000)
    parser.add_argument("--user")
    parser.add_argument("--password", default="")
    ARGS = parser.parse_args()
    ROOT = os.path.realpath(ARGS.folder)
    ThreadingHTTPServer(("127.0.0.1", ARGS.port), Handler).serve_forever()
