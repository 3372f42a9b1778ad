/* Stand-in for Hikvision's SADP SDK (bin/Sadp.dll, Windows only, needs WinPcap), which can't be had.
 * A Linux shared object built by src/IP_Utility.csproj into bin/Sadp.dll beside the program; it has only the
 * functions the program calls (src/Hikvision/SadpHelper.cs) and talks the SADP XML over UDP:
 *   search:   <Probe><Uuid>u</Uuid><Types>inquiry</Types></Probe>  -> each device: <ProbeMatch>...</ProbeMatch>
 *             (the fields that XData.UdpHikvisionDataReceive reads), passed on as SADP_DEVICE_INFO_V40
 *   net:      <Probe><Uuid>u</Uuid><Types>update</Types><MAC>..</MAC><Password>..</Password><IPv4Address>..</IPv4Address>
 *             <IPv4SubnetMask>..</IPv4SubnetMask><IPv4Gateway>..</IPv4Gateway><CommandPort>..</CommandPort>
 *             <HttpPort>..</HttpPort><DHCP>true|false</DHCP></Probe>
 *   activate: <Probe><Uuid>u</Uuid><Types>activate</Types><DeviceSN>..</DeviceSN><Password>..</Password></Probe>
 *   reply to update/activate: <ProbeMatch><Uuid>u</Uuid><Result>success|locked|not activated|risk password|
 *             has activated|password error|denied</Result></ProbeMatch>
 * Target: environment IPU_TARGET (default 127.0.0.1: a stand-in never sends elsewhere by default),
 * port IPU_SADP_PORT (default 37020). */
#include <arpa/inet.h>
#include <netinet/in.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>

#define SADP_TIMEOUT 2011
#define SADP_PARAMETER_ERROR 2005
#define SADP_DEVICE_DENY 2009
#define SADP_CREATE_SOCKET_ERROR 2012
#define SADP_BIND_SOCKET_ERROR 2013
#define SADP_NETWORK_SEND_ERROR 2015
#define SADP_NOT_START_ERROR 2002
#define SADP_LOCKED 2018
#define SADP_NOT_ACTIVATED 2019
#define SADP_RISK_PASSWORD 2020
#define SADP_HAS_ACTIVATED 2021
#define SADP_PASSWORD_ERROR 2024

typedef struct {
    char szSeries[12], szSerialNO[48], szMAC[20], szIPv4Address[16], szIPv4SubnetMask[16];
    int dwDeviceType, dwPort, dwNumberOfEncoders, dwNumberOfHardDisk;
    char szDeviceSoftwareVersion[48], szDSPVersion[48], szBootTime[48];
    int iResult;
    char szDevDesc[24], szOEMinfo[24], szIPv4Gateway[16], szIPv6Address[46], szIPv6Gateway[46];
    unsigned char byIPv6MaskLen, bySupport, byDhcpEnabled, byDeviceAbility;
    unsigned short wHttpPort, wDigitalChannelNum;
    char szCmsIPv4[16];
    unsigned short wCmsPort;
    unsigned char byOEMCode, byActivated;
    char szBaseDesc[24];
    unsigned char bySupport1, byHCPlatform, byEnableHCPlatform, byEZVIZCode;
    unsigned short dwDetailOEMCode;
    unsigned char byModifyVerificationCode, byMaxBindNum;
    unsigned short wOEMCommandPort;
    unsigned char bySupportWifiRegion, byEnableWifiEnhancement, byWifiRegion, bySupport2;
} SADP_DEVICE_INFO;

typedef struct {
    SADP_DEVICE_INFO struSadpDeviceInfo;
    unsigned char byLicensed, bySystemMode, byControllerType;
    char szEhmoeVersion[16];
    unsigned char bySpecificDeviceType;
    unsigned int dwSDKOverTLSPort;
    unsigned char bySecurityMode, bySDKServerStatus, bySDKOverTLSServerStatus;
    char szUserName[33];
    unsigned char byRes[452];
} SADP_DEVICE_INFO_V40;

typedef struct {
    char szIPv4Address[16], szIPv4SubNetMask[16], szIPv4Gateway[16], szIPv6Address[128], szIPv6Gateway[128];
    unsigned short wPort;
    unsigned char byIPv6MaskLen, byDhcpEnable;
    unsigned short wHttpPort;
    unsigned int dwSDKOverTLSPort;
    unsigned char byRes[122];
} SADP_DEV_NET_PARAM;

