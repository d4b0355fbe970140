/*
 * documents.c: file-level operations, binder documents, attachments (original data),
 * protection, signatures and creation from application files of the DocuWorks stand-in
 * (see xdwstub.h, xdwpages.h). Stand-in for xdwapi.dll: it is no signer and no print driver.
 * Protection and signatures are records in its own model (no cryptography); a "self-extracting
 * document" is its own container (a header line and the document file); creation from an
 * application file makes a one-page document and walks through the status steps as it is polled.
 */
#include "xdwpages.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <sys/stat.h>

typedef uint16_t wchar16;

#define DOCTYPE_DOCUMENT 0
#define DOCTYPE_BINDER   1
#define SFX_HEADER "XDWSTUBSFX 1\n"

static const char *base_name(const char *path)
{
    const char *slash = strrchr(path, '/');
    return slash ? slash + 1 : path;
}

/* the file's bytes (free them), NULL when it cannot be read */
static unsigned char *read_all(const char *path, long *size)
{
    FILE *f = path ? fopen(path, "rb") : NULL;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    *size = ftell(f);
    rewind(f);
    unsigned char *b = malloc(*size > 0 ? *size : 1);
    *size = (long)fread(b, 1, *size > 0 ? *size : 0, f);
    fclose(f);
    return b;
}

static int write_all(const char *path, const void *data, long size)
{
    if (!path) return XDW_E_INVALIDARG;
    if (access(path, F_OK) == 0) return XDW_E_FILE_EXISTS;
    FILE *f = fopen(path, "wb");
    if (!f) return XDW_E_ACCESSDENIED;
    fwrite(data, 1, size, f);
    return fclose(f) == 0 ? XDW_OK : XDW_E_WRITE_FAULT;
}

static int is_binder(xnode *doc)
{
    return field_int(doc, "doctype", DOCTYPE_DOCUMENT) == DOCTYPE_BINDER;
}

/* ---- whole files ---- */

/* a new document with every page of the inputs, in order, and the first one's attributes */
static int merge(char **paths, int n, const char *output)
{
    if (!paths || n < 1 || !output) return XDW_E_INVALIDARG;
    xnode *doc = node_new(KIND_DOC, NULL);
    field_set(doc, "doctype", DOCTYPE_DOCUMENT);
    int result = XDW_OK;
    for (int i = 0; i < n && result == XDW_OK; i++) {
        xnode *from;
        result = model_load(paths[i], &from);
        if (result != XDW_OK) break;
        if (i == 0) {
            xnode *copy = pg_copy(from, NULL);
            for (int k = 0; k < copy->attrs.count; k++)
                props_set(&doc->attrs, copy->attrs.items[k].name, copy->attrs.items[k].type, copy->attrs.items[k].data, copy->attrs.items[k].len);
            node_free(copy);
        }
        for (int p = 1; p <= doc_pages(from); p++) node_add(doc, pg_copy(doc_page(from, p), doc), -1);
        node_free(from);
    }
    if (result == XDW_OK) result = pg_save(doc, output);
    node_free(doc);
    return result;
}

int XDW_MergeXdwFiles(char **lpszInputPaths, int nFiles, const char *lpszOutputPath, void *reserved)
{
    return merge(lpszInputPaths, nFiles, lpszOutputPath);
}

int XDW_MergeXdwFilesW(wchar16 **lpwszInputPaths, int nFiles, const wchar16 *lpwszOutputPath, void *reserved)
{
    if (!lpwszInputPaths || nFiles < 1) return XDW_E_INVALIDARG;
    char **paths = calloc(nFiles, sizeof(char *)), *output = pg_path8(lpwszOutputPath);
    for (int i = 0; i < nFiles; i++) paths[i] = pg_path8(lpwszInputPaths[i]);
    int result = merge(paths, nFiles, output);
    for (int i = 0; i < nFiles; i++) free(paths[i]);
    free(paths);
    free(output);
    return result;
}

/* the stand-in's file has nothing to optimize: the document is written again */
static int optimize(const char *input, const char *output)
{
    xnode *doc;
    int result = input ? model_load(input, &doc) : XDW_E_INVALIDARG;
    if (result != XDW_OK) return result;
    result = pg_save(doc, output);
    node_free(doc);
    return result;
}

int XDW_OptimizeDocument(const char *lpszInputPath, const char *lpszOutputPath, void *reserved)
{
    return optimize(lpszInputPath, lpszOutputPath);
}

int XDW_OptimizeDocumentW(const wchar16 *lpwszInputPath, const wchar16 *lpwszOutputPath, void *reserved)
{
    char *input = pg_path8(lpwszInputPath), *output = pg_path8(lpwszOutputPath);
    int result = optimize(input, output);
    free(input);
    free(output);
    return result;
}

