#!/usr/bin/env python3
"""Stand-in for SkyDrive and its Passport 1.4 sign-in, so that Mitano's SkyDrive code can run here.

It is a small replacement, not the service: one account, files kept in a folder whose top folders are
the libraries. Over http on 127.0.0.1 it answers the SOAP call GetWebAccountInfo (the libraries),
WebDAV PROPFIND (Depth 1), MKCOL and PUT on /dav/..., and the Passport redirector /rdr/pprdr.asp;
over https on localhost (a self-signed certificate made at start, which Mono is told to trust with
cert-sync --user) the Passport login. Every request but PUT needs a Passport token; PUT takes Basic
credentials, as Mitano sends them.

    server.py ROOT ACCOUNT PASSWORD [PORT]

It prints "port N" once it listens (PORT 0, the default, takes a free one). Point Mitano at it with
SKYDRIVE_SERVICE_URL=http://127.0.0.1:N/SkyDocsService.svc and
PASSPORT_NEXUS_URL=http://127.0.0.1:N/rdr/pprdr.asp.
"""
import base64
import email.utils
import os
import secrets
import ssl
import subprocess
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import quote, unquote, urlsplit
from xml.sax.saxutils import escape

ROOT, ACCOUNT, PASSWORD = os.path.abspath(sys.argv[1]), sys.argv[2], sys.argv[3]
PORT = int(sys.argv[4]) if len(sys.argv) > 4 else 0
TOKENS = set()


def header_params(value):
    """'a=1,b=x%3Dy' as {'a': '1', 'b': 'x=y'}."""
    params = {}
    for part in value.split(','):
        key, sep, val = part.partition('=')
        if sep:
            params[unquote(key.strip()).strip()] = unquote(val.strip().replace('+', ' '))
    return params


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def log_message(self, format, *args):
        pass

    def reply(self, status, body=b'', headers=()):
        self.send_response(status)
        for name, value in headers:
            self.send_header(name, value)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def body(self):
        if self.headers.get('Transfer-Encoding', '').lower() == 'chunked':
            data = b''
            while True:
                size = int(self.rfile.readline().split(b';')[0], 16)
                data += self.rfile.read(size)
                self.rfile.readline()
                if size == 0:
                    return data
        return self.rfile.read(int(self.headers.get('Content-Length', 0)))

    def base(self):
        return 'http://127.0.0.1:%d' % self.server.server_port

    def signed_in(self):
        """A request with a valid token passes; any other is sent to sign in first."""
        auth = self.headers.get('Authorization', '')
        if auth.startswith('Passport1.4 ') and header_params(auth[12:]).get('from-PP') in TOKENS:
            return True
        self.body()
        self.reply(302, headers=[('WWW-Authenticate', 'Passport1.4 ct=1,rver=1,id=1,lc=1033'),
                                 ('Location', 'https://localhost:%d/login.srf' % LOGIN_PORT)])
        return False

    def local(self):
        """The file or folder that a /dav/... path names, inside ROOT."""
        path = os.path.normpath(os.path.join(ROOT, unquote(urlsplit(self.path).path)[len('/dav/'):]))
        return path if path == ROOT or path.startswith(ROOT + os.sep) else None

    def do_GET(self):
        if self.path.startswith('/rdr/pprdr.asp'):
            self.reply(200, headers=[('PassportURLs', 'DARealm=Passport.Net,DALogin=localhost:%d/login.srf' % LOGIN_PORT)])
        elif self.path.startswith('/login.srf') and self.server is LOGIN:
            params = header_params(self.headers.get('Authorization', '').partition(' ')[2])
            if params.get('sign-in') == ACCOUNT and params.get('pwd') == PASSWORD:
                token = secrets.token_hex(16)
                TOKENS.add(token)
                self.reply(200, headers=[('Authentication-Info', 'Passport1.4 da-status=success,from-PP=' + token)])
            else:
                self.reply(401, headers=[('WWW-Authenticate', 'Passport1.4 da-status=failed')])
        else:
            self.reply(404)

    def do_POST(self):
        if not self.signed_in():
            return
        self.body()
        libraries = ''.join(
            '<Library><DisplayName>%s</DisplayName><DavUrl>%s/dav/%s</DavUrl></Library>' % (escape(name), self.base(), quote(name))
            for name in sorted(os.listdir(ROOT)) if os.path.isdir(os.path.join(ROOT, name)))
        self.reply(200, ('<?xml version="1.0" encoding="utf-8"?><s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/">'
                         '<s:Body><GetWebAccountInfoResponse xmlns="http://schemas.microsoft.com/clouddocuments">'
                         '<Libraries>%s</Libraries></GetWebAccountInfoResponse></s:Body></s:Envelope>' % libraries).encode(),
                   [('Content-Type', 'text/xml; charset=utf-8')])

    def do_PROPFIND(self):
        if not self.signed_in():
            return
        self.body()
        path = self.local()
        if path is None or not os.path.isdir(path):
            return self.reply(404)
        url = self.base() + '/dav/' + quote(os.path.relpath(path, ROOT).replace(os.sep, '/'))
        entries = [(path, url)] + [(os.path.join(path, name), url.rstrip('/') + '/' + quote(name)) for name in sorted(os.listdir(path))]
        responses = ''
        for entry, href in entries:
            folder = os.path.isdir(entry)
            responses += ('<D:response><D:href>%s</D:href><D:propstat><D:prop><D:displayname>%s</D:displayname>'
                          '<D:isFolder>%s</D:isFolder><D:getcontentlength>%d</D:getcontentlength>'
                          '<D:getlastmodified>%s</D:getlastmodified></D:prop><D:status>HTTP/1.1 200 OK</D:status>'
                          '</D:propstat></D:response>') % (
                escape(href), escape(os.path.basename(entry)), 't' if folder else 'f',
                0 if folder else os.path.getsize(entry), email.utils.formatdate(os.path.getmtime(entry), usegmt=True))
        self.reply(207, ('<?xml version="1.0" encoding="utf-8"?><D:multistatus xmlns:D="DAV:">%s</D:multistatus>' % responses).encode(),
                   [('Content-Type', 'text/xml; charset=utf-8')])

    def do_MKCOL(self):
        if not self.signed_in():
            return
        self.body()
        path = self.local()
        if path is None or not os.path.isdir(os.path.dirname(path)):
            return self.reply(409)
        if os.path.exists(path):
            return self.reply(405)
        os.mkdir(path)
        self.reply(201)

    def do_PUT(self):
        data = self.body()
        auth = self.headers.get('Authorization', '')
        expected = 'Basic ' + base64.b64encode(('%s:%s' % (ACCOUNT, PASSWORD)).encode()).decode()
        if auth != expected:
            return self.reply(401, headers=[('WWW-Authenticate', 'Basic realm="SkyDrive"')])
        path = self.local()
        if path is None or not os.path.isdir(os.path.dirname(path)):
            return self.reply(409)
        with open(path, 'wb') as f:
            f.write(data)
        self.reply(201)


