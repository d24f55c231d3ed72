/* Stand-in for the native software player TorbetorSoftwarePlayerCApi.dll (a renderer, not to be had
 * here), with the functions that MMEPlayerWrapper and NordeNia import. It decodes and shows nothing:
 * it keeps the state the wrappers read back (opened file, position, play state, limits, clip in/out,
 * cues, playlist, configuration) and calls back the delegates they register.
 *
 * Media model: any existing file opens as a PAL (25 fps) media whose length is one frame per KiB of
 * the file (at least one frame) and whose time of day starts at the file's modification time; the
 * user timecode equals the time of day. A 64-bit timecode (TC64) is the global TimeCode's packing:
 * units (599400 per second) in bits 0..51, the TC type in bits 60..61, the standard in bits 62..63.
 * A legacy timecode is the field number since midnight. Playing moves the position on a thread, one
 * frame per 40 ms times the speed. Each frame moved to (by play, a go-to or the open) calls the
 * timecode callback, then the video callback with a blank frame of the media's size (720x576, 4 bytes
 * a pixel) and no audio levels.
 * Configuration starts from the key=value lines of MMEPlayerDll.ini beside this library; a call with
 * no player (a null handle) reads those values.
 * Transcode hands the bytes of the file for the requested fields to the "ByteWriterCallback1://0x..."
 * target given at InitTranscodeW, one frame (1 KiB) per call. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define ERR_OK 0
#define ERR_FAILED_TO_OPEN 0x005AB002
#define ERR_INVALID_TIMECODE 0x005AB003
#define ERR_NOT_AVAILABLE 0x005AB007
#define ERR_INVALID_ARGUMENT 0x005AB008

enum { STATE_STOP, STATE_PLAY, STATE_FASTFORWARD, STATE_FASTREWIND, STATE_STEP, STATE_PLAYREVERSE };
enum { TC_USR, TC_TOD, TC_LEGACY, TC_OFFSET };
enum { TC_CURRENT, TC_FIRST, TC_LAST, TC_DURATION, TC_FINAL_OUT };

#define UNITS_PER_FIELD 11988ULL /* PAL */
#define UNITS_PER_FRAME (2 * UNITS_PER_FIELD)
#define UNITS_PER_SEC 599400.0
#define UNITS_MASK 0x000FFFFFFFFFFFFFULL
#define VIDEO_SYS_PAL 3
#define NO_TC UINT64_MAX
#define MAX_ITEMS 64
#define BYTES_PER_FRAME 1024
#define FRAME_WIDTH 720
#define FRAME_HEIGHT 576

typedef void (*VideoChangedCb)(void *, void *, uint16_t, uint16_t, uint32_t, uint32_t, void *, int32_t);
typedef void (*TimeCodeChangedCb)(void *, uint64_t, uint64_t, uint32_t);
typedef void (*StateChangedCb)(void *, uint32_t);
typedef void (*Tc64Cb)(void *, uint64_t);
typedef void (*LimitsChangedCb)(void *, uint64_t, uint64_t);
typedef void (*MediaLimitsChangedCb)(void *, uint64_t, uint64_t, int32_t);
typedef void (*CueChangedCb)(void *);
typedef void (*MouseClickedCb)(void *, uint32_t, uint32_t, uint32_t);
typedef void (*MouseMovedCb)(void *, uint32_t, uint32_t);
typedef void (*PlaylistElementChangedCb)(void *, const char *, const char *, const char *);
typedef int32_t (*ByteWriterCb)(void *, int32_t, int32_t, int32_t, void *, int32_t, uint64_t);

typedef struct { char key[128]; char value[1024]; } ConfigItem;
typedef struct { char guid[64]; uint8_t desc[256]; } PlaylistElement;

typedef struct Player {
    pthread_mutex_t lock;
    pthread_t thread;
    int running;
    struct Player *multi;
    struct Player *attached[MAX_ITEMS];
    int nbAttached;
    struct Player *audioPlayer;
    char path[4096];
    int open;
    uint64_t in, outExcl, cur;        /* units, time of day */
    uint64_t limIn, limOutExcl;       /* units */
    uint64_t clipIn, clipOut;         /* units or NO_TC */
    uint64_t cues[MAX_ITEMS];
    int nbCues;
    uint64_t anchor;
    uint32_t offsetTc;
    uint32_t state;
    double speed;
    uint32_t tcKind;
    int gain;
    int smEnable;
    uint32_t aspectRatio;
    uint32_t xtPriority;
    int freezeCounter;
    char vuConfig[256];
    char audioOutConfig[256];
    ConfigItem config[MAX_ITEMS];
    int nbConfig;
    PlaylistElement playlist[MAX_ITEMS];
    int nbElements;
    int currentElement;
    char transcodePath[4096];
    uint64_t transcodeIn;             /* units */
    char transcodeTargets[8][512];
    int nbTranscodeTargets;
    VideoChangedCb videoChanged;
    TimeCodeChangedCb timeCodeChanged;
    StateChangedCb stateChanged;
    Tc64Cb clipInChanged, clipOutChanged, snapshotDone;
    LimitsChangedCb limitsChanged;
    MediaLimitsChangedCb mediaLimitsChanged;
    CueChangedCb cueChanged;
    MouseClickedCb mouseClicked;
    MouseMovedCb mouseMoved;
    PlaylistElementChangedCb playlistElementChanged;
} Player;

/* ---- timecodes ---- */

static uint64_t tc64(uint64_t units, uint32_t kind)
{
    if (units == NO_TC) return NO_TC;
    if (kind == TC_LEGACY) return units / UNITS_PER_FIELD;
    return (units & UNITS_MASK) | ((uint64_t)2 << 60); /* PAL standard (0), analog LTC type (2) */
}

static uint64_t units_of(uint64_t tc, uint32_t kind)
{
    if (kind == TC_LEGACY) return tc * UNITS_PER_FIELD;
    return tc & UNITS_MASK;
}