/* self-extracting document: SFX_HEADER followed by the document file */
static int create_sfx(const char *input, const char *output)
{
    xnode *doc;
    int result = input ? model_load(input, &doc) : XDW_E_INVALIDARG;
    if (result != XDW_OK) return result;
    node_free(doc);
    long size;
    unsigned char *data = read_all(input, &size);
    unsigned char *sfx = malloc(strlen(SFX_HEADER) + size);
    memcpy(sfx, SFX_HEADER, strlen(SFX_HEADER));
    memcpy(sfx + strlen(SFX_HEADER), data, size);
    result = write_all(output, sfx, (long)strlen(SFX_HEADER) + size);
    free(sfx);
    free(data);
    return result;
}

static int extract_sfx(const char *input, const char *output)
{
    long size;
    unsigned char *data = read_all(input, &size);
    if (!data) return XDW_E_FILE_NOT_FOUND;
    int result = XDW_E_BAD_FORMAT;
    if (size >= (long)strlen(SFX_HEADER) && memcmp(data, SFX_HEADER, strlen(SFX_HEADER)) == 0)
        result = write_all(output, data + strlen(SFX_HEADER), size - (long)strlen(SFX_HEADER));
    free(data);
    return result;
}

int XDW_CreateSfxDocument(const char *lpszInputPath, const char *lpszOutputPath, void *reserved)
{
    return create_sfx(lpszInputPath, lpszOutputPath);
}

int XDW_CreateSfxDocumentW(const wchar16 *lpwszInputPath, const wchar16 *lpwszOutputPath, void *reserved)
{
    char *input = pg_path8(lpwszInputPath), *output = pg_path8(lpwszOutputPath);
    int result = create_sfx(input, output);
    free(input);
    free(output);
    return result;
}

int XDW_ExtractFromSfxDocument(const char *lpszInputPath, const char *lpszOutputPath, void *reserved)
{
    return extract_sfx(lpszInputPath, lpszOutputPath);
}

int XDW_ExtractFromSfxDocumentW(const wchar16 *lpwszInputPath, const wchar16 *lpwszOutputPath, void *reserved)
{
    char *input = pg_path8(lpwszInputPath), *output = pg_path8(lpwszOutputPath);
    int result = extract_sfx(input, output);
    free(input);
    free(output);
    return result;
}

static xnode *new_page(xnode *doc, int width, int height, int dpi, int pagetype)
{
    xnode *page = node_new(KIND_PAGE, doc);
    node_add(doc, page, -1);
    static const char *sizes[] = { "width", "orgwidth", "height", "orgheight" };
    for (int i = 0; i < 4; i++) field_set(page, sizes[i], i < 2 ? width : height);
    field_set(page, "pagetype", pagetype);
    field_set(page, "hres", dpi);
    field_set(page, "vres", dpi);
    field_set(page, "orghres", dpi);
    field_set(page, "orgvres", dpi);
    field_set(page, "imagewidth", pg_pixels(width, dpi));
    field_set(page, "imageheight", pg_pixels(height, dpi));
    field_set(page, "color", 1);
    field_set(page, "depth", 24);
    return page;
}

/* one image page per /Type /Page of the PDF, of the size of its /MediaBox (or the last one seen) */
static int from_image_pdf(const char *input, const char *output)
{
    long size;
    unsigned char *b = read_all(input, &size);
    if (!b) return XDW_E_FILE_NOT_FOUND;
    if (size < 5 || memcmp(b, "%PDF-", 5) != 0) { free(b); return XDW_E_BAD_FORMAT; }
    char *text = malloc(size + 1);
    for (long i = 0; i < size; i++) text[i] = b[i] ? (char)b[i] : ' ';
    text[size] = 0;
    free(b);
    xnode *doc = node_new(KIND_DOC, NULL);
    field_set(doc, "doctype", DOCTYPE_DOCUMENT);
    double box[4] = { 0, 0, 595.28, 841.89 };
    for (char *p = text; (p = strstr(p, "/Type")) != NULL; p++) {
        char *q = p + 5;
        while (*q == ' ' || *q == '\r' || *q == '\n') q++;
        if (strncmp(q, "/Page", 5) != 0 || q[5] == 's') continue;
        char *m = strstr(q, "/MediaBox"), *end = strstr(q, "endobj");
        if (m && (!end || m < end)) sscanf(strchr(m, '[') ? strchr(m, '[') + 1 : m, "%lf %lf %lf %lf", &box[0], &box[1], &box[2], &box[3]);
        new_page(doc, (int)((box[2] - box[0]) * 2540 / 72 + 0.5), (int)((box[3] - box[1]) * 2540 / 72 + 0.5), 200, 1);
    }
    free(text);
    int result = node_count(doc, KIND_PAGE) ? pg_save(doc, output) : XDW_E_BAD_FORMAT;
    node_free(doc);
    return result;
}

int XDW_CreateXdwFromImagePdfFile(const char *lpszInputPath, const char *lpszOutputPath, void *reserved)
{
    if (!lpszInputPath || !lpszOutputPath) return XDW_E_INVALIDARG;
    return from_image_pdf(lpszInputPath, lpszOutputPath);
}

/* ---- library ---- */

