/* Stands in for the Windows ODBC "Microsoft Text Driver (*.txt; *.csv)": a unixODBC driver that
 * answers "select * from [file]" on a delimited text file in the connection's Dbq folder (which
 * may use '\' separators), reading ColNameHeader and Format (TabDelimited, CSVDelimited,
 * Delimited(x)) from the file's section in that folder's schema.ini. Every column is text;
 * names come from the header row, or F1, F2, ... without one; empty fields are NULL. Only the
 * calls System.Data.Odbc makes through the unixODBC driver manager are here. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <sql.h>
#include <sqlext.h>
#include <sqlucode.h>

typedef struct H {
	char state[6], msg[512];
	char dir[4096], table[1024];
	int ncol, nrow, cur, gcol; /* rows[0] holds the column names */
	size_t goff;
	char **cells;
} H;

static SQLRETURN err(H *h, const char *state, const char *msg, const char *arg)
{
	strcpy(h->state, state);
	snprintf(h->msg, sizeof h->msg, "[odbc-text] %s%s", msg, arg ? arg : "");
	return SQL_ERROR;
}

/* UTF-16 (SQLWCHAR) in, UTF-8 out (malloc'd) */
static char *from_w(SQLWCHAR *s, long n)
{
	if (!s) return strdup("");
	if (n == SQL_NTS) for (n = 0; s[n]; n++);
	char *o = malloc(n * 3 + 1), *p = o;
	for (long i = 0; i < n; i++) {
		unsigned c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80) *p++ = c;
		else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 63); }
		else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 63); *p++ = 0x80 | (c & 63); }
		else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 63); *p++ = 0x80 | (c >> 6 & 63); *p++ = 0x80 | (c & 63); }
	}
	*p = 0;
	return o;
}

/* UTF-8 in, UTF-16 out into w (may be NULL to count); a byte that is not UTF-8 is taken as Latin-1. Returns units. */
static size_t to_w(const char *s, SQLWCHAR *w)
{
	size_t n = 0;
	const unsigned char *p = (const unsigned char *)s;
	while (*p) {
		unsigned c = *p, k = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0, j;
		for (j = 1; j <= k && (p[j] & 0xC0) == 0x80; j++);
		if (k && j > k) { c &= 0x3F >> k; for (j = 1; j <= k; j++) c = c << 6 | (p[j] & 63); p += k + 1; }
		else p++;
		if (c >= 0x10000) { if (w) { w[n] = 0xD800 + ((c - 0x10000) >> 10); w[n + 1] = 0xDC00 + (c & 0x3FF); } n += 2; }
		else { if (w) w[n] = c; n++; }
	}
	return n;
}

/* String output to a SQLWCHAR buffer of len bytes; *out gets the full length in bytes */
static SQLRETURN put_w(H *h, const char *s, SQLPOINTER buf, long len, void *out, int outsize)
{
	size_t n = to_w(s, NULL), room = len > 0 ? len / sizeof(SQLWCHAR) : 0;
	SQLWCHAR *w = malloc((n + 1) * sizeof(SQLWCHAR));
	to_w(s, w);
	if (buf && room) { size_t c = n < room ? n : room - 1; memcpy(buf, w, c * sizeof(SQLWCHAR)); ((SQLWCHAR *)buf)[c] = 0; }
	free(w);
	if (out) { if (outsize == 2) *(SQLSMALLINT *)out = n * sizeof(SQLWCHAR); else *(SQLINTEGER *)out = n * sizeof(SQLWCHAR); }
	if (buf && n >= room) { if (h) strcpy(h->state, "01004"), strcpy(h->msg, "[odbc-text] String data, right truncated"); return SQL_SUCCESS_WITH_INFO; }
	return SQL_SUCCESS;
}

static void close_result(H *h)
{
	for (long i = 0; h->cells && i < (long)(h->nrow + 1) * h->ncol; i++) free(h->cells[i]);
	free(h->cells);
	h->cells = NULL; h->ncol = h->nrow = h->cur = 0;
}

static char *read_file(const char *path)
{
	FILE *f = fopen(path, "rb");
	if (!f) return NULL;
	fseek(f, 0, SEEK_END);
	long n = ftell(f);
	rewind(f);
	char *b = malloc(n + 1);
	n = fread(b, 1, n, f);
	b[n] = 0;
	fclose(f);
	if (!memcmp(b, "\xEF\xBB\xBF", 3)) memmove(b, b + 3, n - 2);
	return b;
}

