/*
 * Stand-in for kxIOClient.dll and kxIOClient_vs2015_x64.dll, the IO server's native client
 * (the maker's library, which cannot be had here). One source, built twice:
 *   libkxIOClient.so               002's exports: Int32 handles and struct fields, UTF-8 char* strings
 *   libkxIOClient_vs2015_x64.so    004's exports (-DKX_X64): Int64 handles and struct fields,
 *                                  BSTR strings in the tag structs, the KSIOCharpAPI* connection names
 * A session is a TCP connection to the stand-in IO server (stubs/ioserver), which sends its
 * project file, one record a line, then "END". The tag values live here, per session.
 * Project file lines: "project,<13 fields>", "channel,<17 fields>", "device,<14 fields>",
 * "tag,<42 fields>,<initial value>"; '#' starts a comment line.
 */
#define _GNU_SOURCE
#include <arpa/inet.h>
#include <errno.h>
#include <locale.h>
#include <netinet/in.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <unistd.h>

#ifdef KX_X64
typedef int64_t hnd_t;
typedef int64_t fld_t;
typedef uint16_t *str_t;                 /* BSTR: 4-byte length in bytes, UTF-16, NUL */
typedef hnd_t cb_handle_t;
#define CB_HANDLE(h) (h)
#define API(java, x64) x64
#else
typedef int32_t hnd_t;
typedef int32_t fld_t;
typedef char *str_t;
typedef hnd_t *cb_handle_t;              /* the callbacks take "ref int handle" */
#define CB_HANDLE(h) (&(h))
#define API(java, x64) java
#endif

#pragma pack(push, 1)
typedef struct { fld_t DataType; fld_t iTagValue; str_t strTagValue; } TagValue;
typedef struct { fld_t seconds; fld_t millseconds; } TimeStamp;
typedef struct { fld_t TagID; fld_t TagFieldID; TagValue Value; TimeStamp Time; fld_t QualityStamp; } TagInfo;
typedef struct { fld_t Number; TagInfo TagValueArray; } TagValueArray;
#pragma pack(pop)

typedef int (*read_cb)(cb_handle_t handle, int subArray, TagValueArray value);
typedef int (*write_cb)(cb_handle_t handle, const char *tagId);
typedef int (*connect_cb)(int connectStatus);

typedef struct {
    int id, type;
    char *record, *fullname, *device, *value;
    int seconds, ms, subscribed;
} Tag;

typedef struct { char **items; int count; } Records;

typedef struct Session {
    hnd_t handle;
    int fd, connected;
    Records projects, channels, devices;
    Tag *tags;
    int ntags;
    read_cb collect, read;
    write_cb write;
    connect_cb on_connect;
    struct Session *next;
} Session;

static pthread_mutex_t lock = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;
static Session *sessions;
static hnd_t last_handle;

static Session *find(hnd_t handle)
{
    Session *s;
    for (s = sessions; s; s = s->next)
        if (s->handle == handle)
            return s;
    return NULL;
}

/* The idx-th ','-separated field of rec, as a new string. */
static char *field(const char *rec, int idx)
{
    const char *end;
    while (idx-- > 0) {
        rec = strchr(rec, ',');
        if (!rec)
            return strdup("");
        rec++;
    }
    end = strchr(rec, ',');
    return strndup(rec, end ? (size_t)(end - rec) : strlen(rec));
}

static int field_is(const char *rec, int idx, const char *text)
{
    char *f = field(rec, idx);
    int same = strcmp(f, text) == 0;
    free(f);
    return same;
}

static int field_int(const char *rec, int idx)
{
    char *f = field(rec, idx);
    int v = atoi(f);
    free(f);
    return v;
}

static void add(Records *r, const char *text)
{
    r->items = realloc(r->items, sizeof(char *) * (r->count + 1));
    r->items[r->count++] = strdup(text);
}

static void free_records(Records *r)
{
    int i;
    for (i = 0; i < r->count; i++)
        free(r->items[i]);
    free(r->items);
}

static void now(int *seconds, int *ms)
{
    struct timeval tv;
    gettimeofday(&tv, NULL);
    *seconds = (int)tv.tv_sec;
    *ms = (int)(tv.tv_usec / 1000);
}

static int is_integral(int type) { return type >= 0 && type <= 8; }
static int is_decimal(int type) { return type == 9 || type == 10; }

