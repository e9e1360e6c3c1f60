#!/usr/bin/env python3
"""Stand-in for the maker's update and ad server, which can't be had here.

Serves, on 127.0.0.1 at the port given, from the folder given:
  /upgrader.php?program=NAME                     base64 of NAME.exe's date (yyyyMMdd)
  /upgrader.php?program=NAME&upgrade=upgradenow  base64 of NAME.exe
  any other path                                 that file as it is (the ad: adlink.txt, adimage.png)

Usage: python3 update_server.py FOLDER PORT
"""
import base64, datetime, functools, http.server, os, sys, urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        if url.path != "/upgrader.php":
            return super().do_GET()
        query = urllib.parse.parse_qs(url.query)
        path = os.path.join(self.directory, query["program"][0] + ".exe")
        if not os.path.isfile(path):
            return self.send_error(404)
        if query.get("upgrade") == ["upgradenow"]:
            body = open(path, "rb").read()
        else:
            body = datetime.date.fromtimestamp(os.path.getmtime(path)).strftime("%Y%m%d").encode()
        body = base64.b64encode(body)
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


folder, port = sys.argv[1], int(sys.argv[2])
server = http.server.ThreadingHTTPServer(("127.0.0.1", port), functools.partial(Handler, directory=folder))
print("serving", folder, "on 127.0.0.1:%d" % port, flush=True)
server.serve_forever()
