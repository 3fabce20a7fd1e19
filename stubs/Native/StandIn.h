/*
 * StandIn.h - shared helpers of the plain stand-ins of the native migration host
 * (RSObjects.c, VJSLD.c). Not part of the original host: the host is not in the project
 * and can't be had.
 *
 * Mono passes strings in two encodings to the same export names:
 *  - 026's wrappers declare CharSet.Unicode; Mono probes "KabNNNW" first and passes UTF-16;
 *  - 002's NativeClosureAtom classes declare CharSet.Auto; on Linux Mono passes UTF-8 to "KabNNN".
 * So each export that takes or returns a string comes twice: KabNNN (UTF-8) and KabNNNW (UTF-16).
 * Returned strings are malloc'd; the marshaler frees them (g_free, which is free on Mono).
 */
#ifndef STANDIN_H
#define STANDIN_H

#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

typedef uint16_t wchar16;

static char *dup8(const char *s)
{
	size_t n;
	char *r;
	if (s == NULL)
		s = "";
	n = strlen(s);
	r = (char *)malloc(n + 1);
	memcpy(r, s, n + 1);
	return r;
}

/* UTF-16 (as Mono passes it) to a malloc'd UTF-8 string; NULL gives "". */
static char *from16(const wchar16 *s)
{
	size_t n = 0, i, o = 0;
	char *r;
	if (s == NULL)
		return dup8("");
	while (s[n] != 0)
		n++;
	r = (char *)malloc(n * 3 + 1);
	for (i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000) {
			c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
			i++;
		}
		if (c < 0x80)
			r[o++] = (char)c;
		else if (c < 0x800) {
			r[o++] = (char)(0xC0 | (c >> 6));
			r[o++] = (char)(0x80 | (c & 0x3F));
		} else if (c < 0x10000) {
			r[o++] = (char)(0xE0 | (c >> 12));
			r[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
			r[o++] = (char)(0x80 | (c & 0x3F));
		} else {
			r[o++] = (char)(0xF0 | (c >> 18));
			r[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
			r[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
			r[o++] = (char)(0x80 | (c & 0x3F));
		}
	}
	r[o] = 0;
	return r;
}

/* A malloc'd UTF-8 string to a malloc'd UTF-16 string; frees the input. */
static wchar16 *to16(char *s)
{
	const unsigned char *p = (const unsigned char *)(s ? s : "");
	size_t n = strlen((const char *)p), o = 0;
	wchar16 *r = (wchar16 *)malloc((n + 1) * sizeof(wchar16));
	while (*p) {
		uint32_t c = *p++;
		int more = 0;
		if (c >= 0xF0) { c &= 0x07; more = 3; }
		else if (c >= 0xE0) { c &= 0x0F; more = 2; }
		else if (c >= 0xC0) { c &= 0x1F; more = 1; }
		while (more-- > 0 && (*p & 0xC0) == 0x80)
			c = (c << 6) | (*p++ & 0x3F);
		if (c >= 0x10000) {
			c -= 0x10000;
			r[o++] = (wchar16)(0xD800 + (c >> 10));
			r[o++] = (wchar16)(0xDC00 + (c & 0x3FF));
		} else
			r[o++] = (wchar16)c;
	}
	r[o] = 0;
	free(s);
	return r;
}

/* A copy of a path with '\' turned into '/' (the callers build Windows paths). */
static char *native_path(const char *s)
{
	char *r = dup8(s), *p;
	for (p = r; *p; p++)
		if (*p == '\\')
			*p = '/';
	return r;
}

/* Appends a line to a file; returns 0 when the file can't be opened. */
#include <stdio.h>
static int append_line(const char *path, const char *line)
{
	FILE *f = fopen(path, "a");
	if (f == NULL)
		return 0;
	fputs(line, f);
	fputc('\n', f);
	fclose(f);
	return 1;
}

/* Growable text buffer. */
struct sbuf { char *p; size_t n, cap; };

static void sb_add(struct sbuf *b, const char *s, size_t n)
{
	if (b->n + n + 1 > b->cap) {
		b->cap = (b->n + n + 1) * 2;
		b->p = (char *)realloc(b->p, b->cap);
	}
	memcpy(b->p + b->n, s, n);
	b->n += n;
	b->p[b->n] = 0;
}

static void sb_str(struct sbuf *b, const char *s)
{
	sb_add(b, s ? s : "", strlen(s ? s : ""));
}

/* Adds a field of a tab-separated line: tabs and line breaks become spaces. */
static void sb_field(struct sbuf *b, const char *s)
{
	const char *p;
	if (b->n > 0)
		sb_add(b, "\t", 1);
	for (p = s ? s : ""; *p; p++)
		sb_add(b, (*p == '\t' || *p == '\n' || *p == '\r') ? " " : p, 1);
}

/* Declares a UTF-16 twin of an export. */
#define W(s) char *s##8 = from16(s)
#define UNW(s) free(s##8)

#endif
