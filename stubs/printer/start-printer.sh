#!/usr/bin/env bash
# Stand-in for a printer (a device): starts CUPS and adds the cups-pdf printer "PDF" as the
# default, so that printed pages land as PDF files (in ~/PDF, the folder PDF in the home of the user who prints).
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 50); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.1; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
