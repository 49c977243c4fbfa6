#!/usr/bin/env python3
"""Stand-in for a Yaesu transceiver (a device that cannot be had here).

Answers the CAT subset of the program on a serial port path (one end of a socat pseudo-terminal
pair) for the model named on the command line, and prints each command with its answer:

    radio.py PORT MODEL [MENUS]      MODEL: FTDX1200 FTDX3000 FTDX5000 FT-891 FT-991
"""
import datetime
import os
import sys

IDS = {"FTDX1200": "0583", "FTDX3000": "0462", "FTDX5000": "0362", "FT-891": "0650", "FT-991": "0570"}
MEMORY = 22  # characters of a channel after MRccc: frequency, clarifier, mode, tone, shift
TAG = 12


class Radio:
    def __init__(self, model, menus):
        self.id = IDS[model]
        self.channels = {}  # ccc -> [memory, tag]
        self.current = "001"
        self.lines = {}  # ccc -> {"PA": "0", ...}
        self.menu = {"%03d" % n: "0" for n in range(1, menus + 1)}
        self.offset = datetime.timedelta()

    def line(self, name, default):
        return self.lines.setdefault(self.current, {}).setdefault(name, default)

    def answer(self, cmd):
        """Returns the answer to one command (without its ';'), or None for a set."""
        name, arg = cmd[:2], cmd[2:]
        now = datetime.datetime.now() + self.offset
        if cmd == "ID":
            return "ID" + self.id
        if name in ("MR", "MT") and len(arg) == 3:
            if arg not in self.channels:
                return "?"
            memory, tag = self.channels[arg]
            return name + arg + memory + (tag if name == "MT" else "")
        if name in ("MW", "MT") and len(arg) == 3 + MEMORY + (TAG if name == "MT" else 0):
            old = self.channels.get(arg[:3], ["", " " * TAG])
            self.channels[arg[:3]] = [arg[3:3 + MEMORY], arg[3 + MEMORY:] if name == "MT" else old[1]]
            return None
        if name == "MC":
            if arg == "":
                return "MC" + self.current
            self.current = arg
            return None
        for prefix, default in (("PA0", "0"), ("AN0", "1"), ("CN00", "000"), ("NB0", "0"), ("NR0", "0")):
            if cmd.startswith(prefix):
                if cmd == prefix:
                    return prefix + self.line(prefix, default)
                self.lines.setdefault(self.current, {})[prefix] = cmd[len(prefix):]
                return None
        if name == "EX" and arg[:3] in self.menu:
            if len(arg) == 3:
                return "EX" + arg + self.menu[arg]
            self.menu[arg[:3]] = arg[3:]
            return None
        if cmd in ("DT0", "DT1"):
            return cmd + now.strftime("%Y%m%d" if cmd == "DT0" else "%H%M%S")
        if name == "DT" and len(arg) in (7, 9):
            date, time = (arg[1:], now.strftime("%H%M%S")) if arg[0] == "0" else (now.strftime("%Y%m%d"), arg[1:])
            self.offset = datetime.datetime.strptime(date + time, "%Y%m%d%H%M%S") - datetime.datetime.now()
            return None
        return "?"


def main():
    port, model = sys.argv[1], sys.argv[2]
    radio = Radio(model, int(sys.argv[3]) if len(sys.argv) > 3 else 153)
    fd = os.open(port, os.O_RDWR | os.O_NOCTTY)
    print("%s stand-in on %s" % (model, port), flush=True)
    received = ""
    while True:
        received += os.read(fd, 1024).decode("ascii", "replace")
        while ";" in received:
            cmd, received = received.split(";", 1)
            cmd = cmd.strip("\r\n")
            answer = radio.answer(cmd)
            print(cmd + ";", "->", (answer + ";") if answer else "", flush=True)
            if answer:
                os.write(fd, (answer + ";").encode("ascii"))


if __name__ == "__main__":
    main()
