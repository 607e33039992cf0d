/*
 * Stand-in for kernel32.dll, which Linux does not have: only the functions that the LorviTro
 * library calls (IniReader, CodePage, Heap, FileTime, Info, Beeps). Mono loads it in place of
 * kernel32.dll through the dllmap in LorviTro.dll.config; LorviTro/LorviTro.csproj builds it
 * with gcc into libkernel32.so beside the library.
 *
 * Each function does its work on this machine: INI files are read and written on disk, code pages
 * are converted by iconv, heap blocks come from malloc, time and computer name from the system.
 * The ANSI code page is 1252 and the OEM code page 850, those of a Western Windows. Beep checks
 * its frequency and makes no sound. A failure sets errno to the Win32 error code, which Mono hands
 * to Marshal.GetLastWin32Error for imports declared with SetLastError.
 */
#include <ctype.h>
#include <errno.h>
#include <iconv.h>
#include <malloc.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_BUFFER_OVERFLOW 111
#define ERROR_NO_UNICODE_TRANSLATION 1113
#define MB_ERR_INVALID_CHARS 8
#define WC_NO_BEST_FIT_CHARS 0x400
#define HEAP_ZERO_MEMORY 8
#define EPOCH_DIFF 11644473600LL /* seconds from 1601-01-01 to 1970-01-01 */

/* ---- code pages ---- */

int GetACP(void) { return 1252; }
int GetOEMCP(void) { return 850; }

/* The iconv name of a Windows code page number; the pseudo numbers 0 to 3 stand for the defaults. */
static const char *cp_name(int cp, char *buf)
{
	switch (cp) {
	case 0: case 3: cp = GetACP(); break;
	case 1: cp = GetOEMCP(); break;
	case 2: cp = 10000; break;
	}
	switch (cp) {
	case 1200: return "UTF-16LE";
	case 1201: return "UTF-16BE";
	case 10000: return "MACINTOSH";
	case 20127: return "ASCII";
	case 20866: return "KOI8-R";
	case 21866: return "KOI8-U";
	case 50220: return "ISO-2022-JP";
	case 51932: return "EUC-JP";
	case 51949: return "EUC-KR";
	case 54936: return "GB18030";
	case 65000: return "UTF-7";
	case 65001: return "UTF-8";
	}
	if (cp >= 28591 && cp <= 28606)
		sprintf(buf, "ISO-8859-%d", cp - 28590);
	else
		sprintf(buf, "CP%d", cp);
	return buf;
}

static iconv_t cp_open(int cp, int toCp, const char *suffix)
{
	char buf[32], name[48];
	snprintf(name, sizeof name, "%s%s", cp_name(cp, buf), suffix);
	return toCp ? iconv_open(name, "UTF-16LE") : iconv_open("UTF-16LE", name);
}

/* CPINFO: MaxCharSize, DefaultChar[2], LeadByte[12]. The longest encoding of a BMP character. */
int GetCPInfo(int cp, uint8_t *info)
{
	iconv_t cd = cp_open(cp, 1, "");
	if (cd == (iconv_t)-1) { errno = ERROR_INVALID_PARAMETER; return 0; }
	unsigned max = 1;
	for (unsigned c = 1; c < 0x10000; c++) {
		if (c >= 0xD800 && c < 0xE000) continue;
		uint16_t w = (uint16_t)c;
		char out[16], *pi = (char *)&w, *po = out;
		size_t li = 2, lo = sizeof out;
		iconv(cd, NULL, NULL, NULL, NULL);
		if (iconv(cd, &pi, &li, &po, &lo) != (size_t)-1 && sizeof out - lo > max) max = sizeof out - lo;
	}
	iconv_close(cd);
	if (cp == 65001) max = 4;
	if (cp == 65000) max = 5;
	memset(info, 0, 18);
	memcpy(info, &max, 4);
	info[4] = '?';
	return 1;
}

