/* 替身：kernel32 的 GetPrivateProfileString 与 WritePrivateProfileString（Linux 上没有）。
   由 gcc 编译为 daldenia.exe 旁边的 libkernel32.so，Mono 在那里找到它。
   节名与键名比较不分大小写，文本为 UTF-8（Mono 以 UTF-8 传递这些字符串）。 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* 读入整个文件，文件不存在时返回 NULL */
static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (f == NULL)
        return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *s = malloc(n + 1);
    s[fread(s, 1, n, f)] = 0;
    fclose(f);
    return s;
}

static int same_name(const char *s, long b, long e, const char *name)
{
    while (b < e && isspace((unsigned char)s[b]))
        b++;
    while (e > b && isspace((unsigned char)s[e - 1]))
        e--;
    return (size_t)(e - b) == strlen(name) && strncasecmp(s + b, name, e - b) == 0;
}

/* 在文件内容中找节与键：sect_end 为该节最后一行之后的位置（没有该节时为 -1），
   val_b、val_e 为键值的范围（没有该键时 val_b 为 -1） */
static void find_key(const char *s, const char *section, const char *key, long *sect_end, long *val_b, long *val_e)
{
    long n = strlen(s), i = 0;
    int in_section = 0, seen = 0;
    *sect_end = *val_b = -1;
    while (i < n)
    {
        long b = i, e = i;
        while (e < n && s[e] != '\n')
            e++;
        long next = e < n ? e + 1 : e;
        while (b < e && isspace((unsigned char)s[b]))
            b++;
        while (e > b && isspace((unsigned char)s[e - 1]))
            e--;
        if (b < e && s[b] == '[')
        {
            const char *close = memchr(s + b, ']', e - b);
            in_section = !seen && same_name(s, b + 1, close ? close - s : e, section);
            seen |= in_section;
            if (in_section)
                *sect_end = next;
        }
        else if (in_section && b < e && s[b] != ';')
        {
            *sect_end = next;
            const char *eq = memchr(s + b, '=', e - b);
            if (eq != NULL && *val_b < 0 && same_name(s, b, eq - s, key))
            {
                *val_b = eq - s + 1;
                while (*val_b < e && isspace((unsigned char)s[*val_b]))
                    (*val_b)++;
                *val_e = e;
            }
        }
        i = next;
    }
}

int GetPrivateProfileString(const char *lpAppName, const char *lpKeyName, const char *lpDefault,
                            char *lpReturnedString, int nSize, const char *lpFileName)
{
    char *s = read_file(lpFileName);
    long sect_end, val_b = -1, val_e;
    if (s != NULL)
        find_key(s, lpAppName, lpKeyName, &sect_end, &val_b, &val_e);
    const char *value = val_b >= 0 ? s + val_b : (lpDefault ? lpDefault : "");
    long n = val_b >= 0 ? val_e - val_b : (long)strlen(value);
    if (nSize <= 0)
        n = 0;
    else if (n > nSize - 1)
    {
        n = nSize - 1;
        while (n > 0 && ((unsigned char)value[n] & 0xC0) == 0x80)
            n--;
    }
    if (nSize > 0)
    {
        memcpy(lpReturnedString, value, n);
        lpReturnedString[n] = 0;
    }
    free(s);
    return (int)n;
}

int WritePrivateProfileString(const char *lpAppName, const char *lpKeyName, const char *lpString, const char *lpFileName)
{
    char *s = read_file(lpFileName);
    if (s == NULL)
        s = calloc(1, 1);
    long n = strlen(s), sect_end, val_b, val_e;
    find_key(s, lpAppName, lpKeyName, &sect_end, &val_b, &val_e);
    FILE *f = fopen(lpFileName, "wb");
    if (f == NULL)
    {
        free(s);
        return 0;
    }
    if (val_b >= 0)
    {
        /* 替换键值，其余各行不变 */
        fwrite(s, 1, val_b, f);
        fputs(lpString, f);
        fputs(s + val_e, f);
    }
    else
    {
        /* 在该节末尾添加键，没有该节时在文件末尾添加节 */
        long at = sect_end >= 0 ? sect_end : n;
        fwrite(s, 1, at, f);
        if (at > 0 && s[at - 1] != '\n')
            fputs("\r\n", f);
        if (sect_end < 0)
            fprintf(f, "[%s]\r\n", lpAppName);
        fprintf(f, "%s=%s\r\n", lpKeyName, lpString);
        fputs(s + at, f);
    }
    fclose(f);
    free(s);
    return 1;
}
