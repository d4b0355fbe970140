/*
 * pages.c: page operations, page images, page text, OCR and text search of the DocuWorks
 * stand-in (see xdwstub.h, xdwpages.h). Stand-in for xdwapi.dll: it is no renderer and no OCR
 * engine; it reports the OCR licence as not enabled and refuses OCR. Page images are blank
 * (images.c); a page's text is what XDW_SetOcrData gave it (empty until then), kept with the
 * line rectangles it came with; a search finds that text and gives the part of each line
 * rectangle its characters take.
 */
#include "xdwpages.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef uint16_t wchar16;

#define XDW_PGT_FROMIMAGE 1
#define XDW_IGNORE_CASE     2
#define XDW_IGNORE_WIDTH    4
#define XDW_IGNORE_HIRAKATA 8
#define XDW_IMAGE_MONO             0
#define XDW_IMAGE_COLOR            1
#define XDW_IMAGE_MONO_HIGHQUALITY 2
#define THUMBNAIL_DPI 12.5

/* ---- helpers shared with documents.c ---- */

xnode *pg_doc(int hDocument)
{
    xdoc *d = doc_by_handle(hDocument);
    return d ? d->root : NULL;
}

xnode *pg_copy(xnode *n, xnode *parent)
{
    xnode *c = node_new(n->kind, parent);
    xprops *from[] = { &n->fields, &n->attrs, &n->uattrs }, *to[] = { &c->fields, &c->attrs, &c->uattrs };
    for (int l = 0; l < 3; l++)
        for (int i = 0; i < from[l]->count; i++)
            props_set(to[l], from[l]->items[i].name, from[l]->items[i].type, from[l]->items[i].data, from[l]->items[i].len);
    for (int i = 0; i < n->nkids; i++) node_add(c, pg_copy(n->kids[i], c), -1);
    return c;
}

static void pg_detach(xnode *n)
{
    xnode *p = n->parent;
    if (!p) return;
    for (int i = 0; i < p->nkids; i++) {
        if (p->kids[i] != n) continue;
        memmove(&p->kids[i], &p->kids[i + 1], sizeof(xnode *) * (p->nkids - i - 1));
        p->nkids--;
        break;
    }
    n->parent = NULL;
}

void pg_delete(xnode *n)
{
    pg_detach(n);
    node_free(n);
}

int pg_slot(xnode *n, int kind, int index1)
{
    for (int i = 0, k = 0; i < n->nkids; i++)
        if (n->kids[i]->kind == kind && ++k == index1) return i;
    return n->nkids;
}

const char *pg_str(xnode *n, const char *name)
{
    xprop *p = props_find(&n->fields, name);
    return p && p->type == ATYPE_STRING && p->len > 0 ? (const char *)p->data : "";
}

int pg_save(xnode *root, const char *path)
{
    if (!path) return XDW_E_INVALIDARG;
    if (access(path, F_OK) == 0) return XDW_E_FILE_EXISTS;
    return model_save(root, path);
}

char *pg_path8(const wchar16 *w)
{
    return w ? utf16_to_utf8(w) : NULL;
}

int pg_pixels(int length, double dpi)
{
    int px = (int)(length * dpi / 2540 + 0.5);
    return px > 0 ? px : 1;
}

static xnode *page_of(int hDocument, int nPage)
{
    xnode *doc = pg_doc(hDocument);
    return doc ? doc_page(doc, nPage) : NULL;
}

/* ---- pages ---- */

int XDW_DeletePage(int hDocument, int nPage, void *reserved)
{
    xnode *page = page_of(hDocument, nPage);
    if (!page) return XDW_E_INVALIDARG;
    pg_delete(page);
    return XDW_OK;
}

/* nDegree: clockwise, a multiple of 90; a quarter turn swaps the page's width and height */
int XDW_RotatePage(int hDocument, int nPage, int nDegree, void *reserved)
{
    xnode *page = page_of(hDocument, nPage);
    if (!page || nDegree % 90 != 0) return XDW_E_INVALIDARG;
    field_set(page, "degree", ((field_int(page, "degree", 0) + nDegree) % 360 + 360) % 360);
    if (nDegree % 180 != 0) {
        int w = field_int(page, "width", 0), iw = field_int(page, "imagewidth", 0);
        field_set(page, "width", field_int(page, "height", 0));
        field_set(page, "height", w);
        field_set(page, "imagewidth", field_int(page, "imageheight", 0));
        field_set(page, "imageheight", iw);
    }
    return XDW_OK;
}

