#!/usr/bin/env bash
# Builds the program and runs it as the installer does, checking what it registers.
cd "$(dirname "$0")/.." || exit 2
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
dotnet build -v q --nologo -o "$tmp/bin" src/Outlook/AccountsService/ServiceSetup || exit 1
export AUM_STORE="$tmp/store" LANG=en_GB.UTF-8
unset LC_ALL
run() { dotnet "$tmp/bin/RegisterEntityWithAUM.dll" "$@"; }
passed=0 failed=0
check() { [ "$2" = "$3" ] && passed=$((passed + 1)) || { failed=$((failed + 1)); echo "FAIL $1: got '$2', want '$3'"; }; }

check "no arguments prints the usage" "$(run)" "Usage: INSTALLDIR"
check "no arguments stores nothing" "$(cat "$AUM_STORE" 2>/dev/null)" ""

mkdir "$tmp/Sage Accounts" "$tmp/empty"
cp "$tmp/bin/RegisterEntityWithAUM.dll" "$tmp/Sage Accounts/sg50svc.exe"
run "$tmp/Sage" Accounts
run "$tmp/Sage" Accounts
want=$(printf 'ComponentAutoUpdate\tSage.UK.SBD.Accounts.DataService\t1.0.0.0\t%s\ten-GB\t\t7.00:00:00' "$tmp/Sage Accounts/sg50svc.exe")
check "a folder with a space is registered once" "$(cat "$AUM_STORE")" "$want"

rm "$AUM_STORE"
run "$tmp/empty"
check "no sg50svc.exe stores the default version" "$(cut -f3 "$AUM_STORE")" "21.00.00.00"

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