typedef void (*DEVICE_FIND_CALLBACK_V40)(const SADP_DEVICE_INFO_V40 *info, void *user);

static __thread int last_error;
static int search_sock = -1;
static pthread_t search_thread;
static DEVICE_FIND_CALLBACK_V40 search_cb;
static void *search_user;

int SADP_SendInquiry(void);

static struct sockaddr_in target(void)
{
    struct sockaddr_in a;
    const char *ip = getenv("IPU_TARGET"), *port = getenv("IPU_SADP_PORT");
    memset(&a, 0, sizeof a);
    a.sin_family = AF_INET;
    a.sin_port = htons(port ? atoi(port) : 37020);
    inet_pton(AF_INET, ip ? ip : "127.0.0.1", &a.sin_addr);
    return a;
}

/* socket to the devices; for the multicast group it listens on the group's port */
static int open_sock(void)
{
    struct sockaddr_in t = target(), me;
    int s = socket(AF_INET, SOCK_DGRAM, 0), on = 1;
    if (s < 0) { last_error = SADP_CREATE_SOCKET_ERROR; return -1; }
    memset(&me, 0, sizeof me);
    me.sin_family = AF_INET;
    if (IN_MULTICAST(ntohl(t.sin_addr.s_addr))) {
        struct ip_mreq m;
        setsockopt(s, SOL_SOCKET, SO_REUSEADDR, &on, sizeof on);
        me.sin_port = t.sin_port;
        m.imr_multiaddr = t.sin_addr;
        m.imr_interface.s_addr = htonl(INADDR_ANY);
        setsockopt(s, IPPROTO_IP, IP_ADD_MEMBERSHIP, &m, sizeof m);
    }
    if (bind(s, (struct sockaddr *)&me, sizeof me) < 0) { close(s); last_error = SADP_BIND_SOCKET_ERROR; return -1; }
    return s;
}

static int send_xml(int s, const char *xml)
{
    struct sockaddr_in t = target();
    if (sendto(s, xml, strlen(xml), 0, (struct sockaddr *)&t, sizeof t) < 0) { last_error = SADP_NETWORK_SEND_ERROR; return 0; }
    return 1;
}

/* text of <tag>...</tag> into out (size n); 0 if absent */
static int tag(const char *xml, const char *name, char *out, size_t n)
{
    char open[64], close_[64];
    const char *b, *e;
    snprintf(open, sizeof open, "<%s>", name);
    snprintf(close_, sizeof close_, "</%s>", name);
    if (!(b = strstr(xml, open)) || !(e = strstr(b += strlen(open), close_))) { if (n) out[0] = 0; return 0; }
    if ((size_t)(e - b) >= n) e = b + n - 1;
    memcpy(out, b, e - b);
    out[e - b] = 0;
    return 1;
}

static void *search_loop(void *arg)
{
    char buf[4096], v[64];
    ssize_t n;
    (void)arg;
    while ((n = recv(search_sock, buf, sizeof buf - 1, 0)) > 0) {
        SADP_DEVICE_INFO_V40 info;
        SADP_DEVICE_INFO *d = &info.struSadpDeviceInfo;
        buf[n] = 0;
        if (!strstr(buf, "<ProbeMatch>") || !tag(buf, "MAC", v, sizeof v)) continue;
        memset(&info, 0, sizeof info);
        tag(buf, "MAC", d->szMAC, sizeof d->szMAC);
        tag(buf, "DeviceSN", d->szSerialNO, sizeof d->szSerialNO);
        tag(buf, "DeviceDescription", d->szDevDesc, sizeof d->szDevDesc);
        tag(buf, "IPv4Address", d->szIPv4Address, sizeof d->szIPv4Address);
        tag(buf, "IPv4SubnetMask", d->szIPv4SubnetMask, sizeof d->szIPv4SubnetMask);
        tag(buf, "IPv4Gateway", d->szIPv4Gateway, sizeof d->szIPv4Gateway);
        tag(buf, "SoftwareVersion", d->szDeviceSoftwareVersion, sizeof d->szDeviceSoftwareVersion);
        if (tag(buf, "DeviceType", v, sizeof v)) d->dwDeviceType = atoi(v);
        if (tag(buf, "CommandPort", v, sizeof v)) d->dwPort = atoi(v);
        if (tag(buf, "HttpPort", v, sizeof v)) d->wHttpPort = (unsigned short)atoi(v);
        if (tag(buf, "DHCP", v, sizeof v)) d->byDhcpEnabled = strcmp(v, "true") == 0;
        d->byActivated = tag(buf, "Activated", v, sizeof v) && strcmp(v, "false") == 0; /* 0 = activated */
        if (search_cb) search_cb(&info, search_user);
    }
    return NULL;
}

