"""Stand-in for the mail server that takes the support tickets and feedback (not the real server).

Takes mail only after STARTTLS, accepts the sender's login and prints each message, with Debian's
python3-aiosmtpd. Under Mono the program's SmtpClient offers only TLS 1.0, so the TLS context
allows it here.

usage: python3 stubs/mail.py CERT.pem KEY.pem [--port 2525]   (listens on localhost)
"""
import argparse
import ssl
import threading

from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Debugging
from aiosmtpd.smtp import AuthResult

parser = argparse.ArgumentParser()
parser.add_argument("cert")
parser.add_argument("key")
parser.add_argument("--port", type=int, default=2525)
args = parser.parse_args()

context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
context.load_cert_chain(args.cert, args.key)
context.minimum_version = ssl.TLSVersion.TLSv1
context.set_ciphers("DEFAULT@SECLEVEL=0")


def authenticator(server, session, envelope, mechanism, auth_data):
    print("login of %s over TLS" % auth_data.login.decode(), flush=True)
    return AuthResult(success=True)


controller = Controller(Debugging(), hostname="localhost", port=args.port, tls_context=context,
                        require_starttls=True, authenticator=authenticator)
controller.start()
print("mail stand-in on localhost:%d" % args.port, flush=True)
threading.Event().wait()
