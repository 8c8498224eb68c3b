#!/bin/bash
# Builds the program in Release and runs it under Mono from fresh temporary directories.
cd "$(dirname "$0")/.." || exit 1
dotnet build -c Release src/ConsoleApp1/ConsoleApp1/ConsoleApp1.csproj >/dev/null || { echo "build failed"; exit 1; }
EXE=$PWD/src/ConsoleApp1/ConsoleApp1/bin/Release/net48/ConsoleApp1.exe
D='C:\xampp\htdocs\alim\public\assets\profiles\QRS'
passed=0 failed=0

svg() { printf '<svg xmlns="http://www.w3.org/2000/svg" width="%s" height="%s"><rect width="%s" height="%s" fill="blue"/></svg>' $2 $3 $2 $3 > "$D/$1.svg"; }
run() { out=$(mono "$EXE" 2>&1); rc=$?; }
check() { # name, condition
  if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; echo "$out"; fi
}
fresh() { cd "$(mktemp -d)" && mkdir "$D"; }

fresh; svg small 200 100; svg wide 1000 300; run
check convert '[ "$(grep -o OK <<<"$out" | wc -l)" = 2 ] && ! ls "$D"/*.svg 2>/dev/null &&
  file "$D/small.png" | grep -q "1000 x 500" && file "$D/wide.png" | grep -q "1000 x 300"'

fresh; run
check "no files" 'grep -q "Sem ficheiros" <<<"$out"'

cd "$(mktemp -d)"; run
check "no folder" 'grep -q "Could not find" <<<"$out" && [ $rc = 0 ]'

fresh; echo 'not xml' > "$D/bad.svg"; run
check "not svg" 'grep -q "root level is invalid" <<<"$out" && [ -f "$D/bad.svg" ] && [ ! -e "$D/bad.png" ]'

echo "$passed passed, $failed failed"
[ $failed = 0 ]
