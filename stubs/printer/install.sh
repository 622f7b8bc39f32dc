#!/usr/bin/env bash
# Stands in for the office's printer: 011's correspondence batch prints to the printers Mono lists
# from CUPS. Starts Debian's cupsd (package cups) unless it runs and adds the default printer
# SmartOfficePrinter (generic PostScript, trays from its PPD), which writes to /tmp/SmartOfficePrinter.prn.
set -euo pipefail
conf=/etc/cups/cups-files.conf
if ! grep -q '^FileDevice Yes' "$conf"; then echo 'FileDevice Yes' >> "$conf"; pkill -HUP -x cupsd || true; fi
pgrep -x cupsd >/dev/null || cupsd
for try in 1 2 3 4 5; do
  lpadmin -p SmartOfficePrinter -E -v file:///tmp/SmartOfficePrinter.prn -m drv:///sample.drv/generic.ppd 2>/dev/null && break
  [ $try = 5 ] && exit 1; sleep 1
done
lpadmin -d SmartOfficePrinter