static uint64_t frame_floor(uint64_t units) { return units - units % UNITS_PER_FRAME; }

/* ---- configuration ---- */

static void set_config(Player *p, const char *name, const char *value)
{
    int i;
    for (i = 0; i < p->nbConfig; i++)
        if (strcmp(p->config[i].key, name) == 0) break;
    if (i == p->nbConfig) {
        if (p->nbConfig == MAX_ITEMS) return;
        p->nbConfig++;
        snprintf(p->config[i].key, sizeof p->config[i].key, "%s", name);
    }
    snprintf(p->config[i].value, sizeof p->config[i].value, "%s", value);
}

static Player iniConfig; /* only its config is used, read anew at each use */
static pthread_mutex_t iniLock = PTHREAD_MUTEX_INITIALIZER;

static void read_ini(void)
{
    Player *p = &iniConfig;
    p->nbConfig = 0;
    Dl_info info;
    char path[4096], line[1200];
    if (!dladdr((void *)read_ini, &info) || !info.dli_fname) return;
    snprintf(path, sizeof path, "%s", info.dli_fname);
    char *slash = strrchr(path, '/');
    snprintf(slash ? slash + 1 : path, sizeof path - (slash ? (size_t)(slash + 1 - path) : 0), "MMEPlayerDll.ini");
    FILE *f = fopen(path, "r");
    if (!f) return;
    while (fgets(line, sizeof line, f)) {
        char *eq = strchr(line, '=');
        if (!eq || line[0] == ';' || line[0] == '[') continue;
        *eq = 0;
        line[strcspn(line, " \t")] = 0;
        eq[1 + strcspn(eq + 1, "\r\n")] = 0;
        set_config(p, line, eq + 1);
    }
    fclose(f);
}

/* ---- notifications (called without the lock held) ---- */

static uint8_t blankFrame[FRAME_WIDTH * FRAME_HEIGHT * 4];
static float noLevels[1]; /* an empty list, but a valid pointer the wrapper can copy from */

static void fire_timecode(Player *p)
{
    if (p->timeCodeChanged)
        p->timeCodeChanged(p, tc64(p->cur, TC_TOD), tc64(p->cur, TC_USR), (uint32_t)tc64(p->cur, TC_LEGACY));
    if (p->videoChanged) p->videoChanged(p, blankFrame, FRAME_WIDTH, FRAME_HEIGHT, 0, 0, noLevels, 0);
}

static void fire_state(Player *p)
{
    if (p->stateChanged) p->stateChanged(p, p->state);
}

static void *play_loop(void *arg)
{
    Player *p = arg;
    while (p->running) {
        struct timespec ts = { 0, 40 * 1000 * 1000 };
        nanosleep(&ts, NULL);
        pthread_mutex_lock(&p->lock);
        int moved = 0, stopped = 0;
        if (p->open && (p->state == STATE_PLAY || p->state == STATE_PLAYREVERSE ||
                        p->state == STATE_FASTFORWARD || p->state == STATE_FASTREWIND)) {
            int64_t step = (int64_t)(p->speed * UNITS_PER_FRAME);
            if (p->state == STATE_PLAYREVERSE || p->state == STATE_FASTREWIND) step = -step;
            int64_t next = (int64_t)p->cur + step;
            int64_t last = (int64_t)p->limOutExcl - (int64_t)UNITS_PER_FRAME;
            if (next <= (int64_t)p->limIn) { next = p->limIn; stopped = step < 0; }
            if (next >= last) { next = last; stopped = step > 0; }
            p->cur = frame_floor((uint64_t)next);
            moved = 1;
            if (stopped) { p->state = STATE_STOP; p->speed = 0; }
        }
        pthread_mutex_unlock(&p->lock);
        if (moved) fire_timecode(p);
        if (stopped) fire_state(p);
    }
    return NULL;
}

static uint32_t set_state(Player *p, uint32_t state, double speed)
{
    if (!p || !p->open) return ERR_NOT_AVAILABLE;
    pthread_mutex_lock(&p->lock);
    p->state = state;
    p->speed = speed;
    pthread_mutex_unlock(&p->lock);
    fire_state(p);
    return ERR_OK;
}

static uint32_t go_to(Player *p, uint64_t units)
{
    if (!p || !p->open) return ERR_NOT_AVAILABLE;
    if (units < p->in || units >= p->outExcl) return ERR_INVALID_TIMECODE;
    pthread_mutex_lock(&p->lock);
    p->cur = frame_floor(units);
    pthread_mutex_unlock(&p->lock);
    fire_timecode(p);
    return ERR_OK;
}

/* ---- life cycle ---- */

static Player *new_player(void)
{
    Player *p = calloc(1, sizeof(Player));
    pthread_mutex_init(&p->lock, NULL);
    p->clipIn = p->clipOut = NO_TC;
    p->currentElement = -1;
    /* output on the first two channels until SetAudioOutputChannelConfig says otherwise */
    snprintf(p->audioOutConfig, sizeof p->audioOutConfig, "%s", "--audio_stereo_0_1");
    pthread_mutex_lock(&iniLock);
    read_ini();
    memcpy(p->config, iniConfig.config, sizeof p->config);
    p->nbConfig = iniConfig.nbConfig;
    pthread_mutex_unlock(&iniLock);
    p->running = 1;
    pthread_create(&p->thread, NULL, play_loop, p);
    return p;
}

void *CreateMultiPlayer(const char *logfilename) { (void)logfilename; return new_player(); }

void *CreatePlayer(void *multi, const char *logfilename, int attach)
{
    Player *p = new_player();
    (void)logfilename;
    if (multi && attach) {
        Player *m = multi;
        p->multi = m;
        if (m->nbAttached < MAX_ITEMS) m->attached[m->nbAttached++] = p;
    }
    return p;
}

void *PrintToLog(void *p, const char *text) { (void)text; return p; }

