#!/usr/bin/env python3
"""Stand-in for the TFG/GFG gas flow meter, and with --modem for the GSM modem in front of it.

This is not the device: it opens a pseudo-terminal, links LINK to it and answers the meter's
serial protocol from its own state (current values, flow limits and gas composition that the
writes 24 and 43 change when the password matches, and an hourly archive computed from date
and hour for the 62 days before today). With --modem it first answers AT commands as a GSM
modem, and is the meter during a data call until "+++" after silence.

Usage: tfg_device.py LINK [--logic N] [--password DIGITS] [--modem] [--phone NUMBER]
                          [--pin NNNN] [--ring NUMBER] [--sms TEXT]
Each request it takes is printed on stdout, one line each.
"""
import argparse
import datetime
import os
import select
import signal
import struct
import sys
import time
import tty

ARCHIVE_DAYS = 62
BEGIN_HOUR = 10


def log(*parts):
    print(*parts, flush=True)


def checksum(data):
    return (-sum(data)) & 0xFF


def bcd(value):
    return ((value // 10) << 4) | (value % 10)


def bcd_date(d):
    return bytes([bcd(d.year - 2000), bcd(d.month), bcd(d.day)])


def bcd_datetime(t):
    return bcd_date(t) + bytes([bcd(t.hour), bcd(t.minute), bcd(t.second)])


def floats(values):
    return b''.join(struct.pack('>f', v) for v in values)


def f32(value):
    return struct.unpack('>f', struct.pack('>f', value))[0]


class Meter:
    def __init__(self, logic, password):
        self.logic = logic
        self.password = password.encode('ascii')
        # Q, T, P and four more (anemometer and thermometer voltages, pressure current, Reynolds)
        self.current = [12.5, 15.25, 0.35, 2.125, 1.75, 12.0, 35000.0]
        self.range_number = 2
        self.current_coeffs = [4.0, 20.0, 1.6, 0.05, 0.3]
        self.flow_limits = [2.0, 160.0, 1.0, 10.0, 2.0, 5.0]
        self.serial_number = 1234567.0
        self.diag_bits = {31: 0x0012, 37: 0x0100}
        self.serial_rsh = 1234
        self.serial_pp = 5678
        # methane, ethane, propane, butane, pentane, nitrogen, CO2, oxygen
        self.gas = [92.5, 3.25, 1.125, 0.5, 0.125, 1.75, 0.625, 0.125]

    # --- the hourly archive ---
    def has_archive(self, day):
        today = datetime.date.today()
        return today - datetime.timedelta(days=ARCHIVE_DAYS) <= day < today

    def hour(self, day, h):
        """(V m3, T degC, P MPa, fault code, outage minutes) of hour h of the day."""
        n = day.toordinal()
        v = 10 + ((n * 7 + h * 3) % 11) * 0.5
        t = ((n * 37 + h * 113) % 4000 - 1500) / 100.0
        p = 0.3 + ((n + h * 7) % 200) / 1000.0
        fault = (n + h) % 23 == 0
        return v, t, p, 2 if fault else 0, 15 if fault else 0

    def day_summary(self, day):
        hours = [self.hour(day, h) for h in range(24)]
        v = sum(f32(r[0]) for r in hours)
        t = sum(r[1] for r in hours) / 24
        p = sum(r[2] for r in hours) / 24
        v_restored = sum(f32(r[0]) for r in hours if r[3])
        outage = sum(r[4] for r in hours)
        return v, t, p, v_restored, outage

    @staticmethod
    def hour_record(v, t, p, code, minutes):
        hundredths = int(round(abs(t) * 100))
        units, frac = divmod(hundredths, 100)
        t0 = (0x80 if t < 0 else 0) | ((units // 10) << 4) | (units % 10)
        thousandths = int(round(p * 1000))
        p_units, rest = divmod(thousandths, 1000)
        return (floats([v]) + bytes([t0, bcd(frac)]) +
                bytes([bcd(p_units), bcd(rest // 10), ((rest % 10) << 4) | code, bcd(minutes)]))

    # --- requests ---
    def write(self, cmd, password, data):
        """The floats of a write request, or None when its password does not match."""
        if password != self.password:
            log('WRITE', cmd, 'refused: password')
            return None
        values = list(struct.unpack('>%df' % (len(data) // 4), data))
        log('WRITE', cmd, values)
        return values

    def answer(self, frame):
        """Reply to one complete request frame, or None."""
        now = datetime.datetime.now()
        if frame[0] < 40:
            channel, cmd = frame[0], frame[1]
            head = bytes([channel, cmd])
            if cmd == 1:
                data = floats(self.current) + bytes([self.range_number]) + bcd_datetime(now)
            elif cmd == 11:
                data = floats(self.current_coeffs)
            elif cmd == 25:
                data = floats(self.flow_limits)
            elif cmd == 29:
                data = floats([self.serial_number])
            elif cmd in (31, 37):
                bits = self.diag_bits[cmd]
                data = bytes([bcd(bits // 100), bcd(bits % 100)])
            elif cmd == 24:
                self.flow_limits = self.write(24, frame[2:8], frame[8:32]) or self.flow_limits
                return None
            else:
                return None
        else:
            cmd, logic, channel = frame[0], frame[1], frame[2]
            if logic != self.logic:
                log('CMD', cmd, 'not for logic', logic)
                return None
            head = bytes([cmd, logic, channel])
            if cmd == 40:
                days = [datetime.date.today() - datetime.timedelta(days=i) for i in range(1, ARCHIVE_DAYS + 1)]
                sums = [self.day_summary(d) for d in days]
                total = sum(s[0] for s in sums)
                idle = sum(s[4] for s in sums)
                work = ARCHIVE_DAYS * 24 * 60 - idle
                data = (bytes([bcd(self.serial_rsh // 100), bcd(self.serial_rsh % 100),
                               bcd(self.serial_pp // 100), bcd(self.serial_pp % 100)]) +
                        bcd_datetime(now) + floats(self.current[:3] + [total]) +
                        bytes([0, work % 60]) + struct.pack('>H', work // 60) +
                        bytes([0, idle % 60]) + struct.pack('>H', idle // 60))
            elif cmd in (41, 42):
                y, m, d = frame[3], frame[4], frame[5]
                try:
                    day = datetime.date(2000 + (y >> 4) * 10 + (y & 15), (m >> 4) * 10 + (m & 15), (d >> 4) * 10 + (d & 15))
                except ValueError:
                    return None
                data = bcd_date(day) + bcd_datetime(now)
                if not self.has_archive(day):
                    data += b'\x00' if cmd == 41 else b''
                elif cmd == 41:
                    v, t, p, v_restored, outage = self.day_summary(day)
                    data += bytes([bcd(BEGIN_HOUR)]) + floats([v, t, p, v_restored]) + bytes([bcd(outage // 60), bcd(outage % 60)])
                else:
                    data += bytes([bcd(BEGIN_HOUR)]) + b''.join(self.hour_record(*self.hour(day, h)) for h in range(24))
            elif cmd == 44:
                data = bcd_datetime(now) + floats(self.gas)
            elif cmd == 43:
                self.gas = self.write(43, frame[3:9], frame[9:41]) or self.gas
                return None
            else:
                return None
        reply = head + data
        return reply + bytes([checksum(reply)])


def frame_length(buf):
    """Length of the request at the start of buf, 0 when more bytes are needed, -1 when unknown."""
    if buf[0] >= 40:
        return {40: 4, 44: 4, 41: 7, 42: 7, 43: 42}.get(buf[0], -1)
    if len(buf) < 2:
        return 0
    return 33 if buf[1] == 24 else 3


class Modem:
    def __init__(self, args):
        self.args = args
        self.echo = True
        self.pin_ok = args.pin is None
        self.first_at = True
        self.ringing = False

    def lines(self, *lines):
        return ''.join('\r\n%s\r\n' % line for line in lines).encode('ascii', 'replace')

    def command(self, line):
        """Answer one AT command line: (bytes to send, True when a data call starts)."""
        log('AT', line)
        cmd = line.upper()
        if cmd == 'AT':
            out = self.lines('OK')
            if self.first_at:
                self.first_at = False
                if self.args.ring:
                    self.ringing = True
                    out += self.lines('RING', '+CLIP: "%s",145,,,,0' % self.args.ring)
                if self.args.sms:
                    out += self.lines('+CMTI: "SM",1')
            return out, False
        if cmd in ('ATE0', 'ATE1'):
            self.echo = cmd == 'ATE1'
            return self.lines('OK'), False
        if cmd == 'AT+CPIN?':
            return self.lines('+CPIN: ' + ('READY' if self.pin_ok else 'SIM PIN'), 'OK'), False
        if cmd.startswith('AT+CPIN='):
            self.pin_ok = self.pin_ok or line[8:].strip('"') == self.args.pin
            return self.lines('OK' if self.pin_ok else 'ERROR'), False
        if cmd in ('AT+CLIP=1', 'AT+CMGF=1'):
            return self.lines('OK'), False
        if cmd == 'AT+CGMI':
            return self.lines('StandIn', 'OK'), False
        if cmd == 'AT+CGMR':
            return self.lines('1.0', 'OK'), False
        if cmd == 'AT+CGMM':
            return self.lines('GSM-STANDIN', 'OK'), False
        if cmd == 'AT+CGSN':
            return self.lines('356938035643809', 'OK'), False
        if cmd == 'AT+CREG?':
            return self.lines('+CREG: 0,%d' % (1 if self.pin_ok else 0), 'OK'), False
        if cmd == 'AT+CSQ':
            return self.lines('+CSQ: %d,0' % (20 if self.pin_ok else 99), 'OK'), False
        if cmd == 'AT+COPS?':
            return self.lines('+COPS: 0,0,"LOCALNET"' if self.pin_ok else '+COPS: 0', 'OK'), False
        if cmd.startswith('ATD'):
            number = line[3:].strip().rstrip(';')
            if not self.pin_ok or (self.args.phone and number != self.args.phone):
                return self.lines('NO CARRIER'), False
            return self.lines('CONNECT 9600'), True
        if cmd == 'ATA':
            if self.ringing:
                self.ringing = False
                return self.lines('CONNECT 9600'), True
            return self.lines('NO CARRIER'), False
        if cmd == 'ATH':
            self.ringing = False
            return self.lines('OK'), False
        if cmd.startswith('AT+CMGR='):
            if self.args.sms and line[8:].strip() == '1':
                return self.lines('+CMGR: "REC UNREAD","%s",,"%s"' % (self.args.ring or '+70000000000',
                                  datetime.datetime.now().strftime('%y/%m/%d,%H:%M:%S')), self.args.sms, 'OK'), False
            return self.lines('+CMS ERROR: 321'), False
        return self.lines('ERROR'), False


def main():
    parser = argparse.ArgumentParser(description='Stand-in for the TFG/GFG flow meter on a pseudo-terminal')
    parser.add_argument('link')
    parser.add_argument('--logic', type=int, default=255)
    parser.add_argument('--password', default='000000')
    parser.add_argument('--modem', action='store_true')
    parser.add_argument('--phone')
    parser.add_argument('--pin')
    parser.add_argument('--ring')
    parser.add_argument('--sms')
    args = parser.parse_args()

    master, slave = os.openpty()
    # The stand-in keeps its own end of the slave open, so the master does not fail while the
    # program has the port closed.
    tty.setraw(slave)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)

    def stop(*_):
        if os.path.islink(args.link):
            os.remove(args.link)
        sys.exit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)

    meter = Meter(args.logic, args.password)
    modem = Modem(args) if args.modem else None
    in_call = modem is None
    buf = b''
    last_rx = 0.0
    log('READY', args.link)
    while True:
        ready, _, _ = select.select([master], [], [], 0.5)
        if not ready:
            if buf and in_call:
                buf = b''  # an incomplete request that no byte has followed
            continue
        chunk = os.read(master, 1024)
        silence = time.time() - last_rx
        last_rx = time.time()
        if not in_call:
            for ch in chunk.decode('ascii', 'replace'):
                if modem.echo:
                    os.write(master, ch.encode('ascii', 'replace'))
                if ch == '\r':
                    line = buf.decode('ascii', 'replace').strip()
                    buf = b''
                    if line.upper().startswith('AT'):
                        out, in_call = modem.command(line)
                        os.write(master, out)
                elif ch != '\n':
                    buf += ch.encode('ascii', 'replace')
            continue
        buf += chunk
        if modem and buf == b'+++' and silence >= 0.9:
            more, _, _ = select.select([master], [], [], 1.0)
            if not more:
                log('+++')
                buf = b''
                in_call = False
                os.write(master, modem.lines('OK'))
                continue
        while buf:
            need = frame_length(buf)
            if need < 0:
                buf = buf[1:]
                continue
            if need == 0 or len(buf) < need:
                break
            frame, buf = buf[:need], buf[need:]
            if sum(frame) & 0xFF:
                log('BAD CHECKSUM', frame.hex())
                buf = b''
                break
            log('CMD', frame[0] if frame[0] >= 40 else frame[1])
            reply = meter.answer(frame)
            if reply:
                os.write(master, reply)


if __name__ == '__main__':
    main()