/* no link root folders are configured */
int XDW_GetLinkRootFolderNumber(void *reserved) { return 0; }
int XDW_GetLinkRootFolderNumberW(void *reserved) { return 0; }
int XDW_GetLinkRootFolderInformation(int nOrder, void *pInfo, void *reserved) { return XDW_E_INVALIDARG; }
int XDW_GetLinkRootFolderInformationW(int nOrder, void *pInfo, void *reserved) { return XDW_E_INVALIDARG; }

/* ---- attributes ---- */

#define XDW_SUCCESSION_SUMMARY_INFO 1
#define XDW_SUCCESSION_USER_DEF     2
#define XDW_SUCCESSION_ANNOTATION   4

/* the attributes (summary ones start with '%', user-defined ones do not) and the annotations of
   the document in the file (document nDocument of a binder) go to the open document */
static int succeed(int hDocument, const char *path, int nDocument, int nSuccession)
{
    xnode *doc = pg_doc(hDocument), *from;
    if (!doc || !path) return XDW_E_INVALIDARG;
    int result = model_load(path, &from);
    if (result != XDW_OK) return result;
    xnode *src = is_binder(from) ? node_kid(from, KIND_DOC, nDocument) : from;
    if (!src) { node_free(from); return XDW_E_INVALIDARG; }
    for (int i = 0; i < src->attrs.count; i++) {
        xprop *p = &src->attrs.items[i];
        if (nSuccession & (p->name[0] == '%' ? XDW_SUCCESSION_SUMMARY_INFO : XDW_SUCCESSION_USER_DEF))
            props_set(&doc->attrs, p->name, p->type, p->data, p->len);
    }
    for (int n = 1; (nSuccession & XDW_SUCCESSION_ANNOTATION) && n <= doc_pages(src) && n <= doc_pages(doc); n++) {
        xnode *sp = doc_page(src, n), *dp = doc_page(doc, n);
        for (int k = 0; k < sp->nkids; k++)
            if (sp->kids[k]->kind == KIND_ANNOT) node_add(dp, pg_copy(sp->kids[k], dp), -1);
    }
    node_free(from);
    return XDW_OK;
}

int XDW_SucceedAttribute(int hDocument, const char *lpszFilePath, int nDocument, int nSuccession, void *reserved)
{
    return succeed(hDocument, lpszFilePath, nDocument, nSuccession);
}

int XDW_SucceedAttributeW(int hDocument, const wchar16 *lpwszFilePath, int nDocument, int nSuccession, void *reserved)
{
    char *path = pg_path8(lpwszFilePath);
    int result = succeed(hDocument, path, nDocument, nSuccession);
    free(path);
    return result;
}

/* ---- binders ---- */

static xnode *binder_doc(int hDocument, int nPosition)
{
    xnode *binder = pg_doc(hDocument);
    return binder && is_binder(binder) ? node_kid(binder, KIND_DOC, nPosition) : NULL;
}

/* a document file goes in before position nPosition (count + 1: at the end), named after the file */
static int insert_to_binder(int hDocument, int nPosition, const char *path)
{
    xnode *binder = pg_doc(hDocument), *doc;
    if (!binder || !path) return XDW_E_INVALIDARG;
    if (!is_binder(binder)) return XDW_E_INVALID_OPERATION;
    if (nPosition < 1 || nPosition > node_count(binder, KIND_DOC) + 1) return XDW_E_INVALIDARG;
    int result = model_load(path, &doc);
    if (result != XDW_OK) return result;
    if (is_binder(doc)) { node_free(doc); return XDW_E_INVALID_OPERATION; }
    char *name = xstrdup(base_name(path));
    if (strrchr(name, '.')) *strrchr(name, '.') = 0;
    props_set_str(&doc->fields, "name", name);
    free(name);
    node_add(binder, doc, pg_slot(binder, KIND_DOC, nPosition));
    return XDW_OK;
}

int XDW_InsertDocumentToBinder(int hDocument, int nPosition, const char *lpszInputPath, void *reserved)
{
    return insert_to_binder(hDocument, nPosition, lpszInputPath);
}

int XDW_InsertDocumentToBinderW(int hDocument, int nPosition, const wchar16 *lpwszInputPath, void *reserved)
{
    char *path = pg_path8(lpwszInputPath);
    int result = insert_to_binder(hDocument, nPosition, path);
    free(path);
    return result;
}

static int get_from_binder(int hDocument, int nPosition, const char *path)
{
    xnode *doc = binder_doc(hDocument, nPosition);
    if (!doc || !path) return XDW_E_INVALIDARG;
    xnode *copy = pg_copy(doc, NULL);
    props_remove(&copy->fields, "name");
    int result = pg_save(copy, path);
    node_free(copy);
    return result;
}

int XDW_GetDocumentFromBinder(int hDocument, int nPosition, const char *lpszOutputPath, void *reserved)
{
    return get_from_binder(hDocument, nPosition, lpszOutputPath);
}

int XDW_GetDocumentFromBinderW(int hDocument, int nPosition, const wchar16 *lpwszOutputPath, void *reserved)
{
    char *path = pg_path8(lpwszOutputPath);
    int result = get_from_binder(hDocument, nPosition, path);
    free(path);
    return result;
}

