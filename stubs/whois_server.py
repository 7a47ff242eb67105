#!/usr/bin/env python3
"""Stand-in whois server: not a registry's server, only a small one for trying the program here.

It listens on TCP port 43 of this machine (127.0.0.1; port 43 needs root) and answers each
query line with the record of the name in a data file, in the layout that the shipped parsers
read, or with a "No match" reply for a name that the file does not hold; then it closes the
connection, as a whois server does.

Usage: python3 whois_server.py [DATA_FILE] [PORT]
DATA_FILE lines: name creation-date expiration-date updated-date [registrar whois server],
dates as YYYY-MM-DD; '#' starts a comment. Default: whois_data.txt beside this file.
"""
import os
import socketserver
import sys


def load(path):
    records = {}
    with open(path) as data:
        for line in data:
            fields = line.split("#")[0].split()
            if len(fields) >= 4:
                records[fields[0].lower()] = fields[1:]
    return records


def reply(records, query):
    name = query.split()[-1].lower() if query.split() else ""
    record = records.get(name)
    if record is None:
        return 'No match for "%s".\r\n' % name.upper()
    creation, expiration, updated = record[:3]
    server = record[3] if len(record) > 3 else "whois.registrar.example"
    return ("   Domain Name: %s\r\n" % name.upper()
            + "   Registrar WHOIS Server: %s\r\n" % server
            + "   Updated Date: %sT00:00:00Z\r\n" % updated
            + "   Creation Date: %sT00:00:00Z\r\n" % creation
            + "   Registry Expiry Date: %sT00:00:00Z\r\n" % expiration)


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        query = self.rfile.readline().decode("ascii", "replace").strip()
        self.wfile.write(reply(self.server.records, query).encode("ascii"))


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    path = sys.argv[1] if len(sys.argv) > 1 else os.path.join(here, "whois_data.txt")
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 43
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(("127.0.0.1", port), Handler)
    server.records = load(path)
    print("whois stand-in on 127.0.0.1:%d with %d names" % (port, len(server.records)), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
