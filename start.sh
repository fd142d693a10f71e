#!/usr/bin/env bash
# Starts the program under Mono the way its users start it, against the stand-ins on 127.0.0.1:
# the signature device stand-in (stubs/FmuDevice) on UDP 24222, a network POS printer on TCP 9100
# (socat, writing what it receives to run/printer.out) and the printer queue PDF (stubs/printer.sh,
# CUPS-PDF writing into ~/PDF). The first start prepares SysConfig.xml beside the program with
# folders under run/. Under Xvfb when there is no display. The stand-ins serve until the program
# ends, also when Param Setup has restarted it. Installs what is missing with apt-get, mupdf among
# it: the viewer that xdg-open shows the manual with.
set -eu
cd "$(dirname "$0")"
top=$PWD
need=""
for p in mono-complete xvfb xauth socat cups printer-driver-cups-pdf xdg-utils mupdf; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
bash stubs/printer.sh
dotnet build src -nologo -v q
dotnet build stubs/FmuDevice -nologo -v q
app=src/bin/Debug/net48
mkdir -p run/invoices run/requests run/answers run/backup1 run/backup2 run/ebackup1 run/ebackup2 run/lostz run/printed
if ! grep -q Fmu1_InvoiceDirectory "$app/SysConfig.xml" 2>/dev/null; then
    cat > "$app/SysConfig.xml" <<XML
<?xml version="1.0" encoding="utf-8"?>
<profile>
  <section name="SysConfig">
    <entry name="Language">EN</entry>
    <entry name="mode">Normal</entry>
    <entry name="Fmu1_InvoiceDirectory">$top/run/invoices</entry>
    <entry name="Fmu1_SignPrinterCount">1</entry>
    <entry name="Fmu1_SignPrinter_1_type">0</entry>
    <entry name="Fmu1_SignPrinter_1_interface">127.0.0.1</entry>
    <entry name="Fmu1_Printer1">NETWORK</entry>
    <entry name="Fmu1_PrinterIP1">127.0.0.1</entry>
    <entry name="Fmu1_Printer2">N/A</entry>
    <entry name="Fmu1_RequestDirectory">$top/run/requests</entry>
    <entry name="Fmu1_Request">request</entry>
    <entry name="Fmu1_AnswerDirectory">$top/run/answers</entry>
    <entry name="Fmu1_Answer">answer</entry>
    <entry name="Fmu1_InvoiceName">invoice</entry>
    <entry name="Fmu1_Interval">1</entry>
    <entry name="BackupDirectory1">$top/run/backup1</entry>
    <entry name="BackupDirectory2">$top/run/backup2</entry>
    <entry name="BackupEDirectory1">$top/run/ebackup1</entry>
    <entry name="BackupEDirectory2">$top/run/ebackup2</entry>
    <entry name="ThelostZbackuppath">$top/run/lostz</entry>
  </section>
</profile>
XML
fi
pids=""
trap 'kill $pids 2>/dev/null || true' EXIT
mono stubs/FmuDevice/bin/Debug/net48/FmuDevice.exe 24222 & pids="$pids $!"
socat -u TCP-LISTEN:9100,bind=127.0.0.1,reuseaddr,fork OPEN:run/printer.out,creat,append & pids="$pids $!"
xvfb=""
if [ -z "${DISPLAY:-}" ]; then xvfb="xvfb-run -a"; fi
# Param Setup's OK ends the program and starts it again from its folder: wait for that one too.
MONO_IOMAP=all $xvfb bash -c 'mono "$1" "${@:2}"; while pgrep -f "mono[^ ]* $1" >/dev/null; do sleep 1; done' - "$top/$app/LorvaTiaDriverB.exe" "$@"
