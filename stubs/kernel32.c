/* Stand-in for the two Windows kernel32 functions that clINI calls, GetPrivateProfileString and
 * WritePrivateProfileString, preloaded with LD_PRELOAD (Mono looks for kernel32.dll's functions in
 * the process itself). They read and write a real INI file of [section] and key=value lines: a
 * missing key gives the default, an existing key is replaced, a new key or section is added. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* The whole file, or "" where there is none. */
static char *load(const char *path)
{
    FILE *f = fopen(path, "rb");
    long n = 0;
    char *text;

    if (f && fseek(f, 0, SEEK_END) == 0)
        n = ftell(f);
    text = calloc(n + 1, 1);
    if (f) {
        rewind(f);
        fread(text, 1, n, f);
        fclose(f);
    }
    return text;
}

/* Gives the line of key in section, or NULL; *end is where a new key of the section goes, or NULL
 * where the section is missing. */
static char *find(char *text, const char *section, const char *key, char **end)
{
    size_t sl = strlen(section), kl = strlen(key);
    char *line, *next, *p;
    int in = 0;

    *end = NULL;
    for (line = text; *line; line = next) {
        next = line + strcspn(line, "\n");
        if (*next)
            next++;
        p = line + strspn(line, " \t");
        if (*p == '[') {
            if (in)
                return NULL;
            in = strncasecmp(p + 1, section, sl) == 0 && p[1 + sl] == ']';
            if (in)
                *end = next;
        } else if (in && strcspn(p, "\r\n") > 0) {
            if (strncasecmp(p, key, kl) == 0 && p[kl + strspn(p + kl, " \t")] == '=')
                return line;
            *end = next;
        }
    }
    return NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buffer, int size, const char *path)
{
    char *text = load(path), *end, *line = find(text, section, key, &end);
    const char *value = def ? def : "";
    size_t n;

    if (line) {
        value = strchr(line, '=') + 1;
        value += strspn(value, " \t");
    }
    n = strcspn(value, "\r\n");
    if (n > (size_t)size - 1)
        n = size - 1;
    memcpy(buffer, value, n);
    buffer[n] = 0;
    free(text);
    return (int)n;
}

int WritePrivateProfileString(const char *section, const char *key, const char *str, const char *path)
{
    char *text = load(path), *end, *line = find(text, section, key, &end);
    FILE *f = fopen(path, "wb");

    if (!f) {
        free(text);
        return 0;
    }
    if (line) {
        fwrite(text, 1, line - text, f);
        fprintf(f, "%s=%s%s", key, str, line + strcspn(line, "\n"));
    } else if (end) {
        fwrite(text, 1, end - text, f);
        fprintf(f, "%s%s=%s\n%s", end[-1] == '\n' ? "" : "\n", key, str, end);
    } else {
        fprintf(f, "%s%s[%s]\n%s=%s\n", text, *text && text[strlen(text) - 1] != '\n' ? "\n" : "",
                section, key, str);
    }
    fclose(f);
    free(text);
    return 1;
}
