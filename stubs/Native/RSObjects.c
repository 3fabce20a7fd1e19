/*
 * RSObjects.c - a plain stand-in of the native migration host's RSObjects.dll.
 * The host is not in the project and can't be had. Built as libRSObjects.so, the name Mono
 * probes for DllImport("RSObjects.dll") beside the calling assembly.
 *
 * Only the exports that 026's wrappers (026_Zenletia/src/RSObjects: RSObjects.cs,
 * Piramide.cs) and 002's NativeClosureAtom classes (002_ZenletiaPHPCA/src/SpecialForms/NativeFunctionBindings.cs, NativeHandleBindings.cs)
 * declare and that a job reaches. It parses no PHP and does only the plain work the callers
 * expect:
 *  - one project (handles are plain ints, as the callers keep them) with a name, a target
 *    folder and options;
 *  - the migration log: one tab-separated line per Log/LogExt in <target folder>/migration.log;
 *  - the support and Win32 API managers: each support id added once, to
 *    <target folder>/support.txt;
 *  - PrettyPrintFile copies its input to the output path unchanged;
 *  - the last status string, the last progress and the current file, for the progress page;
 *  - the exit flag that a cancel sets;
 *  - the error-message builder (~A, %1 or {0} arguments);
 *  - UI strings: the key (or module and id) itself, as no string table exists.
 * The exports named StandIn* are not in the original host: they let the program that drives
 * the migration set up the project and read status and progress back (all strings UTF-8, or
 * UTF-16 through the W twins).
 */
#include <pthread.h>
#include <stdio.h>
#include "StandIn.h"

/* Handles handed out; all non-zero, as the rules test the migration log against 0. */
#define H_PROJECT 101
#define H_SIMP 102
#define H_MIGRATION_LOG 103
#define H_SUPPORT 104
#define H_WIN32API 105

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static char *project_name;
static char *target_folder;
struct option { char *name, *value; struct option *next; };
static struct option *options;

static char *status;
static int progress;
static char *current_file;
static int exit_flag;

static char *msg_template;
static char **msg_args;
static int msg_nargs;

struct added { int mng, id; struct added *next; };
static struct added *support_added;

static const char *option_locked(const char *name)
{
	struct option *o;
	for (o = options; o; o = o->next)
		if (strcmp(o->name, name) == 0)
			return o->value;
	return NULL;
}

static void set_str(char **slot, const char *s)
{
	free(*slot);
	*slot = dup8(s);
}

/* <target folder>/<file>, malloc'd; the current folder when no target was set. */
static char *target_file_locked(const char *file)
{
	struct sbuf b = { 0 };
	char *dir = native_path(target_folder && *target_folder ? target_folder : ".");
	size_t n = strlen(dir);
	sb_str(&b, dir);
	if (n == 0 || dir[n - 1] != '/')
		sb_str(&b, "/");
	sb_str(&b, file);
	free(dir);
	return b.p;
}

/* ---- stand-in exports (not in the original host) ---- */

/*
 * Opens the project: sets its name and target folder, resets the run state and removes the
 * record files a former run left in the target folder (none when no folder is given).
 */
EXPORT int StandInOpenProject(const char *name, const char *targetFolder)
{
	static const char *const files[] = { "migration.log", "support.txt", "references.txt" };
	struct option *o;
	struct added *a;
	char *path;
	int i;
	pthread_mutex_lock(&lock);
	set_str(&project_name, name);
	set_str(&target_folder, targetFolder);
	while ((o = options) != NULL) {
		options = o->next;
		free(o->name);
		free(o->value);
		free(o);
	}
	while ((a = support_added) != NULL) {
		support_added = a->next;
		free(a);
	}
	for (i = 0; *target_folder && i < 3; i++) {
		path = target_file_locked(files[i]);
		remove(path);
		free(path);
	}
	set_str(&status, "");
	set_str(&current_file, "");
	progress = 0;
	exit_flag = 0;
	pthread_mutex_unlock(&lock);
	return H_PROJECT;
}

EXPORT void StandInSetOption(const char *name, const char *value)
{
	struct option *o;
	pthread_mutex_lock(&lock);
	for (o = options; o; o = o->next)
		if (strcmp(o->name, name ? name : "") == 0)
			break;
	if (o == NULL) {
		o = (struct option *)calloc(1, sizeof *o);
		o->name = dup8(name);
		o->next = options;
		options = o;
	}
	set_str(&o->value, value);
	pthread_mutex_unlock(&lock);
}

