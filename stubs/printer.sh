#!/usr/bin/env bash
# Printer stand-in: starts CUPS with a CUPS-PDF queue named PDF as the default printer, so that
# Page Setup, Print Preview and Print have a printer under Mono. Print writes a PDF into ~/PDF/.
# Needs the Debian packages cups and printer-driver-cups-pdf (.ci/run installs them).
set -e
pgrep -x cupsd > /dev/null || cupsd
for i in $(seq 1 20); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.5; done
lpstat -p PDF > /dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E
lpadmin -d PDF
