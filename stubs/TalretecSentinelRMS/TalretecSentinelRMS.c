/* Stand-in for the native licence library TalretecSentinelRMS.dll: lock codes from this machine's identity; it accepts no licence and revokes none. */
#include <stdio.h>
#include <stdint.h>
#include <string.h>
#include <sys/statvfs.h>

/* Selector bits and statuses as TalretecSentinelCertification's own enums give them. */
#define SNTL_LOCK_DISK_ID 0x0004
#define SNTL_LOCK_UUID 0x2000
#define SNTL_SUCCESS 0
#define SNTL_FILE_OPEN_ERROR 210050
#define SNTL_INVALID_LICENSE 210092
#define SNTL_REVOKE_ERR_NO_FEATURE 210105

static uint64_t fnv1a(uint64_t h, const void *data, size_t n)
{
    const unsigned char *p = data;
    while (n--) { h ^= *p++; h *= 1099511628211ULL; }
    return h;
}

/* The machine id that systemd or D-Bus wrote at install time. */
static int read_machine_id(char *buf, size_t size)
{
    const char *paths[] = { "/etc/machine-id", "/var/lib/dbus/machine-id" };
    for (size_t i = 0; i < sizeof paths / sizeof *paths; i++) {
        FILE *f = fopen(paths[i], "r");
        if (!f) continue;
        size_t n = fread(buf, 1, size - 1, f);
        fclose(f);
        while (n > 0 && (buf[n - 1] == '\n' || buf[n - 1] == ' ')) n--;
        buf[n] = '\0';
        if (n > 0) return 1;
    }
    return 0;
}

int32_t TalretecInitLicense(void)
{
    return SNTL_SUCCESS;
}

/* Writes "<selector>-<hash of the selected identities>", or "" when none of the selected ones can be read. */
void TalretecGetLockCode(int32_t lockSelect, char *lockCode)
{
    uint64_t h = 14695981039346656037ULL;
    int found = 0;
    lockCode[0] = '\0';

    if (lockSelect & SNTL_LOCK_DISK_ID) {
        struct statvfs st;
        if (statvfs("/", &st) == 0) {
            unsigned long fsid = st.f_fsid;
            h = fnv1a(h, "disk", 4);
            h = fnv1a(h, &fsid, sizeof fsid);
            found = 1;
        }
    }
    if (lockSelect & SNTL_LOCK_UUID) {
        char id[128];
        if (read_machine_id(id, sizeof id)) {
            h = fnv1a(h, "uuid", 4);
            h = fnv1a(h, id, strlen(id));
            found = 1;
        }
    }
    if (found)
        snprintf(lockCode, 32, "%X-%016llX", (unsigned)lockSelect, (unsigned long long)h);
}

/* Holds no vendor key, so no licence string is ever accepted. */
int TalretecCheckLicense(char *licenseFilePath, char *featureName, char *featureVersion, char *ipAddr, int32_t *remainTime)
{
    *remainTime = 0;
    FILE *f = fopen(licenseFilePath, "r");
    if (!f)
        return SNTL_FILE_OPEN_ERROR;
    fclose(f);
    return SNTL_INVALID_LICENSE;
}

/* No licence was ever installed, so there is nothing to revoke. */
int32_t TalretecRevokeLicense(char *permissionTicket, char *revocationTicket)
{
    return SNTL_REVOKE_ERR_NO_FEATURE;
}