static locale_t c_locale(void)
{
    static locale_t c;
    if (!c)
        c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0);
    return c;
}

/* Converts text to the canonical text of a tag of this type; NULL when it does not convert. */
static char *convert(int type, const char *text)
{
    char buf[64], *end;
    if (is_integral(type)) {
        long long v;
        errno = 0;
        v = strtoll(text, &end, 10);
        if (*end == '.') {  /* a decimal with no fraction, as "5.0", is that integer */
            double d = strtod_l(text, &end, c_locale());
            v = (long long)d;
            if ((double)v != d)
                return NULL;
        }
        if (end == text || *end || errno || (type < 8 && (v < INT32_MIN || v > INT32_MAX)))
            return NULL;
        snprintf(buf, sizeof buf, "%lld", v);
        return strdup(buf);
    }
    if (is_decimal(type)) {
        double d = strtod_l(text, &end, c_locale());
        locale_t old;
        size_t n;
        if (end == text || *end)
            return NULL;
        old = uselocale(c_locale());
        snprintf(buf, sizeof buf, "%.10f", d);
        uselocale(old);
        n = strlen(buf);
        while (n > 0 && buf[n - 1] == '0' && buf[n - 2] != '.')
            buf[--n] = 0;
        return strdup(buf);
    }
    return strdup(text);
}

/* Reads the project the server sends, up to the line "END". */
static int load_project(Session *s)
{
    char *text = NULL, *line, *next;
    size_t len = 0;
    char chunk[4096];
    for (;;) {
        ssize_t n = recv(s->fd, chunk, sizeof chunk, 0);
        if (n < 0 && errno == EINTR)  /* the runtime's signals */
            continue;
        if (n <= 0) {
            free(text);
            return -1;
        }
        text = realloc(text, len + n + 1);
        memcpy(text + len, chunk, n);
        len += n;
        text[len] = 0;
        if (strncmp(text, "END\n", 4) == 0 || strstr(text, "\nEND\n") || strstr(text, "\nEND\r\n"))
            break;
    }
    for (line = text; line && *line; line = next) {
        next = strchr(line, '\n');
        if (next)
            *next++ = 0;
        if (*line && line[strlen(line) - 1] == '\r')
            line[strlen(line) - 1] = 0;
        if (strcmp(line, "END") == 0)
            break;
        if (strncmp(line, "project,", 8) == 0)
            add(&s->projects, line + 8);
        else if (strncmp(line, "channel,", 8) == 0)
            add(&s->channels, line + 8);
        else if (strncmp(line, "device,", 7) == 0)
            add(&s->devices, line + 7);
        else if (strncmp(line, "tag,", 4) == 0) {
            const char *rec = line + 4, *p = rec;
            Tag *t;
            int i;
            for (i = 0; i < 42 && p; i++) {
                p = strchr(p, ',');
                if (p)
                    p++;
            }
            s->tags = realloc(s->tags, sizeof(Tag) * (s->ntags + 1));
            t = &s->tags[s->ntags++];
            memset(t, 0, sizeof *t);
            t->record = p ? strndup(rec, p - rec - 1) : strdup(rec);
            t->id = field_int(rec, 26);
            t->type = field_int(rec, 27);
            t->fullname = field(rec, 28);
            t->device = field(rec, 10);
            t->value = convert(t->type, p ? p : "");
            if (!t->value)
                t->value = strdup(p ? p : "");
            now(&t->seconds, &t->ms);
        }
    }
    free(text);
    return 0;
}

/* A connect interrupted by a signal goes on; waits for its outcome. */
static int connected_later(int fd)
{
    struct pollfd p = { fd, POLLOUT, 0 };
    int error = 0;
    socklen_t len = sizeof error;
    while (poll(&p, 1, 5000) < 0 && errno == EINTR)
        ;
    return getsockopt(fd, SOL_SOCKET, SO_ERROR, &error, &len) == 0 && error == 0 && (p.revents & POLLOUT);
}