def certificate():
    """A self-signed certificate for localhost, trusted by Mono for this user. It is kept in the user's
    config folder and used again on the next start: Mono would check a new one against the old."""
    folder = os.path.join(os.environ.get('XDG_CONFIG_HOME') or os.path.expanduser('~/.config'), 'skydrive-stand-in')
    cert, key = os.path.join(folder, 'cert.pem'), os.path.join(folder, 'key.pem')
    if os.path.exists(cert):
        return cert, key
    os.makedirs(folder, exist_ok=True)
    subprocess.run(['openssl', 'req', '-x509', '-newkey', 'rsa:2048', '-nodes', '-keyout', key, '-out', cert, '-days', '3650',
                    '-subj', '/CN=localhost', '-addext', 'subjectAltName=DNS:localhost,IP:127.0.0.1'],
                   check=True, capture_output=True)
    subprocess.run(['cert-sync', '--quiet', '--user', cert], check=True, capture_output=True)
    return cert, key


SERVICE = ThreadingHTTPServer(('127.0.0.1', PORT), Handler)
LOGIN = ThreadingHTTPServer(('127.0.0.1', 0), Handler)
LOGIN_PORT = LOGIN.server_port
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(*certificate())
LOGIN.socket = context.wrap_socket(LOGIN.socket, server_side=True)
threading.Thread(target=LOGIN.serve_forever, daemon=True).start()
print('port %d' % SERVICE.server_port, flush=True)
SERVICE.serve_forever()
