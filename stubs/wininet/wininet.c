/* Stand-in for the URL cache functions of WinINet (wininet.dll, the Internet Explorer cache),
 * which Linux lacks; Mono maps wininet.dll to this library (out/<assembly>.dll.config).
 * The cache is the folder named by $INETCACHE, else $HOME/.cache/INetCache: each file in it is
 * one cache entry, whose URL is its file name. Only what SmartAnalyser8's ClearCache calls:
 * FindFirstUrlCacheEntry, FindNextUrlCacheEntry, DeleteUrlCacheEntry, FindCloseUrlCache, with
 * WinINet's buffer protocol (too small a buffer: size set, ERROR_INSUFFICIENT_BUFFER; end of the
 * list: ERROR_NO_MORE_ITEMS; both as errno, which Mono hands out as the last Win32 error).
 * Build: gcc -shared -fPIC -o libwininet-standin.so wininet.c */
#include <dirent.h>
#include <errno.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_MORE_ITEMS 259

/* The leading members of INTERNET_CACHE_ENTRY_INFO. */
typedef struct { unsigned int dwStructSize; char *lpszSourceUrlName; char *lpszLocalFileName; } ENTRY;
typedef struct { DIR *dir; char *pending; } FIND;

static void cache_dir(char *buf, size_t n)
{
    const char *dir = getenv("INETCACHE");
    if (dir && *dir) snprintf(buf, n, "%s", dir);
    else snprintf(buf, n, "%s/.cache/INetCache", getenv("HOME") ? getenv("HOME") : ".");
}

static int fill(const char *name, ENTRY *info, int *size)
{
    char dir[PATH_MAX];
    cache_dir(dir, sizeof dir);
    int need = (int)(sizeof(ENTRY) + strlen(name) + 1 + strlen(dir) + 1 + strlen(name) + 1);
    if (!info || *size < need) { *size = need; errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    memset(info, 0, sizeof(ENTRY));
    info->dwStructSize = sizeof(ENTRY);
    char *p = (char *)(info + 1);
    strcpy(p, name);
    info->lpszSourceUrlName = p;
    p += strlen(name) + 1;
    sprintf(p, "%s/%s", dir, name);
    info->lpszLocalFileName = p;
    return 1;
}

static const char *next_name(FIND *f)
{
    char dir[PATH_MAX], path[PATH_MAX];
    struct dirent *e;
    struct stat st;
    cache_dir(dir, sizeof dir);
    while ((e = readdir(f->dir)) != NULL)
    {
        snprintf(path, sizeof path, "%s/%s", dir, e->d_name);
        if (stat(path, &st) == 0 && S_ISREG(st.st_mode)) return e->d_name;
    }
    return NULL;
}

void *FindFirstUrlCacheEntry(const char *pattern, ENTRY *info, int *size)
{
    char dir[PATH_MAX];
    cache_dir(dir, sizeof dir);
    FIND *f = calloc(1, sizeof(FIND));
    const char *name = NULL;
    if (f && (f->dir = opendir(dir)) != NULL) name = next_name(f);
    if (!name) { if (f && f->dir) closedir(f->dir); free(f); errno = ERROR_NO_MORE_ITEMS; return NULL; }
    if (!fill(name, info, size)) { closedir(f->dir); free(f); return NULL; }
    return f;
}

int FindNextUrlCacheEntry(FIND *f, ENTRY *info, int *size)
{
    if (!f->pending)
    {
        const char *name = next_name(f);
        if (!name) { errno = ERROR_NO_MORE_ITEMS; return 0; }
        f->pending = strdup(name);
    }
    if (!fill(f->pending, info, size)) return 0;
    free(f->pending);
    f->pending = NULL;
    return 1;
}

int DeleteUrlCacheEntry(const char *url)
{
    char dir[PATH_MAX], path[PATH_MAX];
    cache_dir(dir, sizeof dir);
    snprintf(path, sizeof path, "%s/%s", dir, url);
    return unlink(path) == 0;
}

int FindCloseUrlCache(FIND *f)
{
    if (!f) return 0;
    closedir(f->dir);
    free(f->pending);
    free(f);
    return 1;
}