static hnd_t connect_to(const char *ip, int port)
{
    struct sockaddr_in addr;
    struct timeval tv = { 5, 0 };
    Session *s;
    int fd;
    memset(&addr, 0, sizeof addr);
    addr.sin_family = AF_INET;
    addr.sin_port = htons((uint16_t)port);
    if (!ip || inet_pton(AF_INET, ip, &addr.sin_addr) != 1)
        return 0;
    fd = socket(AF_INET, SOCK_STREAM, 0);
    if (fd < 0)
        return 0;
    setsockopt(fd, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
    setsockopt(fd, SOL_SOCKET, SO_SNDTIMEO, &tv, sizeof tv);
    if (connect(fd, (struct sockaddr *)&addr, sizeof addr) != 0 && !(errno == EINTR && connected_later(fd))) {
        close(fd);
        return 0;
    }
    s = calloc(1, sizeof *s);
    s->fd = fd;
    if (load_project(s) != 0) {
        close(fd);
        free(s);
        return 0;
    }
    s->connected = 1;
    pthread_mutex_lock(&lock);
    s->handle = ++last_handle;
    s->next = sessions;
    sessions = s;
    pthread_mutex_unlock(&lock);
    return s->handle;
}

static Tag *tag_by_id(Session *s, int id)
{
    int i;
    for (i = 0; i < s->ntags; i++)
        if (s->tags[i].id == id)
            return &s->tags[i];
    return NULL;
}

#ifdef KX_X64
static str_t to_str(const char *utf8)
{
    size_t n = strlen(utf8), i = 0, k = 0;
    uint32_t *b = malloc(4 + (n + 1) * 4);
    uint16_t *w = (uint16_t *)(b + 1);
    while (i < n) {
        unsigned char c = (unsigned char)utf8[i];
        uint32_t cp;
        int extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        cp = extra == 3 ? c & 7 : extra == 2 ? c & 15 : extra == 1 ? c & 31 : c;
        for (i++; extra-- > 0 && i < n; i++)
            cp = (cp << 6) | ((unsigned char)utf8[i] & 63);
        if (cp >= 0x10000) {
            cp -= 0x10000;
            w[k++] = (uint16_t)(0xD800 | (cp >> 10));
            w[k++] = (uint16_t)(0xDC00 | (cp & 0x3FF));
        } else
            w[k++] = (uint16_t)cp;
    }
    w[k] = 0;
    b[0] = (uint32_t)(k * 2);
    return w;
}

static void free_str(str_t s) { free((uint32_t *)s - 1); }

static char *from_str(str_t w)
{
    size_t k = 0, n = 0;
    char *out;
    if (!w)
        return strdup("");
    while (w[n])
        n++;
    out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t cp = w[i];
        if (cp >= 0xD800 && cp < 0xDC00 && i + 1 < n)
            cp = 0x10000 + ((cp - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (cp < 0x80)
            out[k++] = (char)cp;
        else if (cp < 0x800) {
            out[k++] = (char)(0xC0 | (cp >> 6));
            out[k++] = (char)(0x80 | (cp & 63));
        } else if (cp < 0x10000) {
            out[k++] = (char)(0xE0 | (cp >> 12));
            out[k++] = (char)(0x80 | ((cp >> 6) & 63));
            out[k++] = (char)(0x80 | (cp & 63));
        } else {
            out[k++] = (char)(0xF0 | (cp >> 18));
            out[k++] = (char)(0x80 | ((cp >> 12) & 63));
            out[k++] = (char)(0x80 | ((cp >> 6) & 63));
            out[k++] = (char)(0x80 | (cp & 63));
        }
    }
    out[k] = 0;
    return out;
}
#else
static str_t to_str(const char *utf8) { return strdup(utf8); }
static void free_str(str_t s) { free(s); }
static char *from_str(str_t s) { return strdup(s ? s : ""); }
#endif

/* Hands one tag to a read or collect-value callback: item subArray of a batch of number. */
static void deliver(Session *s, read_cb cb, int subArray, int number, int id)
{
    TagValueArray v;
    Tag *t = tag_by_id(s, id);
    hnd_t handle = s->handle;
    memset(&v, 0, sizeof v);
    v.Number = number;
    v.TagValueArray.TagID = id;
    if (t) {
        v.TagValueArray.Value.DataType = t->type;
        v.TagValueArray.Value.iTagValue = is_integral(t->type) ? (fld_t)strtoll(t->value, NULL, 10) : 0;
        v.TagValueArray.Time.seconds = t->seconds;
        v.TagValueArray.Time.millseconds = t->ms;
        v.TagValueArray.QualityStamp = 192;
    } else
        v.TagValueArray.Value.DataType = 11;
    v.TagValueArray.Value.strTagValue = to_str(t ? t->value : "");
    cb(CB_HANDLE(handle), subArray, v);
    free_str(v.TagValueArray.Value.strTagValue);
}

/* Writes what the caller sent to the tag: 0 on success, 1 for an unknown ID, 2 when it does not convert. */
static int write_tag(Session *s, TagInfo *info)
{
    Tag *t = tag_by_id(s, (int)info->TagID);
    char *text, *value;
    if (!t)
        return 1;
    if (info->Value.DataType == 0) {
        char buf[32];
        snprintf(buf, sizeof buf, "%lld", (long long)info->Value.iTagValue);
        text = strdup(buf);
    } else
        text = from_str(info->Value.strTagValue);
    value = convert(t->type, text);
    free(text);
    if (!value)
        return 2;
    free(t->value);
    t->value = value;
    now(&t->seconds, &t->ms);
    if (t->subscribed && s->collect)
        deliver(s, s->collect, 0, 1, t->id);
    return 0;
}

/* Writes the browse reply "count|rec|rec|" with its NUL; returns its length with the NUL. */
static int reply(char *out, char **recs, int count)
{
    size_t len;
    int i;
    len = (size_t)sprintf(out, "%d|", count);
    for (i = 0; i < count; i++) {
        strcpy(out + len, recs[i]);
        len += strlen(recs[i]);
        out[len++] = '|';
    }
    out[len] = 0;
    return (int)len + 1;
}

hnd_t API(KSIOCharpJAVAAPIConnection, KSIOCharpAPIConnection)(const char *serverip, int port, const char *clientName)
{
    (void)clientName;
    return connect_to(serverip, port);
}

hnd_t API(KSIOCharpJAVAAPIServerConnectEx, KSIOCharpAPIServerConnectEx)(const char *PrimaryServerip, const char *SecondaryServerip, const char *PrimaryClientName, int Port)
{
    hnd_t h = connect_to(PrimaryServerip, Port);
    const char *colon = SecondaryServerip ? strchr(SecondaryServerip, ':') : NULL;
    (void)PrimaryClientName;
    if (!h && colon) {
        char *ip = strndup(SecondaryServerip, colon - SecondaryServerip);
        h = connect_to(ip, atoi(colon + 1));
        free(ip);
    }
    return h;
}

int API(KSIOJAVAAPIServerDisconnect, KSIOCharpAPIServerDisconnect)(hnd_t Handle)
{
    Session **p, *s;
    int i;
    pthread_mutex_lock(&lock);
    for (p = &sessions; *p && (*p)->handle != Handle; p = &(*p)->next)
        ;
    s = *p;
    if (!s) {
        pthread_mutex_unlock(&lock);
        return -1;
    }
    *p = s->next;
    pthread_mutex_unlock(&lock);
    close(s->fd);
    for (i = 0; i < s->ntags; i++) {
        free(s->tags[i].record);
        free(s->tags[i].fullname);
        free(s->tags[i].device);
        free(s->tags[i].value);
    }
    free(s->tags);
    free_records(&s->projects);
    free_records(&s->channels);
    free_records(&s->devices);
    free(s);
    return 0;
}

int API(KSIOJAVAAPIIsConnected, KSIOCharpAPIIsConnected)(hnd_t Handle)
{
    Session *s;
    char c;
    int result = 0;
    connect_cb tell = NULL;
    pthread_mutex_lock(&lock);
    s = find(Handle);
    if (s && s->connected) {
        ssize_t n = recv(s->fd, &c, 1, MSG_PEEK | MSG_DONTWAIT);
        if (n == 0 || (n < 0 && errno != EAGAIN && errno != EWOULDBLOCK && errno != EINTR)) {
            s->connected = 0;
            tell = s->on_connect;
        } else
            result = 1;
    }
    pthread_mutex_unlock(&lock);
    if (tell)
        tell(0);
    return result;
}

int API(KSIOJAVAAPIGetWorkStatus, KSIOCharpAPIGetWorkStatus)(hnd_t Handle)
{
    Session *s;
    int result;
    pthread_mutex_lock(&lock);
    s = find(Handle);
    result = s && s->connected ? 0 : -1;
    pthread_mutex_unlock(&lock);
    return result;
}

int API(KSIOJAVAAPISubscribeTagValuesChange, KSIOCharpAPISubscribeTagValuesChange)(hnd_t Handle, const int32_t *TagIDs, int length)
{
    Session *s;
    int i, known = 0, k = 0;
    pthread_mutex_lock(&lock);
    s = find(Handle);
    if (!s) {
        pthread_mutex_unlock(&lock);
        return -1;
    }
    for (i = 0; i < length; i++) {
        Tag *t = tag_by_id(s, TagIDs[i]);
        if (t) {
            t->subscribed = 1;
            known++;
        }
    }
    if (s->collect)
        for (i = 0; i < length; i++)
            if (tag_by_id(s, TagIDs[i]))
                deliver(s, s->collect, k++, known, TagIDs[i]);
    pthread_mutex_unlock(&lock);
    return 0;
}

int API(KSIOJAVAAPIUnsubscribeTagValuesChange, KSIOCharpAPIUnsubscribeTagValuesChange)(hnd_t Handle, const int32_t *TagIDs, int length)
{
    Session *s;
    int i;
    pthread_mutex_lock(&lock);
    s = find(Handle);
    if (s)
        for (i = 0; i < length; i++) {
            Tag *t = tag_by_id(s, TagIDs[i]);
            if (t)
                t->subscribed = 0;
        }
    pthread_mutex_unlock(&lock);
    return s ? 0 : -1;
}

static int read_tags(hnd_t handle, int number, const int32_t *TagIDs, read_cb cb, int registered)
{
    Session *s;
    int i;
    pthread_mutex_lock(&lock);
    s = find(handle);
    if (s && registered)
        cb = s->read;
    if (!s || !cb || number < 1) {
        pthread_mutex_unlock(&lock);
        return -1;
    }
    for (i = 0; i < number; i++)
        deliver(s, cb, i, number, TagIDs[i]);
    pthread_mutex_unlock(&lock);
    return 0;
}

int API(KSIOJAVAAPIAsyncReadTagsValueByIDs, KSIOCharpAPIAsyncReadTagsValueByIDs)(hnd_t handle, const int32_t *TagIDs, int length, int DataSource)
{
    (void)DataSource;
    return read_tags(handle, length, TagIDs, NULL, 1);
}

int KSIOCSharpSyncReadTags(hnd_t handle, int number, const int32_t *TagIDs, read_cb ReadDelegate)
{
    return read_tags(handle, number, TagIDs, ReadDelegate, 0);
}

int KSIOCSharpRegisterCollectValueCallbackFunc(hnd_t handle, read_cb pCallbackFunc)
{
    Session *s;
    pthread_mutex_lock(&lock);
    s = find(handle);
    if (s)
        s->collect = pCallbackFunc;
    pthread_mutex_unlock(&lock);
    return s ? 0 : -1;
}

int KSIOCSharpRegisterReadWrite(hnd_t handle, read_cb ReadDelegate, write_cb WriteDelegate)
{
    Session *s;
    pthread_mutex_lock(&lock);
    s = find(handle);
    if (s) {
        s->read = ReadDelegate;
        s->write = WriteDelegate;
    }
    pthread_mutex_unlock(&lock);
    return s ? 0 : -1;
}

int KSIOCSharpGetIOServerStatusChanged(hnd_t handle, connect_cb pConnectCallbackFunc, void *pWorkedCallbackFunc,
                                       void *pRunningCallbackFunc, void *OperateDelegate, void *DeviceDelegate)
{
    Session *s;
    (void)pWorkedCallbackFunc;
    (void)pRunningCallbackFunc;
    (void)OperateDelegate;
    (void)DeviceDelegate;
    pthread_mutex_lock(&lock);
    s = find(handle);
    if (s)
        s->on_connect = pConnectCallbackFunc;
    pthread_mutex_unlock(&lock);
    return s ? 0 : -1;
}

int KSIOCSharpSyncWriteTags(hnd_t handle, TagInfo csharpTagValue)
{
    Session *s;
    int result = -1;
    pthread_mutex_lock(&lock);
    s = find(handle);
    if (s)
        result = write_tag(s, &csharpTagValue);
    pthread_mutex_unlock(&lock);
    return result;
}

int KSIOCSharpAsyncWriteTags(hnd_t handle, TagInfo csharpTagValue)
{
    Session *s;
    int result = -1;
    pthread_mutex_lock(&lock);
    s = find(handle);
    if (s) {
        result = write_tag(s, &csharpTagValue);
        if (result == 0 && s->write) {
            char id[32];
            hnd_t h = s->handle;
            snprintf(id, sizeof id, "%lld:", (long long)csharpTagValue.TagID);
            s->write(CB_HANDLE(h), id);
        }
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int KSIOCSharpBrowserProjects(hnd_t handle, char *strProjectProperty)
{
    Session *s;
    int len = 0;
    pthread_mutex_lock(&lock);
    s = find(handle);
    if (s)
        len = reply(strProjectProperty, s->projects.items, s->projects.count);
    pthread_mutex_unlock(&lock);
    return len;
}

int KSIOCSharpBrowserChannels(hnd_t handle, char *strChannelProperty, const char *ProjectName)
{
    Session *s;
    int len = 0;
    (void)ProjectName;  /* the stand-in serves one project */
    pthread_mutex_lock(&lock);
    s = find(handle);
    if (s)
        len = reply(strChannelProperty, s->channels.items, s->channels.count);
    pthread_mutex_unlock(&lock);
    return len;
}

int KSIOCSharpBrowserDevices(hnd_t handle, char *strDeviceProperty, const char *LinkChannelName)
{
    Session *s;
    int len = 0;
    pthread_mutex_lock(&lock);
    s = find(handle);
    if (s) {
        char **recs = malloc(sizeof(char *) * (s->devices.count + 1));
        int i, j, n = 0;
        for (i = 0; i < s->devices.count; i++) {
            int take = !LinkChannelName || !*LinkChannelName;
            char *channelId = field(s->devices.items[i], 0);
            for (j = 0; !take && j < s->channels.count; j++)
                take = field_is(s->channels.items[j], 3, LinkChannelName) && field_is(s->channels.items[j], 2, channelId);
            free(channelId);
            if (take)
                recs[n++] = s->devices.items[i];
        }
        len = reply(strDeviceProperty, recs, n);
        free(recs);
    }
    pthread_mutex_unlock(&lock);
    return len;
}

int KSIOCSharpBrowseCollectTags(hnd_t handle, char *strDeviceProperty, const char *DeviceName)
{
    Session *s;
    int len = 0;
    pthread_mutex_lock(&lock);
    s = find(handle);
    if (s) {
        char **recs = malloc(sizeof(char *) * (s->ntags + 1));
        int i, n = 0;
        for (i = 0; i < s->ntags; i++)
            if (!DeviceName || !*DeviceName || strcmp(s->tags[i].device, DeviceName) == 0)
                recs[n++] = s->tags[i].record;
        len = reply(strDeviceProperty, recs, n);
        free(recs);
    }
    pthread_mutex_unlock(&lock);
    return len;
}

int KSIOCSharpGetAllTagsNameAndID(hnd_t handle, char *nameAndID)
{
    Session *s;
    int len = 0;
    pthread_mutex_lock(&lock);
    s = find(handle);
    if (s) {
        int i;
        size_t n = 0;
        for (i = 0; i < s->ntags; i++)
            n += (size_t)sprintf(nameAndID + n, "%d<%s>", s->tags[i].id, s->tags[i].fullname);
        nameAndID[n] = 0;
        len = (int)n + 1;
    }
    pthread_mutex_unlock(&lock);
    return len;
}

int KSIOCSharpGetTagAccessIDsByNames(hnd_t handle, char *TagIDArray, const char *TagFullNameArray, int Number)
{
    Session *s;
    int len = 0;
    pthread_mutex_lock(&lock);
    s = find(handle);
    if (s) {
        const char *p = TagFullNameArray ? TagFullNameArray : "";
        size_t n = 0;
        int k;
        for (k = 0; k < Number && *p; k++) {
            const char *end = strchr(p, ';');
            char *name = strndup(p, end ? (size_t)(end - p) : strlen(p));
            int i, id = -1;
            for (i = 0; i < s->ntags; i++)
                if (strcmp(s->tags[i].fullname, name) == 0)
                    id = s->tags[i].id;
            free(name);
            n += (size_t)sprintf(TagIDArray + n, "%d;", id);
            p = end ? end + 1 : p + strlen(p);
        }
        TagIDArray[n] = 0;
        len = (int)n + 1;
    }
    pthread_mutex_unlock(&lock);
    return len;
}
