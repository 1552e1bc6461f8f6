#!/bin/bash
# Stops the site that start.sh started (MariaDB is left running).
[ -f /tmp/grn-fastcgi.pid ] && kill "$(cat /tmp/grn-fastcgi.pid)" 2>/dev/null
[ -f /tmp/grn-nginx.pid ] && nginx -c /tmp/grn-nginx.conf -s quit 2>/dev/null
rm -f /tmp/grn-fastcgi.pid /tmp/grn-nginx.pid