/* The file's section of schema.ini: header flag and delimiter */
static void read_schema(H *h, const char *name, int *header, char *delim)
{
	char path[4200], *b, *line, *save;
	int in = 0;
	snprintf(path, sizeof path, "%s/schema.ini", h->dir);
	if (!(b = read_file(path))) { snprintf(path, sizeof path, "%s\\schema.ini", h->dir); b = read_file(path); }
	if (!b) return;
	for (line = strtok_r(b, "\r\n", &save); line; line = strtok_r(NULL, "\r\n", &save)) {
		while (isspace((unsigned char)*line)) line++;
		char *v = strchr(line, '=');
		if (*line == '[') { char *e = strchr(line, ']'); if (e) *e = 0; in = !strcasecmp(line + 1, name); }
		else if (in && v) {
			*v++ = 0;
			while (isspace((unsigned char)*v)) v++;
			if (!strncasecmp(line, "ColNameHeader", 13)) *header = !strncasecmp(v, "True", 4);
			else if (!strncasecmp(line, "Format", 6)) {
				if (!strncasecmp(v, "TabDelimited", 12)) *delim = '\t';
				else if (!strncasecmp(v, "CSVDelimited", 12)) *delim = ',';
				else if (!strncasecmp(v, "Delimited(", 10) && v[10] && v[10] != ')') *delim = v[10];
			}
		}
	}
	free(b);
}