void Close(Player *p)
{
    if (!p) return;
    pthread_mutex_lock(&p->lock);
    p->open = 0;
    p->state = STATE_STOP;
    p->path[0] = 0;
    pthread_mutex_unlock(&p->lock);
}

void SelfDelete(Player *p)
{
    if (!p) return;
    p->running = 0;
    pthread_join(p->thread, NULL);
    pthread_mutex_destroy(&p->lock);
    free(p);
}

uint32_t AttachPlayer(Player *m, Player *s)
{
    if (!m || !s || m->nbAttached == MAX_ITEMS) return ERR_INVALID_ARGUMENT;
    for (int i = 0; i < m->nbAttached; i++) if (m->attached[i] == s) return ERR_OK;
    m->attached[m->nbAttached++] = s;
    s->multi = m;
    return ERR_OK;
}

uint32_t DetachPlayer(Player *m, Player *s)
{
    if (!m) return ERR_INVALID_ARGUMENT;
    for (int i = 0; i < m->nbAttached; i++)
        if (m->attached[i] == s) {
            m->attached[i] = m->attached[--m->nbAttached];
            s->multi = NULL;
            if (m->audioPlayer == s) m->audioPlayer = NULL;
            return ERR_OK;
        }
    return ERR_INVALID_ARGUMENT;
}

int IsPlayerAttached(Player *m, Player *s)
{
    for (int i = 0; m && i < m->nbAttached; i++) if (m->attached[i] == s) return 1;
    return 0;
}

uint32_t GetLastPlayerError(Player *m, Player *s) { (void)m; return s && s->open ? ERR_OK : ERR_NOT_AVAILABLE; }
uint32_t GetNbAttachedPlayers(Player *m) { return m ? (uint32_t)m->nbAttached : 0; }

uint32_t GetAttachedPlayerList(Player *m, void **singles, uint32_t nbItems)
{
    uint32_t n = 0;
    for (; m && n < nbItems && n < (uint32_t)m->nbAttached; n++) singles[n] = m->attached[n];
    return n;
}

uint32_t EnableAudioPlayer(Player *m, Player *s) { if (!m) return ERR_INVALID_ARGUMENT; m->audioPlayer = s; return ERR_OK; }
int IsAudioPlayerEnabled(Player *m, Player *s) { return m && m->audioPlayer == s; }

/* ---- open ---- */

