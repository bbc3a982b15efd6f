#!/usr/bin/env python3
"""Stand-in for the scanner, a device these machines lack.

Opens a pseudo-terminal, keeps it open, links its name at the path given on the command line and
answers the program's serial commands from what was written to it: each command and each answer is
a line ended by '\\r', with comma-separated fields.

    python3 stubs/scanner.py PATH [MODEL]

MODEL is what MDL answers (SR30C, the model the program accepts, unless another is given).
"""
import os
import pty
import signal
import sys
import tty

INDEXED = ("CIN", "SSP", "CSP")
WHOLE = ("SCG", "BPL", "KBP", "VOL", "SQL", "BLT", "PRI", "CLC", "SCO")
KNOWN = ("MDL", "VER", "PRG", "EPG", "CLR", "LOF", "GLF") + INDEXED + WHOLE


class Scanner:
    def __init__(self, model):
        self.model = model
        self.program = False
        self.stored = {}
        self.lockouts = []
        self.next_lockout = 0

    def answer(self, line):
        fields = line.split(",")
        cmd = fields[0]
        if cmd not in KNOWN:
            return "ERR"
        if cmd == "MDL":
            return "MDL," + self.model
        if cmd == "VER":
            return "VER,Version 1.00"
        if cmd in ("PRG", "EPG"):
            self.program = cmd == "PRG"
            return cmd + ",OK"
        if not self.program:
            return cmd + ",NG"
        if cmd == "CLR":
            self.stored.clear()
            self.lockouts.clear()
            self.next_lockout = 0
            return "CLR,OK"
        if cmd == "LOF":
            self.lockouts.append(fields[1])
            return "LOF,OK"
        if cmd == "GLF":
            if self.next_lockout < len(self.lockouts):
                self.next_lockout += 1
                return "GLF," + self.lockouts[self.next_lockout - 1]
            self.next_lockout = 0
            return "GLF,-1"
        keep = 2 if cmd in INDEXED else 1
        key = tuple(fields[:keep])
        if len(fields) <= keep:
            return ",".join(fields + self.stored.get(key, []))
        self.stored[key] = fields[keep:]
        return cmd + ",OK"


def main():
    path = sys.argv[1]
    scanner = Scanner(sys.argv[2] if len(sys.argv) > 2 else "SR30C")
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(path):
        os.remove(path)
    os.symlink(os.ttyname(slave), path)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    buffer = b""
    try:
        while True:
            buffer += os.read(master, 4096).replace(b"\n", b"")
            while b"\r" in buffer:
                line, buffer = buffer.split(b"\r", 1)
                os.write(master, scanner.answer(line.decode("ascii", "replace")).encode("ascii") + b"\r")
    finally:
        os.remove(path)


if __name__ == "__main__":
    main()
