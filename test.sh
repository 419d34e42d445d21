#!/usr/bin/env bash
# Builds every part, the examples and the tests, then runs every test under Mono (and Xvfb for WinForms).
set -eo pipefail
cd "$(dirname "$0")"
dotnet build all.slnx -c Release -nologo -v q
mkdir -p out
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
set +e
# the tests run with a home of their own, so that settings and dialog state stay out of the user's
home="$(mktemp -d)"
HOME="$home" timeout 1800 xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/Release/Tests.dll -parallel none -noshadow -xml out/results.xml
rc=$?
rm -rf "$home"
set -e
python3 - <<'PY'
import xml.etree.ElementTree as E
a = E.parse("out/results.xml").getroot().find("assembly")
print("Tests: %s passed, %s failed, %s skipped" % (a.get("passed"), int(a.get("failed")) + int(a.get("errors")), a.get("skipped")))
PY
exit $rc
