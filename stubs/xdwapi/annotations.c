/*
 * annotations.c: annotations and page forms of the DocuWorks stand-in (see xdwstub.h).
 * Stand-in for xdwapi.dll; it cannot read real .xdw files.
 *
 * An annotation is a node (KIND_ANNOT) under its page or under its parent annotation, in the
 * order the wrapper numbers them (1-based). Fields: type (XDW_AID), x, y, width, height
 * (1/100 mm; a child's position counts from its parent's), starch, and one field
 * "custom:<name>" per custom attribute; attrs: the annotation attributes by name ("%Text", ...)
 * with the type they were set with; uattrs: user attributes. A group reports the extent of its
 * children as its size. A straight line keeps %Points = start, vector; its box lies 5 mm around it
 * (the wrapper's own rule in PropertyAttributeStartPositionOfStraightLine).
 * Page forms (header, footer, top/bottom image, page number) are nodes of kind KIND_PAGEFORM
 * under the document, field "form" (XDW_PAGE_FORM) and "applied" (set by XDW_UpdatePageForm),
 * attrs by name.
 * An .ann file ("annotation tool file") is the stand-in's own file format (model.c) whose
 * document node holds the annotations; nIndex 0 is the first.
 */
#include "xdwstub.h"
#include <stdlib.h>
#include <string.h>

#define KIND_PAGEFORM 8                    /* page-form nodes under a document */
#define ATYPE_OTHER   999                  /* %Points: packed XDW_POINT {x, y} */
#define CUSTOM_PREFIX "custom:"
#define LINE_MARGIN   500                  /* a straight line's box: 5 mm around the line */

#define AID_FUSEN         0x801A
#define AID_STAMP         0x8033
#define AID_STRAIGHTLINE  0x803c
#define AID_RECT          0x803d
#define AID_ARC           0x803e
#define AID_POLYGON       0x8042
#define AID_MARKER        0x801B
#define AID_BITMAP        0x803F
#define AID_RECEIVEDSTAMP 0x8040
#define AID_GROUP         0x8047

typedef uint16_t wchar16;

static xnode *root_of(int hDocument)
{
    xdoc *d = doc_by_handle(hDocument);
    return d ? d->root : NULL;
}

/* the annotation hAnnotation, when it lies in document hDocument */
static xnode *annotation_in(int hDocument, int hAnnotation)
{
    xnode *doc = root_of(hDocument), *n = node_by_handle(hAnnotation, KIND_ANNOT), *p = n;
    while (p && p->parent) p = p->parent;
    return doc && p == doc ? n : NULL;
}

/* the page nPage, or the parent annotation when hParent is not 0 */
static xnode *container(int hDocument, int nPage, int hParent)
{
    xnode *doc = root_of(hDocument);
    if (!doc) return NULL;
    return hParent ? annotation_in(hDocument, hParent) : doc_page(doc, nPage);
}

/* takes node n out of its parent's children (n stays registered) */
static void detach(xnode *n)
{
    xnode *p = n->parent;
    for (int i = 0; p && i < p->nkids; i++) {
        if (p->kids[i] != n) continue;
        memmove(&p->kids[i], &p->kids[i + 1], sizeof(xnode *) * (p->nkids - i - 1));
        p->nkids--;
        break;
    }
    n->parent = NULL;
}

static int extent(xnode *n, const char *pos, const char *size)
{
    if (field_int(n, "type", 0) != AID_GROUP || node_count(n, KIND_ANNOT) == 0) return field_int(n, size, 0);
    int max = 0;
    for (int i = 0; i < n->nkids; i++) {
        xnode *k = n->kids[i];
        if (k->kind != KIND_ANNOT) continue;
        int end = field_int(k, pos, 0) + extent(k, pos, size);
        if (end > max) max = end;
    }
    return max;
}

/* ---- information, adding, position and size ---- */

/* XDW_ANNOTATION_INFO {nSize, handle, nHorPos, nVerPos, nWidth, nHeight, nAnnotationType, nChildAnnotations} */
int XDW_GetAnnotationInformation(int hDocument, int nPage, int hAnnotation, int nIndex, int *pAnnotationInfo, void *reserved)
{
    xnode *a = node_kid(container(hDocument, nPage, hAnnotation), KIND_ANNOT, nIndex);
    if (!a || !pAnnotationInfo) return XDW_E_INVALIDARG;
    pAnnotationInfo[1] = a->handle;
    pAnnotationInfo[2] = field_int(a, "x", 0);
    pAnnotationInfo[3] = field_int(a, "y", 0);
    pAnnotationInfo[4] = extent(a, "x", "width");
    pAnnotationInfo[5] = extent(a, "y", "height");
    pAnnotationInfo[6] = field_int(a, "type", 0);
    pAnnotationInfo[7] = node_count(a, KIND_ANNOT);
    return XDW_OK;
}

