/*
 * VJSLD.c - a plain stand-in of the native migration host's VJSLD.dll.
 * The host is not in the project and can't be had. Built as libVJSLD.so, the name Mono probes
 * for DllImport("VJSLD.dll") beside the calling assembly; linked to libRSObjects.so (found
 * beside it) for the project's target folder.
 *
 * Only the CVJProject exports that 026's wrapper (026_Zenletia/src/VJSLD/CVJProject.cs) and
 * 002's NativeClosureAtom classes (002_ZenletiaPHPCA/src/SpecialForms/NativeHandleBindings.cs) declare
 * and that a job reaches. The handle is the one RSObjects' GetSImpObject (Kab164) gives. The
 * reference manager records what is added, each entry once, as tab-separated lines in
 * <target folder>/references.txt:
 *   Reference <name> | ExtReference <index> <name> | AssemblyInfo <name> <value> |
 *   StrongNameKey <file>
 * No key file is generated. Each export answers 1 when the entry was added, 0 when it was
 * there already, the handle is not the project's or the file can't be written.
 */
#include <stdio.h>
#include <pthread.h>
#include "StandIn.h"

#define H_SIMP 102

char *StandInGetTargetFile(const char *file);

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static int has_line(const char *path, const char *line)
{
	FILE *f = fopen(path, "r");
	struct sbuf b = { 0 };
	int c, found = 0;
	if (f == NULL)
		return 0;
	sb_str(&b, "");
	while (!found && (c = fgetc(f)) != EOF) {
		if (c == '\n') {
			found = strcmp(b.p, line) == 0;
			b.n = 0;
			b.p[0] = 0;
		} else {
			char ch = (char)c;
			sb_add(&b, &ch, 1);
		}
	}
	fclose(f);
	free(b.p);
	return found;
}

static int record(int pObject, const char *kind, const char *a, const char *b2)
{
	struct sbuf b = { 0 };
	char *path;
	int r = 0;
	if (pObject != H_SIMP)
		return 0;
	sb_field(&b, kind);
	sb_field(&b, a);
	if (b2)
		sb_field(&b, b2);
	path = StandInGetTargetFile("references.txt");
	pthread_mutex_lock(&lock);
	if (!has_line(path, b.p))
		r = append_line(path, b.p);
	pthread_mutex_unlock(&lock);
	free(path);
	free(b.p);
	return r;
}

/* Kab2505 AddExtReference: Index is the map assembly's resource index, Name the reference. */
EXPORT int Kab2505(int pObject, int Index, const char *Name)
{
	char num[16];
	snprintf(num, sizeof num, "%d", Index);
	return record(pObject, "ExtReference", num, Name);
}

/* Kab2507 AddReference */
EXPORT int Kab2507(int pObject, const char *Name)
{
	return record(pObject, "Reference", Name, NULL);
}

/* Kab2510 AddAssemblyInfo */
EXPORT int Kab2510(int pObject, const char *Name, const char *Value)
{
	return record(pObject, "AssemblyInfo", Name, Value ? Value : "");
}

/* Kab2512 GenerateStrongNameKey: recorded only. */
EXPORT int Kab2512(int pObject, const char *FileName)
{
	return record(pObject, "StrongNameKey", FileName, NULL);
}

/* ---- UTF-16 twins, for CharSet.Unicode callers (026's wrapper) ---- */

EXPORT int Kab2505W(int p, int i, const wchar16 *n) { W(n); int r = Kab2505(p, i, n8); UNW(n); return r; }
EXPORT int Kab2507W(int p, const wchar16 *n) { W(n); int r = Kab2507(p, n8); UNW(n); return r; }
EXPORT int Kab2510W(int p, const wchar16 *n, const wchar16 *v)
{
	W(n); W(v);
	int r = Kab2510(p, n8, v8);
	UNW(n); UNW(v);
	return r;
}
EXPORT int Kab2512W(int p, const wchar16 *f) { W(f); int r = Kab2512(p, f8); UNW(f); return r; }
