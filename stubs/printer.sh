#!/bin/sh
# STAND-IN printer for the report: Mono prints through CUPS, and this machine has no printer.
# Starts cupsd when it is not running and makes a PDF printer (Debian's printer-driver-cups-pdf)
# the default; the printed pages land as PDF files in cups-pdf's output folder (~/PDF).
pgrep -x cupsd >/dev/null || cupsd
for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