/* the stand-in sees no text direction on a blank page: the page is already upright */
int XDW_RotatePageAuto(int hDocument, int nPage, void *reserved)
{
    xnode *page = page_of(hDocument, nPage);
    if (!page) return XDW_E_INVALIDARG;
    return field_int(page, "pagetype", 0) == XDW_PGT_FROMIMAGE ? XDW_OK : XDW_E_INVALID_OPERATION;
}

/* an image page only; the blank image has no noise, so nothing changes */
int XDW_ReducePageNoise(int hDocument, int nPage, int nLevel, void *reserved)
{
    xnode *page = page_of(hDocument, nPage);
    if (!page || nLevel < 0 || nLevel > 3) return XDW_E_INVALIDARG;
    return field_int(page, "pagetype", 0) == XDW_PGT_FROMIMAGE ? XDW_OK : XDW_E_INVALID_OPERATION;
}

/* the pages of the document in lpszInputPath go in before page nPage (count + 1: at the end) */
static int insert_document(int hDocument, int nPage, const char *path)
{
    xnode *doc = pg_doc(hDocument);
    if (!doc || !path) return XDW_E_INVALIDARG;
    if (field_int(doc, "doctype", 0) == 1) return XDW_E_INVALID_OPERATION;
    if (nPage < 1 || nPage > node_count(doc, KIND_PAGE) + 1) return XDW_E_INVALIDARG;
    xnode *from;
    int result = model_load(path, &from);
    if (result != XDW_OK) return result;
    int slot = pg_slot(doc, KIND_PAGE, nPage);
    for (xnode *page; (page = doc_page(from, 1)) != NULL; slot++) {
        pg_detach(page);
        node_add(doc, page, slot);
    }
    node_free(from);
    return XDW_OK;
}

int XDW_InsertDocument(int hDocument, int nPage, const char *lpszInputPath, void *reserved)
{
    return insert_document(hDocument, nPage, lpszInputPath);
}

int XDW_InsertDocumentW(int hDocument, int nPage, const wchar16 *lpwszInputPath, void *reserved)
{
    char *path = pg_path8(lpwszInputPath);
    int result = insert_document(hDocument, nPage, path);
    free(path);
    return result;
}

int XDW_CreateXdwFromImageFile(const char *lpszInputPath, const char *lpszOutputPath, const int *pOption);

/* made as a one-page document in a temporary folder (XDW_CreateXdwFromImageFile), then inserted */
static int insert_image(int hDocument, int nPage, const char *image, const int *pOption)
{
    if (!pg_doc(hDocument) || !image) return XDW_E_INVALIDARG;
    char folder[] = "/tmp/xdwstubXXXXXX", file[64];
    if (!mkdtemp(folder)) return XDW_E_ACCESSDENIED;
    snprintf(file, sizeof(file), "%s/page.xdw", folder);
    int result = XDW_CreateXdwFromImageFile(image, file, pOption);
    if (result == XDW_OK) result = insert_document(hDocument, nPage, file);
    unlink(file);
    rmdir(folder);
    return result;
}

int XDW_CreateXdwFromImageFileAndInsertDocument(int hDocument, int nPage, const char *lpszInputPath, const int *pOption, void *reserved)
{
    return insert_image(hDocument, nPage, lpszInputPath, pOption);
}

int XDW_CreateXdwFromImageFileAndInsertDocumentW(int hDocument, int nPage, const wchar16 *lpwszInputPath, const int *pOption, void *reserved)
{
    char *path = pg_path8(lpwszInputPath);
    int result = insert_image(hDocument, nPage, path, pOption);
    free(path);
    return result;
}

/* page nPage as a new one-page document */
static int get_page(int hDocument, int nPage, const char *path)
{
    xnode *page = page_of(hDocument, nPage);
    if (!page || !path) return XDW_E_INVALIDARG;
    xnode *doc = node_new(KIND_DOC, NULL);
    field_set(doc, "doctype", 0);
    node_add(doc, pg_copy(page, doc), -1);
    int result = pg_save(doc, path);
    node_free(doc);
    return result;
}

int XDW_GetPage(int hDocument, int nPage, const char *lpszOutputPath, void *reserved)
{
    return get_page(hDocument, nPage, lpszOutputPath);
}