int XDW_DeleteDocumentInBinder(int hDocument, int nPosition, void *reserved)
{
    xnode *doc = binder_doc(hDocument, nPosition);
    if (!doc) return XDW_E_INVALIDARG;
    pg_delete(doc);
    return XDW_OK;
}

int XDW_GetDocumentNameInBinder(int hDocument, int nPosition, char *lpszDocName, int nDocNameSize, void *reserved)
{
    xnode *doc = binder_doc(hDocument, nPosition);
    if (!doc) return XDW_E_INVALIDARG;
    const char *name = pg_str(doc, "name");
    return copy_out(lpszDocName, nDocNameSize, name, (int)strlen(name) + 1);
}

int XDW_GetDocumentNameInBinderW(int hDocument, int nPosition, wchar16 *lpwszDocName, int nBufferLength, int *pnTextType, unsigned codepage, void *reserved)
{
    xnode *doc = binder_doc(hDocument, nPosition);
    if (!doc) return XDW_E_INVALIDARG;
    const char *name = pg_str(doc, "name");
    int units = utf8_to_utf16(name, NULL, 0);
    if (pnTextType) *pnTextType = 2;   /* XDW_TEXT_UNICODE */
    if (lpwszDocName && nBufferLength > 0) {
        if (nBufferLength < units) return XDW_E_INSUFFICIENT_BUFFER;
        utf8_to_utf16(name, lpwszDocName, units);
    }
    return units;
}

static int set_name(int hDocument, int nPosition, const char *name)
{
    xnode *doc = binder_doc(hDocument, nPosition);
    if (!doc || !name || !*name) return XDW_E_INVALIDARG;
    props_set_str(&doc->fields, "name", name);
    return XDW_OK;
}

int XDW_SetDocumentNameInBinder(int hDocument, int nPosition, const char *lpszDocName, void *reserved)
{
    return set_name(hDocument, nPosition, lpszDocName);
}

/* nTextType 1: multibyte (UTF-8 here); otherwise UTF-16 */
int XDW_SetDocumentNameInBinderW(int hDocument, int nPosition, const wchar16 *lpwszDocName, int nTextType, unsigned codepage, void *reserved)
{
    char *name = nTextType == 1 ? xstrdup(lpwszDocName ? (const char *)lpwszDocName : "") : pg_path8(lpwszDocName);
    int result = set_name(hDocument, nPosition, name);
    free(name);
    return result;
}

/* XDW_DOCUMENT_INFO (40 bytes) or _V10 (44), as XDW_GetDocumentInformation fills it */
int XDW_GetDocumentInformationInBinder(int hDocument, int nPosition, int *pDocumentInfo, void *reserved)
{
    xnode *doc = binder_doc(hDocument, nPosition);
    if (!doc || !pDocumentInfo) return XDW_E_INVALIDARG;
    int values[] = { doc_pages(doc), field_int(doc, "version", 7), node_count(doc, KIND_ORGDATA), DOCTYPE_DOCUMENT,
                     field_int(doc, "permission", 0x1E), field_int(doc, "showannotations", 1), 1, 0, 0, 0 };
    memcpy(pDocumentInfo + 1, values, sizeof(int) * (pDocumentInfo[0] >= 44 ? 10 : 9));
    return XDW_OK;
}

int XDW_GetDocumentAttributeNumberInBinder(int hDocument, int nPosition, void *reserved)
{
    xnode *doc = binder_doc(hDocument, nPosition);
    return doc ? doc->attrs.count : XDW_E_INVALIDARG;
}

/* value of an attribute, strings in UTF-16 for the W forms (as core.c gives a document's) */
static int attribute_value(xprop *p, int *pnAttributeType, void *pValue, int nDataSize, int *pnTextType, int wide)
{
    if (!p) return XDW_E_INFO_NOT_FOUND;
    if (pnAttributeType) *pnAttributeType = p->type;
    if (pnTextType) *pnTextType = wide ? 2 : 1;
    if (!wide || p->type != ATYPE_STRING) return copy_out(pValue, nDataSize, p->data, p->len);
    int units = utf8_to_utf16((const char *)p->data, NULL, 0);
    if (pValue && nDataSize > 0) {
        if (nDataSize < units * 2) return XDW_E_INSUFFICIENT_BUFFER;
        utf8_to_utf16((const char *)p->data, pValue, units);
    }
    return units * 2;
}

int XDW_GetDocumentAttributeByNameInBinder(int hDocument, int nPosition, const char *lpszAttributeName, int *pnAttributeType, void *pAttributeValue, int nDataSize, void *reserved)
{
    xnode *doc = binder_doc(hDocument, nPosition);
    if (!doc || !lpszAttributeName) return XDW_E_INVALIDARG;
    return attribute_value(props_find(&doc->attrs, lpszAttributeName), pnAttributeType, pAttributeValue, nDataSize, NULL, 0);
}