int SADP_Start_V40(DEVICE_FIND_CALLBACK_V40 cb, int bInstallNPF, void *pUserData)
{
    (void)bInstallNPF;
    if (search_sock >= 0) return 1;
    if ((search_sock = open_sock()) < 0) return 0;
    search_cb = cb;
    search_user = pUserData;
    pthread_create(&search_thread, NULL, search_loop, NULL);
    return SADP_SendInquiry();
}

int SADP_SendInquiry(void)
{
    char xml[256];
    if (search_sock < 0) { last_error = SADP_NOT_START_ERROR; return 0; }
    snprintf(xml, sizeof xml, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Probe><Uuid>%ld</Uuid><Types>inquiry</Types></Probe>", (long)time(NULL));
    return send_xml(search_sock, xml);
}

int SADP_Stop(void)
{
    if (search_sock < 0) return 1;
    shutdown(search_sock, SHUT_RDWR);
    pthread_join(search_thread, NULL);     /* before close: the fd may be reused at once */
    close(search_sock);
    search_sock = -1;
    return 1;
}

int SADP_Clearup(void)
{
    search_cb = NULL;
    return 1;
}

int SADP_GetLastError(void)
{
    return last_error;
}

/* sends one request and waits (3 s) for the reply with the same Uuid */
static int request(const char *types, const char *body)
{
    static int seq;
    char xml[2048], uuid[32], buf[4096], u[32], result[64];
    struct timeval tv = { 3, 0 };
    int s = open_sock();
    ssize_t n;
    if (s < 0) return 0;
    snprintf(uuid, sizeof uuid, "%d-%d", (int)getpid(), __sync_add_and_fetch(&seq, 1));
    snprintf(xml, sizeof xml, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Probe><Uuid>%s</Uuid><Types>%s</Types>%s</Probe>", uuid, types, body);
    setsockopt(s, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
    if (!send_xml(s, xml)) { close(s); return 0; }
    for (;;) {
        if ((n = recv(s, buf, sizeof buf - 1, 0)) < 0) { close(s); last_error = SADP_TIMEOUT; return 0; }
        buf[n] = 0;
        if (tag(buf, "Uuid", u, sizeof u) && strcmp(u, uuid) == 0 && tag(buf, "Result", result, sizeof result)) break;
    }
    close(s);
    if (strcmp(result, "success") == 0) { last_error = 0; return 1; }
    last_error = strcmp(result, "locked") == 0 ? SADP_LOCKED
               : strcmp(result, "not activated") == 0 ? SADP_NOT_ACTIVATED
               : strcmp(result, "risk password") == 0 ? SADP_RISK_PASSWORD
               : strcmp(result, "has activated") == 0 ? SADP_HAS_ACTIVATED
               : strcmp(result, "password error") == 0 ? SADP_PASSWORD_ERROR : SADP_DEVICE_DENY;
    return 0;
}

int SADP_ModifyDeviceNetParam_V40(const char *sMAC, const char *sPassword, const SADP_DEV_NET_PARAM *p, void *lpRet, unsigned int dwOutBuffSize)
{
    char body[1024];
    if (!sMAC || !p) { last_error = SADP_PARAMETER_ERROR; return 0; }
    if (lpRet) memset(lpRet, 0, dwOutBuffSize);
    snprintf(body, sizeof body, "<MAC>%s</MAC><Password>%s</Password><IPv4Address>%.16s</IPv4Address><IPv4SubnetMask>%.16s</IPv4SubnetMask>"
             "<IPv4Gateway>%.16s</IPv4Gateway><CommandPort>%u</CommandPort><HttpPort>%u</HttpPort><DHCP>%s</DHCP>",
             sMAC, sPassword ? sPassword : "", p->szIPv4Address, p->szIPv4SubNetMask, p->szIPv4Gateway,
             p->wPort, p->wHttpPort, p->byDhcpEnable ? "true" : "false");
    return request("update", body);
}

int SADP_ActivateDevice(const char *sDevSerialNO, const char *sCommand)
{
    char body[512];
    if (!sDevSerialNO || !sCommand) { last_error = SADP_PARAMETER_ERROR; return 0; }
    snprintf(body, sizeof body, "<DeviceSN>%s</DeviceSN><Password>%s</Password>", sDevSerialNO, sCommand);
    return request("activate", body);
}