int XDW_GetPageW(int hDocument, int nPage, const wchar16 *lpwszOutputPath, void *reserved)
{
    char *path = pg_path8(lpwszOutputPath);
    int result = get_page(hDocument, nPage, path);
    free(path);
    return result;
}

/* ---- page images ---- */

static int color_bits(int color)
{
    return color == XDW_IMAGE_COLOR ? 24 : color == XDW_IMAGE_MONO_HIGHQUALITY ? 8 : 1;
}

/* type: IMAGE_*; dpi <= 0: the page's own resolution */
static int page_image(int hDocument, int nPage, const char *path, int type, int dpi, int bits)
{
    xnode *page = page_of(hDocument, nPage);
    if (!page || !path) return XDW_E_INVALIDARG;
    if (access(path, F_OK) == 0) return XDW_E_FILE_EXISTS;
    int width = field_int(page, "width", 0), height = field_int(page, "height", 0);
    if (type == IMAGE_PDF) return pdf_blank(path, width, height);
    if (dpi <= 0) dpi = field_int(page, "hres", 96);
    if (bits <= 0) bits = field_int(page, "color", 1) ? 24 : 1;
    return image_blank(path, type, pg_pixels(width, dpi), pg_pixels(height, dpi), dpi, bits);
}

int XDW_GetPageImage(int hDocument, int nPage, const char *lpszOutputPath, void *reserved)
{
    return page_image(hDocument, nPage, lpszOutputPath, IMAGE_DIB, 0, 0);
}

int XDW_GetPageImageW(int hDocument, int nPage, const wchar16 *lpwszOutputPath, void *reserved)
{
    char *path = pg_path8(lpwszOutputPath);
    int result = page_image(hDocument, nPage, path, IMAGE_DIB, 0, 0);
    free(path);
    return result;
}

/* the stand-in keeps a page's image as TIFF; returns the image type (NULL path: only the type) */
int XDW_GetCompressedPageImage(int hDocument, int nPage, const char *lpszOutputPath, void *reserved)
{
    if (!page_of(hDocument, nPage)) return XDW_E_INVALIDARG;
    if (!lpszOutputPath) return IMAGE_TIFF;
    int result = page_image(hDocument, nPage, lpszOutputPath, IMAGE_TIFF, 0, 0);
    return result == XDW_OK ? IMAGE_TIFF : result;
}

int XDW_GetCompressedPageImageW(int hDocument, int nPage, const wchar16 *lpwszOutputPath, void *reserved)
{
    char *path = pg_path8(lpwszOutputPath);
    int result = path ? XDW_GetCompressedPageImage(hDocument, nPage, path, NULL) : XDW_GetCompressedPageImage(hDocument, nPage, NULL, NULL);
    free(path);
    return result;
}

/* pImageOption: XDW_IMAGE_OPTION_EX {nSize, nDpi, nColor, nImageType, pDetailOption} or XDW_IMAGE_OPTION */
static int convert_page(int hDocument, int nPage, const char *path, const int *pImageOption)
{
    int dpi = 0, color = XDW_IMAGE_COLOR, type = IMAGE_DIB;
    if (pImageOption) {
        dpi = pImageOption[1];
        color = pImageOption[2];
        if (pImageOption[0] > 12) type = pImageOption[3];
        if (dpi != 0 && (dpi < 10 || dpi > 600)) return XDW_E_INVALIDARG;
    }
    if (type < IMAGE_DIB || type > IMAGE_PDF) return XDW_E_INVALIDARG;
    return page_image(hDocument, nPage, path, type, dpi, color_bits(color));
}

int XDW_ConvertPageToImageFile(int hDocument, int nPage, const char *lpszOutputPath, const int *pImageOption)
{
    return convert_page(hDocument, nPage, lpszOutputPath, pImageOption);
}

int XDW_ConvertPageToImageFileW(int hDocument, int nPage, const wchar16 *lpwszOutputPath, const int *pImageOption)
{
    char *path = pg_path8(lpwszOutputPath);
    int result = convert_page(hDocument, nPage, path, pImageOption);
    free(path);
    return result;
}

static int page_dib(int hDocument, int nPage, void **phDIB, double dpi, int bits)
{
    xnode *page = page_of(hDocument, nPage);
    if (!page || !phDIB) return XDW_E_INVALIDARG;
    *phDIB = dib_blank(pg_pixels(field_int(page, "width", 0), dpi), pg_pixels(field_int(page, "height", 0), dpi), (int)(dpi + 0.5), bits);
    return *phDIB ? XDW_OK : XDW_E_OUTOFMEMORY;
}