/* size and attributes from the initial data (XDW_AA_INITIAL_DATA header of 16 bytes, then the type's data) */
static int initial_data(xnode *a, int type, const unsigned char *data)
{
    const int *v = data ? (const int *)(data + 16) : NULL;
    int w = 2000, h = 1000;                               /* text, link, title: 20 x 10 mm */
    if (type == AID_GROUP) w = h = 0;
    if (!data) goto done;
    switch (type) {
    case AID_FUSEN: case AID_RECT: case AID_ARC:
        w = v[0]; h = v[1];
        break;
    case AID_STAMP: case AID_RECEIVEDSTAMP:
        w = h = v[0];
        break;
    case AID_STRAIGHTLINE: {
        int x = field_int(a, "x", 0), y = field_int(a, "y", 0);
        int pt[4] = { x + LINE_MARGIN - (v[0] < 0 ? v[0] : 0), y + LINE_MARGIN - (v[1] < 0 ? v[1] : 0), v[0], v[1] };
        props_set(&a->attrs, "%Points", ATYPE_OTHER, pt, sizeof(pt));
        w = abs(v[0]) + 2 * LINE_MARGIN; h = abs(v[1]) + 2 * LINE_MARGIN;
        break;
    }
    case AID_MARKER: case AID_POLYGON: {
        int count = v[0];
        const int *pt = *(const int *const *)(data + 24);
        if (count < 1 || !pt) return XDW_E_INVALIDARG;
        int minx = pt[0], maxx = pt[0], miny = pt[1], maxy = pt[1];
        for (int i = 1; i < count; i++) {
            if (pt[2 * i] < minx) minx = pt[2 * i];
            if (pt[2 * i] > maxx) maxx = pt[2 * i];
            if (pt[2 * i + 1] < miny) miny = pt[2 * i + 1];
            if (pt[2 * i + 1] > maxy) maxy = pt[2 * i + 1];
        }
        props_set(&a->attrs, "%Points", ATYPE_OTHER, pt, count * 8);
        w = maxx - minx; h = maxy - miny;
        break;
    }
    case AID_BITMAP: {
        /* szImagePath: 256 bytes of UTF-8 (nSize 272) or 256 UTF-16 units (nSize 528) */
        char *path = ((const int *)data)[0] >= 528 ? utf16_to_utf8((const wchar16 *)(data + 16)) : xstrdup((const char *)(data + 16));
        int pw, ph, hres, vres, depth;
        int result = image_info(path, &pw, &ph, &hres, &vres, &depth);
        free(path);
        if (result != XDW_OK) return result;
        w = (int)((long long)pw * 2540 / hres);
        h = (int)((long long)ph * 2540 / vres);
        break;
    }
    }
done:
    field_set(a, "width", w);
    field_set(a, "height", h);
    return XDW_OK;
}

static int add_annotation(xnode *parent, int type, int x, int y, const void *data, int *phNew)
{
    if (!parent || !phNew) return XDW_E_INVALIDARG;
    xnode *a = node_new(KIND_ANNOT, parent);
    field_set(a, "type", type);
    field_set(a, "x", x);
    field_set(a, "y", y);
    int result = initial_data(a, type, data);
    if (result != XDW_OK) {
        node_free(a);
        return result;
    }
    node_add(parent, a, -1);
    *phNew = a->handle;
    return XDW_OK;
}

int XDW_AddAnnotation(int hDocument, int nAnnotationType, int nPage, int nHorPos, int nVerPos, const void *pInitialData, int *phNewAnnotation, void *reserved)
{
    return add_annotation(container(hDocument, nPage, 0), nAnnotationType, nHorPos, nVerPos, pInitialData, phNewAnnotation);
}

int XDW_AddAnnotationOnParentAnnotation(int hDocument, int hAnnotation, int nAnnotationType, int nHorPos, int nVerPos, const void *pInitialData, int *phNewAnnotation, void *reserved)
{
    return add_annotation(annotation_in(hDocument, hAnnotation), nAnnotationType, nHorPos, nVerPos, pInitialData, phNewAnnotation);
}