int XDW_GetDocumentAttributeByNameInBinderW(int hDocument, int nPosition, const wchar16 *lpwszAttributeName, int *pnAttributeType, void *pAttributeValue, int nDataSize, int *pnTextType, unsigned codepage, void *reserved)
{
    xnode *doc = binder_doc(hDocument, nPosition);
    if (!doc || !lpwszAttributeName) return XDW_E_INVALIDARG;
    char *name = pg_path8(lpwszAttributeName);
    int result = attribute_value(props_find(&doc->attrs, name), pnAttributeType, pAttributeValue, nDataSize, pnTextType, 1);
    free(name);
    return result;
}

/* the name buffer holds 256 characters */
int XDW_GetDocumentAttributeByOrderInBinder(int hDocument, int nPosition, int nOrder, char *lpszAttributeName, int *pnAttributeType, void *pAttributeValue, int nDataSize, void *reserved)
{
    xnode *doc = binder_doc(hDocument, nPosition);
    if (!doc || nOrder < 1 || nOrder > doc->attrs.count) return XDW_E_INVALIDARG;
    xprop *p = &doc->attrs.items[nOrder - 1];
    if (lpszAttributeName) snprintf(lpszAttributeName, 256, "%s", p->name);
    return attribute_value(p, pnAttributeType, pAttributeValue, nDataSize, NULL, 0);
}

int XDW_GetDocumentAttributeByOrderInBinderW(int hDocument, int nPosition, int nOrder, wchar16 *lpwszAttributeName, int *pnAttributeType, void *pAttributeValue, int nDataSize, int *pnTextType, unsigned codepage, void *reserved)
{
    xnode *doc = binder_doc(hDocument, nPosition);
    if (!doc || nOrder < 1 || nOrder > doc->attrs.count) return XDW_E_INVALIDARG;
    xprop *p = &doc->attrs.items[nOrder - 1];
    if (lpwszAttributeName) utf8_to_utf16(p->name, lpwszAttributeName, 256);
    return attribute_value(p, pnAttributeType, pAttributeValue, nDataSize, pnTextType, 1);
}

/* ---- original data (attachments) ---- */

static void count_orgdata(xnode *doc)
{
    field_set(doc, "originaldata", node_count(doc, KIND_ORGDATA));
}

static xnode *orgdata(int hDocument, int n)
{
    xnode *doc = pg_doc(hDocument);
    return doc ? node_kid(doc, KIND_ORGDATA, n) : NULL;
}

/* the file's bytes, name and modification time go in before attachment nOriginalData */
static int insert_orgdata(int hDocument, int nOriginalData, const char *path)
{
    xnode *doc = pg_doc(hDocument);
    if (!doc || !path) return XDW_E_INVALIDARG;
    if (is_binder(doc)) return XDW_E_INVALID_OPERATION;
    if (nOriginalData < 1 || nOriginalData > node_count(doc, KIND_ORGDATA) + 1) return XDW_E_INVALIDARG;
    long size;
    struct stat st;
    unsigned char *data = read_all(path, &size);
    if (!data || stat(path, &st) != 0) { free(data); return XDW_E_FILE_NOT_FOUND; }
    xnode *org = node_new(KIND_ORGDATA, doc);
    props_set_str(&org->fields, "name", base_name(path));
    field_set(org, "date", (int)st.st_mtime);
    props_set(&org->fields, "data", ATYPE_OCTS, data, (int)size);
    free(data);
    node_add(doc, org, pg_slot(doc, KIND_ORGDATA, nOriginalData));
    count_orgdata(doc);
    return XDW_OK;
}

int XDW_InsertOriginalData(int hDocument, int nOriginalData, const char *lpszInputPath, void *reserved)
{
    return insert_orgdata(hDocument, nOriginalData, lpszInputPath);
}

int XDW_InsertOriginalDataW(int hDocument, int nOriginalData, const wchar16 *lpwszInputPath, void *reserved)
{
    char *path = pg_path8(lpwszInputPath);
    int result = insert_orgdata(hDocument, nOriginalData, path);
    free(path);
    return result;
}

/* XDW_ORGDATA_INFO {nSize, nDataSize, nDate, char szName[256]} */
int XDW_GetOriginalDataInformation(int hDocument, int nOriginalData, int *pInfo, void *reserved)
{
    xnode *org = orgdata(hDocument, nOriginalData);
    if (!org || !pInfo) return XDW_E_INVALIDARG;
    xprop *data = props_find(&org->fields, "data");
    pInfo[1] = data ? data->len : 0;
    pInfo[2] = field_int(org, "date", 0);
    snprintf((char *)(pInfo + 3), 256, "%s", pg_str(org, "name"));
    return XDW_OK;
}

/* XDW_ORGDATA_INFOW {nSize, nDataSize, nDate, wchar szName[256]} */
int XDW_GetOriginalDataInformationW(int hDocument, int nOriginalData, int *pInfo, int *pnTextType, unsigned codepage, void *reserved)
{
    xnode *org = orgdata(hDocument, nOriginalData);
    if (!org || !pInfo) return XDW_E_INVALIDARG;
    xprop *data = props_find(&org->fields, "data");
    pInfo[1] = data ? data->len : 0;
    pInfo[2] = field_int(org, "date", 0);
    utf8_to_utf16(pg_str(org, "name"), (uint16_t *)(pInfo + 3), 256);
    if (pnTextType) *pnTextType = 2;
    return XDW_OK;
}

