#!/usr/bin/env bash
# Printer stand-in: starts CUPS with a CUPS-PDF queue named PDF as the default printer, so that
# Page Setup, Print Preview and Print have a printer under Mono. Print writes a PDF into ~/PDF/.
# Needs the Debian packages cups and printer-driver-cups-pdf (.ci/run installs them).
pgrep -x cupsd > /dev/null || cupsd
for i in $(seq 1 40); do
	lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E 2> /dev/null && lpadmin -d PDF && exit 0
	sleep 0.5
done
echo "printer.sh: CUPS did not take the PDF queue" >&2
exit 1
