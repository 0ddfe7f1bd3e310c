/*
 * Stands in for the few kernel32.dll and advapi32.dll (Windows) entry points that
 * ArtOfTest.Common.TraceInfo calls through Telerik.TestingFramework.Interop, so that trace
 * logging to a file runs under Mono on Linux. Telerik.TestingFramework.Interop.dll.config maps
 * these names here (GetCurrentProcessId and GetCurrentThreadId go straight to libc).
 *
 * kernel32: GetModuleHandleW, GetModuleFileNameW (loaded modules and the process image, read
 * from the dynamic loader and /proc/self/exe) and GetTempPathW ($TMPDIR, else /tmp).
 * advapi32: this machine has no registry, so no key opens (RegOpenKeyExW: ERROR_FILE_NOT_FOUND)
 * and no key handle is valid (RegSetValueExW: ERROR_INVALID_HANDLE); TraceInfo then keeps its
 * settings in memory only. The other registry calls are reached only through an opened key.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <iconv.h>
#include <link.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6

#define MAX_CCH 4096

/* Converts between UTF-8 and UTF-16LE; returns the bytes written, or -1 on failure. */
static long convert(const char *to, const char *from, const char *in, size_t inBytes, char *out, size_t outBytes)
{
	iconv_t cd = iconv_open(to, from);
	size_t left = outBytes;
	size_t res;
	if (cd == (iconv_t)-1)
		return -1;
	res = iconv(cd, (char **)&in, &inBytes, &out, &left);
	iconv_close(cd);
	return res == (size_t)-1 ? -1 : (long)(outBytes - left);
}

/* Copies a UTF-8 path into a buffer of cch UTF-16 characters, cut short and null-terminated if
   it doesn't fit; returns its full length in characters (without the null), or -1. */
static long to_utf16(const char *s, uint16_t *buffer, uint32_t cch)
{
	uint16_t wide[MAX_CCH];
	long bytes = convert("UTF-16LE", "UTF-8", s, strlen(s), (char *)wide, sizeof(wide) - 2);
	long len = bytes / 2;
	if (bytes < 0)
		return -1;
	wide[len] = 0;
	if (cch > 0)
	{
		memcpy(buffer, wide, 2 * (len < cch ? len + 1 : cch));
		buffer[cch - 1 < len ? cch - 1 : len] = 0;
	}
	return len;
}

/* A NULL name is the process's own module; a named module is found only if it is loaded (the
   handle is not counted as a reference, as on Windows). */
void *GetModuleHandleW(const uint16_t *lpModuleName)
{
	char name[MAX_CCH];
	size_t len = 0;
	long bytes;
	void *handle;
	if (lpModuleName == NULL)
		return dlopen(NULL, RTLD_LAZY);
	while (lpModuleName[len] != 0)
		len++;
	bytes = convert("UTF-8", "UTF-16LE", (const char *)lpModuleName, len * 2, name, sizeof(name) - 1);
	if (bytes < 0)
		return NULL;
	name[bytes] = 0;
	handle = dlopen(name, RTLD_LAZY | RTLD_NOLOAD);
	if (handle != NULL)
		dlclose(handle);
	return handle;
}

/* The file of a loaded module; the process's image for NULL or the main program. Returns the
   length copied, nSize when the path was cut short, or 0 on failure. */
uint32_t GetModuleFileNameW(void *hModule, uint16_t *lpFilename, uint32_t nSize)
{
	char path[MAX_CCH];
	struct link_map *map = NULL;
	long cch;
	if (hModule != NULL && dlinfo(hModule, RTLD_DI_LINKMAP, &map) != 0)
		return 0;
	if (map != NULL && map->l_name[0] != 0)
		snprintf(path, sizeof(path), "%s", map->l_name);
	else
	{
		ssize_t len = readlink("/proc/self/exe", path, sizeof(path) - 1);
		if (len < 0)
			return 0;
		path[len] = 0;
	}
	cch = to_utf16(path, lpFilename, nSize);
	if (cch < 0)
		return 0;
	return cch < nSize ? (uint32_t)cch : nSize;
}

/* The temp folder with a trailing separator. Returns its length, or the size needed (with the
   terminating null) when the buffer is too small. */
uint32_t GetTempPathW(uint32_t nBufferLength, uint16_t *lpBuffer)
{
	char path[MAX_CCH];
	const char *dir = getenv("TMPDIR");
	long cch;
	if (dir == NULL || dir[0] == 0)
		dir = "/tmp";
	snprintf(path, sizeof(path), dir[strlen(dir) - 1] == '/' ? "%s" : "%s/", dir);
	cch = to_utf16(path, lpBuffer, nBufferLength);
	if (cch < 0)
		return 0;
	return cch < nBufferLength ? (uint32_t)cch : (uint32_t)cch + 1;
}

int RegOpenKeyExW(void *hKey, const uint16_t *lpSubKey, uint32_t ulOptions, uint32_t samDesired, void **phkResult)
{
	*phkResult = NULL;
	return ERROR_FILE_NOT_FOUND;
}

int RegSetValueExW(void *hKey, const uint16_t *lpValueName, uint32_t Reserved, uint32_t dwType, const void *lpData, uint32_t cbData)
{
	return ERROR_INVALID_HANDLE;
}
