/*
 * Stand-in for the Windows calls of Library.IO.Folder / Library.IO.Base on Linux (Mono).
 * Not the Windows API: a small replacement of the called functions only, built by
 * 004_Library/Library.csproj (gcc) into libwin32.so beside Library.dll; Library.dll.config maps
 * kernel32.dll and shell32.dll to it.
 *
 *   kernel32: CreateDirectoryW, FindFirstFileW, FindNextFileW, FindClose, FormatMessageW
 *   shell32:  SHFileOperationW (FO_DELETE only; with FOF_ALLOWUNDO the files go to the trash
 *             folder $XDG_DATA_HOME/Trash (else ~/.local/share/Trash, freedesktop layout:
 *             files/ and info/NAME.trashinfo naming the original path), without it they are deleted)
 *
 * Strings passed in are UTF-16 (CharSet.Unicode) and `\` is taken as a separator, as Windows
 * does. WIN32_FIND_DATA is declared CharSet.Auto, which Mono marshals as UTF-8 (1 byte a
 * character) off Windows, so its names are UTF-8 here. Errors are Win32 codes, left in errno,
 * where Mono reads the last error after a SetLastError call.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <fnmatch.h>
#include <ftw.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

static const struct { int win32, posix; const char *text; } errors[] = {
	{ 2, 0, "The system cannot find the file specified." },
	{ 3, ENOENT, "The system cannot find the path specified." },
	{ 3, ENOTDIR, NULL },
	{ 5, EACCES, "Access is denied." },
	{ 5, EPERM, NULL },
	{ 6, 0, "The handle is invalid." },
	{ 17, EXDEV, "The system cannot move the file to a different disk drive." },
	{ 18, 0, "There are no more files." },
	{ 31, 0, "A device attached to the system is not functioning." },
	{ 120, 0, "This function is not supported on this system." },
	{ 183, EEXIST, "Cannot create a file when that file already exists." },
};

/* errno (from the C library) as a Win32 error code */
static int win32_error(int posix)
{
	for (size_t i = 0; i < sizeof errors / sizeof errors[0]; i++)
		if (errors[i].posix == posix) return errors[i].win32;
	return 31;
}

/* UTF-16 (up to a NUL) to UTF-8 with `\` turned into `/`; *end is set past the NUL */
static char *utf8_path(const uint16_t *w, const uint16_t **end)
{
	size_t n = 0;
	while (w[n]) n++;
	char *s = malloc(n * 3 + 1), *p = s;
	for (size_t i = 0; i < n; i++) {
		uint32_t c = w[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
		if (c == '\\') c = '/';
		if (c < 0x80) *p++ = c;
		else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
		else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 0x3F); *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
	}
	*p = 0;
	if (end) *end = w + n + 1;
	return s;
}

int CreateDirectoryW(const uint16_t *path, void *securityAttributes)
{
	char *p = utf8_path(path, NULL);
	int ok = mkdir(p, 0777) == 0;
	if (!ok) errno = win32_error(errno);
	free(p);
	return ok;
}

/* WIN32_FIND_DATA as Folder.cs declares it (CharSet.Auto: 1-byte characters under Mono here) */
typedef struct {
	uint32_t attributes;
	uint32_t creation[2], lastAccess[2], lastWrite[2]; /* FILETIME: low, high */
	uint32_t sizeHigh, sizeLow, reserved0, reserved1;
	char fileName[260];
	char alternateFileName[14];
} FindData;

typedef struct { DIR *dir; char *pattern; } Find;

static void filetime(uint32_t *ft, struct timespec t)
{
	uint64_t v = ((uint64_t)t.tv_sec + 11644473600ULL) * 10000000ULL + t.tv_nsec / 100;
	ft[0] = (uint32_t)v;
	ft[1] = (uint32_t)(v >> 32);
}

/* next entry matching the pattern (case-insensitive, as on Windows) into data; 0 at the end */
static int next_entry(Find *f, FindData *data)
{
	struct dirent *e;
	struct stat st;
	while ((e = readdir(f->dir)) != NULL) {
		if (fnmatch(f->pattern, e->d_name, FNM_CASEFOLD | FNM_NOESCAPE) != 0) continue;
		memset(data, 0, sizeof *data);
		if (fstatat(dirfd(f->dir), e->d_name, &st, 0) != 0 && fstatat(dirfd(f->dir), e->d_name, &st, AT_SYMLINK_NOFOLLOW) != 0) continue;
		data->attributes = S_ISDIR(st.st_mode) ? 0x10 /* DIRECTORY */ : 0x80 /* NORMAL */;
		if (!(st.st_mode & S_IWUSR)) data->attributes |= 0x1 /* READONLY */;
		filetime(data->creation, st.st_ctim); /* no creation time in stat: the last status change */
		filetime(data->lastAccess, st.st_atim);
		filetime(data->lastWrite, st.st_mtim);
		if (!S_ISDIR(st.st_mode)) {
			data->sizeHigh = (uint32_t)((uint64_t)st.st_size >> 32);
			data->sizeLow = (uint32_t)st.st_size;
		}
		snprintf(data->fileName, sizeof data->fileName, "%s", e->d_name);
		return 1;
	}
	errno = 18; /* ERROR_NO_MORE_FILES */
	return 0;
}

