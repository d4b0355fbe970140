/*
 * model.c: the DocuWorks stand-in's model, handles, file format and image headers.
 * Stand-in for xdwapi.dll (see xdwstub.h); it cannot read real .xdw files.
 *
 * File format (plain text, UTF-8, one record a line):
 *   XDWSTUB 1               first line
 *   N <kind>                a node begins (child of the node still open)
 *   F|A|U <type> <name> <data>
 *                           a field, attribute or user attribute of the open node;
 *                           name and data are percent-encoded bytes (%XX for anything outside
 *                           printable ASCII and for '%'), data of a 4-byte INT/DATE/BOOL is
 *                           written as "=<decimal>", empty data is left out
 *   E                       the open node ends
 * Any file not starting with "XDWSTUB " is not a document (XDW_E_BAD_FORMAT).
 */
#include "xdwstub.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

char *xstrdup(const char *s)
{
    size_t n = strlen(s) + 1;
    char *d = malloc(n);
    memcpy(d, s, n);
    return d;
}

/* ---- properties ---- */

int props_index(xprops *ps, const char *name)
{
    for (int i = 0; i < ps->count; i++)
        if (strcmp(ps->items[i].name, name) == 0) return i;
    return -1;
}

xprop *props_find(xprops *ps, const char *name)
{
    int i = props_index(ps, name);
    return i < 0 ? NULL : &ps->items[i];
}

int props_set(xprops *ps, const char *name, int type, const void *data, int len)
{
    xprop *p = props_find(ps, name);
    if (!p) {
        ps->items = realloc(ps->items, sizeof(xprop) * (ps->count + 1));
        p = &ps->items[ps->count++];
        p->name = xstrdup(name);
        p->data = NULL;
    }
    free(p->data);
    p->type = type;
    p->len = len;
    p->data = malloc(len > 0 ? len : 1);
    if (len > 0) memcpy(p->data, data, len);
    return 0;
}

int props_remove(xprops *ps, const char *name)
{
    int i = props_index(ps, name);
    if (i < 0) return -1;
    free(ps->items[i].name);
    free(ps->items[i].data);
    memmove(&ps->items[i], &ps->items[i + 1], sizeof(xprop) * (ps->count - i - 1));
    ps->count--;
    return 0;
}

int props_set_int(xprops *ps, const char *name, int value)
{
    return props_set(ps, name, ATYPE_INT, &value, 4);
}

int props_set_str(xprops *ps, const char *name, const char *utf8)
{
    return props_set(ps, name, ATYPE_STRING, utf8, (int)strlen(utf8) + 1);
}

static void props_free(xprops *ps)
{
    for (int i = 0; i < ps->count; i++) {
        free(ps->items[i].name);
        free(ps->items[i].data);
    }
    free(ps->items);
    ps->items = NULL;
    ps->count = 0;
}

int field_int(xnode *n, const char *name, int dflt)
{
    xprop *p = props_find(&n->fields, name);
    int v = dflt;
    if (p && p->len == 4) memcpy(&v, p->data, 4);
    return v;
}

void field_set(xnode *n, const char *name, int value)
{
    props_set_int(&n->fields, name, value);
}

/* ---- nodes and handles ---- */

static xnode **reg;          /* reg[handle - 1] */
static int nreg;

xnode *node_new(int kind, xnode *parent)
{
    xnode *n = calloc(1, sizeof(xnode));
    n->kind = kind;
    n->parent = parent;
    reg = realloc(reg, sizeof(xnode *) * (nreg + 1));
    reg[nreg++] = n;
    n->handle = nreg;
    return n;
}

void node_free(xnode *n)
{
    if (!n) return;
    for (int i = 0; i < n->nkids; i++) node_free(n->kids[i]);
    free(n->kids);
    props_free(&n->fields);
    props_free(&n->attrs);
    props_free(&n->uattrs);
    reg[n->handle - 1] = NULL;
    free(n);
}

int node_add(xnode *parent, xnode *kid, int index)
{
    if (index < 0 || index > parent->nkids) index = parent->nkids;
    parent->kids = realloc(parent->kids, sizeof(xnode *) * (parent->nkids + 1));
    memmove(&parent->kids[index + 1], &parent->kids[index], sizeof(xnode *) * (parent->nkids - index));
    parent->kids[index] = kid;
    parent->nkids++;
    kid->parent = parent;
    return index;
}

