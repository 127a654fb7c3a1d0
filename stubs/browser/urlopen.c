/* Stand-in for the desktop's URL association (on Windows the shell hands a URL to the default
   browser), loaded with LD_PRELOAD. Debian's Mono 6.8 shell-executes a URL by looking it up as a
   program (a path such as <dir>/http://host/page) and then never runs xdg-open. Here a path holding
   "://" is an executable file to access and stat, and its execve runs xdg-open from PATH with the
   URL as its one argument. Every other path goes to the real call. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

static const char *url_in(const char *path)
{
  const char *u = path ? strstr(path, "://") : 0;
  if (u)
    while (u > path && u[-1] != '/') u--;
  return u;
}

int access(const char *path, int mode)
{
  static int (*real)(const char *, int);
  if (url_in(path)) return 0;
  if (!real) real = dlsym(RTLD_NEXT, "access");
  return real(path, mode);
}

int stat(const char *path, struct stat *buf)
{
  static int (*real)(const char *, struct stat *);
  if (url_in(path)) {
    memset(buf, 0, sizeof *buf);
    buf->st_mode = S_IFREG | 0755;
    return 0;
  }
  if (!real) real = dlsym(RTLD_NEXT, "stat");
  return real(path, buf);
}

int execve(const char *path, char *const argv[], char *const envp[])
{
  static int (*real)(const char *, char *const[], char *const[]);
  const char *url = url_in(path);
  if (url) {
    char *const open[] = { "xdg-open", (char *)url, 0 };
    return execvpe("xdg-open", open, envp);
  }
  if (!real) real = dlsym(RTLD_NEXT, "execve");
  return real(path, argv, envp);
}
