#!/usr/bin/env python3
"""Simulated managed Ethernet switch: the stand-in for the real device, which this machine lacks.

It opens a pseudo-terminal, links its slave end at the given path (default /dev/ttyUSB0, which
the program's port list shows) and answers the switch protocol from its own state: info, slave
ID, per-port VLAN read/write, commit and progress (larger device), speed/master, factory reset,
port isolation and the firmware upgrade steps. With --state FILE it writes that state as JSON
after every change, so a test can check what the switch holds.
"""
import argparse
import json
import os
import signal
import sys
import tty

CRC_POLY = 0xA001


def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ CRC_POLY if crc & 1 else crc >> 1
    return bytes([crc & 0xFF, crc >> 8])


class Switch:
    def __init__(self, args):
        self.args = args
        self.ports = args.t1 + args.net
        self.big = self.ports > 8
        self.reset()
        self.image = bytearray()
        self.firmware = ''
        self.job = None

    def reset(self):
        """Factory defaults."""
        self.slave_id = 1
        self.port = [dict(speed=2 if self.big and i >= self.args.t1 else 1, ms=2, link=1 if i == 0 else 0,
                          type=0, pvid=1, untag=1, tags=[0] * 32) for i in range(self.ports)]
        self.pending = {}
        self.iso_flag = 0
        self.iso = [[0xFF, 1] for _ in range(self.ports)]

    def save(self):
        if self.args.state:
            tmp = self.args.state + '.tmp'
            with open(tmp, 'w') as f:
                json.dump(dict(slave_id=self.slave_id, ports=self.port, iso_flag=self.iso_flag, iso=self.iso,
                               firmware=self.firmware), f)
            os.replace(tmp, self.args.state)

    def crc(self, body):
        c = crc16(body)
        return bytes([c[0] ^ 0xFF, c[1]]) if self.args.bad_crc else c

    def frame_len(self, buf):
        """Length of the request at the start of buf, or None when the command is unknown."""
        op, cmd = buf[2], buf[3]
        fixed = {(0x52, 0x09): 8, (0x52, 0x11): 7, (0x57, 0x11): 7, (0x52, 0x0A): 8, (0x57, 0x0A): 81,
                 (0x57, 0x0D): 8, (0x52, 0x0F): 8, (0x57, 0x0E): 10, (0x57, 0xEF): 7, (0x52, 0x10): 8,
                 (0x57, 0x10): self.ports * 2 + 8, (0x57, 0x1B): self.args.package_size + 9,
                 (0x57, 0x1C): self.args.package_size + 9}
        if (op, cmd) in fixed:
            return fixed[(op, cmd)]
        if cmd in (0x19, 0x1A, 0x1D, 0x1E):
            return 23
        return None

    def handle(self, req):
        op, cmd = req[2], req[3]
        if cmd == 0x09:
            body = bytearray(b'\x68\x3A\x52\x09')
            body += self.args.model.encode()[:16].ljust(16, b'\0')
            body += self.args.version.encode()[:4].ljust(4, b'\0')
            body += bytes.fromhex(self.args.version_bytes)[:4].ljust(4, b'\0')
            body += bytes([self.args.t1, self.args.net])
            return bytes(body) + self.crc(body) + b'\x45\x2E'
        if cmd == 0x11:
            if op == 0x57:
                self.slave_id = req[4]
            return bytes([0x68, 0x3A, op, 0x11, self.slave_id, 0x45, 0x2E])
        if cmd == 0x0A and op == 0x52:
            p = self.port[req[4]]
            body = bytearray([0x68, 0x3A, 0x52, 0x0A, req[4], p['speed'], p['ms'], p['link'], p['type']])
            body += p['pvid'].to_bytes(2, 'big') + p['untag'].to_bytes(2, 'big')
            for t in p['tags']:
                body += t.to_bytes(2, 'big')
            return bytes(body) + self.crc(body) + b'\x45\x2E'
        if cmd == 0x0A:
            n = req[4]
            ok = crc16(req[:77]) == req[77:79] and n < self.ports
            if ok:
                vals = dict(type=req[8], pvid=int.from_bytes(req[9:11], 'big'), untag=int.from_bytes(req[11:13], 'big'),
                            tags=[int.from_bytes(req[13 + 2 * i:15 + 2 * i], 'big') for i in range(32)])
                if self.big:
                    self.pending[n] = vals  # applied when the commit job ends
                else:
                    self.port[n].update(vals)
            return bytes([0x68, 0x3A, 0x57, 0x0A, 1 if ok else 0, n, 0x45, 0x2E])
        if cmd == 0x0D:
            total = max(2, 2 * len(self.pending))
            self.job = [total, 0]
            return bytes(req)
        if cmd == 0x0F:
            total, cur = self.job or [1, 1]
            if self.job:
                cur = min(total, cur + total // 2)
                self.job[1] = cur
                if cur == total:
                    for n, vals in self.pending.items():
                        self.port[n].update(vals)
                    self.pending, self.job = {}, None
            return bytes([0x68, 0x3A, 0x52, 0x0F, total, cur, 0x45, 0x2E])
        if cmd == 0x0E:
            self.port[req[4]].update(speed=req[5], ms=req[6])
            return bytes(req)
        if cmd == 0xEF:
            self.reset()
            return bytes(req)
        if cmd == 0x10 and op == 0x52:
            body = bytearray([0x68, 0x3A, 0x52, 0x10, self.iso_flag, self.args.iso_channels or self.ports])
            for mask, learn in self.iso:
                body += bytes([mask, learn])
            return bytes(body) + b'\x45\x2E'
        if cmd == 0x10:
            self.iso_flag = req[4]
            self.iso = [[req[6 + 2 * i], req[7 + 2 * i]] for i in range(self.ports)]
            return bytes([0x68, 0x3A, 0x57, 0x10, 0x01, 0x00, 0x45, 0x2E])
        return self.upgrade(req)

    def upgrade(self, req):
        cmd, size = req[3], self.args.package_size
        if sum(req[:len(req) - 3]) & 0xFF != req[-3]:
            return None  # bad checksum: no answer, the program sends again
        payload = bytearray(16)
        if cmd == 0x19:
            self.image = bytearray()
            return self.upg_reply(0x5A, cmd, payload)
        if cmd in (0x1B, 0x1C):
            num = req[4] | req[5] << 8
            del self.image[num * size:]
            self.image += bytes(num * size - len(self.image)) + req[6:6 + size]
            payload[0:2] = (num + 1).to_bytes(2, 'little')
        if cmd == 0x1D:
            payload[0:4] = ((sum(self.image) + self.args.sum_offset) & 0xFFFFFFFF).to_bytes(4, 'little')
        if cmd == 0x1E:
            self.firmware = self.image.hex()
        return self.upg_reply(req[2], cmd, payload)

    @staticmethod
    def upg_reply(op, cmd, payload):
        body = bytes([0x68, 0x3A, op, cmd]) + bytes(payload)
        return body + bytes([sum(body) & 0xFF, 0x45, 0x2E])


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument('port', nargs='?', default='/dev/ttyUSB0')
    ap.add_argument('--model', default='S6502-4T4')
    ap.add_argument('--version', default='V1.2')
    ap.add_argument('--version-bytes', default='01020304')
    ap.add_argument('--t1', type=int, default=4)
    ap.add_argument('--net', type=int, default=4)
    ap.add_argument('--iso-channels', type=int, default=0, help='configurable isolation channels (0: all)')
    ap.add_argument('--package-size', type=int, default=128)
    ap.add_argument('--sum-offset', type=int, default=0, help='added to the firmware byte total it reports')
    ap.add_argument('--bad-crc', action='store_true', help='send replies with a wrong CRC')
    ap.add_argument('--state')
    args = ap.parse_args()

    sw = Switch(args)
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.port):
        os.remove(args.port)
    os.symlink(os.ttyname(slave), args.port)
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    sw.save()
    print('switch on', args.port, flush=True)
    buf = bytearray()
    try:
        while True:
            buf += os.read(master, 4096)
            while len(buf) >= 4:
                if buf[0] != 0x68 or buf[1] != 0x3A:
                    del buf[0]
                    continue
                n = sw.frame_len(buf)
                if n is None:
                    del buf[0]
                    continue
                if len(buf) < n:
                    break
                req = bytes(buf[:n])
                del buf[:n]
                reply = sw.handle(req)
                if reply:
                    os.write(master, reply)
                    sw.save()
    finally:
        if os.path.islink(args.port):
            os.remove(args.port)


if __name__ == '__main__':
    main()
