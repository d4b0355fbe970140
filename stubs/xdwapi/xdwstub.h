/*
 * xdwstub.h: shared model of the DocuWorks stand-in (libxdwstub.so).
 *
 * This is NOT the DocuWorks library (xdwapi.dll, Windows only, not to be had). It is a small
 * replacement that the BelvoRo assembly reaches through a <dllmap> in BelvoRo.dll.config. It
 * cannot read real .xdw files: it keeps its own model and saves it in its own plain text format
 * (see model.c).
 *
 * Model: every object is a node (xnode) with a kind, three ordered property lists and children.
 *   document (kind DOC, field "doctype": 0 document, 1 binder, 2 container)
 *     children: pages (kind PAGE); a binder's documents are DOC children of the binder
 *   page      fields: width, height (1/100 mm), hres, vres (dpi), pagetype, compress, degree,
 *                     orgwidth, orgheight, imagewidth, imageheight, color, depth
 *     children: annotations (kind ANNOT), which may have annotation children
 *   annotation fields: type, x, y, width, height; attrs: typed attribute values by name
 *   attrs  : typed attributes (document attributes, annotation attributes), kept in order
 *   uattrs : user attributes (name -> bytes), on document, page and annotation
 * Later parts add kinds (e.g. attachments, signatures, page forms) and fields without changing
 * the file format.
 *
 * Strings from the wrapper: "ANSI" arguments arrive as UTF-8 under Mono, Unicode ones as
 * UTF-16LE (uint16_t, never wchar_t). The model keeps every string as UTF-8.
 */
#ifndef XDWSTUB_H
#define XDWSTUB_H

#include <stdint.h>
#include <stddef.h>

/* XDW_ERROR values (HRESULT, negative as int) */
#define XDW_OK                      0
#define XDW_E_NOT_INSTALLED         ((int)0x80040001)
#define XDW_E_INFO_NOT_FOUND        ((int)0x80040002)
#define XDW_E_INVALID_ACCESS        ((int)0x80040003)
#define XDW_E_INVALID_OPERATION     ((int)0x80040004)
#define XDW_E_INSUFFICIENT_BUFFER   ((int)0x8007007A)
#define XDW_E_FILE_NOT_FOUND        ((int)0x80070002)
#define XDW_E_FILE_EXISTS           ((int)0x80070050)
#define XDW_E_ACCESSDENIED          ((int)0x80070005)
#define XDW_E_BAD_FORMAT            ((int)0x8007000B)
#define XDW_E_OUTOFMEMORY           ((int)0x8007000E)
#define XDW_E_WRITE_FAULT           ((int)0x8007001D)
#define XDW_E_INVALIDARG            ((int)0x80070057)

/* attribute types (XDW_ATYPE) */
#define ATYPE_INT    0
#define ATYPE_STRING 1
#define ATYPE_DATE   2
#define ATYPE_BOOL   3
#define ATYPE_OCTS   4

/* node kinds */
#define KIND_DOC   1
#define KIND_PAGE  2
#define KIND_ANNOT 3

typedef struct xprop {
    char *name;          /* UTF-8 */
    int type;            /* ATYPE_* */
    int len;             /* bytes in data (strings: UTF-8 with the closing NUL) */
    unsigned char *data;
} xprop;

typedef struct xprops {
    xprop *items;
    int count;
} xprops;

typedef struct xnode {
    int kind;
    int handle;          /* non-zero, below 2^31, stable while the document is open */
    struct xnode *parent;
    xprops fields;       /* the stand-in's own values (sizes, types) */
    xprops attrs;        /* typed attributes */
    xprops uattrs;       /* user attributes */
    struct xnode **kids;
    int nkids;
} xnode;

typedef struct xdoc {
    xnode *root;
    char *path;          /* UTF-8 */
    int readonly;
} xdoc;

/* properties */
xprop *props_find(xprops *ps, const char *name);
int props_index(xprops *ps, const char *name);
int props_set(xprops *ps, const char *name, int type, const void *data, int len);
int props_remove(xprops *ps, const char *name);
int props_set_int(xprops *ps, const char *name, int value);
int props_set_str(xprops *ps, const char *name, const char *utf8);
int field_int(xnode *n, const char *name, int dflt);
void field_set(xnode *n, const char *name, int value);

/* nodes and handles */
xnode *node_new(int kind, xnode *parent);
void node_free(xnode *n);
int node_add(xnode *parent, xnode *kid, int index);
xnode *node_by_handle(int handle, int kind);
xnode *node_kid(xnode *n, int kind, int index1);   /* 1-based index among kids of a kind */
int node_count(xnode *n, int kind);

/* open documents */
int doc_open_handle(xnode *root, const char *path, int readonly);   /* returns the handle */
xdoc *doc_by_handle(int handle);
void doc_close_handle(int handle);

/* files */
int model_save(xnode *root, const char *path);
int model_load(const char *path, xnode **root);

/* strings */
char *utf16_to_utf8(const uint16_t *w);
int utf8_to_utf16(const char *s, uint16_t *out, int max_units);   /* units written incl. NUL */
int utf16_len(const uint16_t *w);
char *xstrdup(const char *s);

/* images: pixel size, resolution (dpi, 96 when the file has none) and bits per pixel of a BMP, PNG, JPEG, GIF or TIFF file */
int image_info(const char *path, int *width, int *height, int *hres, int *vres, int *depth);

/* pages of a document (through a binder's documents) and page n (1-based) */
int doc_pages(xnode *doc);
xnode *doc_page(xnode *doc, int n);

/* an entry point not made yet: answers an XDW error code */
#define NOT_YET(name) int name() { return XDW_E_INVALID_OPERATION; }

/* buffer helper: copy len bytes when the buffer is big enough; returns len or an error */
int copy_out(void *buf, int size, const void *data, int len);

#endif