/* Cancel: 1 makes (rsgetexitflag) answer 1, and the rules throw 'cancel-migration. */
EXPORT void StandInSetExitFlag(int flag)
{
	pthread_mutex_lock(&lock);
	exit_flag = flag;
	pthread_mutex_unlock(&lock);
}

EXPORT char *StandInGetStatus(void)
{
	char *r;
	pthread_mutex_lock(&lock);
	r = dup8(status);
	pthread_mutex_unlock(&lock);
	return r;
}

EXPORT int StandInGetProgress(void)
{
	int r;
	pthread_mutex_lock(&lock);
	r = progress;
	pthread_mutex_unlock(&lock);
	return r;
}

/* The file between ShowBeginConvert and ShowEndConvert, "" otherwise. */
EXPORT char *StandInGetCurrentFile(void)
{
	char *r;
	pthread_mutex_lock(&lock);
	r = dup8(current_file);
	pthread_mutex_unlock(&lock);
	return r;
}

/* Full path of a file in the project's target folder (migration.log, support.txt, ...). */
EXPORT char *StandInGetTargetFile(const char *file)
{
	char *r;
	pthread_mutex_lock(&lock);
	r = target_file_locked(file ? file : "");
	pthread_mutex_unlock(&lock);
	return r;
}

EXPORT int StandInOpenProjectW(const wchar16 *name, const wchar16 *targetFolder)
{
	W(name); W(targetFolder);
	int r = StandInOpenProject(name8, targetFolder8);
	UNW(name); UNW(targetFolder);
	return r;
}

EXPORT void StandInSetOptionW(const wchar16 *name, const wchar16 *value)
{
	W(name); W(value);
	StandInSetOption(name8, value8);
	UNW(name); UNW(value);
}

EXPORT wchar16 *StandInGetStatusW(void) { return to16(StandInGetStatus()); }
EXPORT wchar16 *StandInGetCurrentFileW(void) { return to16(StandInGetCurrentFile()); }

EXPORT wchar16 *StandInGetTargetFileW(const wchar16 *file)
{
	W(file);
	char *r = StandInGetTargetFile(file8);
	UNW(file);
	return to16(r);
}

/* ---- Globals ---- */

/* Kab208 GetProject: the one project, whether or not StandInOpenProject ran. */
EXPORT int Kab208(void)
{
	return H_PROJECT;
}

/* Kab210 UpdateStatus */
EXPORT void Kab210(const char *msg)
{
	pthread_mutex_lock(&lock);
	set_str(&status, msg);
	pthread_mutex_unlock(&lock);
}

/* Kab212 UpdateTotalProgress */
EXPORT void Kab212(int percentage)
{
	pthread_mutex_lock(&lock);
	progress = percentage;
	pthread_mutex_unlock(&lock);
}

/* Kab215 RSGetExitFlag */
EXPORT int Kab215(void)
{
	int r;
	pthread_mutex_lock(&lock);
	r = exit_flag;
	pthread_mutex_unlock(&lock);
	return r;
}

/* ---- error-message builder: one message at a time, held here between calls ---- */

static void clear_msg_locked(void)
{
	int i;
	for (i = 0; i < msg_nargs; i++)
		free(msg_args[i]);
	free(msg_args);
	msg_args = NULL;
	msg_nargs = 0;
	free(msg_template);
	msg_template = NULL;
}

/* Kab221 BeginErrorMsg */
EXPORT void Kab221(const char *szErrorString)
{
	pthread_mutex_lock(&lock);
	clear_msg_locked();
	msg_template = dup8(szErrorString);
	pthread_mutex_unlock(&lock);
}

/* Kab223 AddErrorMsgArg */
EXPORT void Kab223(const char *szArg)
{
	pthread_mutex_lock(&lock);
	msg_args = (char **)realloc(msg_args, (msg_nargs + 1) * sizeof(char *));
	msg_args[msg_nargs++] = dup8(szArg);
	pthread_mutex_unlock(&lock);
}

/*
 * Fills the template: ~A ~S ~D take the next argument, %1..%99 and {0}..{99} a numbered one,
 * ~% is a line break, ~~ and %% a plain sign. Arguments the template does not use are appended,
 * each after a space (so a template without directives gives "text arg1 arg2").
 */