static int add_from_ann_file(int hDocument, const char *path, int nIndex, int nPage, int hAnnotation, int nHorPos, int nVerPos, int *phNew)
{
    xnode *parent = container(hDocument, nPage, hAnnotation), *file;
    if (!parent || !path || !phNew) return XDW_E_INVALIDARG;
    int result = model_load(path, &file);
    if (result != XDW_OK) return result;
    xnode *a = node_kid(file, KIND_ANNOT, nIndex + 1);
    if (a) {
        detach(a);
        field_set(a, "x", nHorPos);
        field_set(a, "y", nVerPos);
        node_add(parent, a, -1);
        *phNew = a->handle;
    }
    node_free(file);
    return a ? XDW_OK : XDW_E_INVALIDARG;
}

int XDW_AddAnnotationFromAnnFile(int hDocument, const char *lpszAnnFilePath, int nIndex, int nPage, int hAnnotation, int nHorPos, int nVerPos, int *phNewAnnotation, void *reserved)
{
    return add_from_ann_file(hDocument, lpszAnnFilePath, nIndex, nPage, hAnnotation, nHorPos, nVerPos, phNewAnnotation);
}

int XDW_AddAnnotationFromAnnFileW(int hDocument, const wchar16 *lpwszAnnFilePath, int nIndex, int nPage, int hAnnotation, int nHorPos, int nVerPos, int *phNewAnnotation, void *reserved)
{
    char *path = lpwszAnnFilePath ? utf16_to_utf8(lpwszAnnFilePath) : NULL;
    int result = add_from_ann_file(hDocument, path, nIndex, nPage, hAnnotation, nHorPos, nVerPos, phNewAnnotation);
    free(path);
    return result;
}

int XDW_SetAnnotationPosition(int hDocument, int hAnnotation, int nHorPos, int nVerPos, void *reserved)
{
    xnode *a = annotation_in(hDocument, hAnnotation);
    if (!a) return XDW_E_INVALIDARG;
    xprop *p = field_int(a, "type", 0) == AID_STRAIGHTLINE ? props_find(&a->attrs, "%Points") : NULL;
    if (p && p->len >= 16) {
        ((int *)p->data)[0] += nHorPos - field_int(a, "x", 0);
        ((int *)p->data)[1] += nVerPos - field_int(a, "y", 0);
    }
    field_set(a, "x", nHorPos);
    field_set(a, "y", nVerPos);
    return XDW_OK;
}

int XDW_SetAnnotationSize(int hDocument, int hAnnotation, int nWidth, int nHeight, void *reserved)
{
    xnode *a = annotation_in(hDocument, hAnnotation);
    if (!a || nWidth < 0 || nHeight < 0) return XDW_E_INVALIDARG;
    field_set(a, "width", nWidth);
    field_set(a, "height", nHeight);
    return XDW_OK;
}

/* ---- attributes ---- */

/* strings go out as UTF-8, or as UTF-16 for the W form */
static int value_out(xprop *p, void *buf, int size, int wide)
{
    if (!wide || p->type != ATYPE_STRING) return copy_out(buf, size, p->data, p->len);
    int units = utf8_to_utf16((const char *)p->data, NULL, 0);
    if (buf && size > 0) {
        if (size < units * 2) return XDW_E_INSUFFICIENT_BUFFER;
        utf8_to_utf16((const char *)p->data, buf, units);
    }
    return units * 2;
}

/* stores a value of the given type: INT/DATE/BOOL 4 bytes, strings as UTF-8, other data as long as
   the value already held (the call carries no length); a name keeps the type it was first set with */
static int value_in(xprops *ps, const char *name, int type, const void *value, int wide)
{
    xprop *old = props_find(ps, name);
    if (!name || !*name || (old && old->type != type)) return XDW_E_INVALIDARG;
    if (!value) return props_remove(ps, name) == 0 ? XDW_OK : XDW_E_INFO_NOT_FOUND;
    if (type == ATYPE_INT || type == ATYPE_DATE || type == ATYPE_BOOL) return props_set(ps, name, type, value, 4);
    if (type == ATYPE_STRING) {
        char *utf8 = wide ? utf16_to_utf8(value) : xstrdup(value);
        props_set_str(ps, name, utf8);
        free(utf8);
        return XDW_OK;
    }
    if (!old) return XDW_E_INVALIDARG;
    return props_set(ps, name, type, value, old->len);
}

