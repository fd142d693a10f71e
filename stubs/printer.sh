#!/usr/bin/env bash
# Stand-in for the shop's printers chosen by name: a CUPS queue "PDF" of Debian's cups-pdf, which
# writes each job as a PDF into the printing user's ~/PDF. Starts cupsd when it is not running and
# adds the queue when it is missing. start.sh and .ci/run install cups and printer-driver-cups-pdf.
set -eu
if ! pgrep -x cupsd >/dev/null; then
    cupsd
    for i in $(seq 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
fi
if ! lpstat -p PDF >/dev/null 2>&1; then
    lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
fi