static char *format_msg_locked(void)
{
	struct sbuf b = { 0 };
	const char *p = msg_template ? msg_template : "";
	char *used = (char *)calloc(msg_nargs + 1, 1);
	int next = 0, i;
	sb_str(&b, "");
	while (*p) {
		if (p[0] == '~' && p[1] != 0 && strchr("AaSsDd", p[1])) {
			if (next < msg_nargs) {
				sb_str(&b, msg_args[next]);
				used[next] = 1;
			}
			next++;
			p += 2;
		} else if (p[0] == '~' && p[1] == '%') {
			sb_str(&b, "\n");
			p += 2;
		} else if (p[0] == '~' && p[1] == '~') {
			sb_str(&b, "~");
			p += 2;
		} else if (p[0] == '%' && p[1] == '%') {
			sb_str(&b, "%");
			p += 2;
		} else if (p[0] == '%' && p[1] >= '1' && p[1] <= '9') {
			int n = 0;
			p++;
			while (*p >= '0' && *p <= '9')
				n = n * 10 + (*p++ - '0');
			if (n <= msg_nargs) {
				sb_str(&b, msg_args[n - 1]);
				used[n - 1] = 1;
			}
		} else if (p[0] == '{' && p[1] >= '0' && p[1] <= '9') {
			const char *q = p + 1;
			int n = 0;
			while (*q >= '0' && *q <= '9')
				n = n * 10 + (*q++ - '0');
			if (*q == '}') {
				if (n < msg_nargs) {
					sb_str(&b, msg_args[n]);
					used[n] = 1;
				}
				p = q + 1;
			} else
				sb_add(&b, p++, 1);
		} else
			sb_add(&b, p++, 1);
	}
	for (i = 0; i < msg_nargs; i++)
		if (!used[i]) {
			if (b.n > 0)
				sb_str(&b, " ");
			sb_str(&b, msg_args[i]);
		}
	free(used);
	return b.p;
}

/* Kab224 GetErrorMsg */
EXPORT char *Kab224(void)
{
	char *r;
	pthread_mutex_lock(&lock);
	r = format_msg_locked();
	pthread_mutex_unlock(&lock);
	return r;
}

/* Kab225 EndErrorMsg */
EXPORT void Kab225(void)
{
	pthread_mutex_lock(&lock);
	clear_msg_locked();
	pthread_mutex_unlock(&lock);
}

/* ---- UI strings: no table exists, so the key (module and id) is the text ---- */

/* Kab228 UIGetString */
EXPORT char *Kab228(const char *szModule, int nID)
{
	char num[16];
	struct sbuf b = { 0 };
	snprintf(num, sizeof num, "%d", nID);
	sb_str(&b, szModule);
	if (b.n > 0)
		sb_str(&b, " ");
	sb_str(&b, num);
	return b.p;
}

/* Kab231 UIGetExtString */
EXPORT char *Kab231(int Index, const char *Key)
{
	return dup8(Key);
}

/* Kab234 UIGetExtStringNoLink */
EXPORT char *Kab234(int Index, const char *szKey)
{
	return dup8(szKey);
}

/* Kab237 UIGetExtStringLink */
EXPORT char *Kab237(int Index, const char *szKey)
{
	return dup8(szKey);
}

/* ---- CRSProjectInfo ---- */

/* Kab164 GetSImpObject: the VJSLD project (CVJProject) of the project. */
EXPORT int Kab164(int pObject)
{
	return pObject == H_PROJECT ? H_SIMP : 0;
}

/* Kab171 GetMigrationLog */
EXPORT int Kab171(int pObject)
{
	return pObject == H_PROJECT ? H_MIGRATION_LOG : 0;
}

/* Kab177 GetSupportMng */
EXPORT int Kab177(int pObject)
{
	return pObject == H_PROJECT ? H_SUPPORT : 0;
}

/* Kab178 GetWin32ApiMng */
EXPORT int Kab178(int pObject)
{
	return pObject == H_PROJECT ? H_WIN32API : 0;
}

