/*
 * Stand-in for the Windows Installer library (msi.dll) under Mono: Mono loads libmsi.so for
 * [DllImport("msi")]. It answers the product queries the code makes from a plain list of
 * installed products, the file that the environment variable VALVIVEX_MSI_PRODUCTS names
 * (no variable or no file: nothing is installed). One line a property:
 *     {ProductCode} InstallLocation=/srv/valvivex
 *     {ProductCode} UpgradeCode={...}
 * The setup component of an installed product lies in its InstallLocation (setup.exe).
 * Package databases (MsiOpenDatabase and the like) are not served.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_SUCCESS 0
#define ERROR_MORE_DATA 234
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_UNKNOWN_PRODUCT 1605
#define ERROR_UNKNOWN_PROPERTY 1608
#define INSTALLSTATE_UNKNOWN (-1)
#define INSTALLSTATE_LOCAL 3
#define INSTALLSTATE_DEFAULT 5

/* Finds the value of property for product (product NULL: any product whose property equals
   match; the index-th such product is copied to found). Returns 1 when found. */
static int lookup(const char *product, const char *property, char *value, size_t size,
                  const char *match, int index, char *found)
{
    const char *path = getenv("VALVIVEX_MSI_PRODUCTS");
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[4096];
    int ok = 0;
    if (!f) return 0;
    while (!ok && fgets(line, sizeof line, f)) {
        char *name = strchr(line, ' '), *eq;
        line[strcspn(line, "\r\n")] = 0;
        if (!name) continue;
        *name++ = 0;
        eq = strchr(name, '=');
        if (product && strcasecmp(line, product) != 0) continue;
        if (!property) { ok = 1; break; }
        if (!eq) continue;
        *eq++ = 0;
        if (strcmp(name, property) != 0) continue;
        if (match) {
            if (strcasecmp(eq, match) == 0 && index-- == 0) { strcpy(found, line); ok = 1; }
        } else {
            snprintf(value, size, "%s", eq);
            ok = 1;
        }
    }
    fclose(f);
    return ok;
}

static int copy_out(const char *value, char *buf, int *len)
{
    int n = (int)strlen(value);
    if (!buf || !len || *len <= n) { if (len) *len = n; return ERROR_MORE_DATA; }
    strcpy(buf, value);
    *len = n;
    return ERROR_SUCCESS;
}

int MsiQueryProductState(const char *product)
{
    return lookup(product, NULL, NULL, 0, NULL, 0, NULL) ? INSTALLSTATE_DEFAULT : INSTALLSTATE_UNKNOWN;
}

int MsiGetProductInfo(const char *product, const char *property, char *buf, int *len)
{
    char value[4096];
    if (!lookup(product, NULL, NULL, 0, NULL, 0, NULL)) return ERROR_UNKNOWN_PRODUCT;
    if (!lookup(product, property, value, sizeof value, NULL, 0, NULL)) return ERROR_UNKNOWN_PROPERTY;
    return copy_out(value, buf, len);
}

int MsiGetComponentPath(const char *product, const char *component, char *buf, int *len)
{
    char value[4096];
    if (!lookup(product, "InstallLocation", value, sizeof value - 16, NULL, 0, NULL)) return INSTALLSTATE_UNKNOWN;
    strcat(value, value[0] && value[strlen(value) - 1] == '/' ? "setup.exe" : "/setup.exe");
    return copy_out(value, buf, len) == ERROR_SUCCESS ? INSTALLSTATE_LOCAL : INSTALLSTATE_UNKNOWN;
}

int MsiEnumRelatedProducts(const char *upgradeCode, int reserved, int index, char *productBuf)
{
    char found[4096];
    if (!lookup(NULL, "UpgradeCode", NULL, 0, upgradeCode, index, found)) return ERROR_NO_MORE_ITEMS;
    strncpy(productBuf, found, 38);
    productBuf[38] = 0;
    return ERROR_SUCCESS;
}
