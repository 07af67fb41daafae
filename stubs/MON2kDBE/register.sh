#!/bin/sh
# Registers the MON2kDBE stand-in for the user's Mono programs, as installing Money S3 registers its
# data-file component on Windows: Mono's user config (~/.mono/config, read at every program's start)
# maps ole32.dll, whose CoCreateInstance Mono's COM interop calls to create a class by its class ID,
# to libole32.so in this folder. Run it once from the build's out/stubs/MON2kDBE (again if that
# folder moves); it replaces an earlier mapping of ole32.dll.
dir=$(cd "$(dirname "$0")" && pwd)
config="$HOME/.mono/config"
map="	<dllmap dll=\"i:ole32.dll\" target=\"$dir/libole32.so\" os=\"!windows\" />"
mkdir -p "$HOME/.mono"
[ -f "$config" ] || printf '<configuration>\n</configuration>\n' > "$config"
grep -v 'dll="i:ole32.dll"' "$config" | awk -v map="$map" '/<\/configuration>/ { print map } { print }' > "$config.new"
mv "$config.new" "$config"