/* pImageOption: XDW_IMAGE_OPTION {nSize, nDpi, nColor} */
int XDW_ConvertPageToImageHandle(int hDocument, int nPage, void **phDIB, const int *pImageOption)
{
    int dpi = pImageOption ? pImageOption[1] : 0, color = pImageOption ? pImageOption[2] : XDW_IMAGE_COLOR;
    xnode *page = page_of(hDocument, nPage);
    if (page && dpi <= 0) dpi = field_int(page, "hres", 96);
    if (dpi < 10 || dpi > 600) return XDW_E_INVALIDARG;
    return page_dib(hDocument, nPage, phDIB, dpi, color_bits(color));
}

int XDW_GetThumbnailImageHandle(int hDocument, int nPage, void **phDIB, void *reserved)
{
    return page_dib(hDocument, nPage, phDIB, THUMBNAIL_DPI, 24);
}

/* pImageOption: XDW_OCRIMAGE_OPTION {nSize, nDpi, nNoiseReduction, nPriority}: a black-and-white TIFF */
static int ocr_image(int hDocument, int nPage, const char *path, const int *pImageOption)
{
    int dpi = pImageOption ? pImageOption[1] : 0;
    if (dpi != 0 && (dpi < 10 || dpi > 600)) return XDW_E_INVALIDARG;
    return page_image(hDocument, nPage, path, IMAGE_TIFF, dpi, 1);
}

int XDW_GetOcrImage(int hDocument, int nPage, const char *lpszOutputPath, const int *pImageOption, void *reserved)
{
    return ocr_image(hDocument, nPage, lpszOutputPath, pImageOption);
}

int XDW_GetOcrImageW(int hDocument, int nPage, const wchar16 *lpwszOutputPath, const int *pImageOption, void *reserved)
{
    char *path = pg_path8(lpwszOutputPath);
    int result = ocr_image(hDocument, nPage, path, pImageOption);
    free(path);
    return result;
}

/* ---- text ---- */

/* XDW_OCR_TEXTINFO {nSize, nWidth, nHeight, charset, char *lpszText, nLineRect, XDW_RECT *pLineRect};
   NULL clears the page's text */
typedef struct { int nSize, nWidth, nHeight, charset; const char *lpszText; int nLineRect; const int *pLineRect; } ocr_textinfo;

int XDW_SetOcrData(int hDocument, int nPage, const ocr_textinfo *pData, void *reserved)
{
    xnode *page = page_of(hDocument, nPage);
    if (!page) return XDW_E_INVALIDARG;
    if (!pData) {
        props_remove(&page->fields, "text");
        props_remove(&page->fields, "linerects");
        return XDW_OK;
    }
    props_set_str(&page->fields, "text", pData->lpszText ? pData->lpszText : "");
    if (pData->nLineRect > 0 && pData->pLineRect)
        props_set(&page->fields, "linerects", ATYPE_OCTS, pData->pLineRect, pData->nLineRect * 16);
    else
        props_remove(&page->fields, "linerects");
    return XDW_OK;
}

/* the OCR licence is not enabled (XDW_GI_OCRENABLER_STATE "0"): OCR is refused as an unauthorised operation */
int XDW_ApplyOcr(int hDocument, int nPage, int nOcrEngine, const int *pOption, void *reserved)
{
    return XDW_E_INVALID_ACCESS;
}

int XDW_GetPageTextToMemory(int hDocument, int nPage, char *lpszValue, int nDataSize, void *reserved)
{
    xnode *page = page_of(hDocument, nPage);
    if (!page) return XDW_E_INVALIDARG;
    const char *text = pg_str(page, "text");
    return copy_out(lpszValue, nDataSize, text, (int)strlen(text) + 1);
}

int XDW_GetPageTextToMemoryW(int hDocument, int nPage, wchar16 *lpwszValue, int nBufferLength, void *reserved)
{
    xnode *page = page_of(hDocument, nPage);
    if (!page) return XDW_E_INVALIDARG;
    const char *text = pg_str(page, "text");
    int units = utf8_to_utf16(text, NULL, 0);
    if (lpwszValue && nBufferLength > 0) {
        if (nBufferLength < units) return XDW_E_INSUFFICIENT_BUFFER;
        utf8_to_utf16(text, lpwszValue, units);
    }
    return units;
}

