/*
 * xdwpages.h: helpers shared by pages.c, documents.c and images.c of the DocuWorks stand-in
 * (see xdwstub.h). Not the DocuWorks library: blank page images, node copies and the kinds of
 * node these parts add to the model.
 *
 * Kinds added (children of a document): original data (attachments) and signatures.
 *   original data fields: name (string), date (time_t), data (bytes)
 *   signature fields    : type, page, x, y, width, height, time, certsize, docstatus, stampstatus
 * Page fields added: text (string), linerects (bytes: XDW_RECT per line).
 * Document fields added: name (string, a document inside a binder), protecttype, permission.
 */
#ifndef XDWPAGES_H
#define XDWPAGES_H

#include "xdwstub.h"

#define KIND_ORGDATA   10
#define KIND_SIGNATURE 11

#define IMAGE_DIB  0
#define IMAGE_TIFF 1
#define IMAGE_JPEG 2
#define IMAGE_PDF  3

/* the root of an open document, or NULL */
xnode *pg_doc(int hDocument);

/* deep copy of a node and its children (new handles) */
xnode *pg_copy(xnode *n, xnode *parent);

/* takes a node out of its parent and frees it */
void pg_delete(xnode *n);

/* kids-array index of the n-th (1-based) kid of a kind; the index after the last one for count + 1 */
int pg_slot(xnode *n, int kind, int index1);

/* a string field (UTF-8), or "" */
const char *pg_str(xnode *n, const char *name);

/* writes root to path unless the file is there (XDW_E_FILE_EXISTS) */
int pg_save(xnode *root, const char *path);

/* UTF-16 path to UTF-8 (free it), NULL stays NULL */
char *pg_path8(const uint16_t *w);

/* pixels of a length in 1/100 mm at dpi (at least 1) */
int pg_pixels(int length, double dpi);

/* blank (white) images: bits 1, 8 (gray) or 24; a DIB comes from GlobalAlloc */
void *dib_blank(int width, int height, int dpi, int bits);
int image_blank(const char *path, int type, int width, int height, int dpi, int bits);
/* a PDF of one blank page, width and height in 1/100 mm */
int pdf_blank(const char *path, int width, int height);

#endif
