/*
 * Stand-in for the ini-file functions of Windows' KERNEL32.DLL (GetPrivateProfileString, GetPrivateProfileStringA,
 * WritePrivateProfileString), which TSCreatePrintData, SelvoTro and ZentaTra declare with DllImport("KERNEL32.DLL"). Mono loads this library
 * in its place through the dllmap in each importing assembly's .config. It reads and writes real ini files:
 * [section] lines, key=value lines, ';' comments; names match without regard to ASCII case; '\' in a path is '/'.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

#define LINE_MAX_LENGTH 4096

static void local_path(const char *path, char *out, size_t size)
{
    size_t i;
    for (i = 0; path[i] != '\0' && i + 1 < size; i++) {
        out[i] = (path[i] == '\\') ? '/' : path[i];
    }
    out[i] = '\0';
}

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

/* A section header gives its name; any other line gives NULL. */
static char *section_name(char *line)
{
    char *s = trim(line), *close;
    if (*s != '[') return NULL;
    close = strchr(s, ']');
    if (close == NULL) return NULL;
    *close = '\0';
    return trim(s + 1);
}

/* Splits key=value; gives the key, or NULL for a line that is not one. */
static char *split_entry(char *line, char **value)
{
    char *s = trim(line), *eq;
    if (*s == ';' || *s == '#' || *s == '\0') return NULL;
    eq = strchr(s, '=');
    if (eq == NULL) return NULL;
    *eq = '\0';
    *value = trim(eq + 1);
    return trim(s);
}

/* Appends a NUL-terminated name to a list that ends with a second NUL; gives the new length. */
static unsigned append_name(char *buffer, unsigned size, unsigned length, const char *name)
{
    size_t n = strlen(name);
    if (size < 2) return 0;
    if (length + n + 2 > size) {
        n = size - 2 - length;
        memcpy(buffer + length, name, n);
        buffer[length + n] = '\0';
        buffer[length + n + 1] = '\0';
        return size - 2;
    }
    memcpy(buffer + length, name, n + 1);
    length += n + 1;
    buffer[length] = '\0';
    return length;
}

static unsigned copy_value(char *buffer, unsigned size, const char *value)
{
    size_t n = strlen(value);
    if (size == 0) return 0;
    if (n >= size) n = size - 1;
    memcpy(buffer, value, n);
    buffer[n] = '\0';
    return (unsigned)n;
}

unsigned GetPrivateProfileStringA(const char *app, const char *key, const char *def, char *buffer, unsigned size, const char *file)
{
    char path[LINE_MAX_LENGTH], line[LINE_MAX_LENGTH];
    FILE *f;
    int in_section = 0;
    unsigned length = 0;
    if (buffer == NULL || size == 0) return 0;
    buffer[0] = '\0';
    if (app != NULL && size > 1) buffer[1] = '\0';
    local_path(file, path, sizeof path);
    f = fopen(path, "r");
    if (f != NULL) {
        while (fgets(line, sizeof line, f) != NULL) {
            char *name = section_name(line), *value, *entry;
            if (name != NULL) {
                in_section = (app != NULL && strcasecmp(name, app) == 0);
                if (app == NULL) length = append_name(buffer, size, length, name);
                continue;
            }
            if (!in_section) continue;
            entry = split_entry(line, &value);
            if (entry == NULL) continue;
            if (key == NULL) {
                length = append_name(buffer, size, length, entry);
            } else if (strcasecmp(entry, key) == 0) {
                size_t n = strlen(value);
                if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) {
                    value[n - 1] = '\0';
                    value++;
                }
                fclose(f);
                return copy_value(buffer, size, value);
            }
        }
        fclose(f);
    }
    if (app == NULL || key == NULL) return length;
    return copy_value(buffer, size, def == NULL ? "" : def);
}

unsigned GetPrivateProfileString(const char *app, const char *key, const char *def, char *buffer, unsigned size, const char *file)
{
    return GetPrivateProfileStringA(app, key, def, buffer, size, file);
}

/* Sets key=value in the section (adding either as needed); a NULL value deletes the key, a NULL key the section. */
unsigned WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    char path[LINE_MAX_LENGTH], line[LINE_MAX_LENGTH], copy[LINE_MAX_LENGTH];
    char **lines = NULL;
    size_t count = 0, i;
    int in_section = 0, section_seen = 0, done = 0;
    FILE *f;
    if (app == NULL) return 0;
    local_path(file, path, sizeof path);
    f = fopen(path, "r");
    if (f != NULL) {
        while (fgets(line, sizeof line, f) != NULL) {
            size_t n = strlen(line);
            if (n > 0 && line[n - 1] == '\n') line[n - 1] = '\0';
            lines = realloc(lines, (count + 1) * sizeof *lines);
            lines[count++] = strdup(line);
        }
        fclose(f);
    }
    f = fopen(path, "w");
    if (f == NULL) return 0;
    for (i = 0; i < count; i++) {
        char *name, *entry, *old;
        strcpy(copy, lines[i]);
        name = section_name(copy);
        if (name != NULL) {
            if (in_section && !done && key != NULL && value != NULL) {
                fprintf(f, "%s=%s\n", key, value);
                done = 1;
            }
            in_section = (strcasecmp(name, app) == 0);
            section_seen |= in_section;
        } else if (in_section && key != NULL) {
            strcpy(copy, lines[i]);
            entry = split_entry(copy, &old);
            if (entry != NULL && strcasecmp(entry, key) == 0) {
                if (value != NULL && !done) fprintf(f, "%s=%s\n", key, value);
                done = 1;
                continue;
            }
        }
        if (!(in_section && key == NULL)) fprintf(f, "%s\n", lines[i]);
    }
    if (!done && key != NULL && value != NULL) {
        if (!section_seen) fprintf(f, "[%s]\n", app);
        fprintf(f, "%s=%s\n", key, value);
    }
    fclose(f);
    for (i = 0; i < count; i++) free(lines[i]);
    free(lines);
    return 1;
}
