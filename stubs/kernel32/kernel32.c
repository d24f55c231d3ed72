/* Stand-in for the kernel32 profile (ini file) functions that Mono lacks: GetPrivateProfileString
 * and WritePrivateProfileString, as [DllImport("kernel32")] with ANSI strings calls them
 * (MultiCameraReview.Core IniHelper, Xviewer IniFile). Sections and keys match without regard to
 * case, values are trimmed; a missing file, section or key gives the default.
 * Also the performance counter TestPlayerDll's PerfCount reads (QueryPerformanceCounter/Frequency),
 * for real: the monotonic clock in nanoseconds. */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

static char *trim(char *s)
{
    char *e;
    while (*s && isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Reads the whole file into a new buffer (NULL when it cannot be read). */
static char *read_all(const char *path)
{
    FILE *f = fopen(path, "rb");
    long n;
    char *buf;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(n + 1);
    if (buf && fread(buf, 1, n, f) != (size_t)n) { free(buf); buf = NULL; }
    if (buf) buf[n] = 0;
    fclose(f);
    return buf;
}

/* 1 when the line is "[section]". */
static int is_section(const char *line, const char *section)
{
    char tmp[1024];
    char *t;
    size_t n;
    strncpy(tmp, line, sizeof(tmp) - 1);
    tmp[sizeof(tmp) - 1] = 0;
    t = trim(tmp);
    n = strlen(t);
    if (n < 2 || t[0] != '[' || t[n - 1] != ']') return 0;
    t[n - 1] = 0;
    return strcasecmp(trim(t + 1), section) == 0;
}

/* The value when the line is "key=value", else NULL (points into tmp). */
static char *key_value(const char *line, const char *key, char *tmp, size_t size)
{
    char *eq;
    strncpy(tmp, line, size - 1);
    tmp[size - 1] = 0;
    eq = strchr(tmp, '=');
    if (!eq || tmp[0] == ';' || tmp[0] == '[') return NULL;
    *eq = 0;
    if (strcasecmp(trim(tmp), key) != 0) return NULL;
    return trim(eq + 1);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char *text = read_all(path);
    const char *value = def ? def : "";
    char tmp[4096];
    char *line, *save = NULL;
    int in_section = 0;
    if (size <= 0) return 0;
    if (text && section && key) {
        for (line = strtok_r(text, "\r\n", &save); line; line = strtok_r(NULL, "\r\n", &save)) {
            char *t = trim(line);
            char *v;
            if (t[0] == '[') { in_section = is_section(t, section); continue; }
            if (in_section && (v = key_value(t, key, tmp, sizeof(tmp))) != NULL) { value = v; break; }
        }
    }
    strncpy(ret, value, size - 1);
    ret[size - 1] = 0;
    free(text);
    return (int)strlen(ret);
}

int64_t WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char *text = read_all(path);
    char tmp[4096];
    FILE *f;
    char *line, *next;
    int in_section = 0, written = 0;
    if (!section || !key) { free(text); return 0; }
    f = fopen(path, "wb");
    if (!f) { free(text); return 0; }
    for (line = text; line && *line; line = next) {
        size_t len = strcspn(line, "\n");
        char saved;
        next = line[len] ? line + len + 1 : line + len;
        saved = line[len];
        line[len] = 0;
        if (len && line[len - 1] == '\r') line[len - 1] = 0;
        if (line[0] == '[' || (trim(strcpy(tmp, line))[0] == '[')) {
            if (in_section && !written) { fprintf(f, "%s=%s\r\n", key, val ? val : ""); written = 1; }
            in_section = is_section(line, section);
        } else if (in_section && !written && key_value(line, key, tmp, sizeof(tmp))) {
            if (val) fprintf(f, "%s=%s\r\n", key, val);
            written = 1;
            line[len] = saved;
            continue;
        }
        fprintf(f, "%s\r\n", line);
        line[len] = saved;
    }
    if (!written && val) {
        if (!in_section) fprintf(f, "[%s]\r\n", section);
        fprintf(f, "%s=%s\r\n", key, val);
    }
    fclose(f);
    free(text);
    return 1;
}

int QueryPerformanceCounter(int64_t *count)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    *count = (int64_t)ts.tv_sec * 1000000000LL + ts.tv_nsec;
    return 1;
}

int QueryPerformanceFrequency(int64_t *frequency)
{
    *frequency = 1000000000LL;
    return 1;
}