int FindClose(void *handle)
{
	Find *f = handle;
	closedir(f->dir);
	free(f->pattern);
	free(f);
	return 1;
}

void *FindFirstFileW(const uint16_t *fileName, FindData *data)
{
	char *path = utf8_path(fileName, NULL), *slash = strrchr(path, '/');
	Find *f = calloc(1, sizeof *f);
	f->pattern = strdup(slash ? slash + 1 : path);
	if (slash) slash[slash == path ? 1 : 0] = 0;
	f->dir = opendir(slash ? path : ".");
	free(path);
	if (f->dir == NULL) {
		int error = win32_error(errno);
		free(f->pattern);
		free(f);
		errno = error;
		return (void *)-1; /* INVALID_HANDLE_VALUE */
	}
	if (!next_entry(f, data)) {
		FindClose(f);
		errno = 2; /* ERROR_FILE_NOT_FOUND */
		return (void *)-1;
	}
	return f;
}

int FindNextFileW(void *handle, FindData *data)
{
	if (handle == NULL || handle == (void *)-1) {
		errno = 6; /* ERROR_INVALID_HANDLE: Folder.cs comes here after a failed FindFirstFile with IgnoreErrors */
		return 0;
	}
	return next_entry(handle, data);
}

int FormatMessageW(int flags, void *source, int messageId, int languageId, uint16_t *buffer, int size, void *arguments)
{
	for (size_t i = 0; i < sizeof errors / sizeof errors[0]; i++) {
		const char *text = errors[i].text;
		if (errors[i].win32 != messageId || text == NULL || !(flags & 0x1000 /* FROM_SYSTEM */)) continue;
		int n = 0;
		for (; text[n] && n < size - 1; n++) buffer[n] = text[n];
		buffer[n] = 0;
		return n;
	}
	errno = 317; /* ERROR_MR_MID_NOT_FOUND */
	return 0;
}

/* SHFILEOPSTRUCTW as Library.IO.Base declares it */
typedef struct {
	void *hwnd;
	uint32_t wFunc;
	const uint16_t *pFrom, *pTo;
	uint16_t fFlags;
	int32_t fAnyOperationsAborted;
	void *hNameMappings;
	const uint16_t *lpszProgressTitle;
} ShFileOp;

static int remove_entry(const char *path, const struct stat *st, int type, struct FTW *ftw)
{
	return remove(path);
}

/* moves path into the trash folder, with its .trashinfo (original path, deletion date) */
static int to_trash(const char *path)
{
	const char *base = getenv("XDG_DATA_HOME");
	char trash[4096], info[4096 + 300], target[4096 + 300], full[4096], date[32];
	if (base && *base) snprintf(trash, sizeof trash, "%s/Trash", base);
	else snprintf(trash, sizeof trash, "%s/.local/share/Trash", getenv("HOME"));
	if (realpath(path, full) == NULL) return -1;
	const char *name = strrchr(full, '/') + 1;
	for (char *s = strchr(trash + 1, '/'); s != NULL; s = strchr(s + 1, '/')) {
		*s = 0;
		mkdir(trash, 0700);
		*s = '/';
	}
	mkdir(trash, 0700);
	snprintf(info, sizeof info, "%s/files", trash);
	mkdir(info, 0700);
	snprintf(info, sizeof info, "%s/info", trash);
	mkdir(info, 0700);
	int fd = -1;
	for (int n = 1; fd < 0; n++) {
		snprintf(target, sizeof target, n == 1 ? "%s/files/%s" : "%s/files/%s.%d", trash, name, n);
		snprintf(info, sizeof info, n == 1 ? "%s/info/%s.trashinfo" : "%s/info/%s.%d.trashinfo", trash, name, n);
		fd = open(info, O_WRONLY | O_CREAT | O_EXCL, 0600);
		if (fd < 0 && errno != EEXIST) return -1;
	}
	time_t now = time(NULL);
	strftime(date, sizeof date, "%Y-%m-%dT%H:%M:%S", localtime(&now));
	FILE *file = fdopen(fd, "w");
	fprintf(file, "[Trash Info]\nPath=");
	for (const unsigned char *c = (const unsigned char *)full; *c; c++)
		fprintf(file, strchr("/-_.~", *c) || (*c < 0x80 && isalnum(*c)) ? "%c" : "%%%02X", *c);
	fprintf(file, "\nDeletionDate=%s\n", date);
	fclose(file);
	if (rename(full, target) != 0) {
		int error = errno;
		unlink(info);
		errno = error;
		return -1;
	}
	return 0;
}

int SHFileOperationW(ShFileOp *op)
{
	op->fAnyOperationsAborted = 0;
	if (op->wFunc != 3 /* FO_DELETE */) return 120; /* ERROR_CALL_NOT_IMPLEMENTED */
	for (const uint16_t *from = op->pFrom; *from; ) {
		char *path = utf8_path(from, &from);
		int failed = op->fFlags & 0x40 /* FOF_ALLOWUNDO */
			? to_trash(path)
			: nftw(path, remove_entry, 16, FTW_DEPTH | FTW_PHYS);
		free(path);
		if (failed) return win32_error(errno);
	}
	return 0;
}
