/*
 * images.c: blank (white) page images of the DocuWorks stand-in (see xdwstub.h, xdwpages.h).
 * The stand-in is no renderer: every page image is white, of the page's size at the asked
 * resolution, written as a DIB (in GlobalAlloc memory), BMP, uncompressed TIFF, baseline JPEG
 * or a one-page PDF.
 */
#include "xdwpages.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

void *GlobalAlloc(int uFlags, int dwBytes);

static int stride(int width, int bits)
{
    return (width * bits + 31) / 32 * 4;
}

static void put16(unsigned char *p, unsigned v) { p[0] = (unsigned char)v; p[1] = (unsigned char)(v >> 8); }
static void put32(unsigned char *p, unsigned v) { put16(p, v & 0xFFFF); put16(p + 2, v >> 16); }

/* BITMAPINFOHEADER and palette (black to white); returns the header size */
static int dib_header(unsigned char *p, int width, int height, int dpi, int bits)
{
    int colors = bits <= 8 ? 1 << bits : 0;
    memset(p, 0, 40 + colors * 4);
    put32(p, 40);
    put32(p + 4, (unsigned)width);
    put32(p + 8, (unsigned)height);
    put16(p + 12, 1);
    put16(p + 14, (unsigned)bits);
    put32(p + 20, (unsigned)(stride(width, bits) * height));
    put32(p + 24, (unsigned)(dpi / 0.0254 + 0.5));
    put32(p + 28, (unsigned)(dpi / 0.0254 + 0.5));
    for (int i = 0; i < colors; i++) {
        unsigned char v = (unsigned char)(i * 255 / (colors - 1));
        p[40 + i * 4] = p[41 + i * 4] = p[42 + i * 4] = v;
    }
    return 40 + colors * 4;
}

void *dib_blank(int width, int height, int dpi, int bits)
{
    int head = 40 + (bits <= 8 ? 4 << bits : 0), size = stride(width, bits) * height;
    unsigned char *p = GlobalAlloc(0, head + size);
    if (!p) return NULL;
    dib_header(p, width, height, dpi, bits);
    memset(p + head, 0xFF, size);   /* white: the last palette entry, or 0xFFFFFF */
    return p;
}

static void put_rows(FILE *f, int rowbytes, int rows, int value)
{
    unsigned char *row = malloc(rowbytes > 0 ? rowbytes : 1);
    memset(row, value, rowbytes);
    for (int y = 0; y < rows; y++) fwrite(row, 1, rowbytes, f);
    free(row);
}

static void write_bmp(FILE *f, int width, int height, int dpi, int bits)
{
    unsigned char head[14 + 40 + 1024];
    int info = dib_header(head + 14, width, height, dpi, bits);
    head[0] = 'B';
    head[1] = 'M';
    put32(head + 2, (unsigned)(14 + info + stride(width, bits) * height));
    put32(head + 6, 0);
    put32(head + 10, (unsigned)(14 + info));
    fwrite(head, 1, 14 + info, f);
    put_rows(f, stride(width, bits), height, 0xFF);
}

/* little-endian TIFF, one uncompressed strip; 1 bit: WhiteIsZero, 8: gray, 24: RGB */
static void write_tiff(FILE *f, int width, int height, int dpi, int bits)
{
    static const unsigned short tags[] = { 256, 257, 258, 259, 262, 273, 277, 278, 279, 282, 283, 296 };
    int spp = bits == 24 ? 3 : 1, rowbytes = (width * bits + 7) / 8;
    unsigned values[] = { (unsigned)width, (unsigned)height, spp == 3 ? 158 : (unsigned)bits / spp, 1,
                          bits == 1 ? 0 : bits == 8 ? 1 : 2, 180, (unsigned)spp, (unsigned)height,
                          (unsigned)(rowbytes * height), 164, 172, 2 };
    unsigned char b[180];
    memset(b, 0, sizeof(b));
    memcpy(b, "II*\0", 4);
    put32(b + 4, 8);
    put16(b + 8, 12);
    for (int i = 0; i < 12; i++) {
        unsigned char *e = b + 10 + i * 12;
        int type = tags[i] == 282 || tags[i] == 283 ? 5 : (tags[i] == 256 || tags[i] == 257 || tags[i] == 273 || tags[i] == 278 || tags[i] == 279) ? 4 : 3;
        put16(e, tags[i]);
        put16(e + 2, (unsigned)type);
        put32(e + 4, tags[i] == 258 ? (unsigned)spp : 1);
        if (type == 3 && !(tags[i] == 258 && spp == 3)) put16(e + 8, values[i]);
        else put32(e + 8, values[i]);
    }
    put32(b + 154, 0);                 /* no next IFD */
    put16(b + 158, 8); put16(b + 160, 8); put16(b + 162, 8);
    put32(b + 164, (unsigned)dpi); put32(b + 168, 1);
    put32(b + 172, (unsigned)dpi); put32(b + 176, 1);
    fwrite(b, 1, sizeof(b), f);
    put_rows(f, rowbytes, height, bits == 1 ? 0x00 : 0xFF);
}

