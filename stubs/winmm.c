/* Stand-in for Windows' winmm.dll sound output (this machine has no sound device).
   Built into libwinmm.so beside the exe when the build is not on Windows; Mono finds it for
   DllImport("winmm.dll"). Every call succeeds; each buffer handed to waveOutWrite is marked done
   at once, so NAudio's WaveOutEvent thread goes on at its buffer pace, and its PCM is appended to
   the file that WINMM_STUB_OUT names (if set), so a run or a test can tell what sounded. */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>

typedef struct { char *lpData; uint32_t dwBufferLength, dwBytesRecorded; uintptr_t dwUser; uint32_t dwFlags, dwLoops; void *lpNext; uintptr_t reserved; } WAVEHDR;
#define WHDR_DONE 1
#define WHDR_INQUEUE 16

typedef struct { uint64_t written; } DEV;

int waveOutOpen(void **h, uintptr_t id, void *fmt, uintptr_t cb, uintptr_t inst, uint32_t flags)
{
    DEV *d = calloc(1, sizeof(DEV));
    *h = d; (void)id; (void)fmt; (void)cb; (void)inst; (void)flags;
    return 0;
}
int waveOutPrepareHeader(void *h, WAVEHDR *hdr, uint32_t sz) { (void)h; (void)hdr; (void)sz; return 0; }
int waveOutUnprepareHeader(void *h, WAVEHDR *hdr, uint32_t sz) { (void)h; (void)hdr; (void)sz; return 0; }
int waveOutWrite(void *h, WAVEHDR *hdr, uint32_t sz)
{
    DEV *d = h; const char *path = getenv("WINMM_STUB_OUT");
    if (path && hdr->dwBufferLength) { FILE *f = fopen(path, "ab"); if (f) { fwrite(hdr->lpData, 1, hdr->dwBufferLength, f); fclose(f); } }
    d->written += hdr->dwBufferLength;
    hdr->dwFlags = (hdr->dwFlags | WHDR_DONE) & ~WHDR_INQUEUE; (void)sz;
    return 0;
}
int waveOutReset(void *h) { (void)h; return 0; }
int waveOutClose(void *h) { free(h); return 0; }
int waveOutPause(void *h) { (void)h; return 0; }
int waveOutRestart(void *h) { (void)h; return 0; }
int waveOutSetVolume(void *h, uint32_t v) { (void)h; (void)v; return 0; }
int waveOutGetVolume(void *h, uint32_t *v) { (void)h; if (v) *v = 0xFFFFFFFF; return 0; }
int waveOutGetPosition(void *h, void *mmt, uint32_t sz)
{
    /* MMTIME: wType then a union; NAudio asks for bytes (TIME_BYTES = 4). */
    DEV *d = h; uint32_t *t = mmt; (void)sz;
    if (t) { t[0] = 4; t[1] = (uint32_t)d->written; }
    return 0;
}