int XDW_GetAnnotationAttribute(int hAnnotation, const char *lpszAttributeName, void *pAttribute, int nDataSize, void *reserved)
{
    xnode *a = node_by_handle(hAnnotation, KIND_ANNOT);
    if (!a || !lpszAttributeName) return XDW_E_INVALIDARG;
    xprop *p = props_find(&a->attrs, lpszAttributeName);
    return p ? value_out(p, pAttribute, nDataSize, 0) : XDW_E_INFO_NOT_FOUND;
}

/* declared Ansi in the wrapper: the name is UTF-8, string values go out as UTF-16 */
int XDW_GetAnnotationAttributeW(int hAnnotation, const char *lpszAttributeName, void *pAttribute, int nDataSize, int *pnTextType, unsigned codepage, void *reserved)
{
    xnode *a = node_by_handle(hAnnotation, KIND_ANNOT);
    if (!a || !lpszAttributeName) return XDW_E_INVALIDARG;
    xprop *p = props_find(&a->attrs, lpszAttributeName);
    if (!p) return XDW_E_INFO_NOT_FOUND;
    if (pnTextType) *pnTextType = 2;                   /* XDW_TEXT_UNICODE */
    return value_out(p, pAttribute, nDataSize, 1);
}

/* a straight line's box follows its points: start (x, y) and vector (dx, dy) */
static int line_box(xnode *a, int result)
{
    xprop *p = field_int(a, "type", 0) == AID_STRAIGHTLINE ? props_find(&a->attrs, "%Points") : NULL;
    if (result != XDW_OK || !p || p->len < 16) return result;
    const int *pt = (const int *)p->data;
    field_set(a, "x", pt[0] - LINE_MARGIN + (pt[2] < 0 ? pt[2] : 0));
    field_set(a, "y", pt[1] - LINE_MARGIN + (pt[3] < 0 ? pt[3] : 0));
    field_set(a, "width", abs(pt[2]) + 2 * LINE_MARGIN);
    field_set(a, "height", abs(pt[3]) + 2 * LINE_MARGIN);
    return result;
}

int XDW_SetAnnotationAttribute(int hDocument, int hAnnotation, const char *lpszAttributeName, int nAttributeType, const void *pAttributeValue, int nReserved, void *reserved)
{
    xnode *a = annotation_in(hDocument, hAnnotation);
    if (!a || !pAttributeValue) return XDW_E_INVALIDARG;
    return line_box(a, value_in(&a->attrs, lpszAttributeName, nAttributeType, pAttributeValue, 0));
}

/* nTextType 1: the value is multibyte text (UTF-8 here); 2 or 3: UTF-16 */
int XDW_SetAnnotationAttributeW(int hDocument, int hAnnotation, const char *lpszAttributeName, int nAttributeType, const void *pAttributeValue, int nTextType, unsigned codepage, int nReserved, void *reserved)
{
    xnode *a = annotation_in(hDocument, hAnnotation);
    if (!a || !pAttributeValue) return XDW_E_INVALIDARG;
    return line_box(a, value_in(&a->attrs, lpszAttributeName, nAttributeType, pAttributeValue, nTextType != 1));
}

/* ---- remove, show, starch, group ---- */

int XDW_RemoveAnnotation(int hDocument, int hAnnotation, void *reserved)
{
    xnode *a = annotation_in(hDocument, hAnnotation);
    if (!a) return XDW_E_INVALIDARG;
    detach(a);
    node_free(a);
    return XDW_OK;
}

int XDW_ShowOrHideAnnotations(int hDocument, int nShowAnnotations, void *reserved)
{
    xnode *doc = root_of(hDocument);
    if (!doc || nShowAnnotations < 0 || nShowAnnotations > 1) return XDW_E_INVALIDARG;
    field_set(doc, "showannotations", nShowAnnotations);
    return XDW_OK;
}

int XDW_StarchAnnotation(int hDocument, int hAnnotation, int nStarch, void *reserved)
{
    xnode *a = annotation_in(hDocument, hAnnotation);
    if (!a || nStarch < 0 || nStarch > 1) return XDW_E_INVALIDARG;
    field_set(a, "starch", nStarch);
    return XDW_OK;
}

/* the annotations at the given 1-based indexes become the children of a new group at the end;
   the group sits at their top left corner and their positions count from it */
