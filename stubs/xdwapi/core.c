/*
 * core.c: the DocuWorks stand-in's core entry points (information, open, close, save, document
 * information, creation from an image, binders, page information, document attributes, user
 * attributes). Stand-in for xdwapi.dll (see xdwstub.h); it cannot read real .xdw files.
 */
#include "xdwstub.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define XDW_GI_VERSION          1
#define XDW_GI_OCRENABLER_STATE 15
#define STUB_VERSION            "9.1.7"

typedef uint16_t wchar16;

/* ---- helpers shared with the other parts ---- */

/* pages of a document, or of all documents of a binder */
int doc_pages(xnode *doc)
{
    if (field_int(doc, "doctype", 0) != 1) return node_count(doc, KIND_PAGE);
    int n = 0;
    for (int i = 0; i < doc->nkids; i++)
        if (doc->kids[i]->kind == KIND_DOC) n += doc_pages(doc->kids[i]);
    return n;
}

/* page n (1-based) of a document, counted through a binder's documents */
xnode *doc_page(xnode *doc, int n)
{
    if (field_int(doc, "doctype", 0) != 1) return node_kid(doc, KIND_PAGE, n);
    for (int i = 0; i < doc->nkids; i++) {
        if (doc->kids[i]->kind != KIND_DOC) continue;
        int count = doc_pages(doc->kids[i]);
        if (n <= count) return doc_page(doc->kids[i], n);
        n -= count;
    }
    return NULL;
}

static xnode *root_of(int hDocument)
{
    xdoc *d = doc_by_handle(hDocument);
    return d ? d->root : NULL;
}

static int exists(const char *path)
{
    return access(path, F_OK) == 0;
}

static char *w2u(const wchar16 *w)
{
    return w ? utf16_to_utf8(w) : NULL;
}

/* ---- library ---- */

int XDW_GetInformation(int nIndex, char *lpszOutput, int nSize, void *reserved)
{
    /* the OCR licence is never enabled here: the wrapper's licence check stays in force */
    const char *value = nIndex == XDW_GI_VERSION ? STUB_VERSION : nIndex == XDW_GI_OCRENABLER_STATE ? "0" : NULL;
    if (!value) return XDW_E_INFO_NOT_FOUND;
    return copy_out(lpszOutput, nSize, value, (int)strlen(value) + 1);
}

int XDW_GetInformationW(int nIndex, wchar16 *lpwszOutput, int nSize, void *reserved)
{
    char value[32];
    int len = XDW_GetInformation(nIndex, value, sizeof(value), NULL);
    if (len < 0) return len;
    int units = utf8_to_utf16(value, NULL, 0);
    if (lpwszOutput && nSize > 0) {
        if (nSize < units) return XDW_E_INSUFFICIENT_BUFFER;
        utf8_to_utf16(value, lpwszOutput, nSize);
    }
    return units;
}

int XDW_Finalize(void *reserved)
{
    return XDW_OK;
}

/* ---- open, close, save, information ---- */

/* pOpenMode: XDW_OPEN_MODE(_EX) {nSize, nOption, ...}; nOption 0 = read-only, 1 = update */
static int open_document(const char *path, int *phDocument, const int *pOpenMode)
{
    if (!path || !phDocument) return XDW_E_INVALIDARG;
    xnode *root;
    int result = model_load(path, &root);
    if (result != XDW_OK) return result;
    *phDocument = doc_open_handle(root, path, pOpenMode && pOpenMode[1] == 0);
    return XDW_OK;
}

int XDW_OpenDocumentHandle(const char *lpszFilePath, int *phDocument, const int *pOpenMode)
{
    return open_document(lpszFilePath, phDocument, pOpenMode);
}

int XDW_OpenDocumentHandleEx(const char *lpszFilePath, int *phDocument, const int *pOpenMode)
{
    return open_document(lpszFilePath, phDocument, pOpenMode);
}

int XDW_OpenDocumentHandleW(const wchar16 *lpwszFilePath, int *phDocument, const int *pOpenMode)
{
    char *path = w2u(lpwszFilePath);
    int result = open_document(path, phDocument, pOpenMode);
    free(path);
    return result;
}

int XDW_OpenDocumentHandleExW(const wchar16 *lpwszFilePath, int *phDocument, const int *pOpenMode)
{
    return XDW_OpenDocumentHandleW(lpwszFilePath, phDocument, pOpenMode);
}

int XDW_CloseDocumentHandle(int hDocument, void *reserved)
{
    if (!doc_by_handle(hDocument)) return XDW_E_INVALIDARG;
    doc_close_handle(hDocument);
    return XDW_OK;
}

int XDW_SaveDocument(int hDocument, void *reserved)
{
    xdoc *d = doc_by_handle(hDocument);
    if (!d) return XDW_E_INVALIDARG;
    if (d->readonly) return XDW_E_INVALID_ACCESS;
    return model_save(d->root, d->path);
}

