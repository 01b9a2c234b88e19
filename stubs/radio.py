#!/usr/bin/env python3
"""Stand-in radio: a plain replacement for the radio device, for tests and tries without one.

python3 stubs/radio.py PORT-PATH IMAGE-FILE makes a pseudo-terminal, links PORT-PATH to it and
serves the radio's serial protocol (shared radio-protocol.md) from the memory image in IMAGE-FILE:
read address A at byte A*1024 (blocks 0-856), the boot picture's 40 blocks from block 857, the
picture pack's 152 blocks from block 897. A missing or short file reads as 0xFF. The image is saved
back after every leave-programming frame. Stop it with SIGTERM or Ctrl-C.
"""
import os
import signal
import sys
import tty

BLOCK = 1024
BLOCKS = 897 + 152
ENTER = bytes([0x34, 0x52, 0x05, 0x10, 0x9B])
LEAVE = bytes([0x34, 0x52, 0x05, 0xEE, 0x79])
# write command -> the image block its block 0 goes to
WRITES = {0x90: 8, 0x91: 16, 0x92: 112, 0x99: 856, 0x9A: 857, 0x9B: 897}


def checksum(data):
    return sum(data) & 0xFF


def main(port, path):
    image = bytearray(b"\xff" * (BLOCKS * BLOCK))
    if os.path.exists(path):
        with open(path, "rb") as f:
            data = f.read(len(image))
        image[:len(data)] = data

    master, slave = os.openpty()
    tty.setraw(slave)  # the far end stays open here, so the program may open and close it freely
    if os.path.lexists(port):
        os.remove(port)
    os.symlink(os.ttyname(slave), port)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))

    pending = bytearray()
    try:
        while True:
            pending += os.read(master, 4096)
            while pending:
                cmd = pending[0]
                if cmd == 0x34:
                    if len(pending) < 5:
                        break
                    frame, pending = bytes(pending[:5]), pending[5:]
                    if frame == ENTER:
                        os.write(master, b"\x06")
                    elif frame == LEAVE:
                        with open(path, "wb") as f:
                            f.write(image)
                elif cmd == 0x52:
                    if len(pending) < 4:
                        break
                    addr = pending[1] << 8 | pending[2]
                    pending = pending[4:]
                    reply = bytes([0x52, addr >> 8, addr & 0xFF]) + bytes(image[addr * BLOCK:(addr + 1) * BLOCK])
                    os.write(master, reply + bytes([checksum(reply)]))
                elif cmd in WRITES:
                    if len(pending) < BLOCK + 4:
                        break
                    frame, pending = pending[:BLOCK + 4], pending[BLOCK + 4:]
                    if frame[-1] != checksum(frame[:-1]):
                        os.write(master, b"\x15")
                        continue
                    addr = WRITES[cmd] + (frame[1] << 8 | frame[2])
                    image[addr * BLOCK:(addr + 1) * BLOCK] = frame[3:-1]
                    os.write(master, b"\x06")
                else:
                    del pending[0]
    finally:
        if os.path.islink(port):
            os.remove(port)


if __name__ == "__main__":
    if len(sys.argv) != 3:
        sys.exit("usage: radio.py PORT-PATH IMAGE-FILE")
    try:
        main(sys.argv[1], sys.argv[2])
    except KeyboardInterrupt:
        pass
