#!/usr/bin/env bash
# Builds both parts and the stand-ins, lays out the host folder, runs the tests, starts the programs.
#   ./dev.sh build                      build everything and lay out host/
#   ./dev.sh test                       build, then run all the tests (needs DISPLAY; exits 1 on a failure)
#   ./dev.sh api [port]                 Netflix API stand-in on 127.0.0.1 (default port 8765)
#   ./dev.sh window                     the plug-in's window in the host stand-in (commands on stdin)
#   ./dev.sh config                     the plug-in's setup dialog in the host stand-in
#   ./dev.sh player URL [-nofullscreen] NfPlayer
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all PATH="$PWD/stubs/browser:$PATH"
export NETFLIX_API_URL=${NETFLIX_API_URL:-http://127.0.0.1:8765}
host=$PWD/host
[ "${1:-}" = test ] && host=$PWD/tests/results/host   # the tests get a host folder of their own
# user32 is a system library on Windows: its stand-in is found on the library path, also when the
# plug-in starts plugins\NfPlayer\NfPlayer.exe by a path that Mono does not split into folders.
# The setup dialog (config, test) opens the sign-in page through the URL opening stand-in, liburlopen.so.
export LD_LIBRARY_PATH="$host/plugins/NfPlayer${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"

build() {
  dotnet build tests/Tests.csproj -c Release -nologo -v quiet
  mkdir -p "$host"/plugins/windows "$host"/plugins/NfPlayer "$host"/skin "$host"/database "$host"/thumbs
  cp stubs/MediaPortal/bin/Release/net48/MediaPortal.exe* "$host"/
  cp 001_NetflixAlphaPlugin/bin/Release/net48/*.dll "$host"/plugins/windows/
  cp 001_NetflixAlphaPlugin/skin/netflixalpha.xml "$host"/skin/
  cp 002_NfPlayer/bin/Release/net48/NfPlayer.exe* "$host"/plugins/NfPlayer/
  gcc -shared -fPIC -o "$host"/plugins/NfPlayer/libuser32.so stubs/user32/user32.c
  gcc -shared -fPIC -o "$host"/liburlopen.so stubs/browser/urlopen.c
}

case "${1:-build}" in
  build) build ;;
  test)
    rm -rf tests/results
    build
    status=0
    LD_PRELOAD="$host"/liburlopen.so mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe \
      tests/bin/Release/net48/Tests.dll -parallel none -noshadow -noappdomain -xml tests/results/results.xml || status=$?
    python3 -c "import sys,xml.etree.ElementTree as E; a=E.parse(sys.argv[1]).getroot().find('assembly'); print('%s passed, %s failed' % (a.get('passed'), a.get('failed')))" tests/results/results.xml
    exit $status ;;
  api) exec python3 stubs/netflix_api/server.py "${2:-8765}" ;;
  window) cd "$host" && exec mono MediaPortal.exe ;;
  config) cd "$host" && LD_PRELOAD="$host"/liburlopen.so exec mono MediaPortal.exe config ;;
  player) shift; cd "$host"/plugins/NfPlayer && exec mono NfPlayer.exe "$@" ;;
  *) sed -n '2,9p' "$0"; exit 2 ;;
esac