xnode *node_by_handle(int handle, int kind)
{
    if (handle < 1 || handle > nreg || !reg[handle - 1]) return NULL;
    if (kind && reg[handle - 1]->kind != kind) return NULL;
    return reg[handle - 1];
}

xnode *node_kid(xnode *n, int kind, int index1)
{
    if (!n) return NULL;
    for (int i = 0, k = 0; i < n->nkids; i++)
        if (n->kids[i]->kind == kind && ++k == index1) return n->kids[i];
    return NULL;
}

int node_count(xnode *n, int kind)
{
    int k = 0;
    for (int i = 0; i < n->nkids; i++)
        if (n->kids[i]->kind == kind) k++;
    return k;
}

/* ---- open documents ---- */

static xdoc **docs;
static int ndocs;

int doc_open_handle(xnode *root, const char *path, int readonly)
{
    xdoc *d = calloc(1, sizeof(xdoc));
    d->root = root;
    d->path = xstrdup(path);
    d->readonly = readonly;
    docs = realloc(docs, sizeof(xdoc *) * (ndocs + 1));
    docs[ndocs++] = d;
    return root->handle;
}

xdoc *doc_by_handle(int handle)
{
    for (int i = 0; i < ndocs; i++)
        if (docs[i]->root->handle == handle) return docs[i];
    return NULL;
}

void doc_close_handle(int handle)
{
    for (int i = 0; i < ndocs; i++) {
        if (docs[i]->root->handle != handle) continue;
        node_free(docs[i]->root);
        free(docs[i]->path);
        free(docs[i]);
        memmove(&docs[i], &docs[i + 1], sizeof(xdoc *) * (ndocs - i - 1));
        ndocs--;
        return;
    }
}

/* ---- file format ---- */

static void put_bytes(FILE *f, const unsigned char *p, int len)
{
    for (int i = 0; i < len; i++) {
        if (p[i] > 0x20 && p[i] < 0x7f && p[i] != '%') fputc(p[i], f);
        else fprintf(f, "%%%02X", p[i]);
    }
}

static void put_props(FILE *f, char list, xprops *ps)
{
    for (int i = 0; i < ps->count; i++) {
        xprop *p = &ps->items[i];
        fprintf(f, "%c %d ", list, p->type);
        put_bytes(f, (const unsigned char *)p->name, (int)strlen(p->name));
        if (p->len == 4 && p->type != ATYPE_STRING && p->type != ATYPE_OCTS) {
            int v;
            memcpy(&v, p->data, 4);
            fprintf(f, " =%d", v);
        } else if (p->len > 0) {
            fputc(' ', f);
            put_bytes(f, p->data, p->len);
        }
        fputc('\n', f);
    }
}

static void put_node(FILE *f, xnode *n)
{
    fprintf(f, "N %d\n", n->kind);
    put_props(f, 'F', &n->fields);
    put_props(f, 'A', &n->attrs);
    put_props(f, 'U', &n->uattrs);
    for (int i = 0; i < n->nkids; i++) put_node(f, n->kids[i]);
    fputs("E\n", f);
}

int model_save(xnode *root, const char *path)
{
    FILE *f = fopen(path, "wb");
    if (!f) return XDW_E_ACCESSDENIED;
    fputs("XDWSTUB 1\n", f);
    put_node(f, root);
    return fclose(f) == 0 ? XDW_OK : XDW_E_WRITE_FAULT;
}

/* decodes a percent-encoded token in place; returns the byte count */
static int get_bytes(char *s)
{
    int n = 0;
    for (char *p = s; *p; p++) {
        if (*p == '%' && p[1] && p[2]) {
            char hex[3] = { p[1], p[2], 0 };
            s[n++] = (char)strtol(hex, NULL, 16);
            p += 2;
        } else {
            s[n++] = *p;
        }
    }
    s[n] = 0;
    return n;
}

