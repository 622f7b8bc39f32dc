#!/usr/bin/env bash
# Install step of the Windows COM stand-in (stubs/com): builds libcomstandin.so (the
# ole32/oleaut32 exports) and the managed stand-ins into out/, maps ole32.dll/oleaut32.dll to
# the library with Mono's <dllmap> in /etc/mono/config (~/.mono/config when that is not
# writable), and registers the COM classes of out/ with the regasm stand-in.
# Run after the build: stubs/com/install.sh   (stubs/com/install.sh /u undoes the registration)
set -euo pipefail
root="$(cd "$(dirname "$0")/../.." && pwd)"
out="$root/out"
if [ "${1:-}" = "/u" ]; then
  mono "$out/RegAsm.exe" /u "$out"/*.dll "$out"/*.exe || true
  exit 0
fi
mkdir -p "$out"
# The add-ins look for SOUpdater.exe in "Common Files" beside their folder, as installed on Windows.
ln -sfn out "$root/Common Files"
gcc -shared -fPIC -O2 -o "$out/libcomstandin.so" "$root/stubs/com/ole32.c" $(pkg-config --cflags --libs mono-2) -ldl
dotnet build -nologo -v q "$root/stubs/com/ComStandIn/ComStandIn.csproj"
dotnet build -nologo -v q "$root/stubs/com/RegAsm/RegAsm.csproj"

config=/etc/mono/config
[ -w "$config" ] || { config="$HOME/.mono/config"; mkdir -p "$HOME/.mono"; [ -f "$config" ] || echo '<configuration>
</configuration>' > "$config"; }
sed -i '/com-standin/d' "$config"
sed -i "s#</configuration>#\t<dllmap dll=\"i:ole32.dll\" target=\"$out/libcomstandin.so\" os=\"!windows\"/><!-- com-standin -->\n\t<dllmap dll=\"i:oleaut32.dll\" target=\"$out/libcomstandin.so\" os=\"!windows\"/><!-- com-standin -->\n</configuration>#" "$config"

# A class whose assembly or [ComRegisterFunction] fails is reported and the rest still register.
mono "$out/RegAsm.exe" /codebase "$out"/*.dll "$out"/*.exe || true