static void to_utf8(const uint16_t *w, char *out, size_t size)
{
    size_t n = 0;
    for (; w && *w && n + 4 < size; w++) {
        uint32_t c = *w;
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = (char)(0xC0 | c >> 6); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else { out[n++] = (char)(0xE0 | c >> 12); out[n++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[n] = 0;
}

/* The media model: path (UTF-16, '\\' taken as '/') to its time-of-day range, in units. */
static int media_range(const uint16_t *wpath, char *path, size_t size, uint64_t *in, uint64_t *outExcl)
{
    struct stat st;
    struct tm tm;
    to_utf8(wpath, path, size);
    for (char *c = path; *c; c++) if (*c == '\\') *c = '/';
    if (stat(path, &st) != 0 || !S_ISREG(st.st_mode)) return 0;
    localtime_r(&st.st_mtime, &tm);
    uint64_t frames = (uint64_t)st.st_size / BYTES_PER_FRAME;
    if (frames == 0) frames = 1;
    *in = (uint64_t)(tm.tm_hour * 3600 + tm.tm_min * 60 + tm.tm_sec) * 599400ULL;
    *outExcl = *in + frames * UNITS_PER_FRAME;
    return 1;
}

static uint32_t open_media(Player *p, const uint16_t *wpath)
{
    char path[4096];
    uint64_t in, outExcl;
    if (!p) return ERR_INVALID_ARGUMENT;
    if (!media_range(wpath, path, sizeof path, &in, &outExcl)) return ERR_FAILED_TO_OPEN;
    pthread_mutex_lock(&p->lock);
    snprintf(p->path, sizeof p->path, "%s", path);
    p->in = in;
    p->outExcl = outExcl;
    p->limIn = p->in;
    p->limOutExcl = p->outExcl;
    p->cur = p->in;
    p->clipIn = p->clipOut = NO_TC;
    p->nbCues = 0;
    p->state = STATE_STOP;
    p->speed = 0;
    p->open = 1;
    pthread_mutex_unlock(&p->lock);
    if (p->mediaLimitsChanged) p->mediaLimitsChanged(p, tc64(p->in, TC_TOD), tc64(p->outExcl, TC_TOD), 0);
    if (p->limitsChanged) p->limitsChanged(p, tc64(p->limIn, TC_TOD), tc64(p->limOutExcl, TC_TOD));
    fire_state(p);
    fire_timecode(p);
    return ERR_OK;
}

uint32_t OpenW(Player *p, const uint16_t *path) { return open_media(p, path); }

uint32_t OpenAtTCW(Player *p, const uint16_t *path, uint64_t tc, uint32_t tcKind)
{
    uint32_t r = open_media(p, path);
    if (r == ERR_OK && tc != NO_TC) go_to(p, units_of(tc, tcKind));
    return r;
}

uint32_t OpenAtEndW(Player *p, const uint16_t *path, int play)
{
    uint32_t r = open_media(p, path);
    if (r == ERR_OK) {
        go_to(p, p->outExcl - UNITS_PER_FRAME);
        if (play) set_state(p, STATE_PLAY, 1.0);
    }
    return r;
}

uint32_t MultiOpenW(Player *m, uint32_t nbOpen, Player **singles, const uint16_t **paths)
{
    uint32_t r = ERR_OK;
    (void)m;
    for (uint32_t i = 0; i < nbOpen; i++) if (open_media(singles[i], paths[i]) != ERR_OK) r = ERR_FAILED_TO_OPEN;
    return r;
}

uint32_t MultiOpenAtTCW(Player *m, uint32_t nbOpen, Player **singles, const uint16_t **paths, uint64_t *tc, uint32_t *tcKind)
{
    uint32_t r = ERR_OK;
    (void)m;
    for (uint32_t i = 0; i < nbOpen; i++)
        if (OpenAtTCW(singles[i], paths[i], tc[i], tcKind[i]) != ERR_OK) r = ERR_FAILED_TO_OPEN;
    return r;
}

int GetIsOpen(Player *p) { return p && p->open; }
void *GetVideoView(Player *p) { (void)p; return NULL; }

/* ---- transport ---- */

uint32_t Play(Player *p) { return set_state(p, STATE_PLAY, 1.0); }
uint32_t ReversePlay(Player *p) { return set_state(p, STATE_PLAYREVERSE, 1.0); }
uint32_t Pause(Player *p) { return set_state(p, STATE_STOP, 0); }
uint32_t FastForward(Player *p, float speed) { return set_state(p, STATE_FASTFORWARD, speed); }
uint32_t FastRewind(Player *p, float speed) { return set_state(p, STATE_FASTREWIND, speed); }

static uint32_t step(Player *p, int64_t frames)
{
    if (!p || !p->open) return ERR_NOT_AVAILABLE;
    int64_t next = (int64_t)p->cur + frames * (int64_t)UNITS_PER_FRAME;
    if (next < (int64_t)p->limIn) next = p->limIn;
    if (next > (int64_t)(p->limOutExcl - UNITS_PER_FRAME)) next = p->limOutExcl - UNITS_PER_FRAME;
    p->state = STATE_STEP;
    p->speed = 0;
    fire_state(p);
    return go_to(p, (uint64_t)next);
}

uint32_t NextFrame(Player *p, uint32_t n) { return step(p, n); }
uint32_t PreviousFrame(Player *p, uint32_t n) { return step(p, -(int64_t)n); }
uint32_t GotoTimeCode(Player *p, uint64_t tc, uint32_t tcKind) { return go_to(p, units_of(tc, tcKind)); }
uint32_t FetchtoTimeCode(Player *p, uint64_t tc, uint32_t tcKind) { return go_to(p, units_of(tc, tcKind)); }
uint32_t GotoStart(Player *p) { return p && p->open ? go_to(p, p->limIn) : ERR_NOT_AVAILABLE; }
uint32_t GotoEnd(Player *p) { return p && p->open ? go_to(p, p->limOutExcl - UNITS_PER_FRAME) : ERR_NOT_AVAILABLE; }

uint32_t GoToRemainingTime(Player *p, uint64_t nbField)
{
    if (!p || !p->open) return ERR_NOT_AVAILABLE;
    uint64_t back = nbField * UNITS_PER_FIELD;
    return go_to(p, back >= p->limOutExcl - p->limIn ? p->limIn : p->limOutExcl - back);
}

uint32_t GetState(Player *p) { return p ? p->state : STATE_STOP; }
uint32_t GetVideoSystem(Player *p) { (void)p; return VIDEO_SYS_PAL; }
uint32_t SetTimeCodeKind(Player *p, uint32_t kind) { if (p) p->tcKind = kind; return ERR_OK; }
uint32_t GetTimeCodeKind(Player *p) { return p ? p->tcKind : TC_USR; }
uint32_t GetPlayerType(Player *p) { (void)p; return 0; }
void SetSMEnable(Player *p, int enable) { if (p) p->smEnable = enable; }
int GetSMEnable(Player *p) { return p && p->smEnable; }
void SetGain(Player *p, int gainDb) { if (p) p->gain = gainDb; }
int GetGain(Player *p) { return p ? p->gain : 0; }
double GetDisplayFrameRate(Player *p) { return p && p->state != STATE_STOP && p->state != STATE_STEP ? 25.0 * p->speed : 0.0; }
int GetCounter(Player *p, uint32_t counterType) { (void)counterType; return p ? p->freezeCounter : 0; }
void ResetFreezeFrameCounter(Player *p) { if (p) p->freezeCounter = 0; }
uint32_t GetVideoAspectRatio(Player *p) { return p ? p->aspectRatio : 0; }
void SetVideoAspectRatio(Player *p, uint32_t ratio) { if (p) p->aspectRatio = ratio; }
void SetXTPriority(Player *p, uint32_t priority) { if (p) p->xtPriority = priority; }

uint64_t GetTimeCode(Player *p, uint32_t tcPos, uint32_t tcKind)
{
    if (!p || !p->open) return NO_TC;
    if (tcKind == TC_OFFSET) return p->offsetTc;
    switch (tcPos) {
    case TC_CURRENT: return tc64(p->cur, tcKind);
    case TC_FIRST: return tc64(p->in, tcKind);
    case TC_LAST: return tc64(p->outExcl - UNITS_PER_FRAME, tcKind);
    case TC_DURATION: return tc64(p->outExcl - p->in, tcKind);
    case TC_FINAL_OUT: return tc64(p->outExcl, tcKind);
    }
    return NO_TC;
}

/* ---- conversions ---- */

double ConvertTC2ms(Player *p, uint64_t tc, uint32_t sys, uint32_t tcKind)
{
    (void)p; (void)sys;
    return units_of(tc, tcKind) / (UNITS_PER_SEC / 1000.0);
}

uint64_t Convertms2TC(Player *p, double ms, uint32_t sys, uint32_t tcKind)
{
    (void)p; (void)sys;
    return tc64((uint64_t)(ms * (UNITS_PER_SEC / 1000.0) + 0.5), tcKind);
}

uint64_t ConvertTrainFieldNumberToTc64(Player *p, uint32_t tc, uint32_t sys, uint32_t tcKind)
{
    (void)p; (void)sys;
    return tc64(tc * UNITS_PER_FIELD, tcKind);
}

uint32_t From_UINT64_ToLegacyTc(Player *p, uint64_t tc, uint32_t tcKind)
{
    (void)p;
    return (uint32_t)tc64(units_of(tc, tcKind), TC_LEGACY);
}

void From_UINT64_To_String(Player *p, uint64_t tc, char *str, int size)
{
    (void)p;
    uint64_t fields = (tc & UNITS_MASK) / UNITS_PER_FIELD;
    snprintf(str, (size_t)size, "%02u:%02u:%02u:%02u", (unsigned)(fields / 180000 % 24), (unsigned)(fields / 3000 % 60),
             (unsigned)(fields / 50 % 60), (unsigned)(fields / 2 % 25));
}

typedef struct {
    uint8_t std, type, day, month;
    uint16_t year;
    uint8_t hour, minute, second, frame, parity;
} TimecodeStruct;

uint32_t From_UINT64_ToTimecodeStruct(Player *p, uint64_t tc, TimecodeStruct *s)
{
    (void)p;
    uint64_t fields = (tc & UNITS_MASK) / UNITS_PER_FIELD;
    memset(s, 0, sizeof *s);
    s->std = (uint8_t)(tc >> 62);
    s->type = (uint8_t)((tc >> 60) & 3);
    s->hour = (uint8_t)(fields / 180000 % 24);
    s->minute = (uint8_t)(fields / 3000 % 60);
    s->second = (uint8_t)(fields / 50 % 60);
    s->frame = (uint8_t)(fields / 2 % 25);
    s->parity = (uint8_t)(fields % 2);
    return ERR_OK;
}

uint64_t From_TimecodeStruct_ToUINT64(Player *p, const TimecodeStruct *s)
{
    (void)p;
    uint64_t fields = ((uint64_t)s->hour * 3600 + s->minute * 60 + s->second) * 50 + s->frame * 2 + s->parity;
    return (fields * UNITS_PER_FIELD) | ((uint64_t)(s->type & 3) << 60) | ((uint64_t)s->std << 62);
}

/* ---- limits, offset, anchor ---- */

uint32_t SetLimits(Player *p, uint64_t tcin, uint64_t tcoutExcl, uint32_t tcKind)
{
    if (!p || !p->open) return ERR_NOT_AVAILABLE;
    uint64_t in = units_of(tcin, tcKind), out = units_of(tcoutExcl, tcKind);
    if (in >= out || in < p->in || out > p->outExcl) return ERR_INVALID_TIMECODE;
    p->limIn = in;
    p->limOutExcl = out;
    if (p->limitsChanged) p->limitsChanged(p, tc64(in, TC_TOD), tc64(out, TC_TOD));
    return ERR_OK;
}

uint32_t GetLimits(Player *p, uint64_t *tcin, uint64_t *tcoutExcl, uint32_t tcKind)
{
    if (!p || !p->open) return ERR_NOT_AVAILABLE;
    *tcin = tc64(p->limIn, tcKind);
    *tcoutExcl = tc64(p->limOutExcl, tcKind);
    return ERR_OK;
}

void SetOffsetTC(Player *p, uint32_t tc) { if (p) p->offsetTc = tc; }
int GetOffsetTC(Player *p) { return p ? (int)p->offsetTc : 0; }
void SetAnchorPoint(Player *p, uint64_t tc, uint32_t tcKind) { if (p) p->anchor = units_of(tc, tcKind); }
uint64_t GetAnchorPoint(Player *p, uint32_t tcKind) { return p ? tc64(p->anchor, tcKind) : NO_TC; }

/* ---- cues and clip ---- */

uint32_t Cue_Insert(Player *p, uint64_t tc, uint32_t tcKind)
{
    if (!p || p->nbCues == MAX_ITEMS) return ERR_NOT_AVAILABLE;
    p->cues[p->nbCues++] = frame_floor(units_of(tc, tcKind));
    if (p->cueChanged) p->cueChanged(p);
    return ERR_OK;
}

uint32_t Cue_Remove(Player *p, uint64_t tc, uint32_t tcKind)
{
    uint64_t u = frame_floor(units_of(tc, tcKind));
    for (int i = 0; p && i < p->nbCues; i++)
        if (p->cues[i] == u) {
            p->cues[i] = p->cues[--p->nbCues];
            if (p->cueChanged) p->cueChanged(p);
            return ERR_OK;
        }
    return ERR_INVALID_TIMECODE;
}

static uint32_t goto_cue(Player *p, int next)
{
    int best = -1;
    for (int i = 0; p && i < p->nbCues; i++) {
        if (next ? p->cues[i] <= p->cur : p->cues[i] >= p->cur) continue;
        if (best < 0 || (next ? p->cues[i] < p->cues[best] : p->cues[i] > p->cues[best])) best = i;
    }
    return best < 0 ? ERR_INVALID_TIMECODE : go_to(p, p->cues[best]);
}

uint32_t Cue_GotoNext(Player *p) { return goto_cue(p, 1); }
uint32_t Cue_GotoPrevious(Player *p) { return goto_cue(p, 0); }

uint32_t Clip_SetIn(Player *p, uint64_t tc, uint32_t tcKind)
{
    if (!p || !p->open) return ERR_NOT_AVAILABLE;
    p->clipIn = frame_floor(units_of(tc, tcKind));
    if (p->clipInChanged) p->clipInChanged(p, tc64(p->clipIn, TC_TOD));
    return ERR_OK;
}

uint32_t Clip_SetOut(Player *p, uint64_t tc, uint32_t tcKind)
{
    if (!p || !p->open) return ERR_NOT_AVAILABLE;
    p->clipOut = frame_floor(units_of(tc, tcKind));
    if (p->clipOutChanged) p->clipOutChanged(p, tc64(p->clipOut, TC_TOD));
    return ERR_OK;
}

void Clip_ClearIn(Player *p) { if (p) { p->clipIn = NO_TC; if (p->clipInChanged) p->clipInChanged(p, NO_TC); } }
void Clip_ClearOut(Player *p) { if (p) { p->clipOut = NO_TC; if (p->clipOutChanged) p->clipOutChanged(p, NO_TC); } }
uint64_t Clip_GetIn(Player *p, uint32_t tcKind) { return p ? tc64(p->clipIn, tcKind) : NO_TC; }
uint64_t Clip_GetOut(Player *p, uint32_t tcKind) { return p ? tc64(p->clipOut, tcKind) : NO_TC; }

/* ---- configuration and status ---- */

int SetConfig(Player *p, const char *name, const char *value)
{
    if (!p || !name || !value) return 0;
    set_config(p, name, value);
    return 1;
}

int GetConfig(Player *p, const char *name, char *value, int size)
{
    if (size > 0) value[0] = 0;
    int found = 0;
    Player *from = p;
    if (!p) { pthread_mutex_lock(&iniLock); read_ini(); from = &iniConfig; }
    for (int i = 0; name && i < from->nbConfig && !found; i++)
        if (strcmp(from->config[i].key, name) == 0) {
            snprintf(value, (size_t)size, "%s", from->config[i].value);
            found = 1;
        }
    if (!p) pthread_mutex_unlock(&iniLock);
    return found;
}

void GetPlayerVersion(Player *p, char *version, int size) { (void)p; snprintf(version, (size_t)size, "0.0.0.0 (stand-in)"); }

char *GetPlayerStatusStr(Player *p)
{
    char buf[4200];
    snprintf(buf, sizeof buf, "%s state=%u", p && p->open ? p->path : "(no media)", p ? p->state : 0);
    return strdup(buf); /* the marshaller frees it */
}

typedef struct {
    uint64_t playerState;
    uint64_t legacy[5]; /* media in, media out, current, clip in, clip out */
    uint64_t lsmOffsetTc;
    uint64_t user[5];
    uint64_t tod[5];
    uint64_t trackCurrent, trackIn, trackOutExcluded;
    void *player;
    uint64_t trainCapacity;
    double speed;
} StatusStruct;

static void fill_status(Player *p, StatusStruct *s)
{
    uint64_t v[5] = { p->in, p->outExcl - UNITS_PER_FRAME, p->cur, p->clipIn, p->clipOut };
    memset(s, 0, sizeof *s);
    s->playerState = p->state;
    s->lsmOffsetTc = p->offsetTc;
    for (int i = 0; i < 5; i++) { s->legacy[i] = tc64(v[i], TC_LEGACY); s->user[i] = tc64(v[i], TC_USR); s->tod[i] = tc64(v[i], TC_TOD); }
    s->trackCurrent = p->currentElement < 0 ? 0 : (uint64_t)p->currentElement;
    s->trackIn = 0;
    s->trackOutExcluded = (uint64_t)p->nbElements;
    s->player = p;
    s->trainCapacity = 0;
    s->speed = p->state == STATE_PLAYREVERSE || p->state == STATE_FASTREWIND ? -p->speed : p->speed;
}

uint32_t GetPlayerStatus(Player *m, StatusStruct **structs, uint32_t nbItems, uint32_t mask)
{
    uint32_t n = 0;
    (void)mask;
    if (!m) return 0;
    if (m->nbAttached == 0) { if (nbItems > 0 && m->open) fill_status(m, structs[n++]); return n; }
    for (int i = 0; i < m->nbAttached && n < nbItems; i++) fill_status(m->attached[i], structs[n++]);
    return n;
}

int TimelineToXml(Player *p, char *str, int length)
{
    int n = snprintf(str, (size_t)length, "<timeline nbElements=\"%d\"/>", p ? p->nbElements : 0);
    return n < length ? ERR_OK : ERR_INVALID_ARGUMENT;
}

long SnapShotToFile(Player *p, const char *filename)
{
    /* Nothing is rendered: the snapshot is an empty black PGM picture of the output size. */
    FILE *f = fopen(filename, "wb");
    long r = f ? ERR_OK : ERR_INVALID_ARGUMENT;
    if (f) {
        fprintf(f, "P5\n720 576\n255\n");
        for (int i = 0; i < 720 * 576; i++) fputc(16, f);
        fclose(f);
    }
    if (p && p->snapshotDone) p->snapshotDone(p, (uint64_t)r);
    return r;
}

/* ---- audio, VU meters, overlays, window (nothing drawn) ---- */

void OnResize(Player *p, void *hwnd, int x, int y) { (void)p; (void)hwnd; (void)x; (void)y; }
void *AddAuVuMeters(Player *p, void **hwnd, uint32_t nb, int useNb, int link) { (void)hwnd; (void)nb; (void)useNb; (void)link; return p; }
void OnResizeAuVuMeters(Player *p, void *hwnd) { (void)p; (void)hwnd; }
void OnResizeAuVuMetersMulti(Player *p, void **hwnd, uint32_t nb) { (void)p; (void)hwnd; (void)nb; }
void SetAudioVuMetersChConfig(Player *p, const char *cfg) { if (p) snprintf(p->vuConfig, sizeof p->vuConfig, "%s", cfg); }
int GetAudioVuMetersChConfig(Player *p, char *cfg, int size) { snprintf(cfg, (size_t)size, "%s", p ? p->vuConfig : ""); return (int)strlen(cfg); }
void SetAudioVuMetersInactiveFlag(Player *p, uint32_t f) { (void)p; (void)f; }
void SetAudioVuMetersLeftFlag(Player *p, uint32_t f) { (void)p; (void)f; }
void SetAudioVuMetersRightFlag(Player *p, uint32_t f) { (void)p; (void)f; }
void SetAudioVuMetersBothFlag(Player *p, uint32_t f) { (void)p; (void)f; }
void SetAudioVuMetersConfig(Player *p, double top, double sat, double warn, double bottom, uint32_t step) { (void)p; (void)top; (void)sat; (void)warn; (void)bottom; (void)step; }
void DoInvalidateAuVuMeters(Player *p) { (void)p; }
void DoSizeChangedAuVuMeters(Player *p, void **hwnd, int *x, int *y, int nb) { (void)p; (void)hwnd; (void)x; (void)y; (void)nb; }
int SetOsdOverlays(Player *p, void *overlays, int nb) { (void)p; (void)overlays; (void)nb; return ERR_OK; }
int ClearOsdOverlays(Player *p) { (void)p; return ERR_OK; }
uint32_t GetAudioOutputChannelConfig(Player *p, char *cfg, int size) { snprintf(cfg, (size_t)size, "%s", p ? p->audioOutConfig : ""); return ERR_OK; }
void SetAudioOutputChannelConfig(Player *p, const char *cfg) { if (p) snprintf(p->audioOutConfig, sizeof p->audioOutConfig, "%s", cfg); }
void DoInvalidate(Player *p) { (void)p; }
void DoToggleDebugScreen(Player *p) { (void)p; }

/* ---- callbacks ---- */

void SetFireVideoChangedCallBack(Player *p, VideoChangedCb cb) { if (p) p->videoChanged = cb; }
void SetFireTimeCodeChangedCallBack(Player *p, TimeCodeChangedCb cb) { if (p) p->timeCodeChanged = cb; }
void SetFireStateChangedCallBack(Player *p, StateChangedCb cb) { if (p) p->stateChanged = cb; }
void SetFireClipInChangedCallBack(Player *p, Tc64Cb cb) { if (p) p->clipInChanged = cb; }
void SetFireClipOutChangedCallBack(Player *p, Tc64Cb cb) { if (p) p->clipOutChanged = cb; }
void SetFireLimitsChangedCallBack(Player *p, LimitsChangedCb cb) { if (p) p->limitsChanged = cb; }
void SetFireCueChangedCallBack(Player *p, CueChangedCb cb) { if (p) p->cueChanged = cb; }
void SetFireMouseClickedCallBack(Player *p, MouseClickedCb cb) { if (p) p->mouseClicked = cb; }
void SetFireMouseMovedCallBack(Player *p, MouseMovedCb cb) { if (p) p->mouseMoved = cb; }
void SetFireMediaLimitsChangedCallBack(Player *p, MediaLimitsChangedCb cb) { if (p) p->mediaLimitsChanged = cb; }
void SetFireSnapshotDoneCallback(Player *p, Tc64Cb cb) { if (p) p->snapshotDone = cb; }
void PL_SetFirePlaylistElementChangedCallBack(Player *p, PlaylistElementChangedCb cb) { if (p) p->playlistElementChanged = cb; }

/* ---- playlist: elements kept by guid, in order ---- */

static int find_element(Player *p, const char *guid)
{
    for (int i = 0; p && guid && i < p->nbElements; i++) if (strcmp(p->playlist[i].guid, guid) == 0) return i;
    return -1;
}

static int32_t select_element(Player *p, int index)
{
    if (!p || index < 0 || index >= p->nbElements) return ERR_INVALID_ARGUMENT;
    p->currentElement = index;
    if (p->playlistElementChanged)
        p->playlistElementChanged(p, p->playlist[index].guid, index + 1 < p->nbElements ? p->playlist[index + 1].guid : "", "");
    return ERR_OK;
}

void PL_ClearPlaylist(Player *p) { if (p) { p->nbElements = 0; p->currentElement = -1; } }

static int32_t insert_element(Player *p, int at, const void *desc, const char *guid)
{
    if (!p || p->nbElements == MAX_ITEMS) return ERR_NOT_AVAILABLE;
    memmove(&p->playlist[at + 1], &p->playlist[at], (size_t)(p->nbElements - at) * sizeof(PlaylistElement));
    snprintf(p->playlist[at].guid, sizeof p->playlist[at].guid, "%s", guid ? guid : "");
    if (desc) memcpy(p->playlist[at].desc, desc, sizeof p->playlist[at].desc);
    p->nbElements++;
    if (p->currentElement >= at) p->currentElement++;
    return ERR_OK;
}

int32_t PL_InsertElement(Player *p, const void *desc, const char *guid) { return p ? insert_element(p, p->nbElements, desc, guid) : ERR_NOT_AVAILABLE; }

int32_t PL_PushElement(Player *p, const void *desc, int back)
{
    char guid[64];
    if (!p) return ERR_NOT_AVAILABLE;
    snprintf(guid, sizeof guid, "element-%d", p->nbElements);
    return insert_element(p, back ? p->nbElements : 0, desc, guid);
}

int32_t PL_RemoveElement(Player *p, const char *guid)
{
    int i = find_element(p, guid);
    if (i < 0) return ERR_INVALID_ARGUMENT;
    memmove(&p->playlist[i], &p->playlist[i + 1], (size_t)(p->nbElements - i - 1) * sizeof(PlaylistElement));
    p->nbElements--;
    if (p->currentElement >= p->nbElements) p->currentElement = p->nbElements - 1;
    return ERR_OK;
}

int32_t PL_MoveElement(Player *p, const char *from, const char *to, int after)
{
    int i = find_element(p, from);
    if (i < 0 || find_element(p, to) < 0) return ERR_INVALID_ARGUMENT;
    PlaylistElement e = p->playlist[i];
    PL_RemoveElement(p, from);
    int j = find_element(p, to);
    return insert_element(p, after ? j + 1 : j, e.desc, e.guid);
}

int32_t PL_UpdateElement(Player *p, const void *desc, const char *guid)
{
    int i = find_element(p, guid);
    if (i < 0) return ERR_INVALID_ARGUMENT;
    memcpy(p->playlist[i].desc, desc, sizeof p->playlist[i].desc);
    return ERR_OK;
}

int32_t PL_UpdateElementEffects(Player *p, void **effects, uint32_t nb, const char *guid, uint32_t sys) { (void)effects; (void)nb; (void)sys; return find_element(p, guid) < 0 ? ERR_INVALID_ARGUMENT : ERR_OK; }

int32_t PL_GetElement(Player *p, const char *guid, void *desc)
{
    int i = find_element(p, guid);
    if (i < 0) return ERR_INVALID_ARGUMENT;
    memcpy(desc, p->playlist[i].desc, sizeof p->playlist[i].desc);
    return ERR_OK;
}

int32_t PL_GetElementNbEffects(Player *p, const char *guid) { (void)p; (void)guid; return 0; }
int32_t PL_GetElementEffects(Player *p, const char *guid, void **effects, uint32_t nb) { (void)effects; (void)nb; return find_element(p, guid) < 0 ? ERR_INVALID_ARGUMENT : ERR_OK; }
int32_t PL_NextElement(Player *p, int32_t distance, int32_t track) { (void)track; return p ? select_element(p, p->currentElement + distance) : ERR_NOT_AVAILABLE; }
int32_t PL_PreviousElement(Player *p, int32_t distance, int32_t track) { (void)track; return p ? select_element(p, p->currentElement - distance) : ERR_NOT_AVAILABLE; }
int32_t PL_SkipNextElement(Player *p, int32_t skips) { return p ? select_element(p, p->currentElement + skips + 1) : ERR_NOT_AVAILABLE; }
int32_t PL_SkipPreviousElement(Player *p, int32_t skips) { return p ? select_element(p, p->currentElement - skips - 1) : ERR_NOT_AVAILABLE; }

static void element_guid(Player *p, int i, char *out, int size) { snprintf(out, (size_t)size, "%s", p && i >= 0 && i < p->nbElements ? p->playlist[i].guid : ""); }
void PL_GetNextElementGuid(Player *p, char *g, int n) { element_guid(p, p ? p->currentElement + 1 : -1, g, n); }
void PL_GetPreviousElementGuid(Player *p, char *g, int n) { element_guid(p, p ? p->currentElement - 1 : -1, g, n); }
void PL_GetFirstElementGuid(Player *p, char *g, int n) { element_guid(p, 0, g, n); }
void PL_GetLastElementGuid(Player *p, char *g, int n) { element_guid(p, p ? p->nbElements - 1 : -1, g, n); }
int32_t PL_GetNbElements(Player *p) { return p ? p->nbElements : 0; }
double PL_GetDuration(Player *p) { return p && p->open ? ConvertTC2ms(p, p->outExcl - p->in, VIDEO_SYS_PAL, TC_TOD) : 0.0; }
int32_t PL_GotoTimeCode(Player *p, const char *guid, uint64_t tc, uint32_t kind) { return select_element(p, find_element(p, guid)) == ERR_OK ? (int32_t)go_to(p, units_of(tc, kind)) : ERR_INVALID_ARGUMENT; }
int32_t PL_FetchtoTimeCode(Player *p, const char *guid, uint64_t tc, uint32_t kind) { return PL_GotoTimeCode(p, guid, tc, kind); }
int32_t PL_GotoStart(Player *p, const char *guid) { return select_element(p, find_element(p, guid)) == ERR_OK ? (int32_t)GotoStart(p) : ERR_INVALID_ARGUMENT; }
int32_t PL_GotoEnd(Player *p, const char *guid) { return select_element(p, find_element(p, guid)) == ERR_OK ? (int32_t)GotoEnd(p) : ERR_INVALID_ARGUMENT; }
void PL_UpdateEdl(Player *p, const uint8_t *xml) { (void)p; (void)xml; }

/* ---- transcoding: the file's bytes for the requested fields, to the byte-writer callback ---- */

int InitTranscodeW(Player *p, const uint16_t *path, const uint16_t **outputPaths, const uint16_t **profiles, int nb)
{
    uint64_t outExcl;
    (void)profiles;
    if (!p || nb > 8) return ERR_INVALID_ARGUMENT;
    if (!media_range(path, p->transcodePath, sizeof p->transcodePath, &p->transcodeIn, &outExcl)) {
        p->transcodePath[0] = 0;
        return ERR_FAILED_TO_OPEN;
    }
    p->nbTranscodeTargets = nb;
    for (int i = 0; i < nb; i++) to_utf8(outputPaths[i], p->transcodeTargets[i], sizeof p->transcodeTargets[i]);
    return ERR_OK;
}

int Transcode(Player *p, uint64_t tcIn, uint64_t tcOut, uint32_t tcKind, double speed, const int *ids, int nb)
{
    (void)speed;
    if (tcKind != TC_LEGACY) { tcIn = tc64(units_of(tcIn, tcKind), TC_LEGACY); tcOut = tc64(units_of(tcOut, tcKind), TC_LEGACY); }
    if (!p || !p->transcodePath[0]) return ERR_NOT_AVAILABLE;
    FILE *f = fopen(p->transcodePath, "rb");
    if (!f) return ERR_FAILED_TO_OPEN;
    uint8_t buf[BYTES_PER_FRAME];
    for (int k = 0; k < nb; k++) {
        unsigned long long fn = 0, cookie = 0;
        if (ids[k] < 0 || ids[k] >= p->nbTranscodeTargets ||
            sscanf(p->transcodeTargets[ids[k]], "ByteWriterCallback1://0x%llx,0x%llx", &fn, &cookie) < 1)
            continue; /* a file target: nothing is encoded */
        ByteWriterCb cb = (ByteWriterCb)(uintptr_t)fn;
        /* legacy timecodes (fields since midnight); the media starts at transcodeIn */
        uint64_t first = p->transcodeIn / UNITS_PER_FIELD;
        for (uint64_t field = tcIn < first ? first : tcIn; field < tcOut; field += 2) {
            fseek(f, (long)((field - first) / 2 * BYTES_PER_FRAME), SEEK_SET);
            size_t n = fread(buf, 1, sizeof buf, f);
            if (n == 0) break;
            cb((void *)(uintptr_t)cookie, 0, 0, 1, buf, (int32_t)n, 400000ULL); /* 40 ms in 100 ns */
        }
        cb((void *)(uintptr_t)cookie, 0, 0, 2, NULL, 0, 0);
    }
    fclose(f);
    return ERR_OK;
}

void CloseTranscode(Player *p) { if (p) { p->transcodePath[0] = 0; p->nbTranscodeTargets = 0; } }
