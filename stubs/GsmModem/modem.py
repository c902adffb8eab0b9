#!/usr/bin/env python3
"""Stand-in for a GSM modem on a serial line (for LorraVel.MessageCenter.SmsSender).

Speaks AT commands on stdin/stdout, which socat joins to a pseudo-terminal that plays the
serial port:
    socat pty,raw,echo=0,link=DIR/COM5 EXEC:"python3 modem.py --outbox DIR/outbox.jsonl",pty,raw,echo=0
Answers AT, ATE0/ATE1, AT+CMGF=0|1 and, in PDU mode, AT+CMGS=<length>: prompt "> ", read the
PDU up to Ctrl-Z, check and decode it (SMS-SUBMIT, GSM 7-bit or UCS2, concatenation header),
append {"number", "text", "part", "parts", "pdu"} to the outbox file, answer +CMGS: <ref> and OK.
A PDU that does not decode gets +CMS ERROR: 304; any other command gets ERROR.
--error-on PREFIX makes every command that starts with PREFIX answer ERROR.
"""
import argparse, json, os, sys

GSM = ("@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\x1bÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?"
       "¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà")
GSM_EXT = {0x0A: "\f", 0x14: "^", 0x28: "{", 0x29: "}", 0x2F: "\\", 0x3C: "[", 0x3D: "~", 0x3E: "]", 0x40: "|", 0x65: "€"}


def decode_submit(pdu_hex, declared_len):
    b = bytes.fromhex(pdu_hex)
    i = 1 + b[0]                                   # skip the SMSC address
    if len(b) - i != declared_len:
        raise ValueError("length %d, AT+CMGS said %d" % (len(b) - i, declared_len))
    first = b[i]; i += 2                           # first octet, message reference
    if first & 0x03 != 0x01:
        raise ValueError("not an SMS-SUBMIT")
    ndigits, i = b[i], i + 2                       # address length in digits, type of number
    semi = "".join("%X%X" % (x & 0xF, x >> 4) for x in b[i:i + (ndigits + 1) // 2])
    if ndigits % 2 and semi[-1] != "F" or "F" in semi[:ndigits]:
        raise ValueError("bad address")
    number = ("+" if b[i - 1] == 0x91 else "") + semi[:ndigits]
    i += (ndigits + 1) // 2
    dcs = b[i + 1]; i += 2                         # protocol identifier, coding scheme
    vpf = (first >> 3) & 3
    i += {0: 0, 2: 1}.get(vpf, 7)
    udl, ud = b[i], b[i + 1:]
    part, parts, header = 1, 1, 0
    if first & 0x40:
        header = ud[0] + 1
        if ud[1] == 0x00 and ud[2] == 0x03:
            parts, part = ud[4], ud[5]
    if dcs & 0x0C == 0x08:
        if len(ud) != udl:
            raise ValueError("UCS2 length")
        text = ud[header:].decode("utf-16-be")
    elif dcs & 0x0C == 0x00:
        if len(ud) != (udl * 7 + 7) // 8:
            raise ValueError("7-bit length")
        bits = int.from_bytes(ud, "little")
        skip = (header * 8 + 6) // 7               # septets taken by the header and fill bits
        septets = [(bits >> (7 * k)) & 0x7F for k in range(skip, udl)]
        text, esc = "", False
        for s in septets:
            if esc:
                text += GSM_EXT.get(s, "?"); esc = False
            elif s == 0x1B:
                esc = True
            else:
                text += GSM[s]
    else:
        raise ValueError("coding scheme")
    return {"number": number, "text": text, "part": part, "parts": parts, "pdu": pdu_hex}


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("--outbox", required=True)
    ap.add_argument("--error-on", default=None)
    a = ap.parse_args()
    fin, fout = sys.stdin.fileno(), sys.stdout.fileno()
    echo, pdu_mode, ref, buf, pending = True, False, 0, b"", None

    def say(s):
        os.write(fout, s.encode("latin-1"))

    while True:
        data = os.read(fin, 1024)
        if not data:
            return
        if echo:
            os.write(fout, data)
        buf += data
        while True:
            if pending is not None:                # waiting for the PDU of AT+CMGS
                if b"\x1a" not in buf and b"\x1b" not in buf:
                    break
                end = min(x for x in (buf.find(b"\x1a"), buf.find(b"\x1b")) if x >= 0)
                pdu, cancel, buf = buf[:end].decode("ascii", "replace").strip(), buf[end:end + 1] == b"\x1b", buf[end + 1:]
                length, pending = pending, None
                if cancel:
                    say("\r\nOK\r\n"); continue
                try:
                    msg = decode_submit(pdu, length)
                except (ValueError, IndexError, UnicodeDecodeError) as e:
                    sys.stderr.write("modem: %s\n" % e)
                    say("\r\n+CMS ERROR: 304\r\n"); continue
                with open(a.outbox, "a", encoding="utf-8") as f:
                    f.write(json.dumps(msg, ensure_ascii=False) + "\n")
                ref = (ref + 1) % 256
                say("\r\n+CMGS: %d\r\n\r\nOK\r\n" % ref)
                continue
            if b"\r" not in buf:
                break
            line, buf = buf.split(b"\r", 1)
            cmd = line.decode("ascii", "replace").strip().upper()
            if not cmd:
                continue
            if a.error_on and cmd.startswith(a.error_on.upper()):
                say("\r\nERROR\r\n")
            elif cmd == "AT":
                say("\r\nOK\r\n")
            elif cmd in ("ATE0", "ATE1"):
                echo = cmd == "ATE1"; say("\r\nOK\r\n")
            elif cmd in ("AT+CMGF=0", "AT+CMGF=1"):
                pdu_mode = cmd.endswith("0"); say("\r\nOK\r\n")
            elif cmd.startswith("AT+CMGS=") and pdu_mode and cmd[8:].isdigit():
                pending = int(cmd[8:]); say("\r\n> ")
            else:
                say("\r\nERROR\r\n")


if __name__ == "__main__":
    main()