/* Splits the text into rows of fields ("..." quoting with "" inside), runs the query's result */
static SQLRETURN load(H *h)
{
	char path[5200], *name = h->table, *base, delim = ',', *b, *p;
	int header = 1, cap = 0, n = 0, *cnt = NULL, maxc = 0;
	char ***rows = NULL, *fb;
	for (p = name; *p; p++) if (*p == '\\') *p = '/';
	base = strrchr(name, '/') ? strrchr(name, '/') + 1 : name;
	if (*name == '/') snprintf(path, sizeof path, "%s", name); else snprintf(path, sizeof path, "%s/%s", h->dir, name);
	if (!(b = read_file(path))) return err(h, "42S02", "Cannot open the text file ", path);
	read_schema(h, base, &header, &delim);
	fb = malloc(strlen(b) + 1);
	for (p = b; *p;) {
		if (*p == '\n' || (*p == '\r' && p[1] == '\n')) { p += *p == '\r' ? 2 : 1; continue; } /* blank line */
		char **f = NULL;
		int c = 0;
		for (;;) {
			char *o = fb, *q;
			while (*p == ' ' && *p != delim) p++;
			if (*p == '"') {
				for (p++; *p && !(*p == '"' && p[1] != '"'); p++) { if (*p == '"') p++; *o++ = *p; }
				if (*p) p++;
			}
			q = o;
			while (*p && *p != delim && *p != '\n' && !(*p == '\r' && p[1] == '\n')) *o++ = *p++;
			while (o > q && o[-1] == ' ') o--;
			*o = 0;
			f = realloc(f, (c + 1) * sizeof *f);
			f[c++] = *fb ? strdup(fb) : NULL;
			if (*p == delim) { p++; continue; }
			p += *p == '\r' ? 2 : *p ? 1 : 0;
			break;
		}
		if (n == cap) { cap = cap ? cap * 2 : 64; rows = realloc(rows, cap * sizeof *rows); cnt = realloc(cnt, cap * sizeof *cnt); }
		rows[n] = f; cnt[n++] = c;
		if (c > maxc) maxc = c;
	}
	free(b); free(fb);
	close_result(h);
	h->ncol = maxc;
	h->nrow = n - (header && n);
	h->cells = calloc((size_t)(h->nrow + 1) * maxc + 1, sizeof(char *));
	for (int i = 0; i < n; i++) {
		int r = i + !(header && n);
		for (int j = 0; j < cnt[i]; j++) h->cells[r * maxc + j] = rows[i][j];
		free(rows[i]);
	}
	for (int j = 0; j < maxc; j++) if (!h->cells[j]) { char t[16]; snprintf(t, sizeof t, "F%d", j + 1); h->cells[j] = strdup(t); }
	free(rows); free(cnt);
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLAllocHandle(SQLSMALLINT type, SQLHANDLE in, SQLHANDLE *out)
{
	H *h = calloc(1, sizeof(H));
	if (type == SQL_HANDLE_STMT) strcpy(h->dir, ((H *)in)->dir);
	*out = h;
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLFreeHandle(SQLSMALLINT type, SQLHANDLE h)
{
	close_result(h);
	free(h);
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLSetEnvAttr(SQLHENV h, SQLINTEGER a, SQLPOINTER v, SQLINTEGER l) { return SQL_SUCCESS; }
SQLRETURN SQL_API SQLSetConnectAttrW(SQLHDBC h, SQLINTEGER a, SQLPOINTER v, SQLINTEGER l) { return SQL_SUCCESS; }
SQLRETURN SQL_API SQLSetStmtAttrW(SQLHSTMT h, SQLINTEGER a, SQLPOINTER v, SQLINTEGER l) { return SQL_SUCCESS; }
SQLRETURN SQL_API SQLDisconnect(SQLHDBC h) { return SQL_SUCCESS; }
SQLRETURN SQL_API SQLCancel(SQLHSTMT h) { return SQL_SUCCESS; }
SQLRETURN SQL_API SQLEndTran(SQLSMALLINT t, SQLHANDLE h, SQLSMALLINT c) { return SQL_SUCCESS; }
SQLRETURN SQL_API SQLMoreResults(SQLHSTMT h) { return SQL_NO_DATA; }
SQLRETURN SQL_API SQLCloseCursor(SQLHSTMT h) { close_result(h); return SQL_SUCCESS; }

SQLRETURN SQL_API SQLFreeStmt(SQLHSTMT h, SQLUSMALLINT opt)
{
	if (opt == SQL_CLOSE) close_result(h);
	return SQL_SUCCESS;
}

/* Dbq (or DefaultDir) of the connection string, '\' turned into '/', no trailing separator */
SQLRETURN SQL_API SQLDriverConnectW(SQLHDBC hdbc, SQLHWND wnd, SQLWCHAR *in, SQLSMALLINT inlen, SQLWCHAR *out,
	SQLSMALLINT outlen, SQLSMALLINT *outlen2, SQLUSMALLINT completion)
{
	H *h = hdbc;
	char *s = from_w(in, inlen), *k = s, *dbq = NULL, *dd = NULL;
	while (k && *k) {
		char *v = strchr(k, '='), *e;
		if (!v) break;
		*v++ = 0;
		if (*v == '{') { e = strchr(++v, '}'); if (e) *e++ = 0; e = e ? strchr(e, ';') : NULL; }
		else e = strchr(v, ';');
		if (e) *e++ = 0;
		while (isspace((unsigned char)*k)) k++;
		if (!strcasecmp(k, "Dbq")) dbq = v; else if (!strcasecmp(k, "DefaultDir")) dd = v;
		k = e;
	}
	snprintf(h->dir, sizeof h->dir, "%s", dbq && *dbq ? dbq : dd && *dd ? dd : ".");
	for (k = h->dir; *k; k++) if (*k == '\\') *k = '/';
	while (k > h->dir + 1 && k[-1] == '/') *--k = 0;
	free(s);
	s = from_w(in, inlen);
	put_w(NULL, s, out, out ? outlen * (long)sizeof(SQLWCHAR) : 0, outlen2, 2);
	if (outlen2) *outlen2 /= sizeof(SQLWCHAR);
	free(s);
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetInfoW(SQLHDBC h, SQLUSMALLINT type, SQLPOINTER v, SQLSMALLINT len, SQLSMALLINT *outlen)
{
	const char *s = NULL;
	switch (type) {
	case SQL_DRIVER_ODBC_VER: s = "03.00"; break;
	case SQL_DRIVER_NAME: s = "libodbctext.so"; break;
	case SQL_DRIVER_VER: case SQL_DBMS_VER: s = "01.00.0000"; break;
	case SQL_DBMS_NAME: s = "TEXT"; break;
	case SQL_IDENTIFIER_QUOTE_CHAR: s = "`"; break;
	case SQL_CATALOG_NAME_SEPARATOR: s = "."; break;
	case SQL_DATA_SOURCE_NAME: case SQL_SERVER_NAME: case SQL_USER_NAME: case SQL_DATABASE_NAME: case SQL_KEYWORDS:
	case SQL_SEARCH_PATTERN_ESCAPE: case SQL_SPECIAL_CHARACTERS: case SQL_CATALOG_TERM: case SQL_SCHEMA_TERM: s = ""; break;
	case SQL_DATA_SOURCE_READ_ONLY: case SQL_ACCESSIBLE_TABLES: case SQL_ACCESSIBLE_PROCEDURES: s = "Y"; break;
	}
	if (s) return put_w(h, s, v, len, outlen, 2);
	if (v) memset(v, 0, len > 0 && len < 4 ? len : 4);
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetConnectAttrW(SQLHDBC h, SQLINTEGER a, SQLPOINTER v, SQLINTEGER len, SQLINTEGER *outlen)
{
	if (v) memset(v, 0, sizeof(SQLUINTEGER));
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetStmtAttrW(SQLHSTMT h, SQLINTEGER a, SQLPOINTER v, SQLINTEGER len, SQLINTEGER *outlen)
{
	if (v) memset(v, 0, sizeof(SQLULEN));
	return SQL_SUCCESS;
}

/* select ... from [file]: everything after "from", without brackets, quotes or a final ';' */
SQLRETURN SQL_API SQLExecDirectW(SQLHSTMT hs, SQLWCHAR *sql, SQLINTEGER len)
{
	H *h = hs;
	char *s = from_w(sql, len), *p, *e;
	h->state[0] = 0;
	for (p = s; *p && strncasecmp(p, "from", 4); p++);
	if (!*p) { free(s); return err(h, "42000", "Only select * from [file] is understood", NULL); }
	for (p += 4; isspace((unsigned char)*p); p++);
	for (e = p + strlen(p); e > p && (isspace((unsigned char)e[-1]) || e[-1] == ';'); e--);
	*e = 0;
	if (*p == '[' || *p == '`' || *p == '"') { p++; if (e > p) *--e = 0; }
	snprintf(h->table, sizeof h->table, "%s", p);
	free(s);
	return load(h);
}

SQLRETURN SQL_API SQLNumResultCols(SQLHSTMT h, SQLSMALLINT *n) { *n = ((H *)h)->ncol; return SQL_SUCCESS; }
SQLRETURN SQL_API SQLRowCount(SQLHSTMT h, SQLLEN *n) { *n = -1; return SQL_SUCCESS; }

SQLRETURN SQL_API SQLDescribeColW(SQLHSTMT hs, SQLUSMALLINT col, SQLWCHAR *name, SQLSMALLINT len, SQLSMALLINT *namelen,
	SQLSMALLINT *type, SQLULEN *size, SQLSMALLINT *digits, SQLSMALLINT *nullable)
{
	H *h = hs;
	if (col < 1 || col > h->ncol) return err(h, "07009", "Invalid column number", NULL);
	if (type) *type = SQL_WVARCHAR;
	if (size) *size = 255;
	if (digits) *digits = 0;
	if (nullable) *nullable = SQL_NULLABLE;
	SQLRETURN r = put_w(h, h->cells[col - 1], name, len * (long)sizeof(SQLWCHAR), namelen, 2);
	if (namelen) *namelen /= sizeof(SQLWCHAR);
	return r;
}

SQLRETURN SQL_API SQLColAttributeW(SQLHSTMT hs, SQLUSMALLINT col, SQLUSMALLINT field, SQLPOINTER cv, SQLSMALLINT len,
	SQLSMALLINT *outlen, SQLLEN *nv)
{
	H *h = hs;
	SQLLEN n = 0;
	if (field == SQL_DESC_COUNT || field == SQL_COLUMN_COUNT) n = h->ncol;
	else if (col < 1 || col > h->ncol) return err(h, "07009", "Invalid column number", NULL);
	switch (field) {
	case SQL_DESC_NAME: case SQL_DESC_LABEL: case SQL_COLUMN_NAME: case SQL_DESC_BASE_COLUMN_NAME:
		return put_w(h, h->cells[col - 1], cv, len, outlen, 2);
	case SQL_DESC_TABLE_NAME: case SQL_DESC_BASE_TABLE_NAME: return put_w(h, h->table, cv, len, outlen, 2);
	case SQL_DESC_TYPE_NAME: case SQL_DESC_LOCAL_TYPE_NAME: return put_w(h, "VARCHAR", cv, len, outlen, 2);
	case SQL_DESC_CATALOG_NAME: case SQL_DESC_SCHEMA_NAME: case SQL_DESC_LITERAL_PREFIX: case SQL_DESC_LITERAL_SUFFIX:
		return put_w(h, "", cv, len, outlen, 2);
	case SQL_DESC_TYPE: case SQL_DESC_CONCISE_TYPE: n = SQL_WVARCHAR; break;
	case SQL_DESC_LENGTH: case SQL_DESC_PRECISION: case SQL_DESC_DISPLAY_SIZE: case SQL_COLUMN_LENGTH: case SQL_COLUMN_PRECISION: n = 255; break;
	case SQL_DESC_OCTET_LENGTH: n = 510; break;
	case SQL_DESC_NULLABLE: case SQL_COLUMN_NULLABLE: n = SQL_NULLABLE; break;
	case SQL_DESC_SEARCHABLE: n = SQL_PRED_SEARCHABLE; break;
	case SQL_DESC_CASE_SENSITIVE: case SQL_DESC_UNSIGNED: n = SQL_TRUE; break;
	case SQL_DESC_UPDATABLE: n = SQL_ATTR_READONLY; break;
	}
	if (nv) *nv = n;
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLFetch(SQLHSTMT hs)
{
	H *h = hs;
	if (h->cur >= h->nrow) return SQL_NO_DATA;
	h->cur++;
	h->gcol = 0;
	return SQL_SUCCESS;
}

/* A field as SQL_C_WCHAR (or SQL_C_CHAR in UTF-8), in parts when the buffer is short */
SQLRETURN SQL_API SQLGetData(SQLHSTMT hs, SQLUSMALLINT col, SQLSMALLINT ctype, SQLPOINTER v, SQLLEN len, SQLLEN *ind)
{
	H *h = hs;
	h->state[0] = 0;
	if (h->cur < 1 || h->cur > h->nrow) return err(h, "24000", "Invalid cursor state", NULL);
	if (col < 1 || col > h->ncol) return err(h, "07009", "Invalid column number", NULL);
	if (h->gcol != col) h->gcol = col, h->goff = 0;
	char *s = h->cells[(size_t)h->cur * h->ncol + col - 1];
	if (!s) { if (h->goff++) return SQL_NO_DATA; if (ind) *ind = SQL_NULL_DATA; return SQL_SUCCESS; }
	int wide = ctype != SQL_C_CHAR, cs = wide ? sizeof(SQLWCHAR) : 1;
	size_t n = wide ? to_w(s, NULL) : strlen(s);
	if (h->goff && h->goff >= n) return SQL_NO_DATA;
	char *all = malloc((n + 1) * cs);
	if (wide) to_w(s, (SQLWCHAR *)all); else memcpy(all, s, n);
	size_t rest = n - h->goff, room = len >= cs ? len / cs - 1 : 0, c = rest < room ? rest : room;
	if (v && len >= cs) { memcpy(v, all + h->goff * cs, c * cs); memset((char *)v + c * cs, 0, cs); }
	free(all);
	if (ind) *ind = rest * cs;
	if (!v || !room) return SQL_SUCCESS_WITH_INFO;
	h->goff += c;
	if (c < rest) { strcpy(h->state, "01004"); strcpy(h->msg, "[odbc-text] String data, right truncated"); return SQL_SUCCESS_WITH_INFO; }
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetDiagRecW(SQLSMALLINT type, SQLHANDLE hh, SQLSMALLINT rec, SQLWCHAR *state, SQLINTEGER *native,
	SQLWCHAR *msg, SQLSMALLINT len, SQLSMALLINT *msglen)
{
	H *h = hh;
	if (rec != 1 || !h->state[0]) return SQL_NO_DATA;
	if (state) to_w(h->state, state), state[5] = 0;
	if (native) *native = 0;
	SQLRETURN r = put_w(NULL, h->msg, msg, len * (long)sizeof(SQLWCHAR), msglen, 2);
	if (msglen) *msglen /= sizeof(SQLWCHAR);
	return r;
}

SQLRETURN SQL_API SQLGetDiagFieldW(SQLSMALLINT type, SQLHANDLE hh, SQLSMALLINT rec, SQLSMALLINT field, SQLPOINTER v,
	SQLSMALLINT len, SQLSMALLINT *outlen)
{
	H *h = hh;
	if (rec == 0) { if (v) *(SQLINTEGER *)v = field == SQL_DIAG_NUMBER ? !!h->state[0] : 0; return SQL_SUCCESS; }
	if (rec != 1 || !h->state[0]) return SQL_NO_DATA;
	switch (field) {
	case SQL_DIAG_SQLSTATE: return put_w(NULL, h->state, v, len, outlen, 2);
	case SQL_DIAG_MESSAGE_TEXT: return put_w(NULL, h->msg, v, len, outlen, 2);
	case SQL_DIAG_CLASS_ORIGIN: case SQL_DIAG_SUBCLASS_ORIGIN: return put_w(NULL, "ODBC 3.0", v, len, outlen, 2);
	case SQL_DIAG_CONNECTION_NAME: case SQL_DIAG_SERVER_NAME: return put_w(NULL, "", v, len, outlen, 2);
	}
	if (v) *(SQLLEN *)v = 0;
	return SQL_SUCCESS;
}