/* ---- baseline JPEG of a white image: every 8x8 block has DC 127 (quantizer 8) and no AC ---- */

typedef struct { FILE *f; unsigned acc; int n; } bitw;

static void bits_put(bitw *w, unsigned v, int count)
{
    while (count-- > 0) {
        w->acc = (w->acc << 1) | ((v >> count) & 1);
        if (++w->n == 8) {
            fputc((int)w->acc, w->f);
            if (w->acc == 0xFF) fputc(0, w->f);
            w->acc = 0;
            w->n = 0;
        }
    }
}

static void write_jpeg(FILE *f, int width, int height, int dpi, int bits)
{
    int nc = bits == 24 ? 3 : 1;
    unsigned char app0[] = { 0xFF, 0xD8, 0xFF, 0xE0, 0, 16, 'J', 'F', 'I', 'F', 0, 1, 1, 1, 0, 0, 0, 0, 0, 0 };
    app0[14] = app0[16] = (unsigned char)(dpi >> 8);
    app0[15] = app0[17] = (unsigned char)dpi;
    fwrite(app0, 1, sizeof(app0), f);
    unsigned char dqt[69] = { 0xFF, 0xDB, 0, 67, 0 };
    memset(dqt + 5, 8, 64);
    fwrite(dqt, 1, sizeof(dqt), f);
    unsigned char sof[19] = { 0xFF, 0xC0, 0, (unsigned char)(8 + 3 * nc), 8, (unsigned char)(height >> 8), (unsigned char)height,
                              (unsigned char)(width >> 8), (unsigned char)width, (unsigned char)nc };
    for (int c = 0; c < nc; c++) { sof[10 + c * 3] = (unsigned char)(c + 1); sof[11 + c * 3] = 0x11; sof[12 + c * 3] = 0; }
    fwrite(sof, 1, 10 + 3 * nc, f);
    /* DC table: category 0 -> 00, category 7 -> 01; AC table: end of block -> 0 */
    unsigned char dht[] = { 0xFF, 0xC4, 0, 0,
        0x00, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0x00, 0x07,
        0x10, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0x00 };
    dht[3] = sizeof(dht) - 2;
    fwrite(dht, 1, sizeof(dht), f);
    unsigned char sos[14] = { 0xFF, 0xDA, 0, (unsigned char)(6 + 2 * nc), (unsigned char)nc };
    for (int c = 0; c < nc; c++) { sos[5 + c * 2] = (unsigned char)(c + 1); sos[6 + c * 2] = 0; }
    sos[5 + nc * 2] = 0; sos[6 + nc * 2] = 63; sos[7 + nc * 2] = 0;
    fwrite(sos, 1, 8 + 2 * nc, f);
    bitw w = { f, 0, 0 };
    long blocks = (long)((width + 7) / 8) * ((height + 7) / 8);
    for (long i = 0; i < blocks; i++) {
        for (int c = 0; c < nc; c++) {
            if (i == 0 && c == 0) { bits_put(&w, 1, 2); bits_put(&w, 127, 7); }
            else bits_put(&w, 0, 2);
            bits_put(&w, 0, 1);
        }
    }
    if (w.n) bits_put(&w, 0xFF, 8 - w.n);
    fputc(0xFF, f);
    fputc(0xD9, f);
}

int image_blank(const char *path, int type, int width, int height, int dpi, int bits)
{
    if (!path) return XDW_E_INVALIDARG;
    if (type != IMAGE_DIB && type != IMAGE_TIFF && type != IMAGE_JPEG) return XDW_E_INVALIDARG;
    FILE *f = fopen(path, "wb");
    if (!f) return XDW_E_ACCESSDENIED;
    if (type == IMAGE_DIB) write_bmp(f, width, height, dpi, bits);
    else if (type == IMAGE_TIFF) write_tiff(f, width, height, dpi, bits);
    else write_jpeg(f, width, height, dpi, bits);
    return fclose(f) == 0 ? XDW_OK : XDW_E_WRITE_FAULT;
}

int pdf_blank(const char *path, int width, int height)
{
    FILE *f = path ? fopen(path, "wb") : NULL;
    if (!f) return XDW_E_ACCESSDENIED;
    long at[4];
    fputs("%PDF-1.4\n", f);
    at[1] = ftell(f);
    fputs("1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n", f);
    at[2] = ftell(f);
    fputs("2 0 obj\n<< /Type /Pages /Kids [3 0 R] /Count 1 >>\nendobj\n", f);
    at[3] = ftell(f);
    fprintf(f, "3 0 obj\n<< /Type /Page /Parent 2 0 R /MediaBox [0 0 %.2f %.2f] >>\nendobj\n", width * 72 / 2540.0, height * 72 / 2540.0);
    long xref = ftell(f);
    fputs("xref\n0 4\n0000000000 65535 f \n", f);
    for (int i = 1; i < 4; i++) fprintf(f, "%010ld 00000 n \n", at[i]);
    fprintf(f, "trailer\n<< /Size 4 /Root 1 0 R >>\nstartxref\n%ld\n%%%%EOF\n", xref);
    return fclose(f) == 0 ? XDW_OK : XDW_E_WRITE_FAULT;
}
