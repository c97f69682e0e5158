/* nb: the program's native core, loaded through DllImport("nb.dll") (Cdecl).
   The project build compiles it with the machine's C compiler into libnb.dll.so.
   Strings handed back are malloc'd: the runtime frees them after marshalling. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <time.h>
#include <fcntl.h>
#include <unistd.h>

static double now(void) {
  struct timespec ts;
  clock_gettime(CLOCK_MONOTONIC, &ts);
  return ts.tv_sec + ts.tv_nsec / 1e9;
}

static char *dup_str(const char *s) {
  char *r = malloc(strlen(s) + 1);
  if (r) strcpy(r, s);
  return r;
}

/* a1: copy size bytes from src to dst. */
int a1(void *dst, const void *src, int size) {
  memcpy(dst, src, (size_t)size);
  return size;
}

/* b6: access latency over a block of sizeKb, in nanoseconds per load: a dependent chain of
   loads through a random cycle of cache lines (Sattolo), so a larger block gives a larger figure. */
int b6(int sizeKb) {
  size_t stride = 64 / sizeof(void *);
  size_t n = (size_t)sizeKb * 1024 / 64;
  if (n < 2) n = 2;
  void **block = malloc(n * 64);
  size_t *order = malloc(n * sizeof(size_t));
  if (!block || !order) { free(block); free(order); return -1; }
  uint64_t seed = 0x9E3779B97F4A7C15ULL;
  for (size_t i = 0; i < n; i++) order[i] = i;
  for (size_t i = n - 1; i > 0; i--) {
    seed ^= seed << 13; seed ^= seed >> 7; seed ^= seed << 17;
    size_t j = seed % i;
    size_t t = order[i]; order[i] = order[j]; order[j] = t;
  }
  for (size_t i = 0; i < n; i++)
    block[order[i] * stride] = &block[order[(i + 1) % n] * stride];
  free(order);
  void **p = &block[0];
  for (size_t i = 0; i < n; i++) p = (void **)*p;
  const long loads = 4000000;
  double t0 = now();
  for (long i = 0; i < loads; i++) p = (void **)*p;
  double ns = (now() - t0) * 1e9 / loads;
  void *volatile sink = p;
  (void)sink;
  free(block);
  return ns < 1.0 ? 1 : (int)(ns + 0.5);
}

/* s1: one stress step of real work, integer and floating point sums checked against their
   closed forms; true (1) when a result is wrong. */
int s1(void) {
  volatile uint64_t count = 1u << 20;
  uint64_t n = count, acc = 0;
  double facc = 0.0;
  for (uint64_t i = 0; i < n; i++) {
    acc += i * i;
    double k = (double)(i & 1023);
    facc += k * k;
  }
  uint64_t expect = n * (n - 1) * (2 * n - 1) / 6;
  double fexpect = (double)(n / 1024) * (1024.0 * 1023.0 * 2047.0 / 6.0);
  return acc != expect || facc != fexpect;
}

/* c1: one sequential or random, read or write run on a file in path; its speed in MB/s. */
int c1(int seq, int write_test, const char *path) {
  const size_t block = seq ? 1 << 20 : 4096;
  const size_t file_size = 64u << 20;
  const size_t blocks = file_size / block;
  char name[4096];
  snprintf(name, sizeof name, "%snb.bench", path);
  char *buf = malloc(block);
  if (!buf) return -1;
  for (size_t i = 0; i < block; i++) buf[i] = (char)(i * 31 + 7);
  int fd = open(name, O_RDWR | O_CREAT | O_TRUNC, 0600);
  if (fd < 0) { free(buf); return -1; }
  if (!write_test) {
    for (size_t i = 0; i < blocks; i++)
      if (pwrite(fd, buf, block, (off_t)(i * block)) != (ssize_t)block) { close(fd); unlink(name); free(buf); return -1; }
    fsync(fd);
    posix_fadvise(fd, 0, 0, POSIX_FADV_DONTNEED);
  }
  uint64_t seed = 0x2545F4914F6CDD1DULL;
  size_t done = 0;
  double t0 = now();
  for (size_t i = 0; i < blocks; i++) {
    size_t at = i;
    if (!seq) { seed ^= seed << 13; seed ^= seed >> 7; seed ^= seed << 17; at = seed % blocks; }
    ssize_t r = write_test ? pwrite(fd, buf, block, (off_t)(at * block)) : pread(fd, buf, block, (off_t)(at * block));
    if (r != (ssize_t)block) break;
    done += block;
  }
  if (write_test) fsync(fd);
  double secs = now() - t0;
  close(fd);
  unlink(name);
  free(buf);
  if (done == 0 || secs <= 0) return -1;
  return (int)(done / secs / 1e6);
}

/* b1: GPU compute; there is no device here, so below 0. */
int b1(int iterations) {
  (void)iterations;
  return -1;
}

/* c3: the GPU list as JSON (Vulkan/Metal probe); no device gives a list with nothing in it. */
char *c3(void) {
  return dup_str("[]");
}

/* c2: the Linux GPU probe as JSON; no device, as for c3. */
char *c2(void) {
  return dup_str("[]");
}