int model_load(const char *path, xnode **root)
{
    FILE *f = fopen(path, "rb");
    if (!f) return XDW_E_FILE_NOT_FOUND;
    char *line = NULL;
    size_t cap = 0;
    xnode *cur = NULL;
    int result = XDW_E_BAD_FORMAT;
    *root = NULL;
    if (getline(&line, &cap, f) < 0 || strncmp(line, "XDWSTUB ", 8) != 0) goto done;
    while (getline(&line, &cap, f) >= 0) {
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == 'N') {
            xnode *n = node_new(atoi(line + 2), cur);
            if (cur) node_add(cur, n, -1);
            else if (*root) goto done;
            else *root = n;
            cur = n;
        } else if (line[0] == 'E') {
            if (!cur) goto done;
            cur = cur->parent;
        } else if (cur && (line[0] == 'F' || line[0] == 'A' || line[0] == 'U')) {
            char *save = NULL;
            strtok_r(line, " ", &save);
            char *type = strtok_r(NULL, " ", &save);
            char *name = strtok_r(NULL, " ", &save);
            char *data = strtok_r(NULL, " ", &save);
            if (!type || !name) goto done;
            xprops *ps = line[0] == 'F' ? &cur->fields : line[0] == 'A' ? &cur->attrs : &cur->uattrs;
            get_bytes(name);
            if (data && data[0] == '=') {
                int v = atoi(data + 1);
                props_set(ps, name, atoi(type), &v, 4);
            } else {
                int len = data ? get_bytes(data) : 0;
                props_set(ps, name, atoi(type), data ? data : "", len);
            }
        } else if (line[0]) {
            goto done;
        }
    }
    if (*root && !cur && (*root)->kind == KIND_DOC) result = XDW_OK;
done:
    free(line);
    fclose(f);
    if (result != XDW_OK) {
        node_free(*root);
        *root = NULL;
    }
    return result;
}

/* ---- strings ---- */

int utf16_len(const uint16_t *w)
{
    int n = 0;
    while (w[n]) n++;
    return n;
}

char *utf16_to_utf8(const uint16_t *w)
{
    if (!w) return NULL;
    int n = utf16_len(w);
    char *out = malloc(n * 3 + 1), *o = out;
    for (int i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) *o++ = (char)c;
        else if (c < 0x800) { *o++ = (char)(0xC0 | c >> 6); *o++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { *o++ = (char)(0xE0 | c >> 12); *o++ = (char)(0x80 | ((c >> 6) & 0x3F)); *o++ = (char)(0x80 | (c & 0x3F)); }
        else { *o++ = (char)(0xF0 | c >> 18); *o++ = (char)(0x80 | ((c >> 12) & 0x3F)); *o++ = (char)(0x80 | ((c >> 6) & 0x3F)); *o++ = (char)(0x80 | (c & 0x3F)); }
    }
    *o = 0;
    return out;
}

int utf8_to_utf16(const char *s, uint16_t *out, int max_units)
{
    const unsigned char *p = (const unsigned char *)s;
    int n = 0;
    while (*p) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= 0x3F >> more;
        while (more-- > 0 && (*p & 0xC0) == 0x80) c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) {
            if (out && n + 1 < max_units) { out[n] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10)); out[n + 1] = (uint16_t)(0xDC00 + ((c - 0x10000) & 0x3FF)); }
            n += 2;
        } else {
            if (out && n < max_units) out[n] = (uint16_t)c;
            n++;
        }
    }
    if (out && n < max_units) out[n] = 0;
    return n + 1;
}

int copy_out(void *buf, int size, const void *data, int len)
{
    if (buf && size > 0) {
        if (size < len) return XDW_E_INSUFFICIENT_BUFFER;
        memcpy(buf, data, len);
    }
    return len;
}

/* ---- image headers ---- */

static unsigned be16(const unsigned char *p) { return p[0] << 8 | p[1]; }
static unsigned be32(const unsigned char *p) { return (unsigned)p[0] << 24 | p[1] << 16 | p[2] << 8 | p[3]; }
static unsigned le16(const unsigned char *p) { return p[0] | p[1] << 8; }
static unsigned le32(const unsigned char *p) { return p[0] | p[1] << 8 | p[2] << 16 | (unsigned)p[3] << 24; }