static int get_orgdata(int hDocument, int nOriginalData, const char *path)
{
    xnode *org = orgdata(hDocument, nOriginalData);
    if (!org || !path) return XDW_E_INVALIDARG;
    xprop *data = props_find(&org->fields, "data");
    return write_all(path, data ? data->data : (unsigned char *)"", data ? data->len : 0);
}

int XDW_GetOriginalData(int hDocument, int nOriginalData, const char *lpszOutputPath, void *reserved)
{
    return get_orgdata(hDocument, nOriginalData, lpszOutputPath);
}

int XDW_GetOriginalDataW(int hDocument, int nOriginalData, const wchar16 *lpwszOutputPath, void *reserved)
{
    char *path = pg_path8(lpwszOutputPath);
    int result = get_orgdata(hDocument, nOriginalData, path);
    free(path);
    return result;
}

int XDW_DeleteOriginalData(int hDocument, int nOriginalData, void *reserved)
{
    xnode *org = orgdata(hDocument, nOriginalData);
    if (!org) return XDW_E_INVALIDARG;
    xnode *doc = org->parent;
    pg_delete(org);
    count_orgdata(doc);
    return XDW_OK;
}

/* ---- protection ---- */

/* XDW_PROTECTION_INFO {nSize, nProtectType, nPermission} of a file */
static int protection_info(const char *path, int *pInfo)
{
    xnode *doc;
    if (!path || !pInfo) return XDW_E_INVALIDARG;
    int result = model_load(path, &doc);
    if (result != XDW_OK) return result;
    pInfo[1] = field_int(doc, "protecttype", 0);
    pInfo[2] = field_int(doc, "permission", 0x1E);
    node_free(doc);
    return XDW_OK;
}

int XDW_GetProtectionInformation(const char *lpszInputPath, int *pProtectionInfo, void *reserved)
{
    return protection_info(lpszInputPath, pProtectionInfo);
}

int XDW_GetProtectionInformationW(const wchar16 *lpwszInputPath, int *pProtectionInfo, void *reserved)
{
    char *path = pg_path8(lpwszInputPath);
    int result = protection_info(path, pProtectionInfo);
    free(path);
    return result;
}

/* pModuleOption: XDW_SECURITY_OPTION_PSWD or _PKI, both {nSize, nPermission, ...}; the stand-in
   records the protection type and the permission, it keeps no password and encrypts nothing */
static int protect(const char *input, const char *output, int nProtectType, const int *pModuleOption)
{
    static const int types[] = { 1, 3, 4, 5, 6, 7, 8 };
    int known = 0;
    for (int i = 0; i < 7; i++) known |= types[i] == nProtectType;
    if (!input || !output || !known || !pModuleOption) return XDW_E_INVALIDARG;
    xnode *doc;
    int result = model_load(input, &doc);
    if (result != XDW_OK) return result;
    if (field_int(doc, "protecttype", 0) != 0) result = XDW_E_INVALID_OPERATION;
    else {
        field_set(doc, "protecttype", nProtectType);
        field_set(doc, "permission", pModuleOption[1]);
        result = pg_save(doc, output);
    }
    node_free(doc);
    return result;
}

int XDW_ProtectDocument(const char *lpszInputPath, const char *lpszOutputPath, int nProtectType, const int *pModuleOption, const void *pProtectOption)
{
    return protect(lpszInputPath, lpszOutputPath, nProtectType, pModuleOption);
}

int XDW_ProtectDocumentW(const wchar16 *lpwszInputPath, const wchar16 *lpwszOutputPath, int nProtectType, const int *pModuleOption, const void *pProtectOption)
{
    char *input = pg_path8(lpwszInputPath), *output = pg_path8(lpwszOutputPath);
    int result = protect(input, output, nProtectType, pModuleOption);
    free(input);
    free(output);
    return result;
}

static int release_protection(const char *input, const char *output)
{
    xnode *doc;
    int result = input && output ? model_load(input, &doc) : XDW_E_INVALIDARG;
    if (result != XDW_OK) return result;
    if (field_int(doc, "protecttype", 0) == 0) result = XDW_E_INVALID_OPERATION;
    else {
        props_remove(&doc->fields, "protecttype");
        props_remove(&doc->fields, "permission");
        result = pg_save(doc, output);
    }
    node_free(doc);
    return result;
}

int XDW_ReleaseProtectionOfDocument(const char *lpszInputPath, const char *lpszOutputPath, const void *pOption)
{
    return release_protection(lpszInputPath, lpszOutputPath);
}

int XDW_ReleaseProtectionOfDocumentW(const wchar16 *lpwszInputPath, const wchar16 *lpwszOutputPath, const void *pOption)
{
    char *input = pg_path8(lpwszInputPath), *output = pg_path8(lpwszOutputPath);
    int result = release_protection(input, output);
    free(input);
    free(output);
    return result;
}

/* ---- signatures ---- */

