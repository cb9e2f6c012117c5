#!/usr/bin/env python3
"""Stand-in for the two serial devices that QuaviNex talks to, run on one end of a
pseudo-terminal pair (socat makes the pair; the program opens the other end):

  readout  the two-probe readout that DataMateDAQ reads. It answers A and B with the echoed
           command byte and the reading, R/S/P/Q (probe A/B metric, English) and 1-8 (AD
           channel volts) with the value, each ending in CR; E/M/V set its units and get no
           answer. A value it is not given gets no answer. --legacy sets its end of the line
           to 4800 baud, 7 data bits, even parity (else 9600 8N1).
  logger   the data logger that YModemComm links to at 9600 8N1. It answers each CR (or ACK)
           with 'C', then receives a command in CRC blocks, and answers it with the text of
           FOLDER/<command>.txt as CRC blocks (1024 bytes while more than 512 remain, else
           128), resending a block on NAK. --corrupt N spoils a byte of block N on its first send.

  python3 device.py readout PORT [--legacy] [--values FILE] [NAME=VALUE ...]
  python3 device.py logger PORT FOLDER [--corrupt N]

Values are NAME=VALUE with NAME one of A B R S P Q 1-8, on the command line or one a line in
FILE (read again for every request).
"""
import os
import select
import sys
import termios
import time
import tty

SOH, STX, EOT, ACK, CR, NAK, CAN = 0x01, 0x02, 0x04, 0x06, 0x0D, 0x15, 0x18


def log(text):
    sys.stderr.write("device: " + text + "\n")
    sys.stderr.flush()


def open_port(path, legacy):
    fd = os.open(path, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    attrs = termios.tcgetattr(fd)
    attrs[2] &= ~(termios.CSIZE | termios.PARENB | termios.PARODD)
    attrs[2] |= (termios.CS7 | termios.PARENB) if legacy else termios.CS8
    attrs[4] = attrs[5] = termios.B4800 if legacy else termios.B9600
    termios.tcsetattr(fd, termios.TCSANOW, attrs)
    return fd


def read(fd, count, timeout):
    """Reads up to count bytes, waiting at most timeout seconds in all."""
    data = b""
    end = time.monotonic() + timeout
    while len(data) < count:
        left = end - time.monotonic()
        if left <= 0 or not select.select([fd], [], [], left)[0]:
            break
        data += os.read(fd, count - len(data))
    return data


def line_time(count):
    # A byte takes about 1 ms on a 9600 baud line, and the answer to a block comes after the
    # block has crossed it; on a pty the bytes cross at once, so the answer waits that long.
    time.sleep(count * 10 / 9600)


def crc16(data):
    crc = 0
    for byte in data:
        crc ^= byte << 8
        for _ in range(8):
            crc = ((crc << 1) ^ 0x1021 if crc & 0x8000 else crc << 1) & 0xFFFF
    return crc


def read_values(args, values_file):
    values = {}
    lines = list(args)
    if values_file:
        with open(values_file) as f:
            lines += f.read().split()
    for item in lines:
        name, _, value = item.partition("=")
        values[name.strip()] = value.strip()
    return values


def readout(port, args):
    legacy = "--legacy" in args
    values_file = args[args.index("--values") + 1] if "--values" in args else None
    given = [a for a in args if "=" in a]
    fd = open_port(port, legacy)
    log("readout on " + port + (" (4800 7E1)" if legacy else " (9600 8N1)"))
    while True:
        request = read(fd, 1, 3600)
        if not request:
            continue
        command = chr(request[0] & (0x7F if legacy else 0xFF))
        value = read_values(given, values_file).get(command)
        if command in "EMV":
            log("units " + command)
        elif value is None:
            log("no value for " + repr(command))
        elif command in "AB":
            os.write(fd, (command + value + "\r").encode("ascii"))
        elif command in "RSPQ12345678":
            os.write(fd, (value + "\r").encode("ascii"))


def receive(fd):
    """Receives one transfer as the receiver; returns its data, or None on CAN or silence."""
    data = b""
    expected = 1
    started = False
    unanswered = 0
    while True:
        head = read(fd, 1, 1.0)
        if not head:
            # Once linked, prompts for the first block with 'C' once a second; gives up after
            # 10 quiet seconds.
            if unanswered == 0:
                continue
            unanswered += 1
            if unanswered > 10:
                return None
            if not started:
                os.write(fd, b"C")
            continue
        head = head[0]
        if head in (CR, ACK) and not started:
            os.write(fd, b"C")
            unanswered = 1
        elif head in (SOH, STX):
            started = True
            unanswered = 1
            size = 1024 if head == STX else 128
            block = read(fd, size + 4, 3.0)
            line_time(size + 5)
            if len(block) < size + 4 or block[0] != 0xFF - block[1] \
                    or crc16(block[2:size + 2]) != block[size + 2] * 256 + block[size + 3]:
                log("bad block, NAK")
                read(fd, 2048, 0.25)
                os.write(fd, bytes([NAK]))
            elif block[0] == expected % 256:
                data += block[2:size + 2]
                expected += 1
                os.write(fd, bytes([ACK]))
            else:
                os.write(fd, bytes([ACK]) if block[0] == (expected - 1) % 256 else bytes([NAK]))
        elif head == EOT and started:
            os.write(fd, bytes([ACK]))
            return data
        elif head == CAN:
            return None


def send(fd, data, corrupt):
    """Sends data (CAN if None) once the receiver asks with 'C'; returns True when ACKed."""
    request = b""
    while request != b"C":
        request = read(fd, 1, 30)
        if not request:
            return False
    read(fd, 2048, 0.05)
    if data is None:
        os.write(fd, bytes([CAN]))
        return False
    number, start = 1, 0
    while start < len(data):
        size = 1024 if len(data) - start > 512 else 128
        block = data[start:start + size].ljust(size, b"\0")
        crc = crc16(block)
        for _ in range(10):
            sent = block
            if number == corrupt:
                sent = bytes([block[0] ^ 0xFF]) + block[1:]
                corrupt = None
            os.write(fd, bytes([STX if size == 1024 else SOH, number % 256, 0xFF - number % 256])
                     + sent + bytes([crc >> 8, crc & 0xFF]))
            reply = read(fd, 1, 10)
            while reply == b"C":
                reply = read(fd, 1, 10)
            if reply == bytes([ACK]):
                break
            if reply == bytes([CAN]):
                return False
            log("block %d answered %r, sending it again" % (number, reply))
        else:
            return False
        number += 1
        start += size
    for _ in range(10):
        os.write(fd, bytes([EOT]))
        if read(fd, 1, 5) == bytes([ACK]):
            return True
    return False


def logger(port, folder, corrupt):
    fd = open_port(port, False)
    log("logger on " + port + ", files from " + folder)
    while True:
        command = receive(fd)
        if command is None:
            continue
        command = command.split(b"\0")[0].decode("utf-8")
        path = os.path.join(folder, command + ".txt")
        log("command " + repr(command))
        data = None
        if os.path.isfile(path):
            with open(path, "rb") as f:
                data = f.read()
        sent = send(fd, data, corrupt)
        corrupt = None
        log("sent " + path if sent else "sending " + path + " failed")


if __name__ == "__main__":
    if len(sys.argv) >= 3 and sys.argv[1] == "readout":
        readout(sys.argv[2], sys.argv[3:])
    elif len(sys.argv) >= 4 and sys.argv[1] == "logger":
        rest = sys.argv[4:]
        logger(sys.argv[2], sys.argv[3], int(rest[rest.index("--corrupt") + 1]) if "--corrupt" in rest else None)
    else:
        sys.exit(__doc__)
