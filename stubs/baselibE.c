/*
 * Stand-in for the vendor's native licensing library baselibE.dll, which can't be had here.
 * It exports the seven entry points BaseLibManager declares. The CD key and the cipher do real
 * work; the four licence calls always refuse, so the licence check stays in force.
 * Every output buffer is given 256 characters: nothing longer than 255 and a NUL is written.
 */
#include <string.h>
#include <unistd.h>

#define OUT_MAX 255
#define REFUSED -1

static const char digits[] = "0123456789ABCDEF";

/* FNV-1a over a string and the NUL after it, so that joined parts can't run into each other. */
static unsigned long long hash_text(unsigned long long hash, const char *text)
{
	size_t i, n = strlen(text);

	for (i = 0; i <= n; i++) {
		hash ^= (unsigned char)text[i];
		hash *= 1099511628211ULL;
	}
	return hash;
}

/* A machine code from the entrance key, the product pass and this machine's host name. */
int create_CD_KEY(const char *entrance_key, char *cd_key, const char *product_pass)
{
	char host[256] = "";
	unsigned long long hash = 14695981039346656037ULL;
	int i;

	if (entrance_key[0] == '\0')
		return 0;
	gethostname(host, sizeof host - 1);
	hash = hash_text(hash, entrance_key);
	hash = hash_text(hash, product_pass);
	hash = hash_text(hash, host);
	for (i = 15; i >= 0; i--, hash >>= 4)
		cd_key[i] = digits[hash & 15];
	cd_key[16] = '\0';
	return 1;
}

/* Each byte of the text XOR the key's bytes in turn, written as hex. */
int Cypher(const char *text, const char *key, char *out)
{
	size_t i, n = strlen(text), k = strlen(key);

	out[0] = '\0';
	if (k == 0 || n * 2 > OUT_MAX)
		return 0;
	for (i = 0; i < n; i++) {
		unsigned char c = (unsigned char)text[i] ^ (unsigned char)key[i % k];
		out[i * 2] = digits[c >> 4];
		out[i * 2 + 1] = digits[c & 15];
	}
	out[n * 2] = '\0';
	return 1;
}

static int hex_digit(char c)
{
	if (c >= '0' && c <= '9')
		return c - '0';
	if (c >= 'A' && c <= 'F')
		return c - 'A' + 10;
	if (c >= 'a' && c <= 'f')
		return c - 'a' + 10;
	return -1;
}

/* Undoes Cypher; text that is not such hex gives 0 and an empty output. */
int Decypher(const char *text, const char *key, char *out)
{
	size_t i, n = strlen(text), k = strlen(key);

	out[0] = '\0';
	if (k == 0 || n % 2 != 0 || n / 2 > OUT_MAX)
		return 0;
	for (i = 0; i < n; i++)
		if (hex_digit(text[i]) < 0)
			return 0;
	for (i = 0; i < n / 2; i++)
		out[i] = (char)((hex_digit(text[i * 2]) << 4 | hex_digit(text[i * 2 + 1])) ^ (unsigned char)key[i % k]);
	out[n / 2] = '\0';
	return 1;
}

/* The licence calls: always refused, every out value 0, nothing written. */
int SetLicense(int product_id, const char *cd_key, const char *serial, const char *product_pass)
{
	return REFUSED;
}

int NewSetLicense(int product_id, const char *entrance_key, const char *serial, const char *pass, char *timestamp)
{
	return REFUSED;
}

int CheckLicense(int product_id, char *entrance_key, int *day, int *validity, int *product_type, int *type_serial,
	int *number, char *optional, const char *product_pass)
{
	*day = *validity = *product_type = *type_serial = *number = 0;
	return REFUSED;
}

int NewCheckLicense(int product_id, const char *serial, const char *entrance_key, int *day, int *validity,
	int *product_type, int *type_serial, int *number, char *optional, const char *pass)
{
	*day = *validity = *product_type = *type_serial = *number = 0;
	return REFUSED;
}
