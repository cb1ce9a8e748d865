#!/usr/bin/env bash
# Drives the site running on http://127.0.0.1:8080 (fresh database) with curl, one cookie jar a visitor.
cd "$(dirname "$0")/.."
B=http://127.0.0.1:8080 J=$(mktemp -d) pass=0 fail=0
go() { local j=$1 p=$2; shift 2; curl -s -b $J/$j -c $J/$j -o $J/body -w '%{http_code} %{redirect_url}' "$@" "$B$p"; }
has() { grep -q "$1" $J/body; }
q() { sqlite3 src/App_Data/legal.db "$1"; }
si() { curl -s -o /dev/null -w '%{redirect_url}' -d "name=$1&password=$2&tp=$3" $B/Home/signin; }
t() { if eval "$2"; then pass=$((pass+1)); echo "ok - $1"; else fail=$((fail+1)); echo "FAIL - $1"; fi; }
pages() { for p in / /Home/index1 /Home/about /Home/contacts /Home/practice /Home/sent; do [ "$(go v $p)" = "200 " ] && has '<h1>' || return 1; done; }

t "public pages answer with their heading" pages
t "Web API route registered at start" '[[ $(go v /api/values) == 404* ]] && has "\"Message\""'
t "lawyer signs up and lands on lawprof" '[ "$(go L /Home/addlawyer -d "ln=ann&pas=p1&add=Main&tp=civil&age=40")" = "302 $B/Admin/lawprof" ] && [ "$(go L /Admin/lawprof)" = "200 " ] && has "<h1>ann</h1>"'
t "taken lawyer name fails" '[ "$(go x /Home/addlawyer -d "ln=ann&pas=p9")" = "302 $B/Home/OperationFailed" ] && [ $(q "select count(*) from lawyer") = 1 ]'
t "lawyer signs in, no password in the redirect" '[ "$(go L /Home/signin -d "name=ann&password=p1&tp=lawyer")" = "302 $B/Admin/lawprof" ]'
t "wrong password leaves no session" '[[ $(go w /Home/signin -d "name=ann&password=bad&tp=lawyer") == */Admin/tempCheck ]] && [ "$(go w /Admin/tempCheck)" = "302 $B/Home/index" ]'
go L /Home/addcl -d "cname=bob&cpass=b1&hdate=2027-01-15&ctype=civil&cage=30" >/dev/null
go L /Home/addcl -d "cname=cat&cpass=c1&hdate=2027-02-20&ctype=criminal&cage=31" >/dev/null
t "clients added with their case and first hearing" '[ "$(q "select c.client_name,k.case_type,h.hearing_date from client c join case1 k using(client_id) join hearing h using(case_id) where c.lawyer_id=1 order by 1" | tr "\n" ";")" = "bob|civil|2027-01-15 00:00:00;cat|criminal|2027-02-20 00:00:00;" ]'
t "taken client name fails" '[ "$(go L /Home/addcl -d "cname=cat&cpass=x&hdate=2027-01-01")" = "302 $B/Admin/tempCheck" ] && [ $(q "select count(*) from client") = 2 ]'
t "client signs in, no password in the redirect" '[ "$(go C /Home/signin -d "name=bob&password=b1&tp=client")" = "302 $B/Home/clients" ] && go C /Home/clients >/dev/null && has "<h1>bob</h1>"'
t "ciewc lists the clients" 'go L /Admin/ciewc >/dev/null && has "1 bob 30" && has "Delete?cid=2"'
t "ciewc1 lists the clients and hearings" 'go L /Admin/ciewc1 >/dev/null && [ $(grep -o "<li>" $J/body | wc -l) = 4 ]'
t "update renames and adds a hearing, not without a session" '[ "$(go v /Admin/UpdateItem/1 -d "namc=x&age=1&date=2027-03-02")" = "302 $B/Home/index" ] && go L /Admin/update/1 >/dev/null && has "value=\"bob\"" && [ "$(go L /Admin/UpdateItem/1 -d "namc=bobby&age=33&date=2027-03-01&desc=appeal")" = "302 $B/Admin/clupdated" ] && [ "$(q "select client_name,client_age,description from client join case1 using(client_id) join hearing using(case_id) where hearing_date like \"2027-03-01%\"")" = "bobby|33|appeal" ]'
tok() { grep -o "value=\"[^\"]*\" />" $J/body | head -1 | cut -d\" -f2; }
t "delete removes a client with its case and hearings, once, not by GET" 'go v /Admin/cldeleteNow/2 >/dev/null; go L /Admin/delete >/dev/null && d="-d id=2 -d __RequestVerificationToken=$(tok)" && [ $(q "select count(*) from client") = 2 ] && [ "$(go L /Admin/cldeleteNow $d)" = "302 $B/Admin/delete" ] && [[ $(go L /Admin/cldeleteNow $d) == 404* ]] && [ "$(q "select count(*) from client; select count(*) from case1; select count(*) from hearing" | tr "\n" " ")" = "1 1 2 " ]'
go L /Home/addcl -d "cname=dan&cpass=d1&hdate=2027-04-01&ctype=tax&cage=50" >/dev/null
t "Home/Delete removes a client only with its token and a session, once" 'go v "/Home/Delete?cid=2" >/dev/null && go v /Home/Delete -d "cid=2&__RequestVerificationToken=$(tok)" >/dev/null; go L "/Home/Delete?cid=2" >/dev/null && d="-d cid=2 -d __RequestVerificationToken=$(tok)" && go L /Home/Delete -d cid=2 >/dev/null; [ $(q "select count(*) from client") = 2 ] && [ "$(go L /Home/Delete $d)" = "302 $B/Admin/lawprof" ] && [ $(q "select count(*) from client") = 1 ] && [[ $(go L /Home/Delete $d) == 404* ]]'
t "client sees hearings on detail" 'go C /Home/detail >/dev/null && has appeal'
t "lawyer changes password" 'go L /Admin/change >/dev/null && has AdminChangePasswordNow/1 && go L /Admin/AdminChangePasswordNow/1 -d "oldPassword=p1&newPassword=p2&conPassword=p2" >/dev/null && [[ $(si ann p2 lawyer) == */Admin/lawprof && $(si ann p1 lawyer) == */tempCheck ]]'
t "client changes password" 'go C /Home/changep >/dev/null && has AdminVerifyPassword/1 && go C /Home/AdminVerifyPassword/1 -d "oldPassword=b1&newPassword=b2&conPassword=b2" >/dev/null && [[ $(si bobby b2 client) == */Home/clients && $(si bobby b1 client) == */tempCheck ]]'
no() { [ "$(go $1 $2 -d "oldPassword=$3&newPassword=x&conPassword=$4")" = "302 $B/Home/OperationFailed" ]; }
t "wrong old password or unconfirmed new one fails, changes nothing" 'no L /Admin/AdminChangePasswordNow/1 no x && no L /Admin/AdminChangePasswordNow/1 p2 y && no C /Home/AdminVerifyPassword/1 no x && no C /Home/AdminVerifyPassword/1 b2 y && [[ $(si ann p2 lawyer) == */Admin/lawprof && $(si bobby b2 client) == */Home/clients ]]'
out() { for p in "$@"; do [ "$(go $j $p)" = "302 $B/Home/index" ] || return 1; done; }
t "signed out, private pages send home" 'go L /Admin/lawyerLogOut >/dev/null; go C /Home/clientLogOut >/dev/null; j=L out /Admin/lawprof /Admin/addc /Admin/ciewc /Admin/updateConfirmed /Admin/update/1 /Admin/delete /Admin/change && j=C out /Home/clients /Home/detail /Home/changep'
echo "$pass passed, $fail failed"
[ $fail = 0 ]
