#!/usr/bin/env python3
"""Stand-in for the flight controller (or, with version 1, the OSD board) on a virtual serial port.

It holds one end of a pty pair (socat links the other end as /dev/ttyUSB<n>) and answers the
manager's commands as Form1.Connection.cs speaks them:
  'V'  8 version bytes      'G'  "#S" and the settings      'D'  a "#D" and a "#T" frame
  'P'  settings from the manager, answered 0xFF when the checksum holds (0x00 else)
  '$'  command, parameter, command: serial control of sticks, channels and motors
and plays the AVR bootloader (STK500v1, m328p) after the probe 0x30 0x20.
It keeps its settings and its flight state and computes every frame from them.

usage: copter.py PORT [VERSION]   VERSION: 61, 62, 63 (copter, default 61) or 1 (OSD board)
"""
import math, os, select, struct, sys, termios, time, tty

SIZES = {61: 0x124, 62: 0x12B, 63: 0x14F, 1: 0x12F}
SOFTWARE_VERSION = 17
# Serial control commands (PCCckInterface.PC_SERIAL_COMMAND)
EDIT_GAS, EDIT_ROLL, EDIT_PITCH, EDIT_YAW, EDIT_EXT1 = 1, 2, 3, 4, 5
EDIT_ROLLD, EDIT_NICKD, EDIT_YAWD, EDIT_MOTORSTART = 9, 10, 11, 12
STK_OK, STK_INSYNC, STK_NOSYNC, CRC_EOP = 0x10, 0x14, 0x15, 0x20


def xor(data):
    c = 0
    for b in data:
        c ^= b
    return c