int MultiByteToWideChar(int cp, unsigned flags, const char *src, int cb, uint16_t *dst, int cch)
{
	if (src == NULL || cb == 0 || cb < -1 || cch < 0) { errno = ERROR_INVALID_PARAMETER; return 0; }
	if (cb == -1) cb = (int)strlen(src) + 1;
	iconv_t cd = cp_open(cp, 0, "");
	if (cd == (iconv_t)-1) { errno = ERROR_INVALID_PARAMETER; return 0; }
	uint16_t *tmp = malloc(((size_t)cb + 2) * 4);
	char *pi = (char *)src, *po = (char *)tmp;
	size_t li = (size_t)cb, lo = ((size_t)cb + 2) * 4;
	while (li > 0) {
		if (iconv(cd, &pi, &li, &po, &lo) != (size_t)-1) break;
		if (flags & MB_ERR_INVALID_CHARS) { free(tmp); iconv_close(cd); errno = ERROR_NO_UNICODE_TRANSLATION; return 0; }
		/* A byte that starts no character, or an unfinished one, becomes U+FFFD. */
		*(uint16_t *)po = 0xFFFD; po += 2; lo -= 2;
		pi++; li--;
		iconv(cd, NULL, NULL, NULL, NULL);
	}
	iconv(cd, NULL, NULL, &po, &lo);
	iconv_close(cd);
	int n = (int)((uint16_t *)po - tmp);
	if (cch != 0) {
		if (n > cch) { free(tmp); errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
		memcpy(dst, tmp, (size_t)n * 2);
	}
	free(tmp);
	return n;
}

int WideCharToMultiByte(int cp, unsigned flags, const uint16_t *src, int cch, char *dst, int cb,
	const char *defChar, int *usedDefault)
{
	if (src == NULL || cch == 0 || cch < -1 || cb < 0) { errno = ERROR_INVALID_PARAMETER; return 0; }
	if (cch == -1) { cch = 0; while (src[cch]) cch++; cch++; }
	iconv_t cd = cp_open(cp, 1, "");
	if (cd == (iconv_t)-1) { errno = ERROR_INVALID_PARAMETER; return 0; }
	/* Without WC_NO_BEST_FIT_CHARS a character the page lacks is first mapped to a look-alike. */
	iconv_t fit = (flags & WC_NO_BEST_FIT_CHARS) ? (iconv_t)-1 : cp_open(cp, 1, "//TRANSLIT");
	char def[3] = "?";
	if (defChar) { def[0] = defChar[0]; def[1] = def[0] ? defChar[1] : 0; }
	size_t cap = (size_t)cch * 8 + 16;
	char *tmp = malloc(cap), *po = tmp;
	size_t lo = cap;
	if (usedDefault) *usedDefault = 0;
	for (int i = 0; i < cch; ) {
		int units = (src[i] >= 0xD800 && src[i] < 0xDC00 && i + 1 < cch && src[i + 1] >= 0xDC00 && src[i + 1] < 0xE000) ? 2 : 1;
		char *pi = (char *)(src + i), *start = po;
		size_t li = (size_t)units * 2;
		if (iconv(cd, &pi, &li, &po, &lo) == (size_t)-1) {
			po = start; lo = cap - (size_t)(po - tmp);
			pi = (char *)(src + i); li = (size_t)units * 2;
			int fitted = fit != (iconv_t)-1 && iconv(fit, &pi, &li, &po, &lo) != (size_t)-1 && !(po - start == 1 && *start == '?');
			if (!fitted) {
				po = start; lo = cap - (size_t)(po - tmp);
				uint16_t rep = 0xFFFD;
				pi = (char *)&rep; li = 2;
				/* UTF-8 and UTF-7 write a lone surrogate as U+FFFD; the other pages use the default. */
				if (cp == 65001 || cp == 65000) iconv(cd, &pi, &li, &po, &lo);
				else {
					size_t n = strlen(def);
					memcpy(po, def, n); po += n; lo -= n;
					if (usedDefault) *usedDefault = 1;
				}
			}
		}
		i += units;
	}
	iconv(cd, NULL, NULL, &po, &lo);
	iconv_close(cd);
	if (fit != (iconv_t)-1) iconv_close(fit);
	int n = (int)(po - tmp);
	if (cb != 0) {
		if (n > cb) { free(tmp); errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
		memcpy(dst, tmp, (size_t)n);
	}
	free(tmp);
	return n;
}

/* ---- INI files ---- */

typedef struct { char **lines; int count; } Ini;

static int ini_load(const char *file, Ini *ini)
{
	ini->lines = NULL; ini->count = 0;
	FILE *f = fopen(file, "rb");
	if (!f) return 0;
	char *line = NULL;
	size_t cap = 0;
	ssize_t len;
	while ((len = getline(&line, &cap, f)) != -1) {
		while (len > 0 && (line[len - 1] == '\n' || line[len - 1] == '\r')) line[--len] = 0;
		ini->lines = realloc(ini->lines, sizeof(char *) * (size_t)(ini->count + 1));
		ini->lines[ini->count++] = strdup(line);
	}
	free(line);
	fclose(f);
	return 1;
}

static void ini_free(Ini *ini)
{
	for (int i = 0; i < ini->count; i++) free(ini->lines[i]);
	free(ini->lines);
}

static const char *skip_blanks(const char *s) { while (*s == ' ' || *s == '\t') s++; return s; }

/* Copies text into buf of size bytes: cut to fit, with one terminating zero. */
static unsigned copy_value(char *buf, unsigned size, const char *s, size_t n)
{
	if (size == 0) return 0;
	if (n > size - 1) n = size - 1;
	memcpy(buf, s, n);
	buf[n] = 0;
	return (unsigned)n;
}

/* Copies the text from s to e into name, without trailing blanks. */
static int trimmed_name(const char *s, const char *e, char *name, size_t size)
{
	while (e > s && (e[-1] == ' ' || e[-1] == '\t')) e--;
	copy_value(name, (unsigned)size, s, (size_t)(e - s));
	return 1;
}

/* The name of the section that a header line opens, without brackets and blanks; 0 if none. */
static int section_name(const char *line, char *name, size_t size)
{
	line = skip_blanks(line);
	if (*line != '[') return 0;
	const char *s = skip_blanks(line + 1), *e = strchr(s, ']');
	return trimmed_name(s, e ? e : s + strlen(s), name, size);
}

/* The key of a line inside a section, trimmed; comments and blank lines have none. */
static int key_name(const char *line, char *name, size_t size)
{
	line = skip_blanks(line);
	if (*line == 0 || *line == ';' || *line == '[') return 0;
	const char *e = strchr(line, '=');
	return trimmed_name(line, e ? e : line + strlen(line), name, size);
}

/* Index of the header of the section, or -1; *end gets the index after its last line. */
static int find_section(const Ini *ini, const char *app, int *end)
{
	char name[1024];
	for (int i = 0; i < ini->count; i++) {
		if (!section_name(ini->lines[i], name, sizeof name) || strcasecmp(name, app) != 0) continue;
		int j = i + 1;
		while (j < ini->count && !section_name(ini->lines[j], name, sizeof name)) j++;
		*end = j;
		return i;
	}
	return -1;
}

static int find_key(const Ini *ini, int from, int to, const char *key)
{
	char name[1024];
	for (int i = from; i < to; i++)
		if (key_name(ini->lines[i], name, sizeof name) && strcasecmp(name, key) == 0) return i;
	return -1;
}

/* Appends a name to a list of zero-terminated names; a list cut short ends in two zeros. */
static int list_add(char *buf, unsigned size, unsigned *pos, const char *name)
{
	size_t n = strlen(name);
	if (*pos + n + 2 > size) {
		if (size >= 2) {
			unsigned keep = size - 2 > *pos ? size - 2 - *pos : 0;
			memcpy(buf + *pos, name, keep);
			*pos = size - 2;
			buf[size - 2] = buf[size - 1] = 0;
		}
		return 0;
	}
	memcpy(buf + *pos, name, n + 1);
	*pos += (unsigned)n + 1;
	buf[*pos] = 0;
	return 1;
}

/* The value of a key line: after '=', trimmed, without one pair of enclosing quotes. */
static const char *line_value(const char *line, size_t *n)
{
	const char *v = strchr(line, '=');
	v = v ? skip_blanks(v + 1) : line + strlen(line);
	size_t len = strlen(v);
	while (len > 0 && (v[len - 1] == ' ' || v[len - 1] == '\t')) len--;
	if (len >= 2 && (v[0] == '"' || v[0] == '\'') && v[len - 1] == v[0]) { v++; len -= 2; }
	*n = len;
	return v;
}

unsigned GetPrivateProfileStringA(const char *app, const char *key, const char *def, char *ret,
	unsigned size, const char *file)
{
	Ini ini;
	unsigned pos = 0;
	char name[1024];
	if (size == 0) return 0;
	int loaded = ini_load(file, &ini), end = 0;
	ret[0] = 0;
	if (app == NULL || key == NULL) {
		/* Section names, or the keys of one section, each ended by a zero, with one more at the end. */
		int from = 0, to = ini.count;
		if (app != NULL) {
			from = find_section(&ini, app, &to) + 1;
			if (from == 0) to = 0;
		}
		if (size == 1) { ini_free(&ini); return 0; }
		ret[1] = 0;
		for (int i = from; i < to; i++) {
			int found = app == NULL ? section_name(ini.lines[i], name, sizeof name) : key_name(ini.lines[i], name, sizeof name);
			if (found && !list_add(ret, size, &pos, name)) break;
		}
		ini_free(&ini);
		if (!loaded) errno = ERROR_FILE_NOT_FOUND;
		return pos;
	}
	int s = find_section(&ini, app, &end), k = s < 0 ? -1 : find_key(&ini, s + 1, end, key);
	if (k >= 0) {
		size_t n;
		const char *v = line_value(ini.lines[k], &n);
		pos = copy_value(ret, size, v, n);
	} else {
		/* The default, without trailing blanks. */
		size_t n = def ? strlen(def) : 0;
		while (n > 0 && def[n - 1] == ' ') n--;
		pos = copy_value(ret, size, def ? def : "", n);
		errno = ERROR_FILE_NOT_FOUND;
	}
	ini_free(&ini);
	return pos;
}

unsigned GetPrivateProfileIntA(const char *app, const char *key, unsigned def, const char *file)
{
	char buf[64];
	if (GetPrivateProfileStringA(app, key, "", buf, sizeof buf, file) == 0) return def;
	return (unsigned)strtol(buf, NULL, 10);
}

static int ini_save(const char *file, const Ini *ini)
{
	FILE *f = fopen(file, "wb");
	if (!f) { errno = errno == EACCES || errno == EROFS ? ERROR_ACCESS_DENIED : ERROR_FILE_NOT_FOUND; return 0; }
	for (int i = 0; i < ini->count; i++) fprintf(f, "%s\r\n", ini->lines[i]);
	fclose(f);
	return 1;
}

static void ini_insert(Ini *ini, int at, char *line)
{
	ini->lines = realloc(ini->lines, sizeof(char *) * (size_t)(ini->count + 1));
	memmove(ini->lines + at + 1, ini->lines + at, sizeof(char *) * (size_t)(ini->count - at));
	ini->lines[at] = line;
	ini->count++;
}

static void ini_remove(Ini *ini, int from, int to)
{
	for (int i = from; i < to; i++) free(ini->lines[i]);
	memmove(ini->lines + from, ini->lines + to, sizeof(char *) * (size_t)(ini->count - to));
	ini->count -= to - from;
}

/* Writes key=value; a null value removes the key, a null key the whole section. */
int WritePrivateProfileStringA(const char *app, const char *key, const char *value, const char *file)
{
	if (app == NULL) { errno = ERROR_INVALID_PARAMETER; return 0; }
	Ini ini;
	int end = 0, r = 1;
	ini_load(file, &ini);
	int s = find_section(&ini, app, &end);
	if (key == NULL) {
		if (s >= 0) { ini_remove(&ini, s, end); r = ini_save(file, &ini); }
	} else if (value == NULL) {
		int k = s < 0 ? -1 : find_key(&ini, s + 1, end, key);
		if (k >= 0) { ini_remove(&ini, k, k + 1); r = ini_save(file, &ini); }
	} else {
		char *line = malloc(strlen(key) + strlen(value) + 2);
		sprintf(line, "%s=%s", key, value);
		if (s < 0) {
			char *header = malloc(strlen(app) + 3);
			sprintf(header, "[%s]", app);
			ini_insert(&ini, ini.count, header);
			ini_insert(&ini, ini.count, line);
		} else {
			int k = find_key(&ini, s + 1, end, key);
			if (k >= 0) { free(ini.lines[k]); ini.lines[k] = line; }
			else {
				/* After the last line of the section that is not blank. */
				while (end > s + 1 && *skip_blanks(ini.lines[end - 1]) == 0) end--;
				ini_insert(&ini, end, line);
			}
		}
		r = ini_save(file, &ini);
	}
	ini_free(&ini);
	return r;
}

/* ---- process heap: each block keeps its size in a 16-byte header ---- */

static int process_heap;

void *GetProcessHeap(void) { return &process_heap; }

void *HeapAlloc(void *heap, int flags, size_t size)
{
	size_t *p = (flags & HEAP_ZERO_MEMORY) ? calloc(1, size + 16) : malloc(size + 16);
	if (!p) return NULL;
	*p = size;
	return (char *)p + 16;
}

int HeapFree(void *heap, int flags, void *block)
{
	if (block) free((char *)block - 16);
	return 1;
}

size_t HeapSize(void *heap, int flags, void *block)
{
	if (!block) { errno = ERROR_INVALID_PARAMETER; return (size_t)-1; }
	return *(size_t *)((char *)block - 16);
}

void *HeapReAlloc(void *heap, int flags, void *block, size_t size)
{
	if (!block) { errno = ERROR_INVALID_PARAMETER; return NULL; }
	size_t old = HeapSize(heap, flags, block);
	char *p = realloc((char *)block - 16, size + 16);
	if (!p) return NULL;
	if ((flags & HEAP_ZERO_MEMORY) && size > old) memset(p + 16 + old, 0, size - old);
	*(size_t *)p = size;
	return p + 16;
}

/* Gives free memory back to the system and answers the free bytes that malloc still keeps. */
void *HeapCompact(void *heap, int flags)
{
	malloc_trim(0);
	errno = 0;
	return (void *)mallinfo2().fordblks;
}

/* ---- time: FILETIME counts 100 ns from 1601-01-01 UTC ---- */

void GetSystemTimeAsFileTime(int64_t *ft)
{
	struct timespec ts;
	clock_gettime(CLOCK_REALTIME, &ts);
	*ft = ((int64_t)ts.tv_sec + EPOCH_DIFF) * 10000000 + ts.tv_nsec / 100;
}

int FileTimeToLocalFileTime(const int64_t *utc, int64_t *local)
{
	time_t t = (time_t)(*utc / 10000000 - EPOCH_DIFF);
	struct tm tm;
	localtime_r(&t, &tm);
	*local = *utc + (int64_t)tm.tm_gmtoff * 10000000;
	return 1;
}

int LocalFileTimeToFileTime(const int64_t *local, int64_t *utc)
{
	time_t t = (time_t)(*local / 10000000 - EPOCH_DIFF);
	struct tm tm;
	gmtime_r(&t, &tm);
	tm.tm_isdst = -1;
	*utc = ((int64_t)mktime(&tm) + EPOCH_DIFF) * 10000000 + *local % 10000000;
	return 1;
}

int FileTimeToSystemTime(const int64_t *ft, uint16_t *st)
{
	if (*ft < 0) { errno = ERROR_INVALID_PARAMETER; return 0; }
	time_t t = (time_t)(*ft / 10000000 - EPOCH_DIFF);
	struct tm tm;
	gmtime_r(&t, &tm);
	st[0] = (uint16_t)(tm.tm_year + 1900);
	st[1] = (uint16_t)(tm.tm_mon + 1);
	st[2] = (uint16_t)tm.tm_wday;
	st[3] = (uint16_t)tm.tm_mday;
	st[4] = (uint16_t)tm.tm_hour;
	st[5] = (uint16_t)tm.tm_min;
	st[6] = (uint16_t)tm.tm_sec;
	st[7] = (uint16_t)(*ft % 10000000 / 10000);
	return 1;
}

/* ---- system ---- */

/* The host name up to its first dot; *size gets its length, or the size needed when too small. */
int GetComputerNameA(char *buf, int *size)
{
	char name[256] = "";
	gethostname(name, sizeof name - 1);
	char *dot = strchr(name, '.');
	if (dot) *dot = 0;
	int n = (int)strlen(name);
	if (*size <= n) { *size = n + 1; errno = ERROR_BUFFER_OVERFLOW; return 0; }
	memcpy(buf, name, (size_t)n + 1);
	*size = n;
	return 1;
}

int Beep(int frequency, int duration)
{
	if (frequency < 37 || frequency > 32767) { errno = ERROR_INVALID_PARAMETER; return 0; }
	return 1;
}