/* XDW_DOCUMENT_INFO (40 bytes) or XDW_DOCUMENT_INFO_V10 (44 bytes), told apart by nSize */
int XDW_GetDocumentInformation(int hDocument, int *pDocumentInfo)
{
    xnode *doc = root_of(hDocument);
    if (!doc || !pDocumentInfo) return XDW_E_INVALIDARG;
    int doctype = field_int(doc, "doctype", 0);
    pDocumentInfo[1] = doc_pages(doc);
    pDocumentInfo[2] = field_int(doc, "version", 7);
    pDocumentInfo[3] = field_int(doc, "originaldata", 0);
    pDocumentInfo[4] = doctype;
    pDocumentInfo[5] = field_int(doc, "permission", 0x1E);
    pDocumentInfo[6] = field_int(doc, "showannotations", 1);
    pDocumentInfo[7] = doctype == 1 ? node_count(doc, KIND_DOC) : 1;
    pDocumentInfo[8] = field_int(doc, "bindercolor", 0);
    pDocumentInfo[9] = field_int(doc, "bindersize", 0);
    if (pDocumentInfo[0] >= 44) pDocumentInfo[10] = field_int(doc, "bindercolorcustom", 0);
    return XDW_OK;
}

/* ---- creation ---- */

/* pOption: XDW_CREATE_OPTION(_EX/_EX2) {nSize, nFitImage, nCompress, ...} or NULL */
static int create_from_image(const char *input, const char *output, const int *pOption)
{
    if (!input || !output) return XDW_E_INVALIDARG;
    if (exists(output)) return XDW_E_FILE_EXISTS;
    int w, h, hres, vres, depth;
    int result = image_info(input, &w, &h, &hres, &vres, &depth);
    if (result != XDW_OK) return result;
    xnode *doc = node_new(KIND_DOC, NULL);
    field_set(doc, "doctype", 0);
    xnode *page = node_new(KIND_PAGE, doc);
    node_add(doc, page, -1);
    int width = (int)((long long)w * 2540 / hres), height = (int)((long long)h * 2540 / vres);
    field_set(page, "width", width);
    field_set(page, "height", height);
    field_set(page, "pagetype", 1);               /* XDW_PGT_FROMIMAGE */
    field_set(page, "hres", hres);
    field_set(page, "vres", vres);
    field_set(page, "compress", pOption ? pOption[2] : 0);
    field_set(page, "degree", 0);
    field_set(page, "orgwidth", width);
    field_set(page, "orgheight", height);
    field_set(page, "orghres", hres);
    field_set(page, "orgvres", vres);
    field_set(page, "imagewidth", w);
    field_set(page, "imageheight", h);
    field_set(page, "color", depth > 1 ? 1 : 0);  /* XDW_PC_COLOR / XDW_PC_MONO */
    field_set(page, "depth", depth);
    result = model_save(doc, output);
    node_free(doc);
    return result;
}

int XDW_CreateXdwFromImageFile(const char *lpszInputPath, const char *lpszOutputPath, const int *pOption)
{
    return create_from_image(lpszInputPath, lpszOutputPath, pOption);
}

int XDW_CreateXdwFromImageFileW(const wchar16 *lpwszInputPath, const wchar16 *lpwszOutputPath, const int *pOption)
{
    char *input = w2u(lpwszInputPath), *output = w2u(lpwszOutputPath);
    int result = create_from_image(input, output, pOption);
    free(input);
    free(output);
    return result;
}

/* pInitialData: XDW_BINDER_INITIAL_DATA {nSize, nBinderColor, nBinderSize} or _V10 (+ nBinderColorCustom) */
static int create_binder(const char *output, const int *pInitialData)
{
    if (!output) return XDW_E_INVALIDARG;
    if (exists(output)) return XDW_E_FILE_EXISTS;
    xnode *doc = node_new(KIND_DOC, NULL);
    field_set(doc, "doctype", 1);
    field_set(doc, "bindercolor", pInitialData ? pInitialData[1] : 0);
    field_set(doc, "bindersize", pInitialData ? pInitialData[2] : 0);
    field_set(doc, "bindercolorcustom", pInitialData && pInitialData[0] >= 16 ? pInitialData[3] : 0);
    int result = model_save(doc, output);
    node_free(doc);
    return result;
}

int XDW_CreateBinder(const char *lpszOutputPath, const int *pInitialData, void *reserved)
{
    return create_binder(lpszOutputPath, pInitialData);
}

int XDW_CreateBinderW(const wchar16 *lpwszOutputPath, const int *pInitialData, void *reserved)
{
    char *output = w2u(lpwszOutputPath);
    int result = create_binder(output, pInitialData);
    free(output);
    return result;
}