static int write_text(const char *path, const char *text, size_t len)
{
    if (!path) return XDW_E_INVALIDARG;
    if (access(path, F_OK) == 0) return XDW_E_FILE_EXISTS;
    FILE *f = fopen(path, "wb");
    if (!f) return XDW_E_ACCESSDENIED;
    fwrite(text, 1, len, f);
    return fclose(f) == 0 ? XDW_OK : XDW_E_WRITE_FAULT;
}

/* the page's text as a UTF-8 file */
int XDW_GetPageText(int hDocument, int nPage, const char *lpszOutputPath, void *reserved)
{
    xnode *page = page_of(hDocument, nPage);
    if (!page) return XDW_E_INVALIDARG;
    const char *text = pg_str(page, "text");
    return write_text(lpszOutputPath, text, strlen(text));
}

/* every page's text, one page after the other, each ended by a line break */
static int full_text(int hDocument, const char *path)
{
    xnode *doc = pg_doc(hDocument);
    if (!doc) return XDW_E_INVALIDARG;
    size_t len = 0;
    char *all = malloc(1);
    for (int n = 1; n <= doc_pages(doc); n++) {
        const char *text = pg_str(doc_page(doc, n), "text");
        size_t l = strlen(text);
        all = realloc(all, len + l + 2);
        memcpy(all + len, text, l);
        len += l;
        all[len++] = '\n';
    }
    int result = write_text(path, all, len);
    free(all);
    return result;
}

int XDW_GetFullText(int hDocument, const char *lpszOutputPath, void *reserved)
{
    return full_text(hDocument, lpszOutputPath);
}

int XDW_GetFullTextW(int hDocument, const wchar16 *lpwszOutputPath, void *reserved)
{
    char *path = pg_path8(lpwszOutputPath);
    int result = full_text(hDocument, path);
    free(path);
    return result;
}

/* ---- search ---- */

typedef struct {
    int handle;
    int *starts, *lengths, count, current;   /* matches (in characters) and the one shown */
    int *rects, nrects;                      /* rectangles of the current match */
    uint32_t *text;                          /* the page text as code points */
    int ntext;
    int *lines, nlines;                      /* XDW_RECT of each line (left, top, right, bottom) */
} found;

static found **founds;
static int nfounds, last_found;

static found *found_by_handle(int handle)
{
    for (int i = 0; i < nfounds; i++)
        if (founds[i]->handle == handle) return founds[i];
    return NULL;
}

static void found_free(found *f)
{
    for (int i = 0; i < nfounds; i++) {
        if (founds[i] != f) continue;
        memmove(&founds[i], &founds[i + 1], sizeof(found *) * (nfounds - i - 1));
        nfounds--;
        break;
    }
    free(f->starts); free(f->lengths); free(f->rects); free(f->text); free(f->lines);
    free(f);
}

/* UTF-8 to code points; returns the count */
static int decode(const char *s, uint32_t **out)
{
    int units = utf8_to_utf16(s, NULL, 0);
    uint16_t *w = malloc(sizeof(uint16_t) * units);
    utf8_to_utf16(s, w, units);
    *out = malloc(sizeof(uint32_t) * units);
    int n = 0;
    for (int i = 0; w[i]; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        (*out)[n++] = c;
    }
    free(w);
    return n;
}

static uint32_t fold(uint32_t c, int mode)
{
    if ((mode & XDW_IGNORE_WIDTH) && c >= 0xFF01 && c <= 0xFF5E) c -= 0xFEE0;
    if ((mode & XDW_IGNORE_WIDTH) && c == 0x3000) c = ' ';
    if ((mode & XDW_IGNORE_CASE) && c >= 'A' && c <= 'Z') c += 32;
    if ((mode & XDW_IGNORE_HIRAKATA) && c >= 0x30A1 && c <= 0x30F6) c -= 0x60;
    return c;
}