#define XDW_SIGNATURE_STAMP      100
#define XDW_SIGNATURE_PKI_SHA1   102
#define XDW_SIGNATURE_PKI_SHA256 105
#define STAMP_SIZE 2000               /* a signature's mark on the page, 20 mm square */

/* pOption: XDW_SIGNATURE_OPTION_V5 {nSize, nPage, nHorPos, nVerPos, nSignatureType};
   pModuleOption (PKI): {nSize, pSignerCert, nSignerCertSize}, of which the size is kept; the
   signature is a record */
static int sign(const char *input, const char *output, const int *pOption, const int *pModuleOption)
{
    if (!input || !output || !pOption) return XDW_E_INVALIDARG;
    int type = pOption[4];
    if (type != XDW_SIGNATURE_STAMP && type != XDW_SIGNATURE_PKI_SHA1 && type != XDW_SIGNATURE_PKI_SHA256) return XDW_E_INVALIDARG;
    xnode *doc;
    int result = model_load(input, &doc);
    if (result != XDW_OK) return result;
    if (pOption[1] < 1 || pOption[1] > doc_pages(doc)) { node_free(doc); return XDW_E_INVALIDARG; }
    xnode *s = node_new(KIND_SIGNATURE, doc);
    node_add(doc, s, -1);
    const char *names[] = { "type", "page", "x", "y", "width", "height", "time", "certsize" };
    int values[] = { type, pOption[1], pOption[2], pOption[3], STAMP_SIZE, STAMP_SIZE, (int)time(NULL),
                     type != XDW_SIGNATURE_STAMP && pModuleOption ? pModuleOption[4] : 0 };
    for (int i = 0; i < 8; i++) field_set(s, names[i], values[i]);
    result = pg_save(doc, output);
    node_free(doc);
    return result;
}

int XDW_SignDocument(const char *lpszInputPath, const char *lpszOutputPath, const int *pOption, const int *pModuleOption, void *pReserved, void *pModuleStatus)
{
    return sign(lpszInputPath, lpszOutputPath, pOption, pModuleOption);
}

int XDW_SignDocumentW(const wchar16 *lpwszInputPath, const wchar16 *lpwszOutputPath, const int *pOption, const int *pModuleOption, void *pReserved, void *pModuleStatus)
{
    char *input = pg_path8(lpwszInputPath), *output = pg_path8(lpwszOutputPath);
    int result = sign(input, output, pOption, pModuleOption);
    free(input);
    free(output);
    return result;
}

int XDW_GetDocumentSignatureNumber(int hDocument, void *reserved)
{
    xnode *doc = pg_doc(hDocument);
    return doc ? node_count(doc, KIND_SIGNATURE) : XDW_E_INVALIDARG;
}

/* pInfo: XDW_SIGNATURE_INFO_V5 {nSize, nSignatureType, nPage, nHorPos, nVerPos, nWidth, nHeight, nSignedTime};
   pModuleInfo: XDW_SIGNATURE_STAMP_INFO_V5 (1360 bytes) or _PKI_INFO_V5 (1808 bytes on 64 bits):
   the stand-in fills the verification statuses and the PKI signing time (it keeps no certificate) */
int XDW_GetSignatureInformation(int hDocument, int nSignature, int *pInfo, unsigned char *pModuleInfo, void *pReserved, int *pModuleStatus)
{
    xnode *doc = pg_doc(hDocument);
    xnode *s = doc ? node_kid(doc, KIND_SIGNATURE, nSignature) : NULL;
    if (!s || !pInfo) return XDW_E_INVALIDARG;
    static const char *names[] = { "type", "page", "x", "y", "width", "height", "time" };
    for (int i = 0; i < 7; i++) pInfo[i + 1] = field_int(s, names[i], 0);
    int type = field_int(s, "type", 0);
    if (pModuleInfo && type == XDW_SIGNATURE_STAMP) {
        memcpy(pModuleInfo + 1352, (int[]){ field_int(s, "docstatus", 0), field_int(s, "stampstatus", 0) }, 8);
    } else if (pModuleInfo) {
        time_t t = field_int(s, "time", 0);
        strftime((char *)pModuleInfo + 1764, 32, "%Y/%m/%d %H:%M:%S", localtime(&t));
        memcpy(pModuleInfo + 1796, (int[]){ field_int(s, "docstatus", 0), 0, 0 }, 12);
    }
    if (pModuleStatus) pModuleStatus[1] = type;
    return XDW_OK;
}

/* verification: the document is as signed (1 = not edited); no trust list is configured, so a
   stamp is not registered (2) */
int XDW_UpdateSignatureStatus(int hDocument, int nSignature, void *pModuleOption, void *pReserved, int *pModuleStatus)
{
    xnode *doc = pg_doc(hDocument);
    xnode *s = doc ? node_kid(doc, KIND_SIGNATURE, nSignature) : NULL;
    if (!s) return XDW_E_INVALIDARG;
    field_set(s, "docstatus", 1);
    if (field_int(s, "type", 0) == XDW_SIGNATURE_STAMP) field_set(s, "stampstatus", 2);
    if (pModuleStatus) pModuleStatus[1] = field_int(s, "type", 0);
    return XDW_OK;
}