/* ---- pages ---- */

/* XDW_PAGE_INFO_EX, 60 bytes */
int XDW_GetPageInformation(int hDocument, int nPage, int *pPageInfo)
{
    xnode *doc = root_of(hDocument);
    xnode *page = doc ? doc_page(doc, nPage) : NULL;
    if (!page || !pPageInfo) return XDW_E_INVALIDARG;
    static const char *names[] = { "width", "height", "pagetype", "hres", "vres", "compress", NULL,
                                   "degree", "orgwidth", "orgheight", "orghres", "orgvres", "imagewidth", "imageheight" };
    for (int i = 0; i < 14 && (i + 2) * 4 <= pPageInfo[0]; i++)
        pPageInfo[i + 1] = names[i] ? field_int(page, names[i], 0) : node_count(page, KIND_ANNOT);
    return XDW_OK;
}

/* XDW_PAGE_COLOR_INFO {nSize, nColor, nImageDepth} */
int XDW_GetPageColorInformation(int hDocument, int nPage, int *pColorInfo, void *reserved)
{
    xnode *doc = root_of(hDocument);
    xnode *page = doc ? doc_page(doc, nPage) : NULL;
    if (!page || !pColorInfo) return XDW_E_INVALIDARG;
    pColorInfo[1] = field_int(page, "color", 1);
    pColorInfo[2] = field_int(page, "depth", 24);
    return XDW_OK;
}

/* ---- document attributes ---- */

/* value of an attribute as the caller asked for it: strings in UTF-16 for the W forms */
static int attribute_out(xprop *p, int *pnAttributeType, void *pAttributeValue, int nDataSize, int *pnTextType, int wide)
{
    if (pnAttributeType) *pnAttributeType = p->type;
    if (pnTextType) *pnTextType = wide ? 2 : 1;   /* XDW_TEXT_UNICODE / XDW_TEXT_MULTIBYTE */
    if (!wide || p->type != ATYPE_STRING) return copy_out(pAttributeValue, nDataSize, p->data, p->len);
    int units = utf8_to_utf16((const char *)p->data, NULL, 0);
    if (pAttributeValue && nDataSize > 0) {
        if (nDataSize < units * 2) return XDW_E_INSUFFICIENT_BUFFER;
        utf8_to_utf16((const char *)p->data, pAttributeValue, units);
    }
    return units * 2;
}

int XDW_GetDocumentAttributeNumber(int hDocument, void *reserved)
{
    xnode *doc = root_of(hDocument);
    return doc ? doc->attrs.count : XDW_E_INVALIDARG;
}

int XDW_GetDocumentAttributeByName(int hDocument, const char *lpszAttributeName, int *pnAttributeType, void *pAttributeValue, int nDataSize, void *reserved)
{
    xnode *doc = root_of(hDocument);
    if (!doc || !lpszAttributeName) return XDW_E_INVALIDARG;
    xprop *p = props_find(&doc->attrs, lpszAttributeName);
    return p ? attribute_out(p, pnAttributeType, pAttributeValue, nDataSize, NULL, 0) : XDW_E_INFO_NOT_FOUND;
}

int XDW_GetDocumentAttributeByNameW(int hDocument, const wchar16 *lpwszAttributeName, int *pnAttributeType, void *pAttributeValue, int nDataSize, int *pnTextType, unsigned codepage, void *reserved)
{
    xnode *doc = root_of(hDocument);
    if (!doc || !lpwszAttributeName) return XDW_E_INVALIDARG;
    char *name = w2u(lpwszAttributeName);
    xprop *p = props_find(&doc->attrs, name);
    free(name);
    return p ? attribute_out(p, pnAttributeType, pAttributeValue, nDataSize, pnTextType, 1) : XDW_E_INFO_NOT_FOUND;
}

/* the name buffer holds 256 characters (XDW_GetDocumentAttributeByOrder(W) in the wrapper) */
int XDW_GetDocumentAttributeByOrder(int hDocument, int nOrder, char *lpszAttributeName, int *pnAttributeType, void *pAttributeValue, int nDataSize, void *reserved)
{
    xnode *doc = root_of(hDocument);
    if (!doc || nOrder < 1 || nOrder > doc->attrs.count) return XDW_E_INVALIDARG;
    xprop *p = &doc->attrs.items[nOrder - 1];
    if (lpszAttributeName) snprintf(lpszAttributeName, 256, "%s", p->name);
    return attribute_out(p, pnAttributeType, pAttributeValue, nDataSize, NULL, 0);
}