class Copter:
    def __init__(self, fd, version):
        self.fd = fd
        self.version = version
        self.size = SIZES.get(version, 0x124)
        self.settings = bytearray(self.size)
        struct.pack_into('<h', self.settings, 0, version)
        self.settings[3] = 1
        if version == 1:
            # three screens of 56 bytes from offset 32, a column and a line byte for each panel
            for screen in range(3):
                for panel in range(14):
                    self.settings[32 + screen * 56 + panel * 2] = (panel * 2 + screen) % 24
                    self.settings[32 + screen * 56 + panel * 2 + 1] = panel
        else:
            for i in range(4, 171):
                self.settings[i] = 10 + i % 40
            for mixer, name in enumerate((b'QUAD+', b'QUADX')):
                self.settings[171 + mixer * 41:171 + mixer * 41 + len(name)] = name
        self.stick = {EDIT_GAS: 0, EDIT_ROLL: 0, EDIT_PITCH: 0, EDIT_YAW: 0}
        self.ext = [0, 0, 0, 0]
        self.dpart = {EDIT_ROLLD: 0, EDIT_NICKD: 0, EDIT_YAWD: 0}
        self.motors = False
        self.lat, self.lon = 48.137, 11.575
        self.home = (self.lat, self.lon)
        self.height = 0.0
        self.heading = 0.0
        self.voltage = 12.6
        self.speed = 0.0
        self.started = self.last = time.time()
        self.ext_slot = 0
        self.flash = bytearray(b'\xff' * 32768)

    # --- link -----------------------------------------------------------------------------
    def read(self, n, timeout=3.0):
        data = b''
        end = time.time() + timeout
        while len(data) < n and time.time() < end:
            r, _, _ = select.select([self.fd], [], [], max(0.0, end - time.time()))
            if r:
                try:
                    data += os.read(self.fd, n - len(data))
                except OSError:
                    time.sleep(0.05)
        return data

    def write(self, data):
        os.write(self.fd, bytes(data))

    # --- flight state -----------------------------------------------------------------------
    def step(self):
        now = time.time()
        dt, self.last = now - self.last, now
        gas = self.stick[EDIT_GAS] if self.motors else 0
        self.heading = (self.heading + self.stick[EDIT_YAW] / 127.0 * 90.0 * dt + 2.0 * dt) % 360.0
        if self.motors:
            self.height = max(0.0, self.height + gas / 127.0 * 3.0 * dt)
            fwd = -self.stick[EDIT_PITCH] / 127.0 * 10.0
            side = self.stick[EDIT_ROLL] / 127.0 * 10.0
            self.speed = math.hypot(fwd, side)
            h = math.radians(self.heading)
            north = fwd * math.cos(h) - side * math.sin(h)
            east = fwd * math.sin(h) + side * math.cos(h)
            self.lat += north * dt / 111320.0
            self.lon += east * dt / (111320.0 * math.cos(math.radians(self.lat)))
            self.voltage = max(9.0, self.voltage - (0.0005 + gas / 127.0 * 0.002) * dt)
        else:
            self.speed = 0.0
        wobble = math.sin((now - self.started) * 2.0)
        self.roll = self.stick[EDIT_ROLL] * 0.3 + wobble
        self.nick = self.stick[EDIT_PITCH] * 0.3 + wobble * 0.5
        self.temperature = 20 + int((now - self.started) / 10) % 10 + (5 if self.motors else 0)

    def frame_d(self):
        d = bytearray(42)
        d[0] = self.stick[EDIT_GAS] & 0xFF
        d[1] = self.stick[EDIT_YAW] & 0xFF
        d[2] = self.stick[EDIT_ROLL] & 0xFF
        d[3] = self.stick[EDIT_PITCH] & 0xFF
        for i in range(4):
            d[4 + i] = self.ext[i] & 0xFF
        struct.pack_into('<h', d, 25, int(round(self.voltage * 100)))
        struct.pack_into('<h', d, 31, int(self.nick * 32))
        struct.pack_into('<h', d, 33, int(self.roll * 32))
        struct.pack_into('<h', d, 37, int(self.heading))
        d[41] = xor(d[:41])
        return b'#D' + bytes(d)

    def frame_t(self):
        t = bytearray(38)
        struct.pack_into('<i', t, 0, int(round(self.lon * 1e7)))
        struct.pack_into('<i', t, 4, int(round(self.lat * 1e7)))
        struct.pack_into('<h', t, 8, int(self.speed * 3.6 / 1.852 * 100))
        struct.pack_into('<h', t, 10, int(self.height * 6.25))
        struct.pack_into('<h', t, 12, int(((self.heading + 180) % 360 - 180) * 100))
        t[15] = 9
        tm = time.gmtime()
        struct.pack_into('<I', t, 16, ((tm.tm_hour * 100 + tm.tm_min) * 100 + tm.tm_sec) * 100)
        t[24] = 0x20 | 0x40 | (0x04 if self.motors else 0)
        t[25] = int(self.stick[EDIT_ROLL] / 4) & 0xFF
        t[26] = int(self.stick[EDIT_PITCH] / 4) & 0xFF
        # distance (1/10 m) and bearing (1/10 degree) to the waypoint, which is the start point
        north = (self.home[0] - self.lat) * 111320.0
        east = (self.home[1] - self.lon) * 111320.0 * math.cos(math.radians(self.lat))
        struct.pack_into('<h', t, 28, min(32767, int(math.hypot(north, east) * 10)))
        struct.pack_into('<h', t, 30, int(math.degrees(math.atan2(east, north)) % 360 * 10))
        t[33] = self.temperature & 0xFF
        self.ext_slot = self.ext_slot % 4 + 1
        value = (int(self.height), int(self.speed * 3.6), self.temperature * 10, int(self.voltage * 10))[self.ext_slot - 1]
        t[34] = self.ext_slot
        struct.pack_into('<h', t, 35, value)
        t[37] = xor(t[:37])
        return b'#T' + bytes(t)

    # --- commands -----------------------------------------------------------------------------
    def command(self, c):
        if c == ord('V'):
            self.write([ord('V'), 0, self.version, SOFTWARE_VERSION, self.size - 255, 42, 0, 0xFF])
        elif c == ord('G'):
            self.settings[self.size - 3] = xor(self.settings[:self.size - 3])
            self.write(b'#S' + bytes(self.settings[:self.size - 2]))
        elif c == ord('D'):
            self.step()
            self.write(self.frame_d() + self.frame_t())
        elif c == ord('P'):
            data = self.read(self.size - 2, timeout=10.0)
            if len(data) == self.size - 2 and xor(data[:self.size - 3]) == data[self.size - 3]:
                self.settings[:self.size - 2] = data
                self.write([0xFF])
            else:
                self.write([0x00])
        elif c == ord('$'):
            data = self.read(3)
            if len(data) == 3 and data[0] == data[2]:
                self.serial_command(data[0], struct.unpack('b', data[1:2])[0])
        elif c == 0x30:
            if self.read(1, 0.5) == bytes([CRC_EOP]):
                self.write([STK_INSYNC, STK_OK])
                self.bootloader()

    def serial_command(self, cmd, param):
        if cmd in self.stick:
            self.stick[cmd] = param
        elif EDIT_EXT1 <= cmd < EDIT_EXT1 + 4:
            self.ext[cmd - EDIT_EXT1] = param
        elif cmd in self.dpart:
            self.dpart[cmd] = param
        elif cmd == EDIT_MOTORSTART:
            self.motors = param == 1

    # --- AVR bootloader (STK500v1 subset that avrdude uses for an m328p) ----------------------
    def bootloader(self):
        address = 0
        while True:
            c = self.read(1, timeout=5.0)
            if not c:
                return
            c = c[0]
            if c == 0x30:                                   # get sync
                args = b''
            elif c == 0x41:                                 # get parameter
                args = self.read(1)
            elif c == 0x42:                                 # set device
                args = self.read(20)
            elif c == 0x45:                                 # set device ext
                args = self.read(5)
            elif c == 0x55:                                 # load address (words)
                args = self.read(2)
                address = struct.unpack('<H', args)[0] * 2
            elif c == 0x56:                                 # universal
                args = self.read(4)
                if args[:2] == b'\xac\x80':                 # chip erase
                    self.flash[:] = b'\xff' * len(self.flash)
            elif c == 0x64:                                 # program page
                args = self.read(3)
                length = struct.unpack('>H', args[:2])[0]
                page = self.read(length)
                if args[2:3] == b'F':
                    self.flash[address:address + length] = page
            elif c == 0x74:                                 # read page
                args = self.read(3)
            elif c in (0x50, 0x51, 0x52, 0x75):             # program mode, leave, erase, signature
                args = b''
            else:
                self.write([STK_NOSYNC])
                continue
            if self.read(1) != bytes([CRC_EOP]):
                self.write([STK_NOSYNC])
                continue
            reply = b''
            if c == 0x41:
                reply = bytes([{0x80: 2, 0x81: 1, 0x82: 16, 0x84: 50}.get(args[0], 0)])
            elif c == 0x56:                                 # read signature byte n: 30 00 n 00
                reply = b'\x1e\x95\x0f'[args[2] % 3:args[2] % 3 + 1] if args[0] == 0x30 else b'\x00'
            elif c == 0x74:
                length = struct.unpack('>H', args[:2])[0]
                reply = bytes(self.flash[address:address + length]) if args[2:3] == b'F' else b'\xff' * length
            elif c == 0x75:
                reply = b'\x1e\x95\x0f'
            self.write(bytes([STK_INSYNC]) + reply + bytes([STK_OK]))
            if c == 0x51:
                return

    def run(self):
        while True:
            c = self.read(1, timeout=1.0)
            if c:
                self.command(c[0])


def main():
    port = sys.argv[1]
    version = int(sys.argv[2]) if len(sys.argv) > 2 else 61
    fd = os.open(port, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    Copter(fd, version).run()


if __name__ == '__main__':
    main()