/* The target language is C#: a name that is one of its reserved words conflicts. */
static const char *const csharp_keywords[] = {
	"abstract", "as", "base", "bool", "break", "byte", "case", "catch", "char", "checked",
	"class", "const", "continue", "decimal", "default", "delegate", "do", "double", "else",
	"enum", "event", "explicit", "extern", "false", "finally", "fixed", "float", "for",
	"foreach", "goto", "if", "implicit", "in", "int", "interface", "internal", "is", "lock",
	"long", "namespace", "new", "null", "object", "operator", "out", "override", "params",
	"private", "protected", "public", "readonly", "ref", "return", "sbyte", "sealed", "short",
	"sizeof", "stackalloc", "static", "string", "struct", "switch", "this", "throw", "true",
	"try", "typeof", "uint", "ulong", "unchecked", "unsafe", "ushort", "using", "virtual",
	"void", "volatile", "while", NULL
};

/* Kab181 IsKeyWordInConflict: 1 for a C# reserved word, else 0. Flags are not used. */
EXPORT int Kab181(int pObject, const char *Key, int Flags)
{
	int i;
	if (Key == NULL)
		return 0;
	for (i = 0; csharp_keywords[i]; i++)
		if (strcmp(csharp_keywords[i], Key) == 0)
			return 1;
	return 0;
}

/*
 * Kab184 PrettyPrintFile: copies strIn to strOut unchanged. An empty strOut (the rules pass
 * pretty-printer-additional-info, "" unless set) or strOut equal to strIn leaves the file as it
 * is. 1 on success, 0 when a file can't be read or written.
 */
EXPORT int Kab184(int pObject, const char *strIn, const char *strOut)
{
	char *in, *out, buf[8192];
	FILE *fi, *fo;
	size_t n;
	int ok = 1;
	if (strOut == NULL || *strOut == 0)
		return 1;
	in = native_path(strIn);
	out = native_path(strOut);
	if (strcmp(in, out) != 0) {
		ok = 0;
		fi = fopen(in, "rb");
		if (fi != NULL) {
			fo = fopen(out, "wb");
			if (fo != NULL) {
				ok = 1;
				while ((n = fread(buf, 1, sizeof buf, fi)) > 0)
					if (fwrite(buf, 1, n, fo) != n)
						ok = 0;
				if (fclose(fo) != 0)
					ok = 0;
			}
			fclose(fi);
		}
	}
	free(in);
	free(out);
	return ok;
}

/* Kab188 ShowBeginConvert */
EXPORT void Kab188(int pObject, const char *str)
{
	pthread_mutex_lock(&lock);
	set_str(&current_file, str);
	pthread_mutex_unlock(&lock);
}

/* Kab190 ShowEndConvert */
EXPORT void Kab190(int pObject, const char *str)
{
	pthread_mutex_lock(&lock);
	set_str(&current_file, "");
	pthread_mutex_unlock(&lock);
}

/* Kab192 ShowPerformanceStatus: shown as the status. */
EXPORT void Kab192(int pObject, const char *str)
{
	Kab210(str);
}

/* ---- CRSMigrationLog: <target folder>/migration.log ---- */

static void write_log(int pObject, const char *kind, const char *num, const char *szError,
	const char *szModule, const char *szFunction, const char *szClass, const char *link)
{
	struct sbuf b = { 0 };
	char *path;
	if (pObject != H_MIGRATION_LOG)
		return;
	sb_field(&b, kind);
	sb_field(&b, num);
	sb_field(&b, szModule);
	sb_field(&b, szFunction);
	sb_field(&b, szClass);
	sb_field(&b, szError);
	if (link)
		sb_field(&b, link);
	pthread_mutex_lock(&lock);
	path = target_file_locked("migration.log");
	append_line(path, b.p);
	pthread_mutex_unlock(&lock);
	free(path);
	free(b.p);
}

/*
 * Kab138 Log: "Log <nErr> <module> <function> <class> <error>". The rules pass the file, the
 * class and the section as module, function and class.
 */
EXPORT void Kab138(int pObject, int nErr, const char *szError, const char *szModule,
	const char *szFunction, const char *szClass)
{
	char num[16];
	snprintf(num, sizeof num, "%d", nErr);
	write_log(pObject, "Log", num, szError, szModule, szFunction, szClass, NULL);
}

/* Kab144 LogExt: "LogExt <empty> <module> <function> <class> <error> <link>". */
EXPORT void Kab144(int pObject, const char *szError, const char *szModule,
	const char *szFunction, const char *szClass, const char *link)
{
	write_log(pObject, "LogExt", "", szError, szModule, szFunction, szClass, link ? link : "");
}

/* ---- CRSSupport: the support and Win32 API managers ---- */

