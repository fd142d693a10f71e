#!/usr/bin/env bash
# Starts the program under Mono the way its users start it, against the stand-ins on 127.0.0.1:
# the signature device stand-in (stubs/FmuDevice) on UDP 24222 and a network POS printer on TCP 9100
# (socat, writing what it receives to run/printer.out). The first start prepares SysConfig.xml
# beside the program with folders under run/. Under Xvfb when there is no display.
set -eu
cd "$(dirname "$0")"
top=$PWD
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
MONO_IOMAP=all $xvfb mono "$app/LorvaTiaDriverB.exe" "$@"