static int tiff_info(const unsigned char *b, long size, int *w, int *h, int *hres, int *vres, int *depth)
{
    int le = b[0] == 'I';
    unsigned (*u16)(const unsigned char *) = le ? le16 : be16;
    unsigned (*u32)(const unsigned char *) = le ? le32 : be32;
    unsigned ifd = u32(b + 4);
    if (ifd + 2 > (unsigned long)size) return -1;
    int bits = 1, samples = 1, unit = 2;
    double xr = 0, yr = 0;
    for (unsigned i = 0, n = u16(b + ifd); i < n && ifd + 2 + i * 12 + 12 <= (unsigned long)size; i++) {
        const unsigned char *e = b + ifd + 2 + i * 12;
        unsigned tag = u16(e), type = u16(e + 2);
        unsigned v = type == 3 ? u16(e + 8) : u32(e + 8);
        if (tag == 256) *w = v;
        else if (tag == 257) *h = v;
        else if (tag == 258) bits = type == 3 && u32(e + 4) == 1 ? (int)v : 8;
        else if (tag == 277) samples = v;
        else if (tag == 296) unit = v;
        else if ((tag == 282 || tag == 283) && v + 8 <= (unsigned long)size && u32(b + v + 4))
            *(tag == 282 ? &xr : &yr) = (double)u32(b + v) / u32(b + v + 4);
    }
    if (unit == 3) { xr *= 2.54; yr *= 2.54; }
    *hres = (int)(xr + 0.5);
    *vres = (int)(yr + 0.5);
    *depth = bits * samples;
    return 0;
}

int image_info(const char *path, int *w, int *h, int *hres, int *vres, int *depth)
{
    FILE *f = fopen(path, "rb");
    if (!f) return XDW_E_FILE_NOT_FOUND;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    rewind(f);
    unsigned char *b = malloc(size > 0 ? size : 1);
    size = (long)fread(b, 1, size > 0 ? size : 0, f);
    fclose(f);
    *w = *h = *hres = *vres = 0;
    *depth = 24;
    if (size >= 26 && b[0] == 'B' && b[1] == 'M') {
        *w = (int)le32(b + 18);
        *h = abs((int)le32(b + 22));
        *depth = (int)le16(b + 28);
        if (size >= 46) { *hres = (int)(le32(b + 38) * 0.0254 + 0.5); *vres = (int)(le32(b + 42) * 0.0254 + 0.5); }
    } else if (size >= 29 && memcmp(b, "\x89PNG", 4) == 0) {
        static const int channels[] = { 1, 0, 3, 1, 2, 0, 4 };
        *w = (int)be32(b + 16);
        *h = (int)be32(b + 20);
        *depth = b[24] * (b[25] <= 6 ? channels[b[25]] : 1);
        for (long p = 8; p + 12 <= size; p += 12 + be32(b + p)) {
            if (memcmp(b + p + 4, "pHYs", 4) == 0 && p + 17 <= size && b[p + 16] == 1) {
                *hres = (int)(be32(b + p + 8) * 0.0254 + 0.5);
                *vres = (int)(be32(b + p + 12) * 0.0254 + 0.5);
            }
            if (memcmp(b + p + 4, "IDAT", 4) == 0) break;
        }
    } else if (size >= 4 && b[0] == 0xFF && b[1] == 0xD8) {
        for (long p = 2; p + 9 < size && b[p] == 0xFF; p += 2 + be16(b + p + 2)) {
            unsigned m = b[p + 1];
            if (m == 0xE0 && memcmp(b + p + 4, "JFIF", 5) == 0 && p + 18 <= size) {
                int unit = b[p + 11];
                double scale = unit == 1 ? 1 : unit == 2 ? 2.54 : 0;
                *hres = (int)(be16(b + p + 12) * scale + 0.5);
                *vres = (int)(be16(b + p + 14) * scale + 0.5);
            } else if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) {
                *h = (int)be16(b + p + 5);
                *w = (int)be16(b + p + 7);
                *depth = b[p + 4] * b[p + 9];
                break;
            }
        }
    } else if (size >= 10 && memcmp(b, "GIF8", 4) == 0) {
        *w = (int)le16(b + 6);
        *h = (int)le16(b + 8);
        *depth = 8;
    } else if (size >= 8 && (memcmp(b, "II*\0", 4) == 0 || memcmp(b, "MM\0*", 4) == 0)) {
        tiff_info(b, size, w, h, hres, vres, depth);
    }
    free(b);
    if (*w <= 0 || *h <= 0) return XDW_E_BAD_FORMAT;
    if (*hres <= 0) *hres = 96;
    if (*vres <= 0) *vres = *hres;
    return XDW_OK;
}