/* Options SupportClassName / Win32ApiClassName, else "Support" / "Win32Api". */
static char *support_class_locked(int pObject)
{
	const char *v;
	if (pObject == H_SUPPORT)
		return dup8((v = option_locked("SupportClassName")) ? v : "Support");
	if (pObject == H_WIN32API)
		return dup8((v = option_locked("Win32ApiClassName")) ? v : "Win32Api");
	return dup8("");
}

/* Kab159 Add: records support id nErr once per manager in support.txt ("<class> <id> <flag>"). */
EXPORT void Kab159(int pObject, int nErr, int Flag)
{
	struct added *a;
	char num[32];
	struct sbuf b = { 0 };
	char *cls, *path;
	if (pObject != H_SUPPORT && pObject != H_WIN32API)
		return;
	pthread_mutex_lock(&lock);
	for (a = support_added; a; a = a->next)
		if (a->mng == pObject && a->id == nErr)
			break;
	if (a == NULL) {
		a = (struct added *)calloc(1, sizeof *a);
		a->mng = pObject;
		a->id = nErr;
		a->next = support_added;
		support_added = a;
		cls = support_class_locked(pObject);
		sb_field(&b, cls);
		snprintf(num, sizeof num, "%d", nErr);
		sb_field(&b, num);
		snprintf(num, sizeof num, "%d", Flag);
		sb_field(&b, num);
		path = target_file_locked("support.txt");
		append_line(path, b.p);
		free(path);
		free(cls);
		free(b.p);
	}
	pthread_mutex_unlock(&lock);
}

/* Kab160 GetSupportClassName */
EXPORT char *Kab160(int pObject)
{
	char *r;
	pthread_mutex_lock(&lock);
	r = support_class_locked(pObject);
	pthread_mutex_unlock(&lock);
	return r;
}

/* ---- UTF-16 twins, for CharSet.Unicode callers (026's wrappers) ---- */

EXPORT void Kab210W(const wchar16 *msg) { W(msg); Kab210(msg8); UNW(msg); }
EXPORT void Kab221W(const wchar16 *s) { W(s); Kab221(s8); UNW(s); }
EXPORT void Kab223W(const wchar16 *s) { W(s); Kab223(s8); UNW(s); }
EXPORT wchar16 *Kab224W(void) { return to16(Kab224()); }
EXPORT wchar16 *Kab228W(const wchar16 *m, int nID) { W(m); char *r = Kab228(m8, nID); UNW(m); return to16(r); }
EXPORT wchar16 *Kab231W(int i, const wchar16 *k) { W(k); char *r = Kab231(i, k8); UNW(k); return to16(r); }
EXPORT wchar16 *Kab234W(int i, const wchar16 *k) { W(k); char *r = Kab234(i, k8); UNW(k); return to16(r); }
EXPORT wchar16 *Kab237W(int i, const wchar16 *k) { W(k); char *r = Kab237(i, k8); UNW(k); return to16(r); }
EXPORT int Kab181W(int p, const wchar16 *k, int f) { W(k); int r = Kab181(p, k8, f); UNW(k); return r; }
EXPORT int Kab184W(int p, const wchar16 *i, const wchar16 *o)
{
	W(i); W(o);
	int r = Kab184(p, i8, o8);
	UNW(i); UNW(o);
	return r;
}
EXPORT void Kab188W(int p, const wchar16 *s) { W(s); Kab188(p, s8); UNW(s); }
EXPORT void Kab190W(int p, const wchar16 *s) { W(s); Kab190(p, s8); UNW(s); }
EXPORT void Kab192W(int p, const wchar16 *s) { W(s); Kab192(p, s8); UNW(s); }
EXPORT void Kab138W(int p, int nErr, const wchar16 *e, const wchar16 *m, const wchar16 *f,
	const wchar16 *c)
{
	W(e); W(m); W(f); W(c);
	Kab138(p, nErr, e8, m8, f8, c8);
	UNW(e); UNW(m); UNW(f); UNW(c);
}
EXPORT void Kab144W(int p, const wchar16 *e, const wchar16 *m, const wchar16 *f,
	const wchar16 *c, const wchar16 *l)
{
	W(e); W(m); W(f); W(c); W(l);
	Kab144(p, e8, m8, f8, c8, l8);
	UNW(e); UNW(m); UNW(f); UNW(c); UNW(l);
}
EXPORT wchar16 *Kab160W(int p) { return to16(Kab160(p)); }