/* ---- creation from an application file ---- */

enum { CRTP_BEGINNING = 1, CRTP_PRINTING, CRTP_PAGE_CREATING, CRTP_ORIGINAL_APPENDING, CRTP_WRITING,
       CRTP_ENDING, CRTP_CANCELING, CRTP_FINISHED, CRTP_CANCELED };

typedef struct { int handle, phase, with_original, result; char *input, *output; } creation;

static creation **creations;
static int ncreations, last_creation;

static creation *creation_by_handle(int handle)
{
    for (int i = 0; i < ncreations; i++)
        if (creations[i]->handle == handle) return creations[i];
    return NULL;
}

/* a one-page A4 document "printed" from the file, with the file attached when asked */
static int create_from_app(creation *c)
{
    xnode *doc = node_new(KIND_DOC, NULL);
    field_set(doc, "doctype", DOCTYPE_DOCUMENT);
    new_page(doc, 21000, 29700, 200, 2);   /* XDW_PGT_FROMAPPL */
    long size;
    unsigned char *data = c->with_original ? read_all(c->input, &size) : NULL;
    if (data) {
        xnode *org = node_new(KIND_ORGDATA, doc);
        node_add(doc, org, -1);
        props_set_str(&org->fields, "name", base_name(c->input));
        field_set(org, "date", (int)time(NULL));
        props_set(&org->fields, "data", ATYPE_OCTS, data, (int)size);
        field_set(doc, "originaldata", 1);
        free(data);
    }
    int result = pg_save(doc, c->output);
    node_free(doc);
    return result;
}

static int begin_creation(const char *input, const char *output, int withOriginal, int *phCreate)
{
    if (!input || !output || !phCreate) return XDW_E_INVALIDARG;
    if (access(input, R_OK) != 0) return XDW_E_FILE_NOT_FOUND;
    if (access(output, F_OK) == 0) return XDW_E_FILE_EXISTS;
    creation *c = calloc(1, sizeof(creation));
    c->handle = ++last_creation;
    c->phase = CRTP_BEGINNING;
    c->with_original = withOriginal;
    c->input = xstrdup(input);
    c->output = xstrdup(output);
    creations = realloc(creations, sizeof(creation *) * (ncreations + 1));
    creations[ncreations++] = c;
    *phCreate = c->handle;
    return XDW_OK;
}

int XDW_BeginCreationFromAppFile(const char *lpszInputPath, const char *lpszOutputPath, int bWithOriginal, int *phCreate, const void *pOption)
{
    return begin_creation(lpszInputPath, lpszOutputPath, bWithOriginal, phCreate);
}

int XDW_BeginCreationFromAppFileW(const wchar16 *lpwszInputPath, const wchar16 *lpwszOutputPath, int bWithOriginal, int *phCreate, const void *pOption)
{
    char *input = pg_path8(lpwszInputPath), *output = pg_path8(lpwszOutputPath);
    int result = begin_creation(input, output, bWithOriginal, phCreate);
    free(input);
    free(output);
    return result;
}

/* XDW_CREATE_STATUS {nSize, phase, nTotalPage, nPage}: each call reports the phase reached and
   moves on to the next; the document is written in the writing phase */
int XDW_GetStatusCreationFromAppFile(int hCreate, int *pStatus)
{
    creation *c = creation_by_handle(hCreate);
    if (!c || !pStatus) return XDW_E_INVALIDARG;
    pStatus[1] = c->phase;
    pStatus[2] = c->phase >= CRTP_PAGE_CREATING && c->phase != CRTP_CANCELED ? 1 : 0;
    pStatus[3] = c->phase > CRTP_PAGE_CREATING && c->phase != CRTP_CANCELED ? 1 : 0;
    if (c->phase == CRTP_WRITING) c->result = create_from_app(c);
    if (c->phase == CRTP_PAGE_CREATING && !c->with_original) c->phase = CRTP_WRITING;
    else if (c->phase == CRTP_ENDING || c->phase == CRTP_CANCELING) c->phase += 2;
    else if (c->phase < CRTP_ENDING) c->phase++;
    return c->result;
}

int XDW_CancelCreationFromAppFile(int hCreate, void *reserved)
{
    creation *c = creation_by_handle(hCreate);
    if (!c) return XDW_E_INVALIDARG;
    if (c->phase <= CRTP_WRITING) c->phase = CRTP_CANCELING;
    return XDW_OK;
}

/* finishes what is left (unless cancelled) and forgets the handle */
int XDW_EndCreationFromAppFile(int hCreate, void *reserved)
{
    creation *c = creation_by_handle(hCreate);
    if (!c) return XDW_E_INVALIDARG;
    int result = c->result;
    if (c->phase <= CRTP_WRITING) result = create_from_app(c);
    for (int i = 0; i < ncreations; i++) {
        if (creations[i] != c) continue;
        memmove(&creations[i], &creations[i + 1], sizeof(creation *) * (ncreations - i - 1));
        ncreations--;
        break;
    }
    free(c->input);
    free(c->output);
    free(c);
    return result;
}