/* the rectangles of match m: per line it touches, that line's rectangle cut to the match's characters */
static void found_rects(found *f, int m)
{
    free(f->rects);
    f->rects = malloc(sizeof(int) * 4 * (f->lengths[m] + 1));
    f->nrects = 0;
    int line = 0, col = 0, linestart = 0;
    for (int i = 0; i < f->starts[m]; i++)
        if (f->text[i] == '\n') { line++; linestart = i + 1; }
    col = f->starts[m] - linestart;
    for (int i = f->starts[m], end = f->starts[m] + f->lengths[m]; i < end; line++, linestart = i, col = 0) {
        int linelen = 0, from = i;
        while (linestart + linelen < f->ntext && f->text[linestart + linelen] != '\n') linelen++;
        while (i < end && f->text[i] != '\n') i++;
        if (i > from && line < f->nlines && linelen > 0) {
            int *r = f->lines + line * 4, *o = f->rects + f->nrects++ * 4, width = r[2] - r[0];
            o[0] = r[0] + width * col / linelen;
            o[1] = r[1];
            o[2] = r[0] + width * (col + (i - from)) / linelen;
            o[3] = r[3];
        }
        if (i < end) i++;   /* the line break */
    }
}

/* pOption: XDW_FIND_TEXT_OPTION {nSize, nIgnoreMode, ...}; a found handle of 0 means no match */
int XDW_FindTextInPage(int hDocument, int nPage, const char *lpszText, const int *pOption, int *pFoundHandle, void *reserved)
{
    xnode *page = page_of(hDocument, nPage);
    if (!page || !lpszText || !*lpszText || !pFoundHandle) return XDW_E_INVALIDARG;
    int mode = pOption ? pOption[1] : 0;
    found *f = calloc(1, sizeof(found));
    uint32_t *key;
    int nkey = decode(lpszText, &key);
    f->ntext = decode(pg_str(page, "text"), &f->text);
    for (int i = 0; i + nkey <= f->ntext; i++) {
        int k = 0;
        while (k < nkey && fold(f->text[i + k], mode) == fold(key[k], mode)) k++;
        if (k < nkey) continue;
        f->starts = realloc(f->starts, sizeof(int) * (f->count + 1));
        f->lengths = realloc(f->lengths, sizeof(int) * (f->count + 1));
        f->starts[f->count] = i;
        f->lengths[f->count++] = nkey;
        i += nkey - 1;
    }
    free(key);
    if (!f->count) {
        found_free(f);
        *pFoundHandle = 0;
        return XDW_OK;
    }
    /* line rectangles as set; lines without one share the page evenly */
    f->nlines = 1;
    for (int i = 0; i < f->ntext; i++) if (f->text[i] == '\n') f->nlines++;
    f->lines = calloc(f->nlines * 4, sizeof(int));
    xprop *rects = props_find(&page->fields, "linerects");
    int given = rects ? rects->len / 16 : 0, width = field_int(page, "width", 0), height = field_int(page, "height", 0);
    for (int l = 0; l < f->nlines; l++) {
        if (l < given) memcpy(f->lines + l * 4, rects->data + l * 16, 16);
        else { int *r = f->lines + l * 4; r[0] = 0; r[1] = height * l / f->nlines; r[2] = width; r[3] = height * (l + 1) / f->nlines; }
    }
    found_rects(f, 0);
    f->handle = ++last_found;
    founds = realloc(founds, sizeof(found *) * (nfounds + 1));
    founds[nfounds++] = f;
    *pFoundHandle = f->handle;
    return XDW_OK;
}

/* moves to the next match; after the last one the handle is closed and set to 0 */
int XDW_FindNext(int *pFoundHandle, void *reserved)
{
    found *f = pFoundHandle ? found_by_handle(*pFoundHandle) : NULL;
    if (!f) return XDW_E_INVALIDARG;
    if (++f->current >= f->count) {
        found_free(f);
        *pFoundHandle = 0;
        return XDW_OK;
    }
    found_rects(f, f->current);
    return XDW_OK;
}

int XDW_GetNumberOfRectsInFoundObject(int hFound, void *reserved)
{
    found *f = found_by_handle(hFound);
    return f ? f->nrects : XDW_E_INVALIDARG;
}

/* nRect is 1-based; status 0 = XDW_FOUND_RECT_STATUS_HIT */
int XDW_GetRectInFoundObject(int hFound, int nRect, int *pRect, int *pnStatus, void *reserved)
{
    found *f = found_by_handle(hFound);
    if (!f || nRect < 1 || nRect > f->nrects || !pRect) return XDW_E_INVALIDARG;
    memcpy(pRect, f->rects + (nRect - 1) * 4, 16);
    if (pnStatus) *pnStatus = 0;
    return XDW_OK;
}

int XDW_CloseFoundHandle(int hFound)
{
    found *f = found_by_handle(hFound);
    if (!f) return XDW_E_INVALIDARG;
    found_free(f);
    return XDW_OK;
}