int XDW_GetDocumentAttributeByOrderW(int hDocument, int nOrder, wchar16 *lpwszAttributeName, int *pnAttributeType, void *pAttributeValue, int nDataSize, int *pnTextType, unsigned codepage, void *reserved)
{
    xnode *doc = root_of(hDocument);
    if (!doc || nOrder < 1 || nOrder > doc->attrs.count) return XDW_E_INVALIDARG;
    xprop *p = &doc->attrs.items[nOrder - 1];
    if (lpwszAttributeName) utf8_to_utf16(p->name, lpwszAttributeName, 256);
    return attribute_out(p, pnAttributeType, pAttributeValue, nDataSize, pnTextType, 1);
}

/* NULL value removes the attribute; strings are kept as UTF-8 */
static int set_attribute(xprops *attrs, const char *name, int type, const void *value, int wide)
{
    if (!value) {
        props_remove(attrs, name);
        return XDW_OK;
    }
    if (type == ATYPE_STRING) {
        char *utf8 = wide ? utf16_to_utf8(value) : xstrdup(value);
        props_set_str(attrs, name, utf8);
        free(utf8);
        return XDW_OK;
    }
    if (type == ATYPE_INT || type == ATYPE_DATE || type == ATYPE_BOOL) return props_set(attrs, name, type, value, 4);
    return XDW_E_INVALIDARG;
}

int XDW_SetDocumentAttribute(int hDocument, const char *lpszAttributeName, int nAttributeType, const void *pAttributeValue, void *reserved)
{
    xnode *doc = root_of(hDocument);
    if (!doc || !lpszAttributeName || !*lpszAttributeName) return XDW_E_INVALIDARG;
    return set_attribute(&doc->attrs, lpszAttributeName, nAttributeType, pAttributeValue, 0);
}

/* nTextType 1: the value is multibyte text (UTF-8 here); 2 or 3: UTF-16 */
int XDW_SetDocumentAttributeW(int hDocument, const wchar16 *lpwszAttributeName, int nAttributeType, const void *pAttributeValue, int nTextType, unsigned codepage, void *reserved)
{
    xnode *doc = root_of(hDocument);
    if (!doc || !lpwszAttributeName || !*lpwszAttributeName) return XDW_E_INVALIDARG;
    char *name = w2u(lpwszAttributeName);
    int result = set_attribute(&doc->attrs, name, nAttributeType, pAttributeValue, nTextType != 1);
    free(name);
    return result;
}

/* ---- user attributes (document, page, annotation) ---- */

static int get_user(xnode *n, const char *name, char *buf, int size)
{
    if (!n || !name) return XDW_E_INVALIDARG;
    xprop *p = props_find(&n->uattrs, name);
    return p ? copy_out(buf, size, p->data, p->len) : XDW_E_INFO_NOT_FOUND;
}

/* the wrapper's nDataSize counts Shift_JIS bytes; the value arrives as UTF-8, so strlen decides */
static int set_user(xnode *n, const char *name, const char *value)
{
    if (!n || !name || !*name) return XDW_E_INVALIDARG;
    if (value) props_set_str(&n->uattrs, name, value);
    else props_remove(&n->uattrs, name);
    return XDW_OK;
}

int XDW_GetUserAttribute(int hDocument, const char *lpszAttributeName, char *pAttributeValue, int nDataSize, void *reserved)
{
    return get_user(root_of(hDocument), lpszAttributeName, pAttributeValue, nDataSize);
}

int XDW_SetUserAttribute(int hDocument, const char *lpszAttributeName, const char *pAttributeValue, int nDataSize, void *reserved)
{
    return set_user(root_of(hDocument), lpszAttributeName, pAttributeValue);
}

int XDW_GetPageUserAttribute(int hDocument, int nPage, const char *lpszAttributeName, char *pAttributeValue, int nDataSize, void *reserved)
{
    xnode *doc = root_of(hDocument);
    return get_user(doc ? doc_page(doc, nPage) : NULL, lpszAttributeName, pAttributeValue, nDataSize);
}

int XDW_SetPageUserAttribute(int hDocument, int nPage, const char *lpszAttributeName, const char *pAttributeValue, int nDataSize, void *reserved)
{
    xnode *doc = root_of(hDocument);
    return set_user(doc ? doc_page(doc, nPage) : NULL, lpszAttributeName, pAttributeValue);
}

int XDW_GetAnnotationUserAttribute(int hAnnotation, const char *lpszAttributeName, char *pAttributeValue, int nDataSize, void *reserved)
{
    return get_user(node_by_handle(hAnnotation, KIND_ANNOT), lpszAttributeName, pAttributeValue, nDataSize);
}

int XDW_SetAnnotationUserAttribute(int hDocument, int hAnnotation, const char *lpszAttributeName, const char *pAttributeValue, int nDataSize, void *reserved)
{
    if (!root_of(hDocument)) return XDW_E_INVALIDARG;
    return set_user(node_by_handle(hAnnotation, KIND_ANNOT), lpszAttributeName, pAttributeValue);
}
