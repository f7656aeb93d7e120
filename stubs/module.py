#!/usr/bin/env python3
"""Stand-in for the modules on the network: a device, not rebuilt here.

Answers every HBDISCOVERY datagram on UDP port 9031 with one JSON packet per module that it
plays, sent back to the sender's address and port. The modules come from the command line:
    python3 stubs/module.py Kitchen=127.0.0.2 Hall=127.0.0.3
"""
import json
import socket
import sys

modules = [arg.split("=", 1) for arg in sys.argv[1:]]
sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
sock.bind(("", 9031))
while True:
    data, sender = sock.recvfrom(2048)
    if data == b"HBDISCOVERY":
        for name, ip in modules:
            packet = {"IP_ADDRESS": ip, "RSSI": "-60", "NODE_NAME": name, "FW_VERSION": "1.0", "CONFIGURED": 1}
            sock.sendto(json.dumps(packet).encode("ascii"), sender)