int XDW_GroupAnnotations(int hDocument, int nPage, int hAnnotation, const int *pnAnnotationIndexes, int nAnnotationNum, int *phNewAnnotation, void *reserved)
{
    xnode *parent = container(hDocument, nPage, hAnnotation);
    if (!parent || !pnAnnotationIndexes || nAnnotationNum < 1 || !phNewAnnotation) return XDW_E_INVALIDARG;
    xnode **members = calloc(nAnnotationNum, sizeof(xnode *));
    int x = 0, y = 0;
    for (int i = 0; i < nAnnotationNum; i++) {
        members[i] = node_kid(parent, KIND_ANNOT, pnAnnotationIndexes[i]);
        for (int j = 0; j < i && members[i]; j++)
            if (members[j] == members[i]) members[i] = NULL;
        if (!members[i]) {
            free(members);
            return XDW_E_INVALIDARG;
        }
        if (i == 0 || field_int(members[i], "x", 0) < x) x = field_int(members[i], "x", 0);
        if (i == 0 || field_int(members[i], "y", 0) < y) y = field_int(members[i], "y", 0);
    }
    xnode *group = node_new(KIND_ANNOT, parent);
    field_set(group, "type", AID_GROUP);
    field_set(group, "x", x);
    field_set(group, "y", y);
    field_set(group, "width", 0);
    field_set(group, "height", 0);
    for (int i = 0; i < nAnnotationNum; i++) {
        detach(members[i]);
        field_set(members[i], "x", field_int(members[i], "x", 0) - x);
        field_set(members[i], "y", field_int(members[i], "y", 0) - y);
        node_add(group, members[i], -1);
    }
    free(members);
    node_add(parent, group, -1);
    *phNewAnnotation = group->handle;
    return XDW_OK;
}

/* the group's children go to the end of the group's parent, back in its coordinates */
int XDW_UnGroupAnnotation(int hDocument, int hAnnotation, void *reserved)
{
    xnode *group = annotation_in(hDocument, hAnnotation);
    if (!group || field_int(group, "type", 0) != AID_GROUP) return XDW_E_INVALIDARG;
    xnode *parent = group->parent;
    int x = field_int(group, "x", 0), y = field_int(group, "y", 0);
    detach(group);
    while (group->nkids > 0) {
        xnode *k = group->kids[0];
        detach(k);
        if (k->kind == KIND_ANNOT) {
            field_set(k, "x", field_int(k, "x", 0) + x);
            field_set(k, "y", field_int(k, "y", 0) + y);
        }
        node_add(parent, k, -1);
    }
    node_free(group);
    return XDW_OK;
}

/* ---- custom attributes (Unicode names; exported under their exact names, see DOCUWORKS.md) ---- */

static char *custom_name(const wchar16 *w)
{
    char *name = utf16_to_utf8(w), *full = malloc(strlen(CUSTOM_PREFIX) + strlen(name) + 1);
    strcpy(full, CUSTOM_PREFIX);
    strcat(full, name);
    free(name);
    return full;
}

/* the nOrder-th (1-based) custom attribute */
static xprop *custom_at(xnode *a, int nOrder)
{
    for (int i = 0, k = 0; a && i < a->fields.count; i++)
        if (strncmp(a->fields.items[i].name, CUSTOM_PREFIX, strlen(CUSTOM_PREFIX)) == 0 && ++k == nOrder) return &a->fields.items[i];
    return NULL;
}

int XDW_GetAnnotationCustomAttributeNumber(int hAnnotation, void *reserved)
{
    xnode *a = node_by_handle(hAnnotation, KIND_ANNOT);
    if (!a) return XDW_E_INVALIDARG;
    int n = 0;
    while (custom_at(a, n + 1)) n++;
    return n;
}

int XDW_GetAnnotationCustomAttributeByName(int hAnnotation, const wchar16 *lpwszAttributeName, int *pnAttributeType, void *pAttributeValue, int nDataSize, void *reserved)
{
    xnode *a = node_by_handle(hAnnotation, KIND_ANNOT);
    if (!a || !lpwszAttributeName) return XDW_E_INVALIDARG;
    char *name = custom_name(lpwszAttributeName);
    xprop *p = props_find(&a->fields, name);
    free(name);
    if (!p) return XDW_E_INFO_NOT_FOUND;
    if (pnAttributeType) *pnAttributeType = p->type;
    return value_out(p, pAttributeValue, nDataSize, 1);
}

/* the name buffer holds 512 characters (XDW_GetAnnotationCustomAttributeByOrder in the wrapper) */
int XDW_GetAnnotationCustomAttributeByOrder(int hAnnotation, int nOrder, wchar16 *lpwszAttributeName, int *pnAttributeType, void *pAttributeValue, int nDataSize, void *reserved)
{
    xprop *p = custom_at(node_by_handle(hAnnotation, KIND_ANNOT), nOrder);
    if (!p) return XDW_E_INVALIDARG;
    if (lpwszAttributeName) utf8_to_utf16(p->name + strlen(CUSTOM_PREFIX), lpwszAttributeName, 512);
    if (pnAttributeType) *pnAttributeType = p->type;
    return value_out(p, pAttributeValue, nDataSize, 1);
}

