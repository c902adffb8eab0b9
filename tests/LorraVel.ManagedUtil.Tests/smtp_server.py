"""SMTP server for the SmtpMailer tests: aiosmtpd (Debian's python3-aiosmtpd) on 127.0.0.1.
Writes each received message to OUTDIR/<n>.eml (first line: the recipients).
With --cert/--key it offers STARTTLS and requires it, and accepts only the login --user/--password."""
import argparse, os, ssl, time
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult, LoginPassword

ap = argparse.ArgumentParser()
ap.add_argument("--port", type=int, required=True)
ap.add_argument("--outdir", required=True)
ap.add_argument("--cert"); ap.add_argument("--key")
ap.add_argument("--user", default=""); ap.add_argument("--password", default="")
a = ap.parse_args()


class Handler:
    count = 0

    async def handle_DATA(self, server, session, envelope):
        Handler.count += 1
        with open(os.path.join(a.outdir, "%d.eml" % Handler.count), "wb") as f:
            f.write((",".join(envelope.rcpt_tos) + "\n").encode() + envelope.content)
        return "250 OK"


def authenticator(server, session, envelope, mechanism, auth_data):
    ok = isinstance(auth_data, LoginPassword) and \
        auth_data.login == a.user.encode() and auth_data.password == a.password.encode()
    return AuthResult(success=ok, handled=False)  # not handled: aiosmtpd answers 535 itself


kw = {}
if a.cert:
    ctx = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    ctx.load_cert_chain(a.cert, a.key)
    ctx.set_ciphers("DEFAULT:@SECLEVEL=0")  # Mono offers only signature algorithms below the default level
    kw = dict(tls_context=ctx, require_starttls=True, authenticator=authenticator, auth_require_tls=True)
c = Controller(Handler(), hostname="127.0.0.1", port=a.port, **kw)
c.start()
print("ready", flush=True)
while True:
    time.sleep(3600)