/* a NULL value removes the attribute */
int XDW_SetAnnotationCustomAttribute(int hDocument, int hAnnotation, const wchar16 *lpwszAttributeName, int nAttributeType, const void *pAttributeValue, void *reserved)
{
    xnode *a = annotation_in(hDocument, hAnnotation);
    if (!a || !lpwszAttributeName || !*lpwszAttributeName) return XDW_E_INVALIDARG;
    char *name = custom_name(lpwszAttributeName);
    xprop *old = props_find(&a->fields, name);
    int result = !pAttributeValue && old ? (props_remove(&a->fields, name), XDW_OK)
               : value_in(&a->fields, name, nAttributeType, pAttributeValue, 1);
    free(name);
    return result;
}

/* ---- page forms ---- */

static xnode *page_form(xnode *doc, int nPageForm, int create)
{
    if (!doc || nPageForm < 0 || nPageForm > 4) return NULL;
    for (int i = 0; i < doc->nkids; i++)
        if (doc->kids[i]->kind == KIND_PAGEFORM && field_int(doc->kids[i], "form", -1) == nPageForm) return doc->kids[i];
    if (!create) return NULL;
    xnode *form = node_new(KIND_PAGEFORM, doc);
    field_set(form, "form", nPageForm);
    field_set(form, "applied", 0);
    node_add(doc, form, -1);
    return form;
}

int XDW_GetPageFormAttribute(int hDocument, int nPageForm, const char *lpszAttributeName, void *pAttributeValue, int nDataSize, void *reserved)
{
    xnode *doc = root_of(hDocument);
    if (!doc || nPageForm < 0 || nPageForm > 4 || !lpszAttributeName) return XDW_E_INVALIDARG;
    xnode *form = page_form(doc, nPageForm, 0);
    xprop *p = form ? props_find(&form->attrs, lpszAttributeName) : NULL;
    return p ? value_out(p, pAttributeValue, nDataSize, 0) : XDW_E_INFO_NOT_FOUND;
}

/* INT values are 4 bytes; every other type arrives as a string (UTF-8) */
int XDW_SetPageFormAttribute(int hDocument, int nPageForm, const char *lpszAttributeName, int nAttributeType, const void *pAttributeValue, int nReserved, void *reserved)
{
    xnode *form = page_form(root_of(hDocument), nPageForm, 1);
    if (!form || !lpszAttributeName || !*lpszAttributeName || !pAttributeValue) return XDW_E_INVALIDARG;
    if (nAttributeType != ATYPE_INT) nAttributeType = ATYPE_STRING;
    return value_in(&form->attrs, lpszAttributeName, nAttributeType, pAttributeValue, 0);
}

/* nOtherPageForm: XDW_PAGEFORM_STAY (0) keeps applied page forms that have no attributes any
   more, XDW_PAGEFORM_REMOVE (1) drops them; the page forms that have attributes become applied */
int XDW_UpdatePageForm(int hDocument, int nOtherPageForm, void *reserved)
{
    xnode *doc = root_of(hDocument);
    if (!doc || nOtherPageForm < 0 || nOtherPageForm > 1) return XDW_E_INVALIDARG;
    for (int i = doc->nkids - 1; i >= 0; i--) {
        xnode *form = doc->kids[i];
        if (form->kind != KIND_PAGEFORM) continue;
        if (form->attrs.count > 0) field_set(form, "applied", 1);
        else if (nOtherPageForm == 1) {
            detach(form);
            node_free(form);
        }
    }
    return XDW_OK;
}

/* removes the applied page forms (with XDW_PAGEFORM_REMOVE also the ones not applied yet) */
int XDW_RemovePageForm(int hDocument, int nOtherPageForm, void *reserved)
{
    xnode *doc = root_of(hDocument);
    if (!doc || nOtherPageForm < 0 || nOtherPageForm > 1) return XDW_E_INVALIDARG;
    for (int i = doc->nkids - 1; i >= 0; i--) {
        xnode *form = doc->kids[i];
        if (form->kind != KIND_PAGEFORM || (!field_int(form, "applied", 0) && nOtherPageForm == 0)) continue;
        detach(form);
        node_free(form);
    }
    return XDW_OK;
}
